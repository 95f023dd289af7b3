namespace BCore.Syntax;

/// <summary>Root AST node.</summary>
/// <param name="Functions">Function declarations.</param>
/// <param name="MainStatements">Top-level statements.</param>
public sealed record BProgram(IReadOnlyList<FunctionDecl> Functions, IReadOnlyList<BStatement> MainStatements);
