/// <summary>
/// Loads a Unity object of the given type from a path.
/// </summary>
public interface IResourceLoader
{
	UnityEngine.Object LoadResource(string path, System.Type type);
}
