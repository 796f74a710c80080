/// <summary>
/// Three quality tiers ordered Low 0, Medium 1 and High 2, so they can be compared numerically.
/// </summary>
public enum QualityLevel3
{
	Low,
	Medium,
	High
}
