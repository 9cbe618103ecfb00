/// <summary>
/// What TransformAdjust changes, in which space, and how.
/// </summary>
public enum TransformProperties { Position, Rotaition, Scale }

/// <summary>
/// Self moves and turns along the object's own axes, Local sets local values, World world values.
/// </summary>
public enum TransformAdjustSpace { Self, Local, World }

public enum TransformAdjustCalculation { Addition, multiply, SetValue }
