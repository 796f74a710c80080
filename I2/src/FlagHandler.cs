/// <summary>
/// Callback taking one bool; same shape as several neighbouring delegate types.
/// </summary>
public delegate void FlagHandler(bool value);
