// A short example host: it does the host editor's part with the language cores it knows.
using System.Text.RegularExpressions;
using BCore;
using LanguageCore;

// Order matters here: `--manual` and `--complete` always use `cores[0]`, and WithCore takes the
// first core whose extensions match.
ILanguageCore[] cores = [new BLanguageCore()];

// List patterns choose the mode by exact argument count. A single argument starting with "--"
// skips the file case and falls to the usage message.
switch (args)
{
    case ["--manual"]:
        Console.Write(cores[0].GetManualMarkdown());
        return 0;
    case ["--complete", var prefix]:
        // The prefix match ignores case, and an empty prefix lists every word.
        foreach (string word in cores[0].CompletionWords.Where(w => w.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)))
            Console.WriteLine(word);
        return 0;
    case ["--highlight", var file]:
        return WithCore(file, core =>
        {
            string[] lines = File.ReadAllLines(file);
            for (int n = 0; n < lines.Length; n++)
                foreach (SyntaxHighlightingRule rule in core.HighlightingRules)
                    foreach (Match m in Regex.Matches(lines[n], rule.Pattern))
                        Console.WriteLine($"{n + 1}:{m.Index + 1} {rule.Category} {m.Value}");
            return 0;
        });
    case [var file] when !file.StartsWith("--"):
        return WithCore(file, core =>
        {
            try
            {
                Console.Write(core.GenerateC(File.ReadAllText(file)));
                return 0;
            }
            catch (LanguageSyntaxException e)
            {
                LanguageDiagnostic d = e.Diagnostic;
                Console.Error.WriteLine($"{file}:{d.Line}:{d.Column}: {d.Severity}: {d.Message}");
                return 1;
            }
        });
    default:
        Console.Error.WriteLine("usage: FILE.b | --manual | --complete PREFIX | --highlight FILE.b");
        return 1;
}

// Runs the job with the core whose SourceExtensions hold the file's extension.
int WithCore(string file, Func<ILanguageCore, int> job)
{
    string extension = Path.GetExtension(file);
    // Path.GetExtension keeps the leading dot, so only SourceExtensions entries that include the
    // dot can match. Case is ignored.
    ILanguageCore? core = cores.FirstOrDefault(c => c.SourceExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase));
    if (core is not null) return job(core);
    Console.Error.WriteLine($"{file}: no language core for '{extension}' files");
    return 1;
}
