/// <summary>
/// Clock cycle granularity; ByMinute is 0 and the default, ByHour is 1.
/// </summary>
public enum ClockCycleUnit
{
	ByMinute,
	ByHour
}
