/*
 * Turns source text into a flat list of tokens in one left-to-right pass, tracking a 1-based line
 * and column alongside the index p. Whitespace and // comments yield no tokens; digit runs, names
 * and operators each become one token stamped with the position of their first character. The list
 * always ends with one End token, and the first character that fits no rule stops the scan with a
 * BLexException.
 */
namespace BCore.Lexing;

/// <summary>
/// Hand-written lexer for BCore.
/// </summary>
public static class Lexer
{
    /// <summary>
    /// Tokenizes BCore source.
    /// </summary>
    public static IReadOnlyList<BToken> Tokenize(string s)
    {
        var list = new List<BToken>();
        int p = 0, line = 1, col = 1;
        while (p < s.Length)
        {
            var c = s[p];
            if (c is '\r' or '\n')
            {
                // A \r\n pair is skipped as a single line break, so it advances line once; a lone
                // \r or \n also counts as one.
                if (c == '\r' && p + 1 < s.Length && s[p + 1] == '\n') p++;
                p++;
                line++;
                col = 1;
                continue;
            }
            if (char.IsWhiteSpace(c))
            {
                p++;
                col++;
                continue;
            }
            // Only a doubled slash starts a comment; a single / falls through to the operator
            // switch as Slash. The line break ending the comment is left for the newline branch so
            // the line count stays right.
            if (c == '/' && p + 1 < s.Length && s[p + 1] == '/')
            {
                p += 2;
                col += 2;
                while (p < s.Length && s[p] != '\r' && s[p] != '\n')
                {
                    p++;
                    col++;
                }
                continue;
            }

            var startCol = col;
            var startLine = line;
            if (char.IsDigit(c))
            {
                var start = p;
                while (p < s.Length && char.IsDigit(s[p]))
                {
                    p++;
                    col++;
                }
                list.Add(new BToken(BTokenKind.Number, s[start..p], startLine, startCol));
                continue;
            }
            if (char.IsLetter(c) || c == '_')
            {
                var start = p;
                while (p < s.Length && (char.IsLetterOrDigit(s[p]) || s[p] == '_'))
                {
                    p++;
                    col++;
                }
                // Every name, reserved word or not, gets kind Keyword and is upper-cased, so
                // "print", "Print" and "PRINT" all become PRINT, which the parser matches on.
                var text = s[start..p].ToUpperInvariant();
                list.Add(new BToken(BTokenKind.Keyword, text, startLine, startCol));
                continue;
            }

            var operatorStart = p;
            p++;
            col++;
            // End here only means no single-character operator matched; the checks below may
            // replace it. For "<=" the switch gives End, p already sits on '=', so the LessEqual
            // branch consumes it and the token spans two characters.
            var kind = c switch
            {
                '+' => BTokenKind.Plus,
                '-' => BTokenKind.Minus,
                '*' => BTokenKind.Star,
                '/' => BTokenKind.Slash,
                '%' => BTokenKind.Percent,
                '(' => BTokenKind.LeftParen,
                ')' => BTokenKind.RightParen,
                '{' => BTokenKind.LeftBrace,
                '}' => BTokenKind.RightBrace,
                ';' => BTokenKind.Semicolon,
                ',' => BTokenKind.Comma,
                _ => BTokenKind.End
            };
            if (c == '=' && p < s.Length && s[p] == '=')
            {
                p++;
                col++;
                kind = BTokenKind.EqualEqual;
            }
            else if (c == '!' && p < s.Length && s[p] == '=')
            {
                p++;
                col++;
                kind = BTokenKind.BangEqual;
            }
            else if (c == '<' && p < s.Length && s[p] == '=')
            {
                p++;
                col++;
                kind = BTokenKind.LessEqual;
            }
            else if (c == '>' && p < s.Length && s[p] == '=')
            {
                p++;
                col++;
                kind = BTokenKind.GreaterEqual;
            }
            else if (c == '&' && p < s.Length && s[p] == '&')
            {
                p++;
                col++;
                kind = BTokenKind.AndAnd;
            }
            else if (c == '|' && p < s.Length && s[p] == '|')
            {
                p++;
                col++;
                kind = BTokenKind.OrOr;
            }
            else if (c == '=') kind = BTokenKind.Equal;
            else if (c == '!') kind = BTokenKind.Bang;
            else if (c == '<') kind = BTokenKind.Less;
            else if (c == '>') kind = BTokenKind.Greater;
            // A kind still End marks a character with no meaning, such as a lone & or |, since
            // only their doubled forms are recognised.
            if (kind == BTokenKind.End)
            {
                throw new BLexException($"Unexpected character '{c}'", startLine, startCol);
            }
            // The text is the whole operator, so "<=" gives Text "<=" and EqualEqual gives "==".
            list.Add(new BToken(kind, s[operatorStart..p], startLine, startCol));
        }
        // The End token carries the position just past the last character, so errors at end of
        // input point there.
        list.Add(new BToken(BTokenKind.End, string.Empty, line, col));
        return list;
    }
}
