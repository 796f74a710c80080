/// <summary>
/// A byte-backed status with Normal 1 and AutoTranslated 2; its default value of 0 names neither.
/// </summary>
public enum TranslationStatus : byte
{
	Normal = 1,
	AutoTranslated = 2
}
