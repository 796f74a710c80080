/// <summary>
/// Gives read and write access to one I2 localization source.
/// </summary>
public interface ILanguageSourceHolder
{
    I2.Loc.LanguageSourceData LanguageSource { get; set; }
}
