/// <summary>
/// Whether output is written raw or dithered.
/// </summary>
public enum DitherMode
{
	Raw,
	Dithered
}
