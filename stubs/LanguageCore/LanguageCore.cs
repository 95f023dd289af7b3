// Stand-in for the host editor's language-core contract (namespace LanguageCore): only the members
// that BCore and the example host use. The real contract ships with the host and is not to be had here.
namespace LanguageCore;

/// <summary>A language plug-in as the host editor loads it.</summary>
public interface ILanguageCore
{
    string Id { get; }
    string Name { get; }
    IReadOnlyList<string> SourceExtensions { get; }
    IReadOnlyList<string> CompletionWords { get; }
    IReadOnlyList<SyntaxHighlightingRule> HighlightingRules { get; }

    /// <summary>Translates source into C; mistakes in the source throw <see cref="LanguageSyntaxException"/>.</summary>
    string GenerateC(string source);

    string GetManualMarkdown();
}

/// <summary>What the editor colours a highlighted match as.</summary>
public enum SyntaxTokenCategory { Keyword, Number, Comment }

/// <summary>A regular expression whose matches on a line get <paramref name="Category"/>.</summary>
public sealed record SyntaxHighlightingRule(string Pattern, SyntaxTokenCategory Category);

/// <summary>One message about the source, at a 1-based line and column.</summary>
public sealed record LanguageDiagnostic(string Message, int Line, int Column, string Severity);

/// <summary>Carries the diagnostic of a source that could not be translated.</summary>
public sealed class LanguageSyntaxException(LanguageDiagnostic diagnostic) : Exception(diagnostic.Message)
{
    public LanguageDiagnostic Diagnostic { get; } = diagnostic;
}
