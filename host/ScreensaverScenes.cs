namespace Host
{
    /// <summary>
    /// The screensaver scenes.
    /// </summary>
    public static class ScreensaverScenes
    {
        public static void Register()
        {
        }
    }
}
