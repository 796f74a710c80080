/// <summary>
/// Choice of dynamic range: automatic, HDR or LDR.
/// </summary>
public enum DynamicRangeMode
{
	Auto,
	HDR,
	LDR
}
