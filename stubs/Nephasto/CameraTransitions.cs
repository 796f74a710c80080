// Stand-in for Nephasto Camera Transitions (Nephasto.CameraTransitionsAsset): nothing is drawn. A
// transition enables the destination camera, runs for its time in simulated time on the scene's
// TransitionManager, then disables the source camera. A transition started while another runs
// finishes that one first.
using System;
using UnityEngine;

namespace Nephasto.CameraTransitionsAsset
{
    public enum Easing { Linear }

    public class TransitionManager : MonoBehaviour
    {
        public static TransitionManager Instance { get; private set; }

        [NonSerialized] private Camera from;
        [NonSerialized] private Camera to;
        [NonSerialized] private float endTime;
        [NonSerialized] private bool running;
        [NonSerialized] private bool hooked;

        private void Awake()
        {
            if (Instance == null) Instance = this;
        }

        private void OnDestroy()
        {
            if (Instance == this) Instance = null;
            Hook(false);
        }

        internal static void Run(Camera from, Camera to, float duration)
        {
            TransitionManager manager = Instance;
            if (manager == null)
            {
                Switch(from, to);
                return;
            }
            if (manager.running) manager.Finish();
            manager.from = from;
            manager.to = to;
            manager.endTime = Time.time + Mathf.Max(0f, duration);
            manager.running = true;
            if (to != null) to.enabled = true;
            manager.Hook(true);
        }

        private void Tick()
        {
            if (this == null || !running)
            {
                Hook(false);
                return;
            }
            if (Time.time >= endTime) Finish();
        }

        private void Finish()
        {
            running = false;
            Hook(false);
            Switch(from, to);
        }

        private static void Switch(Camera from, Camera to)
        {
            if (to != null) to.enabled = true;
            if (from != null && from != to) from.enabled = false;
        }

        private void Hook(bool on)
        {
            if (on == hooked) return;
            hooked = on;
            if (on) EngineLoop.Updated += Tick;
            else EngineLoop.Updated -= Tick;
        }
    }

    // Starts the blend from one camera to the other; the easings do not change the outcome.
    public static class TransitionSimple
    {
        public static void Start(Camera from, Camera to, float time, bool reverse, Easing easingIn, Easing easingOut)
        {
            TransitionManager.Run(from, to, time);
        }
    }

    public static class TransitionCube
    {
        public static void Start(Camera from, Camera to, float time) { TransitionManager.Run(from, to, time); }
    }

    public static class TransitionFadeToColor
    {
        public static void Start(Camera from, Camera to, float time) { TransitionManager.Run(from, to, time); }
    }

    public static class TransitionFold
    {
        public static void Start(Camera from, Camera to, float time) { TransitionManager.Run(from, to, time); }
    }

    public static class TransitionGate
    {
        public static void Start(Camera from, Camera to, float time) { TransitionManager.Run(from, to, time); }
    }

    public static class TransitionPageCurl
    {
        public static void Start(Camera from, Camera to, float time) { TransitionManager.Run(from, to, time); }
    }

    public static class TransitionPixelate
    {
        public static void Start(Camera from, Camera to, float time) { TransitionManager.Run(from, to, time); }
    }

    public static class TransitionRadial
    {
        public static void Start(Camera from, Camera to, float time) { TransitionManager.Run(from, to, time); }
    }

    public static class TransitionSmoothCircle
    {
        public static void Start(Camera from, Camera to, float time) { TransitionManager.Run(from, to, time); }
    }

    public static class TransitionSmoothLine
    {
        public static void Start(Camera from, Camera to, float time) { TransitionManager.Run(from, to, time); }
    }

    public static class TransitionSwap
    {
        public static void Start(Camera from, Camera to, float time) { TransitionManager.Run(from, to, time); }
    }

    public static class TransitionWarpWave
    {
        public static void Start(Camera from, Camera to, float time) { TransitionManager.Run(from, to, time); }
    }

    public static class TransitionCrossZoom
    {
        public static void Start(Camera from, Camera to, float time) { TransitionManager.Run(from, to, time); }
    }

    public static class TransitionWipe
    {
        public static void Start(Camera from, Camera to, float time) { TransitionManager.Run(from, to, time); }
    }

    public static class TransitionSchwifty
    {
        public static void Start(Camera from, Camera to, float time) { TransitionManager.Run(from, to, time); }
    }
}
