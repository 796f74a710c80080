/// <summary>
/// Looks up a parameter's value by name and returns it as a string.
/// </summary>
public interface IParameterProvider
{
	string GetParameterValue(string name);
}
