using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// An app folder of its own for a test (InstallFiles, and a Data folder as a first install
    /// leaves it), started through the host's scene builders.
    /// </summary>
    public sealed class TestApp : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "app_" + Guid.NewGuid().ToString("N"));
        public string App => Path.Combine(Root, "App") + Path.DirectorySeparatorChar;
        public string Roaming => Path.Combine(Root, "Roaming", "App") + Path.DirectorySeparatorChar;
        public string Data => Path.Combine(App, "Data") + Path.DirectorySeparatorChar;

        // The guids of the NES and SNES systems in InstallFiles' UserSystems.xml.
        public const string Nes = "6f0d1f0e-3b1a-4c2e-9a51-0a0000000002";
        public const string Snes = "6f0d1f0e-3b1a-4c2e-9a51-0a0000000003";

        // No test reaches outside this machine: unless a test starts the replacement of the web
        // services, the web and the online check go to a local port nothing listens on.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void StayOnThisMachine()
        {
            WebReplacement.PointAt(WebReplacement.ClosedPort());
        }

        // The errors and exceptions the program logged.
        public readonly List<string> Errors = new List<string>();

        public TestApp(bool installed = true)
        {
            CopyFolder(Path.Combine(AppContext.BaseDirectory, "InstallFiles"), Path.Combine(App, "InstallFiles"));
            if (installed)
            {
                CopyFolder(Path.Combine(App, "InstallFiles"), Data);
                // Past the first two starts, whose welcome opens the Controllers panel.
                SetPref("advanced_launchnumber", "2");
            }
        }

        public void Dispose()
        {
            UnityEngine.EngineLoop.Reset();
            Directory.Delete(Root, true);
        }

        private static void CopyFolder(string source, string target)
        {
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(target, Path.GetRelativePath(source, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy, true);
            }
        }

        /// <summary>
        /// Activates a system of UserSystems.xml with a ROM folder holding the given files.
        /// </summary>
        public string AddSystem(string name, params string[] roms)
        {
            string romPath = Path.Combine(Root, "roms", name);
            Directory.CreateDirectory(romPath);
            foreach (string rom in roms)
                File.WriteAllText(Path.Combine(romPath, rom), "");

            string file = Path.Combine(Data, "User", "UserSystems.xml");
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            XmlNode system = doc.SelectSingleNode("/Systems/System[@name='" + name + "']");
            system["Active"].InnerText = "True";
            system["RomPath"].InnerText = romPath;
            doc.Save(file);
            return system.Attributes["guid"].Value;
        }

        /// <summary>
        /// Sets a preference in Data/Settings.xml.
        /// </summary>
        public void SetPref(string name, string value)
        {
            string file = Path.Combine(Data, "Settings.xml");
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            doc.SelectSingleNode("/Settings/Preferences/" + name).InnerText = value;
            doc.Save(file);
        }

        /// <summary>
        /// Sets a system's value (a child element of its System in UserSystems.xml).
        /// </summary>
        public void SetSystem(string name, string element, string value)
        {
            string file = Path.Combine(Data, "User", "UserSystems.xml");
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            doc.SelectSingleNode("/Systems/System[@name='" + name + "']/" + element).InnerText = value;
            doc.Save(file);
        }

        /// <summary>
        /// Makes the emulator a shell script that writes its arguments, one a line, to the file
        /// "launched" in the app folder.
        /// </summary>
        public string SetEmulatorScript(string emulator)
        {
            string script = Path.Combine(Root, "emulator.sh");
            File.WriteAllText(script, "#!/bin/sh\nfor a in \"$@\"; do echo \"$a\"; done > \"" + Path.Combine(Root, "launched") + "\"\n");
            File.SetUnixFileMode(script, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            string file = Path.Combine(Data, "User", "UserEmulators.xml");
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            ((XmlElement)doc.SelectSingleNode("/Emulators/Emulator[@name='" + emulator + "']")).SetAttribute("path", script);
            doc.Save(file);
            return Path.Combine(Root, "launched");
        }

        // The display's size, as the host's --screen gives it.
        public string Display = "1920x1080";

        public void Start(float seconds = 5f)
        {
            Host.Scenes.Start(App, Roaming, Host.Program.InstalledVersion(), true, (condition, stackTrace, type) =>
            {
                if (type == LogType.Error || type == LogType.Exception)
                    Errors.Add(condition + "\n" + stackTrace);
            }, Display);
            EngineLoop.Run(seconds);
        }

        public string Screen()
        {
            return Host.Program.Screen();
        }

        public void Do(string command)
        {
            Host.Program.Execute(command, TextWriter.Null);
        }
    }
}
