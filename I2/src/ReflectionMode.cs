/// <summary>
/// Reflection choice of None (0, the default) or Cubemap (1).
/// </summary>
public enum ReflectionMode
{
	None,
	Cubemap
}
