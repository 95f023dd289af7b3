namespace BCore.Lexing;

/// <summary>
/// Token kind for BCore.
/// </summary>
public enum BTokenKind
{
    /// <summary>
    /// Keyword covers every identifier, because the lexer does not separate reserved words from
    /// names.
    /// </summary>
    Number, Keyword, Plus, Minus, Star, Slash, Percent, Equal, EqualEqual, BangEqual,
    AndAnd, OrOr, Less, Greater, LessEqual, GreaterEqual, Bang,
    /// <summary>
    /// Comma is produced by the lexer, but no grammar rule consumes it. End marks the end of input
    /// and always comes last.
    /// </summary>
    LeftParen, RightParen, LeftBrace, RightBrace, Semicolon, Comma, End
}

/// <summary>
/// One lexical token.
/// </summary>
public readonly record struct BToken(BTokenKind Kind, string Text, int Line, int Column);

/// <summary>
/// Lexical error raised for BCore source.
/// </summary>
public sealed class BLexException : Exception
{
    /// <summary>
    /// Line and Column give the 1-based position of the offending character.
    /// </summary>
    public int Line { get; }
    public int Column { get; }
}
