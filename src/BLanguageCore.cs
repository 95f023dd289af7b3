/*
 * Connects a B-like language to the LanguageCore host by supplying editor data (the .b extension,
 * completion keywords and highlighting regexes), translating source to C, and reading an embedded
 * markdown manual. Translation parses the whole source and then emits C in one expression. Lexer
 * and syntax errors are rethrown as LanguageSyntaxException, each carrying one "Error" diagnostic
 * at the reported line and column.
 */
using System.Reflection;
using BCore.CodeGen;
using BCore.Lexing;
using BCore.Parsing;
using BCore.Syntax;
using LanguageCore;

namespace BCore;

/// <summary>Portable B-like language core: <c>.b</c> source → C output.</summary>
public sealed class BLanguageCore : ILanguageCore
{
    /// <summary>
    /// Holds the same five keywords as the first highlighting regex, so a new keyword must be added
    /// to both.
    /// </summary>
    private static readonly string[] CompletionWordValues = ["auto", "print", "if", "while", "return"];

    /// <summary>
    /// The word boundaries stop "printer" from matching print, and the comment rule runs from // to
    /// the end of the line.
    /// </summary>
    private static readonly SyntaxHighlightingRule[] HighlightingRuleValues =
    [
        new("\\b(auto|print|if|while|return)\\b", SyntaxTokenCategory.Keyword),
        new("\\b[0-9]+\\b", SyntaxTokenCategory.Number),
        new("//.*$", SyntaxTokenCategory.Comment)
    ];

    /// <inheritdoc />
    public string Id => "portable-b";

    /// <inheritdoc />
    public string Name => "Portable B-like";

    /// <inheritdoc />
    public IReadOnlyList<string> SourceExtensions => [".b"];

    /// <inheritdoc />
    public IReadOnlyList<string> CompletionWords => CompletionWordValues;

    /// <inheritdoc />
    public IReadOnlyList<SyntaxHighlightingRule> HighlightingRules => HighlightingRuleValues;

    /// <inheritdoc />
    public string GenerateC(string source)
    {
        ArgumentNullException.ThrowIfNull(source);
        try
        {
            // If parsing or emission throws, nothing is returned, so the caller never gets partial
            // C.
            return new CEmitter().Emit(new Parser().Parse(source));
        }
        catch (BLexException e)
        {
            throw new LanguageSyntaxException(new LanguageDiagnostic(e.Message, e.Line, e.Column, "Error"));
        }
        catch (BSyntaxException e)
        {
            throw new LanguageSyntaxException(new LanguageDiagnostic(e.Message, e.Line, e.Column, "Error"));
        }
    }

    /// <inheritdoc />
    public string GetManualMarkdown()
    {
        // The resource name is the namespace plus ".Manual.md", giving "BCore.Manual.md", and a
        // missing resource throws instead of returning empty text.
        Assembly assembly = Assembly.GetExecutingAssembly();
        using Stream manualStream =
            assembly.GetManifestResourceStream(typeof(BLanguageCore).Namespace + ".Manual.md")
            ?? throw new InvalidOperationException("BCore manual missing.");
        using var reader = new StreamReader(manualStream, System.Text.Encoding.UTF8);
        return reader.ReadToEnd();
    }
}
