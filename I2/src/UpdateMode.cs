/// <summary>
/// Three update modes. Off is 0 and so the default, then Static is 1 and Dynamic is 2.
/// </summary>
public enum UpdateMode
{
	Off,
	Static,
	Dynamic
}
