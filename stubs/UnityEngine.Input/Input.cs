// Stand-in for the engine's legacy input (UnityEngine.Input): the characters typed this frame,
// fed by the host through Rewired.HostInput, and the mouse axes (no mouse is fed: they stay 0).
namespace UnityEngine
{
    public static class Input
    {
        // The characters typed during this frame; "" when none.
        public static string inputString { get; internal set; } = "";

        // Legacy axes: nothing moves the mouse here, so every axis reads 0.
        public static float GetAxis(string axisName)
        {
            return 0f;
        }
    }
}
