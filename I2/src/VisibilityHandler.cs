/// <summary>
/// Callback with one bool argument; a type of its own.
/// </summary>
public delegate void VisibilityHandler(bool value);
