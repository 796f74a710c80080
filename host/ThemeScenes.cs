namespace Host
{
    /// <summary>
    /// The scenes of the themes other than Base.
    /// </summary>
    public static class ThemeScenes
    {
        public static void Register()
        {
        }
    }
}
