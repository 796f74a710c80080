// Stand-in for I2 Localization's LanguageSourceData (I2.Loc): the scripts only hold one and use the
// separator of term categories.
namespace I2.Loc
{
    public class LanguageSourceData
    {
        public static char[] CategorySeparators = "/\\".ToCharArray();
    }
}
