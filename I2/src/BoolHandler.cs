/// <summary>
/// Callback with a single bool parameter and no return value.
/// </summary>
public delegate void BoolHandler(bool value);
