/// <summary>
/// Callback with a single string parameter and no return value.
/// </summary>
public delegate void StringHandler(string value);
