/// <summary>
/// Three public string fields, Name, Value and Detail, each null until assigned.
/// </summary>
public class NamedEntry
{
    public string Name;

    public string Value;

    public string Detail;
}
