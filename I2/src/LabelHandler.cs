/// <summary>
/// Void callback taking a single string argument.
/// </summary>
public delegate void LabelHandler(string value);
