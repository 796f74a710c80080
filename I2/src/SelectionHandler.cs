/// <summary>
/// Void callback over one bool; a type distinct from other bool delegates.
/// </summary>
public delegate void SelectionHandler(bool value);
