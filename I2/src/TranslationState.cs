/// <summary>
/// Byte-backed enum; Normal is 1, AutoTranslated is 2, and zero names no member.
/// </summary>
public enum TranslationState : byte
{
	Normal = 1,
	AutoTranslated
}
