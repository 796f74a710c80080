/// <summary>
/// Scheduling period; Off is 0 and the default, followed by ByDay, ByMonth and ByYear.
/// </summary>
public enum ScheduleMode
{
	Off,
	ByDay,
	ByMonth,
	ByYear
}
