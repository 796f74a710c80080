/// <summary>
/// Two input sources: Mouse is 0, and thus the default, and Touch is 1.
/// </summary>
public enum InputKind
{
	Mouse,
	Touch
}
