namespace BCore.Syntax;

/// <summary>
/// One BCore statement.
/// </summary>
public abstract record BStatement(int Line, int Column);

/// <summary>
/// A parsed BCore expression.
/// </summary>
public abstract record BExpression(int Line, int Column);

/// <summary>
/// <c>AUTO Name;</c> declares a numeric variable.
/// </summary>
public sealed record DeclStatement(string Name, int Line, int Column) : BStatement(Line, Column);

/// <summary>
/// <c>Name = expression;</c>.
/// </summary>
public sealed record AssignStatement(string Name, BExpression Value, int Line, int Column) : BStatement(Line, Column);

/// <summary>
/// <c>IF (...) { ... }</c>.
/// </summary>
public sealed record IfStatement(BExpression Condition, IReadOnlyList<BStatement> Then, int Line, int Column) : BStatement(Line, Column);

/// <summary>
/// <c>WHILE (...) { ... }</c>.
/// </summary>
public sealed record WhileStatement(BExpression Condition, IReadOnlyList<BStatement> Body, int Line, int Column) : BStatement(Line, Column);

/// <summary>
/// An inline <c>{ ... }</c> block.
/// </summary>
public sealed record BlockStatement(IReadOnlyList<BStatement> Body, int Line, int Column) : BStatement(Line, Column);

/// <summary>
/// <c>RETURN expression;</c> or <c>RETURN;</c>.
/// </summary>
public sealed record ReturnStatement(BExpression? Value, int Line, int Column) : BStatement(Line, Column);

/// <summary>
/// <c>PRINT expression;</c>.
/// </summary>
public sealed record PrintStatement(BExpression Value, int Line, int Column) : BStatement(Line, Column);

/// <summary>
/// <c>foo() { ... }</c>.
/// </summary>
public sealed record FunctionDecl(string Name, IReadOnlyList<BStatement> Body, int Line, int Column);

/// <summary>
/// A parsed BCore program.
/// </summary>
public sealed record BProgram(IReadOnlyList<FunctionDecl> Functions, IReadOnlyList<BStatement> Body);
