/// <summary>
/// Two travel directions. Forward is 0 and so the default, and Backward is 1.
/// </summary>
public enum TravelDirection
{
	Forward,
	Backward
}
