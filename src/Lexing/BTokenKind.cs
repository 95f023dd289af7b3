namespace BCore.Lexing;
/// <summary>
/// Two-character operators have their own kinds, so == is EqualEqual, not two Equals.
/// Keyword covers every identifier, because the lexer does not separate reserved words from
/// names.
/// Comma is produced by the lexer, but no grammar rule consumes it. End marks the end of input
/// and always comes last.
/// </summary>
public enum BTokenKind{Number,Identifier,Keyword,Plus,Minus,Star,Slash,Percent,Equal,EqualEqual,Bang,BangEqual,Less,LessEqual,Greater,GreaterEqual,AndAnd,OrOr,LeftParen,RightParen,LeftBrace,RightBrace,Semicolon,Comma,End}
