namespace BCore.Syntax;

/// <summary>
/// Syntax error raised while parsing BCore.
/// </summary>
public sealed class BSyntaxException : Exception
{
    public BSyntaxException(string message, int line, int column) : base(message)
    {
        Line = line;
        Column = column;
    }

    /// <summary>
    /// Line and Column are 1-based, taken from the token where parsing failed.
    /// </summary>
    public int Line { get; }
    public int Column { get; }
}
