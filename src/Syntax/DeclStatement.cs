namespace BCore.Syntax;

/// <summary><c>auto name;</c></summary>
public sealed record DeclStatement(string Name, int Line, int Column) : BStatement(Line, Column);
