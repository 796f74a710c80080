/// <summary>
/// Three load states with distinct power-of-two values; zero names no member.
/// </summary>
public enum LoadMode
{
	DISABLED = 1,
	KEEP_LOADED = 2,
	NOT_LOADED = 4
}
