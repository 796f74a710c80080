/*
 * Holds the application paths and the user preferences for the whole run, as a single instance
 * kept across scenes. Awake sets the paths, then loads the install settings file and then the
 * user's settings file. A value in the user's file therefore overrides the install default, and a
 * value absent from it keeps that default. Loading and saving both map each public field of
 * Preferences to the child element of the same name under the root's Preferences element, so
 * renaming a field changes the element it reads and writes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// Singleton kept across scenes: the application paths and the user preferences. The preferences
/// take the InstallFiles Settings.xml values as defaults, then the user's Data/Settings.xml; they
/// are loaded in Awake, before GameManager.Start reads them, and written back by mgPrefs_save.
/// </summary>
public class PreferencesManager : MonoBehaviour
{
    public static PreferencesManager instance;

    // Each path ends with a separator, since callers append file names directly.
    [HideInInspector] public string path_App;
    [HideInInspector] public string path_AppRoaming;
    [HideInInspector] public string path_Data;

    [HideInInspector] public Preferences mgPrefs = new Preferences();

    public class Preferences
    {
        public string system_current;
        public string genre_selected;
        public bool show_userroms;
        public bool show_clones;
        public bool show_favorites;
        public bool reset_settings;
        public int players_number;
        public bool players_sim;
        public bool cleanup_names;
        public bool fade_music;
        public string music_source;
        public string music_folder;
        public string music_radio;
        public string music_sound;
        public float music_volume;
        public float interface_volume;
        public float video_volume;
        public float mame_volume;
        public float ssaver_music_volume;
        public float ssaver_video_volume;
        public int keyrepeat_speed;
        public string ssaver_selected;
        public int ssaver_start;
        public int ssaver_switch;
        public bool ssaver_media_default;
        public string ssaver_media_path;
        public bool snaps_separated;
        public bool video_preview;
        public bool quit_shutdown;
        public int screen_width;
        public int screen_height;
        public bool actionLock_Favorite;
        public bool actionLock_Tagged;
        public bool actionLock_SwitchFav;
        public bool actionLock_PrevSystem;
        public bool actionLock_NextSystem;
        public bool actionLock_Preferences;
        public bool actionLock_Controllers;
        public bool actionLock_Search;
        public bool actionLock_Systems;
        public bool actionLock_Theme;
        public bool actionLock_Menu;
        public string advanced_antialiasing;
        public string advanced_shadow;
        public string advanced_shadowresolution;
        public bool advanced_vsync;
        public bool advanced_showfps;
        public string advanced_showalbumart;
        public float advanced_videoplaydelay;
        public float advanced_musicreductionfactor;
        public bool advanced_hidenotifications;
        public int advanced_launchnumber;
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);

        // With a data path of /game/App_Data, path_App is /game/App_Data/ and path_Data is
        // /game/App_Data/Data/.
        path_App = Application.dataPath + Path.DirectorySeparatorChar;
        path_AppRoaming = Application.persistentDataPath + Path.DirectorySeparatorChar;
        path_Data = path_App + "Data" + Path.DirectorySeparatorChar;

        mgPrefs_load(path_App + "InstallFiles" + Path.DirectorySeparatorChar + "Settings.xml");
        mgPrefs_load(path_Data + "Settings.xml");
    }

    /// <summary>
    /// Reads the Preferences element of a settings file; a missing file, element or unreadable
    /// value leaves the field as it was.
    /// </summary>
    private void mgPrefs_load(string file)
    {
        // A null XmlResolver keeps the parser from fetching external entities or DTDs that a
        // settings file names.
        XmlDocument doc = new XmlDocument { XmlResolver = null };
        try
        {
            doc.Load(file);
        }
        catch (Exception)
        {
            // A missing or malformed file is skipped without a message, leaving every field as the
            // earlier load or its default set it.
            return;
        }

        XmlNode preferences = doc.DocumentElement.SelectSingleNode("Preferences");
        if (preferences == null)
            return;

        foreach (FieldInfo field in typeof(Preferences).GetFields())
        {
            XmlNode node = preferences.SelectSingleNode(field.Name);
            if (node == null)
                continue;
            try
            {
                // Conversion uses the invariant culture, so <music_volume>0.75</music_volume>
                // reads as 0.75 whatever the system locale. A bool takes True or False, and a
                // value such as abc for an int field throws, is logged, and leaves the field
                // unchanged.
                field.SetValue(mgPrefs, Convert.ChangeType(node.InnerText, field.FieldType, CultureInfo.InvariantCulture));
            }
            catch (Exception)
            {
                Debug.LogWarning("Settings.xml: unreadable value for " + field.Name);
            }
        }
    }

    /// <summary>
    /// Writes the preferences into Data/Settings.xml, keeping everything else the file holds.
    /// </summary>
    public void mgPrefs_save()
    {
        string file = path_Data + "Settings.xml";
        XmlDocument doc = new XmlDocument { XmlResolver = null };
        try
        {
            // Before the user file exists, the first save starts from the install file, so the
            // user file also receives whatever else that file holds.
            doc.Load(File.Exists(file) ? file : path_App + "InstallFiles" + Path.DirectorySeparatorChar + "Settings.xml");

            XmlNode preferences = doc.DocumentElement.SelectSingleNode("Preferences") ?? doc.DocumentElement.AppendChild(doc.CreateElement("Preferences"));
            foreach (FieldInfo field in typeof(Preferences).GetFields())
            {
                XmlNode node = preferences.SelectSingleNode(field.Name) ?? preferences.AppendChild(doc.CreateElement(field.Name));
                // Written with the invariant culture so that loading reads the same text back:
                // 0.75 stays 0.75, bools become True or False, and a null string field is written
                // as an empty element.
                node.InnerText = Convert.ToString(field.GetValue(mgPrefs), CultureInfo.InvariantCulture);
            }

            // Saving always targets the user file; a failure here, such as a missing Data folder,
            // or in the load above, is caught and only logged.
            doc.Save(file);
        }
        catch (Exception ex)
        {
            Debug.LogError("Settings.xml could not be saved: " + ex.Message);
        }
    }
}
