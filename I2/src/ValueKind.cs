/// <summary>
/// Array starts at 1, so Class is 2 and the rest follow up to FloatValue at 7. A default or zeroed
/// ValueKind therefore matches no named member.
/// </summary>
public enum ValueKind
{
	Array = 1,
	Class,
	Value,
	IntValue,
	DoubleValue,
	BoolValue,
	FloatValue
}
