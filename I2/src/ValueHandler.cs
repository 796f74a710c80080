/// <summary>
/// Void delegate taking one bool value and returning nothing.
/// </summary>
public delegate void ValueHandler(bool value);
