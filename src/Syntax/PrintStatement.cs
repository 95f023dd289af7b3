namespace BCore.Syntax;

/// <summary><c>print expr;</c></summary>
public sealed record PrintStatement(BExpression Value, int Line, int Column) : BStatement(Line, Column);
