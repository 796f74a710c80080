/// <summary>
/// On is 0, so an unassigned ToggleState reads as On rather than Off.
/// </summary>
public enum ToggleState
{
	On,
	Off
}
