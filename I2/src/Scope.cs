/// <summary>
/// Local or Global scope; Local, being 0, is the default value.
/// </summary>
public enum Scope
{
	Local,
	Global
}
