// Stand-in for the engine's application services: Application (paths and version set by the
// host), Debug and its log events, Screen, Cursor, QualitySettings, SystemInfo and Resources (read
// from the Resources folder beside the program).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>
        /// These are set by the host and start empty (version "1.0"), unlike the engine's read-only
        /// values.
        /// </summary>
        public static string dataPath { get; set; } = "";
        public static string persistentDataPath { get; set; } = "";
        public static string version { get; set; } = "1.0";
        public static bool isEditor { get; set; }
        public static bool isPlaying => true;
        /// <summary>
        /// Reports OSXPlayer until the host sets it, whatever system runs the program.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.OSXPlayer;
        public static readonly List<string> openedURLs = new List<string>();

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        public static void Quit() { EngineLoop.Quit(); }
        public static bool CanStreamedLevelBeLoaded(string levelName) { return SceneManager.IsRegistered(levelName); }
        /// <summary>
        /// Only records the URL; the engine opens it with the system.
        /// </summary>
        public static void OpenURL(string url) { openedURLs.Add(url); }

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
        }

        internal static void Reset()
        {
            logMessageReceived = null;
            logMessageReceivedThreaded = null;
            openedURLs.Clear();
        }
    }

    public static class Debug
    {
        /// <summary>
        /// These three pass an empty stack trace to the log events, where the engine passes one; no
        /// log file is written.
        /// </summary>
        public static void Log(object message) { Application.Log(message?.ToString() ?? "Null", "", LogType.Log); }
        public static void LogWarning(object message) { Application.Log(message?.ToString() ?? "Null", "", LogType.Warning); }
        public static void LogError(object message) { Application.Log(message?.ToString() ?? "Null", "", LogType.Error); }
        public static void LogException(Exception exception) { Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception); }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public struct DisplayInfo
    {
        public string name;
        public int width;
        public int height;
    }

    public static class Screen
    {
        private static Resolution display;

        static Screen() { SetDisplay(1920, 1080); }

        // The display the host gives the program: its size is the current resolution; it offers
        // two thirds of that size and the size itself. The window (width, height) starts at the
        // display's size and is set apart from it by SetResolution.
        public static void SetDisplay(int width, int height)
        {
            display = new Resolution { width = width, height = height, refreshRate = 60 };
            resolutions = new[] { new Resolution { width = width * 2 / 3, height = height * 2 / 3, refreshRate = 60 }, display };
            displays = new List<DisplayInfo> { new DisplayInfo { name = "Display 1", width = width, height = height } };
            Screen.width = width;
            Screen.height = height;
        }

        public static Resolution[] resolutions { get; set; }
        public static List<DisplayInfo> displays { get; set; }
        public static DisplayInfo mainWindowDisplayInfo { get; private set; }
        public static Resolution currentResolution => display;
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // Width and height change at once here; the engine switches at the end of the frame.
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        public static void GetDisplayLayout(List<DisplayInfo> displayLayout)
        {
            displayLayout.Clear();
            displayLayout.AddRange(displays);
        }

        public static AsyncOperation MoveMainWindowTo(ref DisplayInfo display, Vector2Int position)
        {
            // The position is ignored and no window moves; only the display is kept for
            // mainWindowDisplayInfo.
            mainWindowDisplayInfo = display;
            return new AsyncOperation(null);
        }
    }


    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public enum ShadowResolution { Low, Medium, High, VeryHigh }
    public enum ShadowQuality { Disable, HardOnly, All }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
        public static ShadowResolution shadowResolution { get; set; }
        public static ShadowQuality shadows { get; set; }
        public static int vSyncCount { get; set; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed values rather than the machine's, apart from operatingSystem, which comes from
        /// .NET.
        /// </summary>
        public static string graphicsDeviceName => "Stand-in graphics device";
        public static string graphicsDeviceVersion => "0.0";
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static string processorType => "Stand-in processor";
        public static int systemMemorySize => 16384;
    }

    public partial class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset() : this("") { }
        public TextAsset(string text) { data = System.Text.Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] data) { this.data = data; }

        public string text => System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
        public byte[] bytes => data;
    }

    // Resources.Load reads from the Resources folder copied beside the program: a path without
    // its extension names a file (or, for LoadAll, a folder of files).
    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        private static string FindFile(string path)
        {
            string full = Path.Combine(root, path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            string file = FindFile(path);
            return file == null ? null : FromFile(file, type);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(root, path.Replace('/', Path.DirectorySeparatorChar));
            List<T> list = new List<T>();
            if (Directory.Exists(dir))
                foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
                    if (FromFile(file, typeof(T)) is T item) list.Add(item);
            return list.ToArray();
        }

        /// <summary>
        /// Frees nothing here.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(null); }

        private static Object FromFile(string file, Type type)
        {
            byte[] bytes = File.ReadAllBytes(file);
            Object asset;
            // Only text assets, textures, sprites and audio clips are built from the file's bytes;
            // any other type gets a new blank instance, where the engine would load the asset's
            // data.
            if (type == typeof(TextAsset)) asset = new TextAsset(bytes);
            else if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(bytes);
                asset = tex;
            }
            else if (type == typeof(Sprite))
            {
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(bytes);
                asset = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
            else if (type == typeof(AudioClip)) asset = AudioClip.FromWav(bytes);
            else asset = (Object)Activator.CreateInstance(type, true);
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }
}
