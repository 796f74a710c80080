/// <summary>
/// Message icon choices; none is 0 and therefore the default value.
/// </summary>
public enum MessageIcon
{
	none,
	question,
	exclamation,
	error,
	information,
	warning
}
