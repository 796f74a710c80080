public enum DisplayMode
{
	Default
}
