/// <summary>
/// Mouse or Touch input; Mouse, being 0, is the default value.
/// </summary>
public enum InputMode
{
	Mouse,
	Touch
}
