/// <summary>
/// Picks whether a target is a field, a property or a shader property. Field is value 0 and so the
/// default.
/// </summary>
public enum BindingTargetKind
{
	Field,
	Property,
	ShaderProperty
}
