/// <summary>
/// Three quality steps in rising order: Low is 0, Medium is 1 and High is 2. Low is the default.
/// </summary>
public enum QualityLevel
{
	Low,
	Medium,
	High
}
