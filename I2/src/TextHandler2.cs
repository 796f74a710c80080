/// <summary>
/// String callback with the same shape as LabelHandler and StringHandler, but a separate type.
/// </summary>
public delegate void TextHandler2(string value);
