/*
 * Runs zenraRio.IntegrityCheck with version 10.0 on a fresh temporary tree. The tree has an App
 * folder, into which a test may copy the test output's InstallFiles and write Data files, and a
 * Roaming folder where backups go. The result's _success and _log are checked, together with the
 * files left in Data and Roaming. The tests cover four cases: a first install, a migration from a
 * 6.0 layout, a failure without install files, and an unchanged same-version folder. Each test
 * instance has its own folder under the temp path, which Dispose deletes.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;

namespace Tests
{
    public class IntegrityCheckTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so the GUID gives every test a separate
        /// folder.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "ic_" + Guid.NewGuid().ToString("N"));
        private string App => Path.Combine(root, "App") + Path.DirectorySeparatorChar;
        // As PreferencesManager gives it: ending in a separator.
        private string Roaming => Path.Combine(root, "Roaming", "App") + Path.DirectorySeparatorChar;
        /// <summary>
        /// Unlike App and Roaming, Data has no trailing separator.
        /// </summary>
        private string Data => Path.Combine(App, "Data");

        public IntegrityCheckTests()
        {
            // Only App is created here; Data exists only if a test writes to it or the check makes
            // it.
            Directory.CreateDirectory(App);
        }

        public void Dispose()
        {
            // Recursive, so it deletes everything the check wrote under the root.
            Directory.Delete(root, true);
        }

        private void CopyInstallFiles()
        {
            string source = Path.Combine(AppContext.BaseDirectory, "InstallFiles");
            // Copies the whole tree, keeping each file's path relative to InstallFiles. File.Copy
            // throws on an existing target, so a test may call this only once.
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(App, "InstallFiles", Path.GetRelativePath(source, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }

        private void Write(string relative, string text)
        {
            // Paths are relative to Data, and any missing parent folders are created first.
            string path = Path.Combine(Data, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        private static XmlDocument Load(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }

        private zenraRio.IntegrityCheckResult Run()
        {
            return new zenraRio.IntegrityCheck(App, Roaming, new Version(10, 0, 0, 0)).Start();
        }

        [Fact]
        public void FirstInstallFillsDataFromInstallFiles()
        {
            CopyInstallFiles();
            Directory.CreateDirectory(Data);
            // A Data folder without Settings.xml is backed up as "Unknown version" and then
            // replaced.
            File.WriteAllText(Path.Combine(Data, "leftover.txt"), "x");

            zenraRio.IntegrityCheckResult result = Run();

            Assert.True(result._success, result._log);
            Assert.Equal("10.0", Load(Path.Combine(Data, "Settings.xml")).DocumentElement.GetAttribute("version"));
            Assert.True(File.Exists(Path.Combine(Data, "Definition", "Emulators[Mac].xml")));
            Assert.True(File.Exists(Path.Combine(Data, "User", "UserSystems.xml")));
            Assert.False(File.Exists(Path.Combine(Data, "leftover.txt")));
            // The Data folder that was there is backed up in the roaming folder.
            Assert.True(File.Exists(Path.Combine(Roaming, "Backup", "Unknown version", "leftover.txt")));
            Assert.Contains("zenrario started!", result._log);
        }

        [Fact]
        public void UpdateOfAnOldDataFolderRunsTheWholeChain()
        {
            CopyInstallFiles();
            // A 6.0 Data folder: Settings without version, the old GroupSystems/ and UserSystems/ folders.
            Write("Settings.xml", "<Settings><Credentials><Credential name=\"site\" pass=\"secret\" /></Credentials></Settings>");
            Write(Path.Combine("UserSystems", "UserSystems.xml"),
                "<Systems><System name=\"Multi-system (MAME)\" guid=\"arc\" username=\"Arcade\"><Active>True</Active><Emulator>MAME [Script]</Emulator><RomPath>/roms</RomPath></System></Systems>");
            Write(Path.Combine("GroupSystems", "GroupSystems.xml"),
                "<Groups><Group guid=\"g1\"><Active>True</Active><UserName>Shooters</UserName><Systems><System guid=\"arc\" /></Systems><Keys><Key name=\"Genre\" operator=\"=\">shooter</Key></Keys></Group></Groups>");
            Write(Path.Combine("UserSystems", "arc", "xmlout.xml"),
                "<dbase><game name=\"1942\"><description>Nineteen Forty-Two</description></game><game name=\"pacman\"><description>Pac-Man</description></game></dbase>");
            // Favorites hold descriptions. Pac-Man maps to pacman, and Unknown Game, which matches
            // no game, is dropped.
            Write(Path.Combine("UserSystems", "arc", "favorites.ini"), "Pac-Man\nUnknown Game\n");
            Write(Path.Combine("UserSystems", "arc", "tempdb.xml"), "<x />");
            Write(Path.Combine("User", "UserEmulators.xml"), "<Emulators><Emulator name=\"MAME\" path=\"\" /></Emulators>");

            zenraRio.IntegrityCheckResult result = Run();

            Assert.True(result._success, result._log);
            Assert.DoesNotContain("[Error]", result._log);
            Assert.False(Directory.Exists(Path.Combine(Data, "UserSystems")));
            Assert.False(Directory.Exists(Path.Combine(Data, "GroupSystems")));
            Assert.True(File.Exists(Path.Combine(Roaming, "Backup", "6.0.0.0", "Settings.xml")));

            XmlElement settings = Load(Path.Combine(Data, "Settings.xml")).DocumentElement;
            Assert.Equal("10.0", settings.GetAttribute("version"));
            Assert.Equal("en", settings.SelectSingleNode("Languages").Attributes["ui"].Value);
            Assert.NotNull(settings.SelectSingleNode("Display"));
            string pass = settings.SelectSingleNode("Credentials/Credential/@pass").Value;
            Assert.NotEqual("secret", pass);
            // The password must be changed and valid Base64; FromBase64String throws otherwise and
            // fails the test.
            Convert.FromBase64String(pass);

            XmlNode system = Load(Path.Combine(Data, "User", "UserSystems.xml")).DocumentElement.SelectSingleNode("System");
            // The old username becomes the name, and " [Script]" is cut from the emulator.
            Assert.Equal("Arcade", system.Attributes["name"].Value);
            Assert.Equal("MAME", system["Emulator"].InnerText);
            Assert.Equal("True", system["Active"].InnerText);
            Assert.Equal("/roms", system["RomPath"].InnerText);
            // Database, Theme and Prelaunch are added with default values.
            Assert.Equal("False", system["Database"].InnerText);
            Assert.Equal("Base", system["Theme"].InnerText);
            Assert.Equal("0", system.SelectSingleNode("Prelaunch/Data").Attributes["state"].Value);

            XmlNode group = Load(Path.Combine(Data, "User", "UserGroups.xml")).DocumentElement.SelectSingleNode("Group");
            Assert.Equal("Shooters", group["UserName"].InnerText);
            Assert.Equal("Base", group["Theme"].InnerText);
            XmlNodeList keys = group.SelectNodes("Keys/Key");
            // The key order is Title, Favorite, Vertical, Release, Players, Genre, so the old
            // Genre key ends last and Players, at index 4, gets "0".
            Assert.Equal(6, keys.Count);
            Assert.Equal("shooter", keys[5].InnerText);
            Assert.Equal("0", keys[4].InnerText);

            // The game database moved from UserSystems/arc to User/arc and gained hidden,
            // emuselected and vertical.
            XmlNode game = Load(Path.Combine(Data, "User", "arc", "xmlout.xml")).SelectSingleNode("dbase/game[@name='pacman']");
            Assert.Equal("Pac-Man", game["description"].InnerText);
            Assert.Equal("False", game.Attributes["hidden"].Value);
            Assert.Equal("Default", game.Attributes["emuselected"].Value);
            Assert.Equal("False", game["vertical"].InnerText);

            // Favorites: descriptions become names (6.0 to 6.2), then take their folder (7.1 to 7.5).
            Assert.Equal(new[] { "pacman<|>arc" }, File.ReadAllLines(Path.Combine(Data, "User", "arc", "favorites.ini")));
            Assert.False(File.Exists(Path.Combine(Data, "User", "arc", "tempdb.xml")));
        }

        [Fact]
        public void FirstInstallWithoutInstallFilesFails()
        {
            // No InstallFiles and no Data folder, so the install cannot take place.
            zenraRio.IntegrityCheckResult result = Run();

            Assert.False(result._success);
            Assert.Contains("InitInstall > Error while installing 'Data' folder", result._log);
        }

        [Fact]
        public void SameVersionLeavesDataAlone()
        {
            CopyInstallFiles();
            // Settings already at 10.0 means no upgrade runs, even though InstallFiles are
            // present.
            Write("Settings.xml", "<Settings version=\"10.0\"><Languages ui=\"fr\" /></Settings>");

            Assert.True(Run()._success);
            Assert.Equal("fr", Load(Path.Combine(Data, "Settings.xml")).DocumentElement.SelectSingleNode("Languages/@ui").Value);
            // Definition comes only from an install, so its absence shows that nothing was copied.
            Assert.False(Directory.Exists(Path.Combine(Data, "Definition")));
        }
    }
}
