namespace BCore.Lexing;
/// <summary>
/// Two-character operators have their own kinds, so == is EqualEqual, not two Equals.
/// </summary>
public enum BTokenKind{Number,Identifier,Keyword,Plus,Minus,Star,Slash,Percent,Equal,EqualEqual,Bang,BangEqual,Less,LessEqual,Greater,GreaterEqual,AndAnd,OrOr,LeftParen,RightParen,LeftBrace,RightBrace,Semicolon,Comma,End}
