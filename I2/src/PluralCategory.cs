/// <summary>
/// Plural forms from Zero through Many, plus Plural, valued 0 to 5.
/// </summary>
public enum PluralCategory
{
	Zero,
	One,
	Two,
	Few,
	Many,
	Plural
}
