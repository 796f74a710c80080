public enum ViewMode
{
	Default
}
