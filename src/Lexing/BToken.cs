namespace BCore.Lexing;

/// <summary>
/// One lexical token.
/// </summary>
public readonly record struct BToken(BTokenKind Kind, string Text, int Line, int Column);

/// <summary>
/// Lexical error raised for BCore source.
/// </summary>
public sealed class BLexException : Exception
{
    public BLexException(string message, int line, int column) : base(message)
    {
        Line = line;
        Column = column;
    }

    /// <summary>
    /// Line and Column give the 1-based position of the offending character.
    /// </summary>
    public int Line { get; }
    public int Column { get; }
}
