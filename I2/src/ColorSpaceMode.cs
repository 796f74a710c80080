/// <summary>
/// Choice of colour space: automatic, linear or gamma.
/// </summary>
public enum ColorSpaceMode
{
	Auto,
	Linear,
	Gamma
}
