/// <summary>
/// One localization record: key, value, description, and arrays of tags, aliases and categories.
/// </summary>
public struct LocalizationEntry
{
    public string Key;
	public string Value;
	public string Description;
	public string[] Tags;
	public string[] Aliases;
	public string[] Categories;
}
