/// <summary>
/// Bool callback, separate from VisibilityHandler despite an identical signature.
/// </summary>
public delegate void VisibleHandler(bool value);
