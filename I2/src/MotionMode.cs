/// <summary>
/// Static or Rotating motion; Static, being 0, is the default value.
/// </summary>
public enum MotionMode
{
	Static,
	Rotating
}
