namespace BCore.Syntax;

/// <summary>
/// Line and Column take part in record equality, so identical expressions at different source
/// positions compare unequal.
/// </summary>
public abstract record BExpression( int Line, int Column );

/// <summary>
/// Numeric literal.
/// </summary>
public sealed record NumberExpression( long Value, int Line, int Column ) : BExpression( Line, Column );

/// <summary>
/// Variable reference.
/// </summary>
public sealed record NameExpression( string Name, int Line, int Column ) : BExpression( Line, Column );

/// <summary>
/// Function call expression with no arguments.
/// </summary>
public sealed record CallExpression( string Name, int Line, int Column ) : BExpression( Line, Column );

/// <summary>
/// Prefix numeric operation.
/// </summary>
public sealed record UnaryExpression( string Op, BExpression Operand, int Line, int Column ) : BExpression( Line, Column );

/// <summary>
/// Binary numeric or boolean operation.
/// </summary>
public sealed record BinaryExpression( string Op, BExpression Left, BExpression Right, int Line, int Column ) : BExpression( Line, Column );
