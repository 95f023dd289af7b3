namespace BCore.Syntax;

/// <summary>User-defined function.</summary>
/// <param name="Name">Identifier.</param>
/// <param name="Body">Body statements.</param>
/// <param name="Line">Source line.</param>
/// <param name="Column">Source column.</param>
public sealed record FunctionDecl(string Name, IReadOnlyList<BStatement> Body, int Line, int Column);
