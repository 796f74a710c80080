/// <summary>
/// Single-bool callback, not assignable to the other bool delegate types.
/// </summary>
public delegate void ToggleHandler(bool value);
