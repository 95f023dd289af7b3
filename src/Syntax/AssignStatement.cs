namespace BCore.Syntax;

/// <summary><c>name = expr;</c></summary>
/// <param name="Name">Target variable.</param>
public sealed record AssignStatement(string Name, BExpression Value, int Line, int Column) : BStatement(Line, Column);
