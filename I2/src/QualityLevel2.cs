/// <summary>
/// Three quality levels: low, medium and high.
/// </summary>
public enum QualityLevel2
{
	Low,
	Medium,
	High
}
