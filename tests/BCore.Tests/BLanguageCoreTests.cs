/*
 * Checks the B language core from outside. One test translates B programs to C, compiles them with
 * the system `cc` compiler together with a console header, runs the result and compares exit code,
 * standard output and standard error. The header is found by walking up from the test binary's
 * folder. Other tests check three things: bad sources throw error diagnostics at 1-based
 * positions, each completion word, a number and a comment each match exactly one highlighting
 * category, and the manual mentions the statement keywords. CompileAndRun owns a temporary folder
 * and deletes it even when compiling or an assertion fails.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using LanguageCore;

namespace BCore.Tests;

public class BLanguageCoreTests
{
    private readonly ILanguageCore core = new BLanguageCore();

    [Fact]
    public void TranslatedProgramCompilesRunsAndStopsOnDivisionByZero()
    {
        const string program = """
            // factorial through a function
            auto n; auto f;
            fact() {
                f = 1;
                while (n > 1) { f = f * n; n = n - 1; }
                return f;
            }
            n = 5;
            print fact();
            if (n < 2) print 7 - 10 % 4 * 3;
            { print -(20 / 3); }
            print (n) + 1;
            print (n == 2) + (n != 1) * 10 + (n <= 1) * 100 + (n >= 1) * 1000 + (n > 0 && 0 || 1) * 10000;
            """;
        // After fact runs, n is 1, so the `if` fires and prints 7 - (10 % 4) * 3 = 1. 20 / 3
        // truncates to 6 before negation. On the last line only the <=, >= and && || terms hold:
        // 100 + 1000 + 10000 = 11100.
        Assert.Equal((0, "120\n1\n-6\n2\n11100\n", ""), CompileAndRun(core.GenerateC(program)));

        var (exitCode, output, error) = CompileAndRun(core.GenerateC("auto z; print 1; print 5 / z;"));
        Assert.NotEqual(0, exitCode);
        // The "1" printed before the failing division still reaches standard output, and the error
        // goes to standard error.
        Assert.Equal(("1\n", "B division by zero\n"), (output, error));
    }

    /// <summary>
    /// Columns count from 1 on the reported line. The '#' is the seventh character of "a = 1 # 2;".
    /// A missing semicolon is reported at the next statement's start, where \r\n counts as one
    /// break. The overflowing literal is flagged at its first digit, column 11. A bare "auto" fails
    /// just past its end, at column 5.
    /// </summary>
    [Theory]
    [InlineData("auto a;\na = 1 # 2;", 2, 7)]
    [InlineData("auto a;\r\na = 1\r\nprint a;", 3, 1)]
    [InlineData("auto a;\nprint a + b;", 2, 11)]
    [InlineData("print 1 + 99999999999999999999;", 1, 11)]
    [InlineData("auto", 1, 5)]
    public void MistakesBecomeErrorDiagnosticsAtTheirPosition(string source, int line, int column)
    {
        var e = Assert.Throws<LanguageSyntaxException>(() => core.GenerateC(source));
        Assert.Equal(("Error", line, column), (e.Diagnostic.Severity, e.Diagnostic.Line, e.Diagnostic.Column));
    }

    [Fact]
    public void HighlightingRulesCoverCompletionWordsNumbersAndComments()
    {
        SyntaxTokenCategory[] Categories(string text) =>
            core.HighlightingRules.Where(r => Regex.IsMatch(text, r.Pattern)).Select(r => r.Category).ToArray();

        // Every completion word must hit the keyword rule alone, so the number and comment
        // patterns must never match a bare word.
        Assert.All(core.CompletionWords, word => Assert.Equal([SyntaxTokenCategory.Keyword], Categories(word)));
        Assert.Equal([SyntaxTokenCategory.Number], Categories("x = 42;"));
        Assert.Equal([SyntaxTokenCategory.Comment], Categories("// note"));
    }

    [Fact]
    public void ManualOpensAndNamesEachStatementKeyword()
    {
        string manual = core.GetManualMarkdown();
        Assert.All(new[] { "auto", "print", "if", "while", "return" }, keyword => Assert.Contains($"`{keyword}", manual));
    }

    private static (int ExitCode, string Output, string Error) CompileAndRun(string c)
    {
        string dir = Directory.CreateTempSubdirectory("bcore").FullName;
        try
        {
            File.WriteAllText(Path.Combine(dir, "prog.c"), c);
            string header = Path.Combine(RepositoryRoot(), "stubs", "rb_console.h");
            // `-include` prepends the header to prog.c, so the generated C can use what the header
            // declares without including it itself.
            var compile = Run("cc", dir, "-std=c11", "-include", header, "prog.c", "-o", "prog");
            Assert.True(compile.ExitCode == 0, compile.Error);
            return Run(Path.Combine(dir, "prog"), dir);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    private static (int ExitCode, string Output, string Error) Run(string program, string dir, params string[] arguments)
    {
        var start = new ProcessStartInfo(program, arguments) { WorkingDirectory = dir, RedirectStandardOutput = true, RedirectStandardError = true };
        using Process process = Process.Start(start)!;
        // Standard error drains in the background while standard output is read, so neither pipe
        // can fill and stall the child.
        Task<string> error = process.StandardError.ReadToEndAsync();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return (process.ExitCode, output, error.Result);
    }

    private static string RepositoryRoot()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "stubs", "rb_console.h"))) dir = dir.Parent!;
        return dir.FullName;
    }
}
