/// <summary>
/// How imported data is combined: not at all, replace, merge, or add new terms only.
/// </summary>
public enum ImportMode
{
	None,
	Replace,
	Merge,
	AddNewTerms
}
