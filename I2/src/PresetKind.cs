/// <summary>
/// Single-member enum; Default is 0, the same as default(PresetKind).
/// </summary>
public enum PresetKind
{
	Default
}
