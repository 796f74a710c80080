/*
 * Checks the application's Data folder and migrates it before the main app runs, returning an
 * IntegrityCheckResult that holds a success flag and a text log. Start builds the Data,
 * InstallFiles and Backup paths and makes sure Data exists and is writable. It then reads the
 * version attribute of Data/Settings.xml: with no readable version it clears Data and copies
 * InstallFiles into it, otherwise UpdateProcess runs a fixed sequence of per-file migrations. Each
 * migration walks a chain of version steps from the installed version up to 10.0, applying
 * embedded XSLT stylesheets where the schema changed, and falls back to the shipped copy when a
 * step fails. Every step shares the path fields, the result_log builder and result_fatalerror, and
 * the public Update_ methods rely on Start having filled the paths first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Security.Cryptography;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace zenraRio
{
    /// <summary>
    /// Holds the paths and the log for one check run. result_log is never cleared, so calling Start
    /// twice on one instance appends the second run's entries to the first run's text.
    /// </summary>
    public class IntegrityCheck
    {
        #region VARIABLES

        /// <summary>
        /// Root folder that holds Data and InstallFiles; Start joins those subfolder names onto it.
        /// </summary>
        private string path_App;
        /// <summary>
        /// Created by Start if absent; its parent folder, not this folder, receives the Backup
        /// subfolder.
        /// </summary>
        private string path_AppRoaming;
        /// <summary>
        /// Version the updater brings; UpdateProcess compares it with the version stored in
        /// Settings.xml to decide whether anything needs migrating.
        /// </summary>
        private Version version_Updater;
        /// <summary>
        /// Ends with a separator, so the rest of the class appends file and folder names by plain
        /// concatenation, as in path_Data + "Settings.xml".
        /// </summary>
        private string path_Data;
        /// <summary>
        /// Shipped default files, also ending in a separator; the source for a first install, for
        /// the Definition and Scripts refresh and for every fallback copy.
        /// </summary>
        private string path_InstallFiles;
        /// <summary>
        /// Backup root next to the roaming folder; TreatDataFolder copies Data into a subfolder
        /// here named after the installed version.
        /// </summary>
        private string path_Backup;
        /// <summary>
        /// Returned by Start when a step fails; each step that returns false first replaces it with
        /// a result carrying the log up to that moment.
        /// </summary>
        private IntegrityCheckResult result_fatalerror;
        /// <summary>
        /// Used to build every subfolder path so the class works with either separator style.
        /// </summary>
        readonly char pathSeparator = Path.DirectorySeparatorChar;
        /// <summary>
        /// Every Log method appends here, and Start hands its text back on success.
        /// </summary>
        private StringBuilder result_log = new StringBuilder();

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Hidden so an instance can't be built from outside without the two paths and the version
        /// that Start needs.
        /// </summary>
        private IntegrityCheck() { }

        /// <summary>
        /// Only stores the arguments; no folder or file is touched until Start runs.
        /// </summary>
        public IntegrityCheck(string _path_App, string _path_AppRoaming, Version _version_Updater)
        {
            path_App = _path_App;
            path_AppRoaming = _path_AppRoaming;
            version_Updater = _version_Updater;
        }

        #endregion

        #region START PROCESS

        /// <summary>
        /// Steps run in a fixed order, and each fatal check returns result_fatalerror at once; only
        /// when every step reports success does it return a fresh result holding the complete log.
        /// </summary>
        public IntegrityCheckResult Start()
        {
            // The banner and the three values below open every log, so a returned log always shows
            // which paths and version the run used.
            LogInfo(Environment.NewLine + "==========================" + Environment.NewLine + "zenrario started!" + Environment.NewLine + "==========================");
            LogInfo("Application Path : " + path_App);
            LogInfo("Roaming Path : " + path_AppRoaming);
            LogInfo("Application Version : " + version_Updater.ToString());

            // Default failure with no log; every step that returns false overwrites it with a
            // result that carries the log gathered so far.
            result_fatalerror = new IntegrityCheckResult { _success = false, _log = null };

            // Combining with a name that ends in the separator gives, for an app folder /opt/app,
            // the path /opt/app/Data/, which later string concatenation depends on.
            path_Data = Path.Combine(path_App, string.Format("Data{0}", pathSeparator));
            path_InstallFiles = Path.Combine(path_App, string.Format("InstallFiles{0}", pathSeparator));
            // Example: a roaming path /home/u/app gives /home/u/Backup/; if the roaming path
            // itself ends in a separator, GetDirectoryName returns that same folder and Backup
            // lands inside it instead.
            path_Backup = string.Format("{0}{1}Backup{2}", Path.GetDirectoryName(path_AppRoaming), pathSeparator, pathSeparator);

            // Create Roaming folder
            try
            {
                // A failure here is only logged and Start carries on, because the steps below read
                // and write under Data and Backup rather than this folder.
                if (!Directory.Exists(path_AppRoaming)) Directory.CreateDirectory(path_AppRoaming);
            }
            catch (Exception ex)
            {
                LogError(ex, "");
            }

            // Check if Data folder exists
            if (!CheckDataFolderExists()) return result_fatalerror;

            // Check if 1st install or update
            Version version_installed = CheckInstallOrUpdate();

            // Init or Update
            if (version_installed == null)
            {
                // Null comes back only when Settings.xml is missing, unreadable or has no Settings
                // element; a Settings element without a version attribute counts as 6.0 and takes
                // the update branch instead.
                if (!InitInstall()) return result_fatalerror;
            }
            else
            {
                // UpdateProcess returns true without changes when the updater is not newer than
                // the installed data.
                if (!UpdateProcess(version_installed)) return result_fatalerror;
            }

            // The log text is copied here, so entries written afterwards don't appear in this
            // result.
            return new IntegrityCheckResult { _success = true, _log = result_log.ToString() };
        }

        #endregion

        #region CHECK FOLDERS

        /// <summary>
        /// Creates Data when it is absent, then proves it is writable by creating a throwaway file.
        /// On either failure it logs the first error, stores a failure result with the log and
        /// returns false, which makes Start stop.
        /// </summary>
        private bool CheckDataFolderExists()
        {
            string errorMsg = "";
            // Replaced by the caught exception whenever an error message is set, so LogError below
            // receives the real cause.
            Exception errorEx = new Exception();

            // Check if folder already exists
            if (!Directory.Exists(path_Data))
            {
                // CreateDirectory also builds any missing parent folders of Data.
                try { Directory.CreateDirectory(path_Data); }
                catch (Exception exData)
                {
                    errorMsg = "DataFolder_Create_Error";
                    errorEx = exData;
                }
            }

            // Check if it has rights to write in it
            // Only test if it didn't have errors previously
            if (errorMsg == "")
            {
                // Skipped after a failed create, so only the first failure is reported.
                try
                {
                    // Create a random file to test writing
                    string dummyFile = Path.Combine(path_Data, Path.GetRandomFileName());
                    // DeleteOnClose removes the file as soon as the using block disposes its
                    // handle, so the write test leaves nothing in Data.
                    using (File.Create(dummyFile, 1, FileOptions.DeleteOnClose)) { }
                }
                catch (Exception exData)
                {
                    errorMsg = "DataFolder_WriteTo_Error";
                    errorEx = exData;
                }
            }

            // Both failures end up here, where the message chosen above tells which test failed.
            if (errorMsg != "")
            {
                LogError(errorEx, errorMsg);
                result_fatalerror = new IntegrityCheckResult { _success = false, _log = result_log.ToString() };
                return false;
            }

            return true;
        }

        /// <summary>
        /// Streams Settings.xml and takes the version from the first Settings element met. It
        /// returns null when the file can't be opened or parsed, or when no such element appears
        /// before the end.
        /// </summary>
        private Version CheckInstallOrUpdate()
        {
            Version version_installed = null;

            try
            {
                // With XmlResolver set to null, no external resource that the file references is
                // fetched while it is read.
                using (var reader = new XmlTextReader(path_Data + "Settings.xml") { XmlResolver = null })
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            if (reader.Name == "Settings")
                            {
                                // A missing attribute is read as 6.0, the oldest version that the
                                // migration chains start from.
                                string vString = reader.GetAttribute("version") ?? "6.0";
                                Version vSettings = new Version(vString);
                                version_installed = new Version(vSettings.Major, vSettings.Minor, vSettings.Build == -1 ? 0 : vSettings.Build, vSettings.Revision == -1 ? 0 : vSettings.Revision);
                                // Stops at the first Settings element, so the rest of the file is
                                // never read.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, a malformed version string included, leaves the result null,
                // which Start treats as a first install.
                LogError(ex, "CheckInstallOrUpdate > Error while reading current 'Settings.xml' file");
            }

            // Null here sends Start to InitInstall, which backs up and clears whatever Data
            // already holds.
            return version_installed;
        }

        /// <summary>
        /// Prepares Data for a first install (null version) or for the update steps. A non-empty
        /// Data folder is backed up first; then it is either emptied or its old folder layout is
        /// reshaped into the User folder. Exceptions are logged and swallowed, so callers go on
        /// whatever happens here.
        /// </summary>
        private void TreatDataFolder(Version version)
        {
            try
            {
                string vString = version == null ? "Unknown version" : version.ToString();
                // Only top-level entries are listed; the same arrays are reused below to empty the
                // folder.
                string[] defFiles = Directory.GetFiles(path_Data);
                string[] defFolders = Directory.GetDirectories(path_Data);
                // An empty Data folder is not backed up.
                if ((defFiles.Length != 0) | (defFolders.Length != 0))
                {
                    // Backup previous 'Data' folder
                    if (!DirectoryCopy(path_Data, string.Format("{0}{1}{2}", path_Backup, vString, pathSeparator))) {
                        // DirectoryCopy returns false when a folder can't be created or a file
                        // copy fails with anything other than a missing file.
                        LogError("TreatDataFolder > Error while backing up previous 'Data' folder");
                        // On a first install, a failed backup stops here so the existing contents
                        // are kept rather than deleted; on an update the migration carries on.
                        if (version == null) return;
                    }
                }

                // A null version means a first install. Everything in Data is deleted here unless
                // its backup failed, and InitInstall then copies the defaults into it.
                if (version == null)
                {
                    // Erase 'Data' folder
                    foreach (string file in defFiles) System.IO.File.Delete(file);
                    // Subfolders are removed recursively, leaving Data empty for the InstallFiles
                    // copy that follows in InitInstall.
                    foreach (string dir in defFolders) Directory.Delete(dir, true);
                    // The reshaping below only concerns updates.
                    return;
                }

                // Erase folders not needed
                if (Directory.Exists(path_Data + "BaseSystems"))
                {
                    // BaseSystems is dropped outright and not carried into the User layout.
                    Directory.Delete(path_Data + "BaseSystems", true);
                }

                // Change old folders into new one
                if (Directory.Exists(path_Data + "GroupSystems"))
                {
                    // Move custom GroupSystems in default GroupSystems
                    if (System.IO.File.Exists(string.Format("{0}GroupSystems{1}GroupSystems.xml", path_Data, pathSeparator)))
                    {
                        // GroupSystems.xml becomes User/UserGroups.xml. Overwrite is false, so an
                        // existing UserGroups.xml is kept and FileCopy logs the copy exception.
                        // The source is deleted either way, so the folder copy below doesn't carry
                        // it into User under its old name.
                        FileCopy(string.Format("{0}GroupSystems{1}GroupSystems.xml", path_Data, pathSeparator), string.Format("{0}User{1}UserGroups.xml", path_Data, pathSeparator), false);
                        System.IO.File.Delete(string.Format("{0}GroupSystems{1}GroupSystems.xml", path_Data, pathSeparator));
                    }
                    // Whatever else GroupSystems holds merges into User, overwriting same-named
                    // files, before the old folder is removed.
                    DirectoryCopy(path_Data + "GroupSystems", path_Data + "User");
                    Directory.Delete(path_Data + "GroupSystems", true);
                }
                // Same move for UserSystems: its main file becomes User/UserSystems.xml and the
                // remaining contents merge into User.
                if (Directory.Exists(path_Data + "UserSystems"))
                {
                    if (System.IO.File.Exists(string.Format("{0}UserSystems{1}UserSystems.xml", path_Data, pathSeparator)))
                    {
                        FileCopy(string.Format("{0}UserSystems{1}UserSystems.xml", path_Data, pathSeparator), string.Format("{0}User{1}UserSystems.xml", path_Data, pathSeparator), false);
                        System.IO.File.Delete(string.Format("{0}UserSystems{1}UserSystems.xml", path_Data, pathSeparator));
                    }
                    DirectoryCopy(path_Data + "UserSystems", path_Data + "User");
                    Directory.Delete(path_Data + "UserSystems", true);
                }
            }
            catch (Exception ex)
            {
                // The message doesn't say which sub-step threw; the exception details logged with
                // it do.
                LogError(ex, "TreatDataFolder > Error while treating 'Data' folder");
            }
        }

        #endregion

        #region PROCESS INSTALL

        /// <summary>
        /// First-install path: clears Data after backing it up, then copies the whole InstallFiles
        /// tree into it. Only a failure of that copy is fatal.
        /// </summary>
        private bool InitInstall()
        {
            // Install Data folder
            TreatDataFolder(null);
            // Also fails when InstallFiles doesn't exist, since DirectoryCopy refuses a missing
            // source.
            if (!DirectoryCopy(path_InstallFiles, path_Data))
            {
                LogError("InitInstall > Error while installing 'Data' folder");
                result_fatalerror = new IntegrityCheckResult { _success = false, _log = result_log.ToString() };
                return false;
            }

            // Data now mirrors InstallFiles, including a Settings.xml that the next run reads its
            // version from.
            return true;
        }

        #endregion

        #region PROCESS UPDATE

        /// <summary>
        /// Runs each migration against the installed version in a fixed order. TreatDataFolder goes
        /// first so the later steps find their files under Data/User. Steps returning false end the
        /// update with result_fatalerror already set, while the XmlOut, TempDB and .ini steps only
        /// log.
        /// </summary>
        private bool UpdateProcess(Version version_installed)
        {
            // Check if updater is using the same Data folder as installed application version
            if (version_Updater.CompareTo(version_installed) < 1) return true;

            // First : treat 'Data' folder to ease the next steps
            TreatDataFolder(version_installed);

            // Read-only files
            if (!Update_ReadOnlyFiles()) return false;

            // Settings
            if (!Update_Settings(version_installed)) return false;

            // User Systems
            if (!Update_UserSystems(version_installed)) return false;

            // User Groups
            if (!Update_UserGroups(version_installed)) return false;

            // User Emulators
            if (!Update_UserEmulators(version_installed)) return false;

            // XmlOut
            Update_XmlOut(version_installed);

            // TempDB
            Update_TempDB();

            // Ini files
            Update_IniFiles(version_installed);

            // Extra
            if (!Extra(version_installed)) return false;

            // Reaching here means every fatal step either migrated its file or fell back to the
            // shipped copy.
            return true;
        }

        /// <summary>
        /// Replaces Definition and Scripts in Data with fresh copies from InstallFiles, and failing
        /// to copy either one is fatal. The three single files that follow only log on failure.
        /// </summary>
        public bool Update_ReadOnlyFiles()
        {
            // Erase 'Definition' and 'Scripts' folder
            try
            {
                // A delete error, such as the folder not existing, is ignored because the copy
                // below recreates the folder.
                Directory.Delete(path_Data + "Definition", true);
            }
            catch (Exception) { /* No error */ }

            try
            {
                Directory.Delete(path_Data + "Scripts", true);
            }
            catch (Exception) { /* No error */ }

            // Copy new 'Definition' and 'Scripts' folder
            if (!DirectoryCopy(path_InstallFiles + "Definition", path_Data + "Definition"))
            {
                // DirectoryCopy fails when InstallFiles/Definition is missing, so a broken install
                // stops the update here.
                LogError("Update_ReadOnlyFiles > Error while updating 'Definition' folder");
                result_fatalerror = new IntegrityCheckResult { _success = false, _log = result_log.ToString() };
                return false;
            }

            if (!DirectoryCopy(path_InstallFiles + "Scripts", path_Data + "Scripts"))
            {
                LogError("Update_ReadOnlyFiles > Error while updating 'Scripts' folder");
                result_fatalerror = new IntegrityCheckResult { _success = false, _log = result_log.ToString() };
                return false;
            }

            // Don't do anything on error, read-only files will be copied if needed by the main app
            if (!FileCopy(string.Format("{0}Sounds{1}ReadMe.txt", path_InstallFiles, pathSeparator), string.Format("{0}Sounds{1}ReadMe.txt", path_Data, pathSeparator), true))
            {
                // Overwrite was true for this copy, so a failure means the source or the
                // destination couldn't be reached.
                LogError(string.Format("Update_ReadOnlyFiles > Error while updating 'Sounds{0}ReadMe.txt' file", pathSeparator));
            }

            // Overwrite is false, so an existing copy is kept; FileCopy then logs the exception
            // and this line adds its own entry.
            if (!FileCopy(path_InstallFiles + "mgalaxy.gif", path_Data + "mgalaxy.gif", false))
            {
                LogError("Update_ReadOnlyFiles > Error while updating 'mgalaxy.gif' file");
            }

            // Same rule: an existing file in Data is left alone and the copy error is only logged.
            if (!FileCopy(path_InstallFiles + "RadioStations_VideoGames.xml", path_Data + "RadioStations_VideoGames.xml", false))
            {
                LogError("Update_ReadOnlyFiles > Error while updating 'RadioStations_VideoGames.xml' file");
            }

            // Returns true even when the single-file copies above failed.
            return true;
        }

        /// <summary>
        /// Migrates Data/Settings.xml from the installed version v up to 10.0 through a chain of
        /// steps, each guarded by the version string the previous step left. Steps with a schema
        /// change run an embedded stylesheet; the rest only bump the root's version attribute. On
        /// any failure the shipped Settings.xml replaces the user's copy, and only a failed
        /// replacement is fatal.
        /// </summary>
        public bool Update_Settings(Version v)
        {
            // Load XML data 
            bool result = true;
            string errorMsg = "";
            Exception errorEx = new Exception();
            string xmlVersion = v.ToString();
            XmlDocument xd = new XmlDocument();
            try
            {
                using (XmlTextReader reader = new XmlTextReader(path_Data + "Settings.xml") { XmlResolver = null })
                {
                    // A load failure skips every step below and goes straight to the fallback
                    // copy.
                    xd.Load(reader);
                }
            }
            catch (Exception ex)
            {
                // Keeps the exception so the fallback log entry shows the parse error.
                errorEx = ex;
                errorMsg = "Update_Settings > Error while loading previous 'Settings.xml' file";
                result = false;
            }

            // Update Settings from v6.0 to v6.2
            if (result & (xmlVersion == "6.0.0.0"))
            {
                // TransformXML returns null on failure, so the null check below is the only error
                // signal.
                xd = TransformXML(xd, "MappingMapToSettingsv6_2.xslt");
                if (xd != null)
                {
                    xmlVersion = "6.2.0.0";
                    // The version is stored in two-part form; CheckInstallOrUpdate pads it back to
                    // four parts on the next run.
                    xd.DocumentElement.Attributes["version"].Value = "6.2";
                }
                else
                {
                    errorMsg = "Update_Settings > Error while updating previous 'Settings.xml' file to 6.2 schema";
                    result = false;
                }
            }

            // Steps without a schema change only advance the version, so an installed 6.2 falls
            // through to the 7.0 transform below.
            if (result & (xmlVersion == "6.2.0.0"))
            {
                xmlVersion = "6.3.0.0";
                xd.DocumentElement.Attributes["version"].Value = "6.3";
            }

            // Update Settings from v6.3 to v7.0
            if (result & (xmlVersion == "6.3.0.0"))
            {
                // Once result is false, every later guard is false, so the chain stops at the
                // first failed transform.
                xd = TransformXML(xd, "MappingMapToSettingsv7_0.xslt");
                if (xd != null)
                {
                    xmlVersion = "7.0.0.0";
                    xd.DocumentElement.Attributes["version"].Value = "7.0";
                }
                else
                {
                    errorMsg = "Update_Settings > Error while updating previous 'Settings.xml' file to 7.0 schema";
                    result = false;
                }
            }

            if (result & (xmlVersion == "7.0.0.0"))
            {
                xmlVersion = "7.1.0.0";
                xd.DocumentElement.Attributes["version"].Value = "7.1";
            }

            if (result & (xmlVersion == "7.1.0.0"))
            {
                xmlVersion = "7.5.0.0";
                xd.DocumentElement.Attributes["version"].Value = "7.5";
            }

            if (result & (xmlVersion == "7.5.0.0"))
            {
                xmlVersion = "7.6.0.0";
                xd.DocumentElement.Attributes["version"].Value = "7.6";
            }

            // Update Settings from v7.6 to v8.0
            if (result & (xmlVersion == "7.6.0.0"))
            {
                xd = TransformXML(xd, "MappingMapToSettings_v8_0.xslt");
                if (xd != null)
                {
                    xmlVersion = "8.0.0.0";
                    xd.DocumentElement.Attributes["version"].Value = "8.0";
                }
                else
                {
                    errorMsg = "Update_Settings > Error while updating previous 'Settings.xml' file to 8.0 schema";
                    result = false;
                }
            }

            // Update Settings from v8.0 to v8.5
            if (result & (xmlVersion == "8.0.0.0"))
            {
                xd = TransformXML(xd, "MappingMapToSettings_v8_5.xslt");
                if (xd != null)
                {
                    // Passwords are encrypted only on this step, so a file already at 8.5 or later
                    // is not encrypted a second time.
                    xd = Update_Settings_85(xd);
                    xmlVersion = "8.5.0.0";
                    xd.DocumentElement.Attributes["version"].Value = "8.5";
                }
                else
                {
                    errorMsg = "Update_Settings > Error while updating previous 'Settings.xml' file to 8.5 schema";
                    result = false;
                }
            }

            // No schema change from 8.5 to 9.0, only the stored version moves.
            if (result & (xmlVersion == "8.5.0.0"))
            {
                xmlVersion = "9.0.0.0";
                xd.DocumentElement.Attributes["version"].Value = "9.0";
            }

            // Update Settings from v9.0 to v10.0
            if (result & (xmlVersion == "9.0.0.0"))
            {
                // Last step of the chain; a file that reaches 10.0 is saved below.
                xd = TransformXML(xd, "MappingMapToSettings_v10_0.xslt");
                if (xd != null)
                {
                    xmlVersion = "10.0.0.0";
                    xd.DocumentElement.Attributes["version"].Value = "10.0";
                }
                else
                {
                    errorMsg = "Update_Settings > Error while updating previous 'Settings.xml' file to 10.0 schema";
                    result = false;
                }
            }

            if (result)
            {
                try
                {
                    // Overwrites the user's file in place; the old content survives only in the
                    // Backup copy made by TreatDataFolder.
                    xd.Save(path_Data + "Settings.xml");
                }
                catch (Exception ex)
                {
                    errorEx = ex;
                    errorMsg = "Update_Settings > Error while saving updated 'Settings.xml' file";
                    result = false;
                }
            }

            // On failure, copy new Settings
            if (!result)
            {
                // The user's settings are dropped in favour of the shipped default, and the log
                // records why.
                LogError(errorEx, errorMsg);
                // Overwrite is true so the default replaces the failed file.
                if (!FileCopy(path_InstallFiles + "Settings.xml", path_Data + "Settings.xml", true))
                {
                    LogError("Update_Settings > Error while replacing 'Settings.xml' file");
                    result_fatalerror = new IntegrityCheckResult { _success = false, _log = result_log.ToString() };
                    return false;
                }
            }

            // Also reached after a successful fallback copy, so a replaced file still counts as
            // success.
            return true;
        }

        /// <summary>
        /// Same chain shape for User/UserSystems.xml, but no version attribute is written: the
        /// chain only tracks the version in a local variable. Transforms run at 6.2, 7.0, 7.6 and
        /// 8.0; the remaining steps change nothing in the file. Any failure replaces it with the
        /// shipped copy.
        /// </summary>
        public bool Update_UserSystems(Version v)
        {
            // Load XML data
            bool result = true;
            string errorMsg = "";
            string xmlVersion = v.ToString();
            XmlDocument xd = new XmlDocument();
            try
            {
                using (XmlTextReader reader = new XmlTextReader(string.Format("{0}User{1}UserSystems.xml", path_Data, pathSeparator)) { XmlResolver = null })
                {
                    xd.Load(reader);
                }
            }
            catch (Exception)
            {
                // Only the message is kept here, so the log shows no exception details for this
                // file.
                errorMsg = "Update_UserSystems > Error while loading previous 'UserSystems.xml' file";
                result = false;
            }

            // Update UserSystems from v6.0 to v6.2
            if (result & (xmlVersion == "6.0.0.0"))
            {
                // Each transform builds a new document from the previous one, so xd is the latest
                // stage after every step.
                xd = TransformXML(xd, "MappingMapToUserSystemsv6_2.xslt");
                if (xd != null)
                {
                    xmlVersion = "6.2.0.0";
                }
                else
                {
                    errorMsg = "Update_UserSystems > Error while updating previous 'UserSystems.xml' file to 6.2 schema";
                    result = false;
                }
            }

            if (result & (xmlVersion == "6.2.0.0"))
            {
                xmlVersion = "6.3.0.0";
            }

            // Update UserSystems from v6.3 to v7.0
            if (result & (xmlVersion == "6.3.0.0"))
            {
                xd = TransformXML(xd, "MappingMapToUserSystemsv7_0.xslt");
                if (xd != null)
                {
                    xmlVersion = "7.0.0.0";
                }
                else
                {
                    errorMsg = "Update_UserSystems > Error while updating previous 'UserSystems.xml' file to 7.0 schema";
                    result = false;
                }
            }

            if (result & (xmlVersion == "7.0.0.0"))
            {
                xmlVersion = "7.1.0.0";
            }

            if (result & (xmlVersion == "7.1.0.0"))
            {
                // Two plain bumps in a row, so an installed 7.0 or 7.1 both land on the 7.6
                // transform below.
                xmlVersion = "7.5.0.0";
            }

            // Update UserSystems from v7.5 to v7.6
            if (result & (xmlVersion == "7.5.0.0"))
            {
                // Unlike Settings.xml, this file gets a transform at 7.6.
                xd = TransformXML(xd, "MappingMapToUserSystemsv7_6.xslt");
                if (xd != null)
                {
                    xmlVersion = "7.6.0.0";
                }
                else
                {
                    errorMsg = "Update_UserSystems > Error while updating previous 'UserSystems.xml' file to 7.6 schema";
                    result = false;
                }
            }

            // Update UserSystems from v7.6 to v8.0
            if (result & (xmlVersion == "7.6.0.0"))
            {
                // Its output is read later by Extra, which renames systems and emulators in the
                // saved file.
                xd = TransformXML(xd, "MappingMapToUserSystems_v8_0.xslt");
                if (xd != null)
                {
                    xmlVersion = "8.0.0.0";
                }
                else
                {
                    errorMsg = "Update_UserSystems > Error while updating previous 'UserSystems.xml' file to 8.0 schema";
                    result = false;
                }
            }

            if (result & (xmlVersion == "8.0.0.0"))
            {
                xmlVersion = "8.5.0.0";
            }

            // Update UserSystems from v8.5 to v9.0
            if (result & (xmlVersion == "8.5.0.0"))
            {
                // These last two steps only advance the local version; the file content is left as
                // the 8.0 transform produced it.
                xmlVersion = "9.0.0.0";
            }

            // Update UserSystems from v9.0 to v10.0
            if (result & (xmlVersion == "9.0.0.0"))
            {
                xmlVersion = "10.0.0.0";
            }

            if (result)
            {
                try
                {
                    // Saved even when no step applied, so the file is rewritten through
                    // XmlDocument either way.
                    xd.Save(string.Format("{0}User{1}UserSystems.xml", path_Data, pathSeparator));
                }
                catch (Exception)
                {
                    errorMsg = "Update_UserSystems > Error while saving updated 'UserSystems.xml' file";
                    result = false;
                }
            }

            if (!result)
            {
                // Load, transform and save failures all end here with their last message.
                LogError(errorMsg);
                // The shipped copy comes from InstallFiles/User, so a missing default makes the
                // whole update fatal.
                if (!FileCopy(string.Format("{0}User{1}UserSystems.xml", path_InstallFiles, pathSeparator), string.Format("{0}User{1}UserSystems.xml", path_Data, pathSeparator), true))
                {
                    LogError("Update_UserSystems > Error while replacing 'UserSystems.xml' file");
                    result_fatalerror = new IntegrityCheckResult { _success = false, _log = result_log.ToString() };
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Chain for User/UserGroups.xml; stylesheets run only at 8.5 and 10.0, and every earlier
        /// step just advances the local version. A failure replaces the file with the shipped copy.
        /// </summary>
        public bool Update_UserGroups(Version v)
        {
            // Load XML data
            bool result = true;
            string errorMsg = "";
            string xmlVersion = v.ToString();
            XmlDocument xd = new XmlDocument();
            try
            {
                using (XmlTextReader reader = new XmlTextReader(string.Format("{0}User{1}UserGroups.xml", path_Data, pathSeparator)) { XmlResolver = null })
                {
                    xd.Load(reader);
                }
            }
            catch (Exception)
            {
                errorMsg = "Update_UserGroups > Error while loading previous 'UserGroups.xml' file";
                result = false;
            }

            // Versions from 6.0 to 7.6 have no change for this file, so they fall straight through
            // to the 8.0 guard.
            if (result & (xmlVersion == "6.0.0.0"))
            {
                xmlVersion = "6.2.0.0";
            }

            if (result & (xmlVersion == "6.2.0.0"))
            {
                xmlVersion = "6.3.0.0";
            }

            if (result & (xmlVersion == "6.3.0.0"))
            {
                xmlVersion = "7.0.0.0";
            }

            if (result & (xmlVersion == "7.0.0.0"))
            {
                xmlVersion = "7.1.0.0";
            }

            if (result & (xmlVersion == "7.1.0.0"))
            {
                xmlVersion = "7.5.0.0";
            }

            if (result & (xmlVersion == "7.5.0.0"))
            {
                xmlVersion = "7.6.0.0";
            }

            if (result & (xmlVersion == "7.6.0.0"))
            {
                xmlVersion = "8.0.0.0";
            }

            // Update UserGroups from v8.0 to v8.5
            if (result & (xmlVersion == "8.0.0.0"))
            {
                // The first real change for this file; an installed 8.0 starts here.
                xd = TransformXML(xd, "MappingMapToUserGroups_v8_5.xslt");
                if (xd != null)
                {
                    xmlVersion = "8.5.0.0";
                }
                else
                {
                    errorMsg = "Update_Settings > Error while updating previous 'UserGroups.xml' file to 8.5 schema";
                    result = false;
                }
            }

            if (result & (xmlVersion == "8.5.0.0"))
            {
                xmlVersion = "9.0.0.0";
            }

            // Update UserGroups from v9.0 to v10.0
            if (result & (xmlVersion == "9.0.0.0"))
            {
                // An installed 8.5 or 9.0 reaches this step through the bump above.
                xd = TransformXML(xd, "MappingMapToUserGroups_v10_0.xslt");
                if (xd != null)
                {
                    xmlVersion = "10.0.0.0";
                }
                else
                {
                    errorMsg = "Update_Settings > Error while updating previous 'UserGroups.xml' file to 10.0 schema";
                    result = false;
                }
            }

            if (result)
            {
                try
                {
                    // Written back to the path it was read from under Data/User.
                    xd.Save(string.Format("{0}User{1}UserGroups.xml", path_Data, pathSeparator));
                }
                catch (Exception)
                {
                    errorMsg = "Update_UserGroups > Error while saving updated 'UserGroups.xml' file";
                    result = false;
                }
            }

            if (!result)
            {
                // Logs the last recorded message before replacing the file.
                LogError(errorMsg);
                if (!FileCopy(string.Format("{0}User{1}UserGroups.xml", path_InstallFiles, pathSeparator), string.Format("{0}User{1}UserGroups.xml", path_Data, pathSeparator), true))
                {
                    LogError("Update_UserGroups > Error while replacing 'UserGroups.xml' file");
                    result_fatalerror = new IntegrityCheckResult { _success = false, _log = result_log.ToString() };
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Every step here is only a version bump, so for a readable file the effect is to load and
        /// save it again. A file that fails to load or save is replaced by the shipped copy, and
        /// only a failed replacement is fatal.
        /// </summary>
        public bool Update_UserEmulators(Version v)
        {
            // Load XML data
            bool result = true;
            string errorMsg = "";
            string xmlVersion = v.ToString();
            XmlDocument xd = new XmlDocument();
            try
            {
                using (XmlTextReader reader = new XmlTextReader(string.Format("{0}User{1}UserEmulators.xml", path_Data, pathSeparator)) { XmlResolver = null })
                {
                    xd.Load(reader);
                }
            }
            catch (Exception)
            {
                errorMsg = "Update_UserEmulators > Error while loading previous 'UserEmulators.xml' file";
                result = false;
            }

            // The chain mirrors the other files so a future schema change can be slotted in at its
            // version.
            if (result & (xmlVersion == "6.0.0.0"))
            {
                xmlVersion = "6.2.0.0";
            }

            if (result & (xmlVersion == "6.2.0.0"))
            {
                xmlVersion = "6.3.0.0";
            }

            if (result & (xmlVersion == "6.3.0.0"))
            {
                xmlVersion = "7.0.0.0";
            }

            if (result & (xmlVersion == "7.0.0.0"))
            {
                xmlVersion = "7.1.0.0";
            }

            if (result & (xmlVersion == "7.1.0.0"))
            {
                xmlVersion = "7.5.0.0";
            }

            if (result & (xmlVersion == "7.5.0.0"))
            {
                xmlVersion = "7.6.0.0";
            }

            if (result & (xmlVersion == "7.6.0.0"))
            {
                xmlVersion = "8.0.0.0";
            }

            if (result & (xmlVersion == "8.0.0.0"))
            {
                xmlVersion = "8.5.0.0";
            }

            if (result & (xmlVersion == "8.5.0.0"))
            {
                xmlVersion = "9.0.0.0";
            }

            if (result & (xmlVersion == "9.0.0.0"))
            {
                xmlVersion = "10.0.0.0";
            }

            if (result)
            {
                try
                {
                    // The save rewrites the file through XmlDocument without changing its content.
                    xd.Save(string.Format("{0}User{1}UserEmulators.xml", path_Data, pathSeparator));
                }
                catch (Exception)
                {
                    errorMsg = "Update_UserEmulators > Error while saving updated 'UserEmulators.xml' file";
                    result = false;
                }
            }

            if (!result)
            {
                // The message says whether loading or saving failed.
                LogError(errorMsg);
                if (!FileCopy(string.Format("{0}User{1}UserEmulators.xml", path_InstallFiles, pathSeparator), string.Format("{0}User{1}UserEmulators.xml", path_Data, pathSeparator), true))
                {
                    LogError("Update_UserEmulators > Error while replacing 'UserEmulators.xml' file");
                    result_fatalerror = new IntegrityCheckResult { _success = false, _log = result_log.ToString() };
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Finds every xmlout.xml at any depth under Data/User and migrates each one on its own;
        /// one file's failure doesn't stop the others.
        /// </summary>
        public void Update_XmlOut(Version version)
        {
            // Update xmlout.xml files
            string[] xmlOutFiles = Directory.GetFiles(string.Format("{0}User{1}", path_Data, pathSeparator), "xmlout.xml", SearchOption.AllDirectories);
            foreach (var file in xmlOutFiles)
            {
                // Each file gets the same installed version, since all of them came from that
                // install.
                Update_XmlOut_Item(file, version);
            }
        }

        /// <summary>
        /// Same chain shape as the other XML files, with stylesheets at 6.2, 8.0, 8.5 and 10.0. A
        /// failing file is deleted rather than replaced from InstallFiles, and nothing is returned
        /// to the caller.
        /// </summary>
        public void Update_XmlOut_Item(string filePath, Version v)
        {
            // Load XML data
            bool result = true;
            string errorMsg = "";
            string xmlVersion = v.ToString();
            XmlDocument xd = new XmlDocument();
            try
            {
                using (XmlTextReader reader = new XmlTextReader(filePath) { XmlResolver = null })
                {
                    xd.Load(reader);
                }
            }
            catch (Exception)
            {
                // The path is part of the message because many files share this name.
                errorMsg = "Update_XmlOut_Item > Error while loading " + filePath + " file";
                result = false;
            }

            // The 6.0 stylesheet for this file has a different name pattern (no underscore) from
            // the later ones; the resource name must match exactly.
            if (result & (xmlVersion == "6.0.0.0"))
            {
                xd = TransformXML(xd, "MappingMapToxmloutv6_2.xslt");
                if (xd != null)
                {
                    xmlVersion = "6.2.0.0";
                }
                else
                {
                    errorMsg = "Update_XmlOut_Item > Error while updating " + filePath + " file to 6.2 schema";
                    result = false;
                }
            }

            if (result & (xmlVersion == "6.2.0.0"))
            {
                xmlVersion = "6.3.0.0";
            }

            if (result & (xmlVersion == "6.3.0.0"))
            {
                xmlVersion = "7.0.0.0";
            }

            if (result & (xmlVersion == "7.0.0.0"))
            {
                xmlVersion = "7.1.0.0";
            }

            if (result & (xmlVersion == "7.1.0.0"))
            {
                xmlVersion = "7.5.0.0";
            }

            if (result & (xmlVersion == "7.5.0.0"))
            {
                xmlVersion = "7.6.0.0";
            }

            // Update xmlout.xml files from v7.6 to v8.0
            if (result & (xmlVersion == "7.6.0.0"))
            {
                // Versions 6.2 to 7.5 fall through to this transform.
                xd = TransformXML(xd, "MappingMapToxmlout_v8_0.xslt");
                if (xd != null)
                {
                    xmlVersion = "8.0.0.0";
                }
                else
                {
                    errorMsg = "Update_XmlOut_Item > Error while updating " + filePath + " file to 8.0 schema";
                    result = false;
                }
            }

            // Update xmlout.xml files from v8.0 to v8.5
            if (result & (xmlVersion == "8.0.0.0"))
            {
                // Runs right after the 8.0 transform when starting from 7.6 or earlier.
                xd = TransformXML(xd, "MappingMapToxmlout_v8_5.xslt");
                if (xd != null)
                {
                    xmlVersion = "8.5.0.0";
                }
                else
                {
                    errorMsg = "Update_XmlOut_Item > Error while updating " + filePath + " file to 8.5 schema";
                    result = false;
                }
            }

            if (result & (xmlVersion == "8.5.0.0"))
            {
                xmlVersion = "9.0.0.0";
            }

            // Update xmlout.xml files from v9.0 to v10.0
            if (result & (xmlVersion == "9.0.0.0"))
            {
                // Last transform; an installed 8.5 or 9.0 starts here.
                xd = TransformXML(xd, "MappingMapToxmlout_v10_0.xslt");
                if (xd != null)
                {
                    xmlVersion = "10.0.0.0";
                }
                else
                {
                    errorMsg = "Update_XmlOut_Item > Error while updating " + filePath + " file to 10.0 schema";
                    result = false;
                }
            }

            if (result)
            {
                try
                {
                    // Overwrites the file in place.
                    xd.Save(filePath);
                }
                catch (Exception)
                {
                    errorMsg = "Update_XmlOut_Item > Error while saving updated " + filePath + " file";
                    result = false;
                }
            }

            if (!result)
            {
                LogError(errorMsg);
                try
                {
                    // A file that couldn't be migrated is removed instead of left in an older
                    // schema.
                    System.IO.File.Delete(filePath);
                }
                catch (Exception)
                {
                    // The file stays as it was, and the log notes it.
                    LogError("Update_XmlOut_Item > Error while deleting " + filePath + " file");
                }
            }
        }

        /// <summary>
        /// Removes every tempdb.xml under Data/User, whatever the installed version.
        /// </summary>
        public void Update_TempDB()
        {
            // Check all tempdb.xml files
            string[] tempdbFiles = Directory.GetFiles(string.Format("{0}User{1}", path_Data, pathSeparator), "tempdb.xml", SearchOption.AllDirectories);
            foreach (var file in tempdbFiles)
            {
                // Each deletion is handled on its own so one locked file doesn't stop the rest.
                Update_TempDB_Item(file);
            }
        }

        public void Update_TempDB_Item(string filePath)
        {
            // Delete TempDB files
            try
            {
                // File.Delete doesn't throw for a missing file; other errors are only logged.
                File.Delete(filePath);
            }
            catch (Exception)
            {
                LogError("Update_TempDB_Item > Error while deleting " + filePath + " file");
            }
        }

        /// <summary>
        /// Walks the version chain for the .ini files kept in Data/User. Only the 6.0 and 7.1 steps
        /// change files, and a failed step stops the chain. The outcome is logged by those helpers
        /// and not returned.
        /// </summary>
        public void Update_IniFiles(Version v)
        {
            bool result = true;
            string xmlVersion = v.ToString();

            // result starts true, so only the version string decides which step runs first.
            if (result & (xmlVersion == "6.0.0.0"))
            {
                // Runs before the 7.1 step so a 6.0 install gets both rewrites in order: names
                // first, then the folder suffix.
                result = Update_IniFiles_60();
                if (result)
                {
                    xmlVersion = "6.2.0.0";
                }
            }

            if (result & (xmlVersion == "6.2.0.0"))
            {
                xmlVersion = "6.3.0.0";
            }

            if (result & (xmlVersion == "6.3.0.0"))
            {
                xmlVersion = "7.0.0.0";
            }

            if (result & (xmlVersion == "7.0.0.0"))
            {
                xmlVersion = "7.1.0.0";
            }

            // Update .ini files from v7.1 to v7.5
            if (result & (xmlVersion == "7.1.0.0"))
            {
                // An install from 7.1 or earlier reaches this step, so every favorites and last10
                // line gains its folder suffix once.
                result = Update_IniFiles_71();
                if (result)
                {
                    xmlVersion = "7.5.0.0";
                }
            }

            if (result & (xmlVersion == "7.5.0.0"))
            {
                xmlVersion = "7.6.0.0";
            }

            // Update .ini files from v7.6 to v8.0
            if (result & (xmlVersion == "7.6.0.0"))
            {
                xmlVersion = "8.0.0.0";
            }

            if (result & (xmlVersion == "8.0.0.0"))
            {
                xmlVersion = "8.5.0.0";
            }

            if (result & (xmlVersion == "8.5.0.0"))
            {
                xmlVersion = "9.0.0.0";
            }

            // No .ini change after 7.5; the remaining steps only finish the chain.
            if (result & (xmlVersion == "9.0.0.0"))
            {
                xmlVersion = "10.0.0.0";
            }
        }

        /// <summary>
        /// For each folder under Data/User holding an xmlout.xml, maps each game's description to
        /// its name attribute and rewrites favorites.ini, last10.ini and top10.ini to hold names
        /// instead of descriptions. E.g. a game with name abc and description Abc Game turns a
        /// favorites line Abc Game into abc.
        /// </summary>
        public bool Update_IniFiles_60()
        {
            bool result = true;
            string errorMsg = "";

            // Update .ini files from v6.0 to v6.2
            string[] xmlFiles = Directory.GetFiles(string.Format("{0}User{1}", path_Data, pathSeparator), "xmlout.xml", SearchOption.AllDirectories);
            foreach (string xmlFile in xmlFiles)
            {
                // The folder of this xmlout.xml, with a separator so the .ini names can be
                // appended.
                string folderName = Path.GetDirectoryName(xmlFile) + pathSeparator;
                Dictionary<string, string> gamesInfos = new Dictionary<string, string>();

                // Bloc - Load previous XML data
                XmlDocument xd = new XmlDocument { XmlResolver = null };
                try
                {
                    xd.Load(xmlFile);
                    // The path is relative to the document node, so only games under a dbase root
                    // are found.
                    XmlNodeList xnList = xd.SelectNodes("dbase/game");
                    foreach (XmlNode xn in xnList)
                    {
                        // A game without a name attribute or description child throws, which fails
                        // this folder's load.
                        string gName = xn.Attributes["name"].Value;
                        string gDesc = xn.SelectSingleNode("description").InnerText;
                        // The first game with a given description wins, so later games sharing it
                        // map to the first name.
                        if (!gamesInfos.ContainsKey(gDesc))
                        {
                            gamesInfos.Add(gDesc, gName);
                        }
                    }
                }
                catch (Exception)
                {
                    // result is shared across folders, so after this failure the .ini files of
                    // every later folder are skipped too, and only the last message is logged.
                    errorMsg = "Update_IniFiles_Item > (Files from v6.0) Error while loading from 'xmlout.xml' file";
                    result = false;
                }

                // Bloc - Update all .ini
                if (result & (gamesInfos.Count > 0))
                {
                    // One try covers all three files, so an error in one leaves the others of this
                    // folder as they stood at that moment.
                    try
                    {
                        // favorites.ini
                        if (File.Exists(folderName + "favorites.ini"))
                        {
                            // The file is read fully before the writer opens, because the
                            // StreamWriter truncates the same file.
                            List<string> favList = ReadIniFile(folderName + "favorites.ini");
                            // An empty list leaves the file untouched.
                            if (favList.Count > 0)
                            {
                                using (StreamWriter willowfile = new StreamWriter(folderName + "favorites.ini"))
                                {
                                    foreach (string favItem in favList)
                                    {
                                        // Entries with no matching description are dropped from
                                        // the rewritten file.
                                        if (gamesInfos.ContainsKey(favItem))
                                        {
                                            willowfile.WriteLine(gamesInfos[favItem]);
                                        }
                                    }
                                }
                            }
                        }

                        // last10.ini
                        if (File.Exists(folderName + "last10.ini"))
                        {
                            // Same read-then-rewrite as favorites.ini.
                            List<string> last10List = ReadIniFile(folderName + "last10.ini");
                            if (last10List.Count > 0)
                            {
                                using (StreamWriter willowfile = new StreamWriter(folderName + "last10.ini"))
                                {
                                    foreach (string last10Item in last10List)
                                    {
                                        if (gamesInfos.ContainsKey(last10Item))
                                        {
                                            willowfile.WriteLine(gamesInfos[last10Item]);
                                        }
                                    }
                                }
                            }
                        }

                        // top10.ini
                        if (File.Exists(folderName + "top10.ini"))
                        {
                            // Same pattern, with key=description lines.
                            List<string> top10List = ReadIniFile(folderName + "top10.ini");
                            if (top10List.Count > 0)
                            {
                                using (StreamWriter willowfile = new StreamWriter(folderName + "top10.ini"))
                                {
                                    foreach (string top10Item in top10List)
                                    {
                                        // Lines without '=' are dropped.
                                        if (top10Item.Contains("="))
                                        {
                                            // Example: 3=Abc Game becomes 3=abc; only the text
                                            // between the first and second '=' is looked up.
                                            string[] itemArgs = top10Item.Split('=');
                                            if (gamesInfos.ContainsKey(itemArgs[1]))
                                            {
                                                willowfile.WriteLine(itemArgs[0] + "=" + gamesInfos[itemArgs[1]]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // The folder name in the message shows which .ini set failed.
                        errorMsg = "Update_IniFiles_Item > (Files from v6.0) Error while updating .ini files from " + folderName;
                        result = false;
                    }
                }
            }

            // Bloc - Treat errors global
            if (!result)
            {
                // Only the last recorded error is logged, even when several folders failed.
                LogError(errorMsg);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Appends "&lt;|&gt;" and the folder name to every line of favorites.ini and last10.ini in
        /// each direct subfolder of Data/User; top10.ini is left alone. E.g. a line abc in User/Foo
        /// becomes abc&lt;|&gt;Foo.
        /// </summary>
        public bool Update_IniFiles_71()
        {
            bool result = true;
            string errorMsg = "";

            // Update .ini files from v7.1 to v7.5
            string[] prefFolders = Directory.GetDirectories(string.Format("{0}User{1}", path_Data, pathSeparator));
            foreach (string folder in prefFolders)
            {
                // Bloc - Update all .ini
                try
                {
                    // For a folder path without a trailing separator, GetFileName returns the
                    // folder's own name, which is what extension holds.
                    string extension = Path.GetFileName(folder);

                    // favs.ini
                    if (File.Exists(string.Format("{0}{1}favorites.ini", folder, pathSeparator)))
                    {
                        List<string> returnString = new List<string>();
                        // The whole file is read before the writer below truncates it.
                        using (StreamReader streamReader = new StreamReader(string.Format("{0}{1}favorites.ini", folder, pathSeparator)))
                        {
                            for (; ; )
                            {
                                string text = streamReader.ReadLine();
                                if (text == null)
                                {
                                    break;
                                }
                                // Every line gets the suffix, empty lines included.
                                returnString.Add(text + "<|>" + extension);
                            }
                        }

                        using (StreamWriter streamWriter = new StreamWriter(string.Format("{0}{1}favorites.ini", folder, pathSeparator)))
                        {
                            foreach (var returnItem in returnString) streamWriter.WriteLine(returnItem);
                        }
                    }

                    // last10.ini
                    if (File.Exists(string.Format("{0}{1}last10.ini", folder, pathSeparator)))
                    {
                        // Same rewrite as favorites.ini.
                        List<string> returnString = new List<string>();
                        using (StreamReader streamReader = new StreamReader(string.Format("{0}{1}last10.ini", folder, pathSeparator)))
                        {
                            for (; ; )
                            {
                                string text = streamReader.ReadLine();
                                if (text == null)
                                {
                                    break;
                                }
                                returnString.Add(text + "<|>" + extension);
                            }
                        }

                        using (StreamWriter streamWriter = new StreamWriter(string.Format("{0}{1}last10.ini", folder, pathSeparator)))
                        {
                            foreach (var returnItem in returnString) streamWriter.WriteLine(returnItem);
                        }
                    }
                }
                catch (Exception)
                {
                    // Unlike the 6.0 step, later folders are still processed after a failure here;
                    // only the last message survives.
                    errorMsg = "Update_IniFiles_Item > (Files from v7.1) Error while updating .ini files from " + folder;
                    result = false;
                }
            }

            // Bloc - Treat errors global
            if (!result)
            {
                // The false return stops the remaining steps of Update_IniFiles' chain.
                LogError(errorMsg);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Replaces the pass attribute of each Credentials/Credential under the root with its
        /// encrypted form. Any exception silently ends the loop, leaving the remaining passwords as
        /// they were, and the same document object is returned either way.
        /// </summary>
        public XmlDocument Update_Settings_85(XmlDocument xd)
        {
            try
            {
                XmlNodeList credentialsList = xd.DocumentElement.SelectNodes("Credentials/Credential");
                foreach (XmlNode credential in credentialsList)
                {
                    // A credential with no pass attribute throws here, which stops the loop at
                    // that credential.
                    credential.Attributes["pass"].Value = Encrypt_Settings_85(credential.Attributes["pass"].Value);
                }
            }
            catch (Exception)
            {
            }

            return xd;
        }

        /// <summary>
        /// Encrypts the text's UTF-16 bytes with AES, using a key and IV derived by PBKDF2 from the
        /// fixed passphrase and salt below, and returns the Base64 result. On any exception the
        /// input text comes back unchanged.
        /// </summary>
        private string Encrypt_Settings_85(string clearText)
        {
            string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
            // Encoding.Unicode is UTF-16 little-endian, so whatever decrypts this must decode the
            // bytes the same way.
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
            try
            {
                using (Aes encryptor = Aes.Create())
                {
                    // Uses Rfc2898DeriveBytes' default iteration count and hash, which a
                    // decrypting side must match.
                    Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(EncryptionKey, System.Text.Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
                    // The first 32 derived bytes form a 256-bit key and the next 16 the IV; with a
                    // fixed salt, the same text always yields the same output.
                    encryptor.Key = pdb.GetBytes(32);
                    encryptor.IV = pdb.GetBytes(16);
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // Disposing the CryptoStream writes the final padded block into ms, so
                        // ToArray is read only after this block closes.
                        using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            cs.Write(clearBytes, 0, clearBytes.Length);
                        }
                        // Reuses clearText to hold the Base64 result.
                        clearText = Convert.ToBase64String(ms.ToArray());
                    }
                }
            }
            catch (Exception)
            {
            }

            // Either the Base64 text or, after an exception, the original text.
            return clearText;
        }

        /// <summary>
        /// Runs fixes that span files: at the 7.6 step it rewrites system and emulator names in
        /// User/UserSystems.xml. Other steps only advance the local version. Only a failed fallback
        /// copy returns false.
        /// </summary>
        public bool Extra(Version v)
        {
            bool result = true;
            string xmlVersion = v.ToString();

            // Versions 6.0 to 7.5 fall through to the 7.6 step.
            if (result & (xmlVersion == "6.0.0.0"))
            {
                xmlVersion = "6.2.0.0";
            }

            if (result & (xmlVersion == "6.2.0.0"))
            {
                xmlVersion = "6.3.0.0";
            }

            if (result & (xmlVersion == "6.3.0.0"))
            {
                xmlVersion = "7.0.0.0";
            }

            if (result & (xmlVersion == "7.0.0.0"))
            {
                xmlVersion = "7.1.0.0";
            }

            if (result & (xmlVersion == "7.1.0.0"))
            {
                xmlVersion = "7.5.0.0";
            }

            if (result & (xmlVersion == "7.5.0.0"))
            {
                xmlVersion = "7.6.0.0";
            }

            // Update UserSystems from v7.6 to v8.0
            if (result & (xmlVersion == "7.6.0.0"))
            {
                try
                {
                    XmlDocument userSystems = new XmlDocument { XmlResolver = null };
                    userSystems.Load(string.Format("{0}User{1}UserSystems.xml", path_Data, pathSeparator));
                    XmlElement usRootNode = userSystems.DocumentElement;

                    XmlDocument emulatorDefinitions = new XmlDocument { XmlResolver = null };
                    // This one is read from InstallFiles, not Data; failing to load any of the
                    // three files sends the step to the fallback below.
                    emulatorDefinitions.Load(string.Format("{0}Definition{1}Emulators.xml", path_InstallFiles, pathSeparator));
                    XmlElement edRootNode = emulatorDefinitions.DocumentElement;

                    XmlDocument userEmulators = new XmlDocument { XmlResolver = null };
                    userEmulators.Load(string.Format("{0}User{1}UserEmulators.xml", path_Data, pathSeparator));
                    XmlElement ueRootNode = userEmulators.DocumentElement;

                    XmlNodeList xn_usSystems = usRootNode.SelectNodes("System");
                    XmlNodeList xn_edEmulators = edRootNode.SelectNodes("Emulator");

                    if (xn_usSystems.Count > 0)
                    {
                        // Goes through every System child of the root in document order.
                        for (var i = 0; i <= xn_usSystems.Count - 1; i++)
                        {
                            var xn_System = xn_usSystems[i];
                            string systemName = xn_System.Attributes["name"].Value;
                            // Throws when a system has no Emulator child, which sends the whole
                            // file to the fallback.
                            string emulatorName = xn_System["Emulator"].InnerText;
                            // Any system whose name starts with the tested prefix is renamed to
                            // Arcade.
                            if (systemName.StartsWith("Multi-system"))
                            {
                                systemName = "Arcade";
                            }
                            // Only the first matching rule applies, checked in this order.
                            if (emulatorName.Contains(" [Script]"))
                            {
                                emulatorName = emulatorName.Replace(" [Script]", "");
                            }
                            else if (emulatorName.StartsWith("RetroArch ["))
                            {
                                // For Name [Core], splitting on " [" gives Name and Core]; the
                                // second part becomes (Core) after the fixed name, so the result
                                // is the fixed name followed by " (Core)".
                                string[] emuNameArg = emulatorName.Split(new string[] { " [" }, StringSplitOptions.None);
                                emulatorName = "RetroArch";
                                if (emuNameArg.Length > 1)
                                {
                                    emulatorName = emulatorName + " (" + emuNameArg[1].Replace("]", ")");
                                }
                            }
                            else if (emulatorName.StartsWith("Application shortcut"))
                            {
                                emulatorName = "Cmd";
                            }
                            else if (emulatorName == "Gens / GS")
                            {
                                emulatorName = "GENS";
                            }
                            else if (emulatorName.StartsWith("Project 64 "))
                            {
                                // Splitting on "64 " keeps the text after the prefix; a suffix abc
                                // ends up as the fixed name followed by " (abc)".
                                string[] emuNameArg = emulatorName.Split(new string[] { "64 " }, StringSplitOptions.None);
                                emulatorName = "Project 64";
                                if (emuNameArg.Length > 1)
                                {
                                    emulatorName = emulatorName + " (" + emuNameArg[1] + ")";
                                }
                            }
                            else if (emulatorName == "SSF [Script + DTlite]")
                            {
                                emulatorName = "SSF";
                            }
                            // Written back even when neither value changed.
                            xn_System["Emulator"].InnerText = emulatorName;
                            xn_System.Attributes["name"].Value = systemName;
                        }
                    }
                    // Saved in place; the rename happens after Update_UserSystems has already
                    // applied its 8.0 transform to this file.
                    userSystems.Save(string.Format("{0}User{1}UserSystems.xml", path_Data, pathSeparator));

                    // Set only after a successful save, so a fallback leaves the chain at 7.6 and
                    // the later guards skip.
                    xmlVersion = "8.0.0.0";
                }
                catch (Exception)
                {
                    LogError("Extra > Error while conforming previous 'UserSystems.xml' file to 8.0 schema");
                    // The shipped UserSystems.xml replaces the user's file when any part of the
                    // rename fails.
                    if (!FileCopy(string.Format("{0}User{1}UserSystems.xml", path_InstallFiles, pathSeparator), string.Format("{0}User{1}UserSystems.xml", path_Data, pathSeparator), true))
                    {
                        LogError("Extra > Error while replacing 'UserSystems.xml' file");
                        result_fatalerror = new IntegrityCheckResult { _success = false, _log = result_log.ToString() };
                        return false;
                    }
                }
            }

            // No cross-file fixes after 8.0.
            if (result & (xmlVersion == "8.0.0.0"))
            {
                xmlVersion = "8.5.0.0";
            }

            if (result & (xmlVersion == "8.5.0.0"))
            {
                xmlVersion = "9.0.0.0";
            }

            if (result & (xmlVersion == "9.0.0.0"))
            {
                xmlVersion = "10.0.0.0";
            }
            
            // result is never set to false, so this is reached whenever no fallback copy failed.
            return true;
        }

        #endregion

        #region PROCESS TOOLS

        /// <summary>
        /// Loads the named stylesheet from the assembly's embedded resources under the
        /// "IntegrityCheck.XSLT." prefix, runs it over the document passed as sXmlPath into a new
        /// document and returns that. On any failure it logs and returns null, which every caller
        /// checks.
        /// </summary>
        public XmlDocument TransformXML(XmlDocument sXmlPath, string sXslPath)
        {
            try
            {
                XslCompiledTransform transform = new XslCompiledTransform();
                MyXmlUrlResolver resolver = new MyXmlUrlResolver();
                // GetManifestResourceStream returns null for an unknown name; XmlReader.Create
                // then throws, which is caught below, so a misnamed stylesheet also gives null.
                using (Stream xslStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("IntegrityCheck.XSLT." + sXslPath))
                {
                    using (XmlReader transformReader = XmlReader.Create(xslStream))
                    {
                        // TrustedXslt turns on the document() function and embedded script blocks;
                        // the resolver lets imports and document() calls find other embedded
                        // resources by file name.
                        transform.Load(transformReader, XsltSettings.TrustedXslt, resolver);
                    }
                }

                // Sharing the source's name table lets both documents reuse the same atomised
                // element names.
                XmlDocument target = new XmlDocument(sXmlPath.CreateNavigator().NameTable);
                // The writer appends the output under the new document; it must be disposed before
                // target is complete.
                using (XmlWriter writer = target.CreateNavigator().AppendChild())
                {
                    // No argument list is passed, so stylesheet parameters keep their defaults.
                    transform.Transform(sXmlPath, null, writer, resolver);
                }

                // The input document is left as it was; callers replace their reference with this
                // one.
                return target;
            }
            catch (Exception ex)
            {
                LogError(ex, "TransformXML > Error while transforming with " + sXslPath);
                return null;
            }
        }

        /// <summary>
        /// Returns the file's lines in order; on a read error, logs and returns whatever lines were
        /// read before it, possibly none.
        /// </summary>
        public List<string> ReadIniFile(string Path)
        {
            List<string> returnString = new List<string>();
            try
            {
                using (StreamReader streamReader = new StreamReader(Path))
                {
                    for (; ; )
                    {
                        string text = streamReader.ReadLine();
                        if (text == null)
                        {
                            break;
                        }
                        returnString.Add(text);
                    }
                }
                // A missing file also goes through the catch and yields an empty list.
                return returnString;
            }
            catch (Exception ex)
            {
                LogError(ex, "ReadIniFile > Error while reading " + Path + " file");
                return returnString;
            }
        }

        /// <summary>
        /// Creates the destination folder first so copies into a new subfolder such as Data/User/
        /// succeed. Returns false and logs on any failure, including an existing destination when
        /// overwrite is false.
        /// </summary>
        private bool FileCopy(string source, string destination, bool overwrite)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(destination));
                System.IO.File.Copy(source, destination, overwrite);
                return true;
            }
            catch (Exception ex)
            {
                LogError(ex, "FileCopy > Error while copying from " + source + " to " + destination);
                return false;
            }
        }

        /// <summary>
        /// Copy content of a folder in a new location
        /// </summary>
        /// <param name="source">Source folder</param>
        /// <param name="target">Target folder where to copy content of source folder</param>
        /// <returns>False if error</returns>
        private bool DirectoryCopy(string source, string target)
        {
            // A missing source is a failure; InitInstall and Update_ReadOnlyFiles treat it as
            // fatal.
            if (!Directory.Exists(source))
                return false;

            // Depth-first walk with an explicit stack instead of recursion, starting at the source
            // folder itself.
            var stack = new Stack<string>();
            stack.Push(source);

            while (stack.Count > 0)
            {
                // Folder are not needed, Directory.CreateDirectory will handle existing folders
                string[] dirs;
                string[] files;

                // Each folder popped is mirrored under target before its subfolders are pushed.
                string current = stack.Pop();
                try
                {
                    // A folder that can't be listed is skipped together with its whole subtree,
                    // without failing the copy.
                    dirs = Directory.GetDirectories(current);
                }
                catch (Exception)
                {
                    continue;
                }

                try
                {
                    // Same skip for a folder whose files can't be listed.
                    files = Directory.GetFiles(current);
                }
                catch (Exception)
                {
                    continue;
                }

                // Create folder
                try
                {
                    // Target paths swap the source prefix for target, e.g. source A/ and target B/
                    // turn A/x/f.txt into B/x/f.txt.
                    Directory.CreateDirectory(current.Replace(source, target));
                    foreach (var file in files)
                    {
                        // Ignore file not found when copying the file to avoid circular dependancies
                        try
                        {
                            // Existing files are overwritten; a file that vanishes between listing
                            // and copying is skipped, while any other copy error fails the whole
                            // call.
                            System.IO.File.Copy(file, file.Replace(source, target), true);
                        }
                        catch (FileNotFoundException) { }
                    }
                }
                catch (Exception)
                {
                    // Files already copied stay in place, so a failed call can leave a partial
                    // copy.
                    return false;
                }

                // Push the subdirectories onto the stack for traversal. 
                // This could also be done before handing the files.
                foreach (var str in dirs)
                    stack.Push(str);
            }

            // True also when some subfolders were skipped because they couldn't be listed.
            return true;
        }

        /// <summary>
        /// Appends a timestamped error line followed by the exception's message, stack trace,
        /// source and throwing method between separator lines.
        /// </summary>
        public void LogError(Exception ex, string s)
        {
            // In a custom format, '/' and ':' become the current culture's separators and tt its
            // AM/PM designator, with hh giving a 12-hour clock.
            string vLog = string.Format("[{0}] [Error] {1}{2}", DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt"), s, System.Environment.NewLine);
            vLog += "-----------------------------------------------------------" + System.Environment.NewLine;
            vLog += string.Format("Message: {0}", ex.Message) + System.Environment.NewLine;
            vLog += string.Format("StackTrace: {0}", ex.StackTrace) + System.Environment.NewLine;
            vLog += string.Format("Source: {0}", ex.Source) + System.Environment.NewLine;
            // TargetSite is null for an exception that was never thrown, such as the placeholder
            // exceptions created before a try.
            vLog += string.Format("TargetSite: {0}", (ex.TargetSite == null ? "" : ex.TargetSite.Name)) + System.Environment.NewLine;
            vLog += "-----------------------------------------------------------" + System.Environment.NewLine;
            // vLog already ends in a newline, so AppendLine leaves a blank line after each entry.
            result_log.AppendLine(vLog);
        }

        /// <summary>
        /// Same timestamp line as above without exception details; used where only a message is
        /// kept.
        /// </summary>
        public void LogError(string s)
        {
            string vLog = string.Format("[{0}] [Error] {1}{2}", DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt"), s, System.Environment.NewLine);
            result_log.AppendLine(vLog);
        }

        /// <summary>
        /// Same format tagged Info; only Start's opening lines use it.
        /// </summary>
        public void LogInfo(string s)
        {
            string vLog = string.Format("[{0}] [Info] {1}{2}", DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt"), s, System.Environment.NewLine);
            result_log.AppendLine(vLog);
        }

        #endregion

        #region DUMMY CLASS

        /// <summary>
        /// Serves stylesheet imports and document() targets from embedded resources, matched by
        /// file name; anything not embedded goes to the normal XmlUrlResolver.
        /// </summary>
        private class MyXmlUrlResolver : XmlUrlResolver
        {
            public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
            {
                Assembly a = Assembly.GetExecutingAssembly();
                // Scans the resource names in the order the assembly lists them and takes the
                // first match.
                foreach (string resourceName in a.GetManifestResourceNames())
                {
                    // Matching is by the suffix '.' plus the file name, whatever the folder
                    // prefix; e.g. a request for common.xslt finds IntegrityCheck.XSLT.common.xslt
                    // but not IntegrityCheck.XSLT.xcommon.xslt.
                    if (resourceName.EndsWith("." + Path.GetFileName(absoluteUri.OriginalString)))
                    {
                        Stream s = a.GetManifestResourceStream(resourceName);
                        // The requested LocalPath becomes the reader's base URI so relative
                        // references inside that resource resolve against it.
                        return XmlReader.Create(new StreamReader(s), null, absoluteUri.LocalPath);
                    }
                }
                // Falls back to the standard resolver for names with no embedded match.
                return base.GetEntity(absoluteUri, role, ofObjectToReturn);
            }
        }

        #endregion
    }
}
