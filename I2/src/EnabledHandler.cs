/// <summary>
/// Void delegate over a single bool; a type of its own.
/// </summary>
public delegate void EnabledHandler(bool value);
