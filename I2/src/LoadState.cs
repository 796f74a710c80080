/// <summary>
/// Load states are valued 1, 2 and 4; KEEP_LOADED takes 2 implicitly, and no member is 0.
/// </summary>
public enum LoadState
{
	DISABLED = 1,
	KEEP_LOADED,
	NOT_LOADED = 4
}
