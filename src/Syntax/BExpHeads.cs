using System.Collections.Generic;

namespace BCore.Syntax;

/// <summary>
/// Record equality compares Body by reference, so two statements with equal contents in different
/// lists are unequal unless they share one list instance.
/// </summary>
public sealed record IfStatement( BExpression Condition, IReadOnlyList<BStatement> Body, int Line, int Column ) : BStatement( Line, Column );

public sealed record WhileStatement( BExpression Condition, IReadOnlyList<BStatement> Body, int Line, int Column ) : BStatement( Line, Column );

public sealed record BlockStatement( IReadOnlyList<BStatement> Body, int Line, int Column ) : BStatement( Line, Column );

public sealed record ReturnStatement( BExpression Value, int Line, int Column ) : BStatement( Line, Column );
