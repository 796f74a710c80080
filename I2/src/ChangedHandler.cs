/// <summary>
/// Callback with one bool argument; not implicitly convertible to other bool delegates.
/// </summary>
public delegate void ChangedHandler(bool value);
