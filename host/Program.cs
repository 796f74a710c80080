using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The start: does the engine's part. It loads the main scene, then runs frames and reads
    /// commands from standard input, one a line (see Execute).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // "--web CATALOGUE [PORT]": runs the replacement of the outside web services instead.
            if (args.Length > 1 && args[0] == "--web")
            {
                WebServices.Server web = new WebServices.Server(args[1], args.Length > 2 ? int.Parse(args[2]) : 0);
                Console.WriteLine("Web services replacement at " + web.Url + " (use it as http_proxy)");
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }

            // "--screen WIDTHxHEIGHT": the display's size (1920x1080 when not given).
            int screen = Array.IndexOf(args, "--screen");
            string display = screen >= 0 ? args[screen + 1] : "1920x1080";
            args = args.Where((a, i) => screen < 0 || (i != screen && i != screen + 1)).ToArray();

            string appFolder = Path.GetFullPath(args.Length > 0 ? args[0] : AppContext.BaseDirectory);
            string roaming = Path.Combine(appFolder, "Roaming", "App");
            Scenes.Start(appFolder, roaming, InstalledVersion(), false, PrintError, display);
            // When the program quits on its own, its last screen is printed.
            bool asked = false;
            EngineLoop.Quitting += () => { if (!asked) Console.Write(Screen()); };
            // As in the engine, the first frame runs before any input.
            EngineLoop.Frame();

            string line;
            while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
            {
                asked = line.Trim() == "quit";
                Execute(line.Trim(), Console.Out);
            }

            asked = true;
            if (!EngineLoop.QuitRequested)
                Application.Quit();
            return 0;
        }

        // The version the build's own InstallFiles Settings.xml carries.
        public static string InstalledVersion()
        {
            XmlDocument settings = new XmlDocument { XmlResolver = null };
            settings.Load(Path.Combine(AppContext.BaseDirectory, "InstallFiles", "Settings.xml"));
            return settings.DocumentElement.GetAttribute("version");
        }

        private static void PrintError(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Error || type == LogType.Exception)
                Console.Error.WriteLine("[" + type + "] " + condition);
        }

        /// <summary>
        /// One command: an input action's name presses it for one frame ("UIVertical-" for the
        /// negative direction), "hold NAME SECONDS", "type TEXT", "point PATH" (the pointer moves
        /// onto the object at that path), "wait SECONDS", "screen" (prints the active texts and
        /// images), "quit".
        /// </summary>
        public static void Execute(string command, TextWriter output)
        {
            if (command == "")
                return;

            string[] parts = command.Split(new[] { ' ' }, 2);
            string argument = parts.Length > 1 ? parts[1] : "";
            switch (parts[0])
            {
                case "quit":
                    Application.Quit();
                    break;
                case "screen":
                    output.Write(Screen());
                    break;
                case "wait":
                    EngineLoop.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "point":
                    UnityEngine.EventSystems.EventSystem.current.MovePointer(GameObject.Find(argument));
                    EngineLoop.Frames(2);
                    break;
                case "type":
                    HostInput.Type(argument);
                    EngineLoop.Frames(argument.Length + 1);
                    break;
                case "hold":
                    string[] hold = argument.Split(' ');
                    float seconds = float.Parse(hold[1], CultureInfo.InvariantCulture);
                    HostInput.Hold(hold[0], seconds);
                    EngineLoop.Run(seconds + EngineLoop.FrameStep * 2f);
                    break;
                default:
                    HostInput.Press(command);
                    EngineLoop.Frames(2);
                    break;
            }
        }

        /// <summary>
        /// What the screen shows: each active text, and each shown image with what it shows, by
        /// object path.
        /// </summary>
        public static string Screen()
        {
            StringBuilder screen = new StringBuilder();
            foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
            {
                string shows = null;
                if (c is Text text && text.enabled)
                    shows = text.text;
                else if (c is TMPro.TMP_Text tmp && tmp.enabled)
                    shows = tmp.text;
                else if (c is Image image && image.enabled)
                    shows = "<image" + (image.sprite != null ? " " + image.sprite.name : "") + ">";
                else if (c is RawImage raw && raw.enabled && raw.texture != null)
                    shows = raw.texture.renderedText != null ? "[" + raw.texture.renderedText + "]" : "<image " + raw.texture.name + ">";

                if (!string.IsNullOrEmpty(shows))
                    screen.AppendLine(PathOf(c.transform) + ": " + shows);
            }
            return screen.ToString();
        }

        private static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }
    }
}
