/// <summary>
/// Automatic or Custom; Automatic, being 0, is the default value.
/// </summary>
public enum CustomizationMode
{
	Automatic,
	Custom
}
