/*
 * Builds the syntax tree for a whole program by recursive descent over the tokens from
 * Lexer.Tokenize. Parse stores the tokens and a cursor in two fields that every helper reads and
 * advances, so no helper works before Parse has set them. At top level each item is tried as a
 * function definition by lookahead, otherwise parsed as a statement; statements dispatch on their
 * leading keyword, and expressions descend one method per precedence level from || to primaries.
 */
using System.Globalization;
using BCore.Lexing;
using BCore.Syntax;

namespace BCore.Parsing;

/// <summary>
/// Recursive-descent parser for the BCore root grammar.
/// </summary>
public sealed class Parser
{
    /// <summary>
    /// Token list from the lexer; it always ends with an End token, which Take does not move past,
    /// so Peek never runs past it.
    /// </summary>
    private IReadOnlyList<BToken> tokens = Array.Empty<BToken>();
    private int position;

    /// <summary>
    /// Parses BCore source into an AST.
    /// </summary>
    public BProgram Parse(string source)
    {
        // Each call replaces the token list and resets the cursor, so one instance parses one
        // source at a time.
        tokens = Lexer.Tokenize(source);
        position = 0;
        var functions = new List<FunctionDecl>();
        var body = new List<BStatement>();
        // Functions and loose statements may be interleaved; functions go to their own list while
        // statements keep source order.
        while (Peek().Kind != BTokenKind.End)
        {
            if (IsFunctionStart())
            {
                functions.Add(ParseFunction());
            }
            else
            {
                body.Add(ParseStatement());
            }
        }
        return new BProgram(functions, body);
    }

    private BToken Peek() => tokens[position];
    /// <summary>
    /// Once the cursor reaches End it stays there, so repeated Take calls keep returning End
    /// instead of indexing past the list.
    /// </summary>
    private BToken Take() => tokens[position].Kind == BTokenKind.End ? tokens[position] : tokens[position++];

    /// <summary>
    /// Looks ahead, without moving the cursor, for the exact shape name ( ) {, so definitions take
    /// no parameters. It is consulted only at top level, so inside a block this shape is not a
    /// definition.
    /// </summary>
    private bool IsFunctionStart()
    {
        var ahead = position;
        if (tokens[ahead].Kind != BTokenKind.Keyword) return false;
        ahead++;
        if (ahead < tokens.Count && tokens[ahead].Kind == BTokenKind.LeftParen)
        {
            ahead++;
            if (ahead < tokens.Count && tokens[ahead].Kind == BTokenKind.RightParen && ahead + 1 < tokens.Count && tokens[ahead + 1].Kind == BTokenKind.LeftBrace)
            {
                return true;
            }
        }
        return false;
    }

    private FunctionDecl ParseFunction()
    {
        // Name, ( and ) are taken unchecked because IsFunctionStart just confirmed them;
        // ParseBlockBody then consumes the { the same way, as every caller reaches it only when
        // Peek is LeftBrace.
        var start = Take();
        Take();
        Take();
        return new FunctionDecl(start.Text, ParseBlockBody(), start.Line, start.Column);
    }

    private IReadOnlyList<BStatement> ParseBlockBody()
    {
        Take();
        var list = new List<BStatement>();
        while (Peek().Kind != BTokenKind.RightBrace)
        {
            // Reaching End before a closing brace reports an unterminated block at the End token's
            // position.
            if (Peek().Kind == BTokenKind.End)
            {
                throw new BSyntaxException("Unterminated block", Peek().Line, Peek().Column);
            }

            list.Add(ParseStatement());
        }
        Take();
        return list;
    }

    private BStatement ParseStatement()
    {
        var k = Peek();
        // Comparing with upper-case text works for any spelling, because the lexer upper-cases
        // every name.
        if (k.Kind == BTokenKind.Keyword && k.Text == "AUTO")
        {
            Take();
            // One name per declaration: AUTO x; is accepted, while AUTO x, y; fails at the comma
            // in Expect.
            var name = Take();
            Expect(BTokenKind.Semicolon);
            return new DeclStatement(name.Text, k.Line, k.Column);
        }

        if (k.Kind == BTokenKind.Keyword && k.Text == "PRINT")
        {
            Take();
            // A leading ( belongs to the expression, so "PRINT (a) + 1;" prints a + 1.
            var value = ParseExpression();
            Expect(BTokenKind.Semicolon);
            return new PrintStatement(value, k.Line, k.Column);
        }

        if (k.Kind == BTokenKind.Keyword && k.Text == "IF")
        {
            Take();
            Expect(BTokenKind.LeftParen);
            var condition = ParseExpression();
            Expect(BTokenKind.RightParen);
            // There is no ELSE branch; the body is a braced block or one statement.
            var body = ParseStatementBody();
            return new IfStatement(condition, body, k.Line, k.Column);
        }

        if (k.Kind == BTokenKind.Keyword && k.Text == "WHILE")
        {
            Take();
            Expect(BTokenKind.LeftParen);
            var condition = ParseExpression();
            Expect(BTokenKind.RightParen);
            var body = ParseStatementBody();
            return new WhileStatement(condition, body, k.Line, k.Column);
        }

        if (k.Kind == BTokenKind.Keyword && k.Text == "RETURN")
        {
            Take();
            BExpression? value = null;
            // A bare RETURN; leaves value null, so the node carries no expression.
            if (Peek().Kind != BTokenKind.Semicolon)
            {
                value = ParseExpression();
            }
            Expect(BTokenKind.Semicolon);
            return new ReturnStatement(value, k.Line, k.Column);
        }

        if (k.Kind == BTokenKind.LeftBrace)
        {
            return new BlockStatement(ParseBlockBody(), k.Line, k.Column);
        }

        // Any other name must begin an assignment with a single =; "x == 1;" lexes == as
        // EqualEqual and fails here, as does a bare call such as "f();".
        if (k.Kind == BTokenKind.Keyword)
        {
            var name = Take();
            if (Peek().Kind == BTokenKind.Equal)
            {
                Take();
                var value = ParseExpression();
                Expect(BTokenKind.Semicolon);
                return new AssignStatement(name.Text, value, k.Line, k.Column);
            }
            throw new BSyntaxException($"Unsupported statement '{name.Text}'", name.Line, name.Column);
        }

        throw new BSyntaxException($"Unsupported statement starting with '{k.Text}'", k.Line, k.Column);
    }

    private IReadOnlyList<BStatement> ParseStatementBody()
    {
        // A braced body yields its statements directly rather than a BlockStatement, and a single
        // statement becomes a one-item list, so both forms give the same shape.
        if (Peek().Kind == BTokenKind.LeftBrace) return ParseBlockBody();
        return [ParseStatement()];
    }

    private void Expect(BTokenKind k)
    {
        if (Peek().Kind != k) throw new BSyntaxException($"Expected '{k}' but found '{Peek().Text}'", Peek().Line, Peek().Column);
        Take();
    }

    /// <summary>
    /// Precedence rises from || through &amp;&amp;, equality, comparison, additive and
    /// multiplicative to unary and primary.
    /// </summary>
    private BExpression ParseExpression() => ParseOr();

    private BExpression ParseOr()
    {
        var left = ParseAnd();
        while (Peek().Kind == BTokenKind.OrOr)
        {
            var op = Take();
            left = new BinaryExpression("||", left, ParseAnd(), op.Line, op.Column);
        }
        return left;
    }

    private BExpression ParseAnd()
    {
        var left = ParseEquality();
        while (Peek().Kind == BTokenKind.AndAnd)
        {
            var op = Take();
            left = new BinaryExpression("&&", left, ParseEquality(), op.Line, op.Column);
        }
        return left;
    }

    private BExpression ParseEquality()
    {
        var left = ParseComparison();
        while (Peek().Kind is BTokenKind.EqualEqual or BTokenKind.BangEqual)
        {
            var op = Take();
            left = new BinaryExpression(op.Text, left, ParseComparison(), op.Line, op.Column);
        }
        return left;
    }

    private BExpression ParseComparison()
    {
        var left = ParseAdd();
        while (Peek().Kind is BTokenKind.Less or BTokenKind.Greater or BTokenKind.LessEqual or BTokenKind.GreaterEqual)
        {
            var op = Take();
            left = new BinaryExpression(op.Text, left, ParseAdd(), op.Line, op.Column);
        }
        return left;
    }

    private BExpression ParseAdd()
    {
        var left = ParseMul();
        while (Peek().Kind is BTokenKind.Plus or BTokenKind.Minus)
        {
            var op = Take();
            // Each level's loop folds to the left, so 8 - 3 - 2 parses as (8 - 3) - 2, which is 3,
            // not 7.
            left = new BinaryExpression(op.Text, left, ParseMul(), op.Line, op.Column);
        }
        return left;
    }

    private BExpression ParseMul()
    {
        var left = ParseUnary();
        while (Peek().Kind is BTokenKind.Star or BTokenKind.Slash or BTokenKind.Percent)
        {
            var op = Take();
            left = new BinaryExpression(op.Text, left, ParseUnary(), op.Line, op.Column);
        }
        return left;
    }

    private BExpression ParseUnary()
    {
        var op = Peek();
        if (op.Kind is BTokenKind.Bang or BTokenKind.Minus or BTokenKind.Plus)
        {
            Take();
            // Recursing on itself lets prefixes stack, so --x becomes Minus(Minus(x)). A minus
            // stays a separate node over its literal, so 9223372036854775808 is range-checked
            // alone and fails even with a leading -.
            return new UnaryExpression(op.Text, ParseUnary(), op.Line, op.Column);
        }
        return ParsePrimary();
    }

    private BExpression ParsePrimary()
    {
        // The token is consumed before its kind is known; at End, Take does not advance and the
        // error below shows End's empty text.
        var k = Take();
        if (k.Kind == BTokenKind.Number)
        {
            // A digit run too large for long is reported as a BSyntaxException at the literal.
            if (!long.TryParse(k.Text, NumberStyles.None, CultureInfo.InvariantCulture, out var value))
            {
                throw new BSyntaxException($"Number '{k.Text}' is not a whole 64-bit number", k.Line, k.Column);
            }
            return new NumberExpression(value, k.Line, k.Column);
        }
        if (k.Kind == BTokenKind.Keyword)
        {
            // A name followed by ( is a call with no arguments, so ) must come next.
            if (Peek().Kind == BTokenKind.LeftParen)
            {
                Take();
                Expect(BTokenKind.RightParen);
                return new CallExpression(k.Text, k.Line, k.Column);
            }
            return new NameExpression(k.Text, k.Line, k.Column);
        }
        if (k.Kind == BTokenKind.LeftParen)
        {
            // Parentheses only group: the inner expression is returned with no node of its own.
            var e = ParseExpression();
            Expect(BTokenKind.RightParen);
            return e;
        }
        throw new BSyntaxException($"Expected expression but found '{k.Text}'", k.Line, k.Column);
    }
}
