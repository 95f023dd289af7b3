namespace BCore.Syntax;

/// <summary>
/// Line and Column take part in record equality, so identical expressions at different source
/// positions compare unequal.
/// </summary>
public abstract record BExpression( int Line, int Column );

public sealed record NumberExpression( long Value, int Line, int Column ) : BExpression( Line, Column );

public sealed record NameExpression( string Name, int Line, int Column ) : BExpression( Line, Column );

public sealed record UnaryExpression( string Op, BExpression Operand, int Line, int Column ) : BExpression( Line, Column );
