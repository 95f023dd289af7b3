namespace BCore.Syntax;

/// <summary>
/// Record equality compares Body by reference, so two statements with equal contents in different
/// lists are unequal unless they share one list instance.
/// </summary>
public sealed record IfStatement( BExpression Condition, IReadOnlyList<BStatement> Body, int Line, int Column ) : BStatement( Line, Column );

/// <summary>
/// <c>WHILE (...) { ... }</c>.
/// </summary>
public sealed record WhileStatement( BExpression Condition, IReadOnlyList<BStatement> Body, int Line, int Column ) : BStatement( Line, Column );

/// <summary>
/// An inline <c>{ ... }</c> block.
/// </summary>
public sealed record BlockStatement( IReadOnlyList<BStatement> Body, int Line, int Column ) : BStatement( Line, Column );

/// <summary>
/// <c>RETURN expression;</c> or <c>RETURN;</c>.
/// </summary>
public sealed record ReturnStatement( BExpression? Value, int Line, int Column ) : BStatement( Line, Column );
