/// <summary>
/// Void callback taking one bool; a distinct delegate type from others sharing this signature.
/// </summary>
public delegate void ActiveHandler(bool value);
