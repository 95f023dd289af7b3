namespace BCore.Syntax;

/// <summary>Base type of all statements, carrying their source position.</summary>
public abstract record BStatement(int Line, int Column);
