/*
 * Runs a game-launcher frontend as one persistent singleton: Start runs an integrity check and
 * applies display settings, then a chain of calls loads the emulator, system and group XML files,
 * picks the start system and loads its theme scene, and any failure in that chain calls ErrorQuit
 * and ends the chain. Once the theme is up, LoadGames fills gameDic and gameKeyIndex, the user
 * lists are read, and HiddenRoms and FeedArray build gameIndex, the filtered and title-sorted list
 * that masterIndex points into. Update turns Rewired input into the Action methods, which move
 * masterIndex and redraw through ListUpdate, ScrollUpdate and UiFeed into ThemeSettings.
 * LaunchGame starts the emulator and blocks until it exits. Per-system favorites, tags, last
 * played, top 10, last selection and theme settings are written to path_Data/User/<guid>/ on a
 * system switch and on quit.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Crosstales.ExtensionMethods;
using Crosstales.OnlineCheck;
using DG.Tweening;
using Rewired;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using System.Runtime.InteropServices;
using TMPro;
using System.Xml;

/// <summary>
/// Awake, Start and the text-to-image path use the Inspector-assigned fade image, both cameras, the
/// TextMeshPro block and the FPS text directly, so they must be set on the prefab.
/// </summary>
public class GameManager : MonoBehaviour
{
	#region Variables

	[HeaderAttribute("Fading")]
	public Image fadeOutUIImage;
	/// <summary>
	/// Time in seconds for a full fade: setFadeValues adds deltaTime / fadeSpeed to alpha each
	/// frame, so 0.7 takes about 0.7 s to go from 0 to 1.
	/// </summary>
	public float fadeSpeed = 0.7f;

	[HeaderAttribute("TextToImage")]
	public Camera Cam_TextToImage;
	/// <summary>
	/// In this class it is only passed to DontDestroyOnLoad in Awake.
	/// </summary>
	public Camera Cam_ForBlackStripes;
	/// <summary>
	/// GetsetThemeListFormat sets its font and size from the theme's list settings, and
	/// TextToImageFactory sets its text before each render.
	/// </summary>
	public TextMeshProUGUI TextMeshBlock;

	// Singleton
	public static GameManager instance;

	// Rewired
	public Player player;

	/// <summary>
	/// Created in Start as a 1x1 ARGB32 texture with no mipmaps.
	/// </summary>
	private Texture2D outputTexture;

	/// <summary>
	/// Every loaded system, hidden ones included, and every active user group, keyed by GUID, so
	/// that groups can reference systems that are not shown.
	/// </summary>
	private Dictionary<string, GameSystem> systemDataDic = new Dictionary<string, GameSystem>();
	/// <summary>
	/// Holds only emulators named in both the definition file and UserEmulators.xml, with
	/// ExecutablePath taken from the user file; LoadGames and LaunchGame look emulators up here by
	/// name.
	/// </summary>
	private Dictionary<string, EmulatorDefinition> emuDataDic = new Dictionary<string, EmulatorDefinition>();
	[HideInInspector]
	public List<GameSystem> systemIndex = new List<GameSystem>();
	private Dictionary<string, Game> gameDic = new Dictionary<string, Game>();
	/// <summary>
	/// The same Game objects as gameDic, sorted by Game.KeyComparer; the BinarySearch calls in the
	/// user-list loaders and in GetLastPlayed only work because of that sort.
	/// </summary>
	private List<Game> gameKeyIndex = new List<Game>();
	[HideInInspector]
	public List<string> genreList = new List<string>();
	[HideInInspector]
	public List<string> lastplayed = new List<string>();
	/// <summary>
	/// Ten slots indexed by the position number in top10.ini; an empty string marks a vacant slot
	/// and is written back as "n=".
	/// </summary>
	private string[] top10 = new string[10];
	[HideInInspector]
	public string searchKeyword = "";

	// Selected emu
	[HideInInspector] public int selectedSystemIndex;

	// Game list
	private List<GameEntry> gameIndex = new List<GameEntry>();

	// User folder of the selected system
	private string systemWritingPath;
	/// <summary>
	/// Title of the entry last sent to UiFeed; RestoreSelection searches gameIndex for it, and an
	/// empty value makes it read lastSelected.ini first.
	/// </summary>
	private string lastSelectedTitle;

	// Variable that keeps track of which item is selected
	// Starts at 0; the first item in the list
	[HideInInspector] public int masterIndex;
	/// <summary>
	/// Always gameIndex.Count - 1, so -1 for an empty list; the navigation actions use it as their
	/// upper bound.
	/// </summary>
	[HideInInspector] private int gameIndexMaxIndex;
	/// <summary>
	/// Set by the first ShowStartupMessages call, so the startup messages and the launch counter
	/// run once per session and not on every system switch.
	/// </summary>
	private bool FirstStartMsg;

	/// <summary>
	/// True from LoadSelectedSystem (and the end of Start) until ThemeSceneLoad finishes; while
	/// true, Update ignores input and the screensaver timer.
	/// </summary>
	[HideInInspector] public bool sceneIsLoading;

	/// <summary>
	/// Set once the emulator process exits and cleared 0.5 s later by ReturnFromGame; Update
	/// handles no input while it is true.
	/// </summary>
	[HideInInspector] public bool backFromGame;
	/// <summary>
	/// Also set when the integrity check fails in Start; OnApplicationQuit then skips analytics and
	/// every save.
	/// </summary>
	[HideInInspector] public bool skipSaveOnQuit;

	// List Settings
	[HideInInspector] public ListSettings listSetting = new ListSettings();

	// ThemeSettings
	[HideInInspector] public ThemeSettings ThemeSettings;
	/// <summary>
	/// Country name cached after the first successful lookup; an empty string means it has not been
	/// fetched yet.
	/// </summary>
	private string countryFromWS = "";
	/// <summary>
	/// latFromWS, longFromWS and utcFromWS use float.MaxValue to mean not fetched; GetLatLongUTC
	/// fetches again until all three are set.
	/// </summary>
	private float latFromWS = float.MaxValue;
	private float longFromWS = float.MaxValue;
	private float utcFromWS = float.MaxValue;

	// FPS Display
	[HeaderAttribute("FPS Display")]
	public Text FPS_TextBlock;
	/// <summary>
	/// Frames counted by Update since the last FPSCalc call.
	/// </summary>
	private float loop;
	/// <summary>
	/// Frames per second, recomputed by FPSCalc every updateRateSeconds.
	/// </summary>
	private float FPS;
	private const float updateRateSeconds = 0.5f;
	/// <summary>
	/// FPSOutput uses FPSColoredGreater15 below 15 FPS, FPSColoredGreater29 from 15 up to below 29,
	/// and FPSColoredLess30 at 29 or more; {0:0.} prints the value with no decimals.
	/// </summary>
	private const string FPSColoredGreater15 = "<color=#E57373><b>FPS: {0:0.}</b></color>";
	private const string FPSColoredGreater29 = "<color=#FFB74D><b>FPS: {0:0.}</b></color>";
	private const string FPSColoredLess30 = "<color=#81C784><b>FPS: {0:0.}</b></color>";

	// AutoHideCursor
	private Coroutine AutoHideCursorCoroutine;

	// Screensaver
	[HideInInspector] public bool screensaver_screenSaverActive;
	/// <summary>
	/// The last screensaver folder scan; FeedSsaverFolders checks its state so that a second scan
	/// does not start while one is running.
	/// </summary>
	private TrackedCoroutine fileScanTask;
	/// <summary>
	/// Latest Rewired activity time over all controllers; Update subtracts it from the current
	/// unscaled time to get the idle time.
	/// </summary>
	private double screensaver_lastActiveControllerTime;
	/// <summary>
	/// Non-null while the slideshow screensaver is cycling games.
	/// </summary>
	private Coroutine screensaver_switchGameCoRoutine;

	// Screensaver Custom
	[HideInInspector] public List<string> screensaverCustomFolderFileList = new List<string>();
	/// <summary>
	/// Non-null while FeedSsaverFolders runs, so FeedSsaverCustomFolderList starts only one scan at
	/// a time.
	/// </summary>
	private Coroutine screensaverCustomFolderFileListCoroutine;

	// Pixelcade
	private bool pixelcadeEnabled;
	/// <summary>
	/// One shared client for every sendPixelcade request.
	/// </summary>
	private HttpClient httpClient = new HttpClient();

	// Logger (General)
	private StreamWriter logWriter;
	/// <summary>
	/// False until the first log write of the session; that write truncates mGalaxy.log unless the
	/// existing file is under 128000 bytes, and every write after it appends.
	/// </summary>
	private bool logAppend;

	// Logger (Playlist)
	private StreamWriter playlistLogWriter;
	/// <summary>
	/// Same rule as logAppend for MusicPlaylist.log, with a 64000-byte limit.
	/// </summary>
	private bool playlistLogAppend;

	#endregion
	#region DllImport

	/// <summary>
	/// P/Invoke binding for the SetTopmost entry point of the native library libmacUtilities.
	/// </summary>
	[DllImport("libmacUtilities", EntryPoint = "SetTopmost")]
	public static extern int SetTopmost();

	#endregion
	#region Awake

	// Awake is called when the script instance is being loaded
	void Awake()
	{
		// The first instance becomes the singleton; any later GameManager destroys its own
		// GameObject.
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy(gameObject);

		// SceneTransition loads the "Loading" scene in single mode, which unloads every other
		// scene, so the manager and both cameras are kept alive across loads here.
		DontDestroyOnLoad(gameObject);
		DontDestroyOnLoad(Cam_TextToImage);
		DontDestroyOnLoad(Cam_ForBlackStripes);
	}

	#endregion
	#region Action Methods

	/*!
 * Display next item in the list
 */
	public void ActionDown()
	{
		// ScrollUpdate gets the index of the row entering at the far edge of the visible window:
		// with masterIndex going from 4 to 5 and Margin 3, row 8 is passed.
		if (masterIndex < gameIndexMaxIndex)
		{
			masterIndex++;
			ScrollUpdate(false, masterIndex + listSetting.Margin);
		}
	}

	/*!
* Display previous item in the list
*/
	public void ActionUp()
	{
		// Mirror of ActionDown: the row entering at the top is masterIndex - Margin, which can be
		// negative; ScrollUpdate then sends an empty slot.
		if (masterIndex > 0)
		{
			masterIndex--;
			ScrollUpdate(true, masterIndex - listSetting.Margin);
		}
	}

	/*!
* Display item above in the list (one row up)
*/
	public void ActionLeft()
	{
		// Jumps one row of ColumnCount entries, clamped at 0, and redraws the whole window: with
		// ColumnCount 5 and masterIndex 3 the result is 0.
		if (masterIndex > 0)
		{
			if (masterIndex >= listSetting.ColumnCount)
				masterIndex -= listSetting.ColumnCount;
			else
				masterIndex = 0;

			ListUpdate(masterIndex);
		}
	}

	/*!
* Display item below in the list (one row down)
*/
	public void ActionRight()
	{
		// Jumps one row forward, clamped at the last entry: with gameIndexMaxIndex 10, masterIndex
		// 8 and ColumnCount 5 the result is 10, not 13.
		if (masterIndex < gameIndexMaxIndex)
		{
			if (masterIndex + listSetting.ColumnCount <= gameIndexMaxIndex)
				masterIndex += listSetting.ColumnCount;
			else
				masterIndex = gameIndexMaxIndex;

			ListUpdate(masterIndex);
		}
	}

	/*!
 * Display item on the first row and first column of the list (Home key)
 */
	public void ActionHome()
	{
		masterIndex = 0;
		ListUpdate(masterIndex);
	}

	/*!
* Display item on the last row and first column of the list (End key)
*/
	public void ActionEnd()
	{
		masterIndex = gameIndexMaxIndex;
		ListUpdate(masterIndex);
	}

	/*!
 * Next alphabet
 */
	public void ActionNext()
	{
		// Get current selected letter and keep it in "tmp"
		string tmp = gameIndex[masterIndex].Game.Title.Substring(0, 1).ToUpper();

		// Moves to the first later title whose upper-cased first character differs; if none
		// exists, masterIndex stays put. Titles A, A, B with masterIndex 0 land on 2. An empty
		// title makes Substring throw.
		for (int i = masterIndex + 1; i <= gameIndexMaxIndex; i++)
		{
			if (gameIndex[i].Game.Title.Substring(0, 1).ToUpper() != tmp)
			{
				masterIndex = i;
				break;
			}
		}

		ListUpdate(masterIndex);
	}

	/*!
 * Previous alphabet
 */
	public void ActionPrevious()
	{
		// Indexes 0 and 1 both go to 0. Otherwise it takes the letter of the entry just above and
		// walks up while titles start with it, landing on the first entry of that letter: titles
		// A, B, B, C with masterIndex 3 give tmp "B", set masterIndex to 2, then 1, and stop at
		// the A.
		if (masterIndex <= 1)
		{
			masterIndex = 0;
		}
		else
		{
			// Get current previous letter and keep it in "tmp"
			string tmp = gameIndex[masterIndex - 1].Game.Title.Substring(0, 1).ToUpper();

			for (int i = masterIndex - 1; i >= 0; i += -1)
			{
				if ((gameIndex[i].Game.Title.Substring(0, 1).ToUpper() != tmp))
					break;

				masterIndex = i;
			}
		}

		ListUpdate(masterIndex);
	}

	/*!
 * Set the selected game as favorite
 */
	public void ActionFavorite()
	{
		// The toggle only changes the in-memory Game; saveFavorites writes it on a system switch
		// or quit, and gameIndex is not rebuilt, so a favorites-only list keeps the entry until
		// the next FeedArray.
		Game gameInfo = gameIndex[masterIndex].Game;
		gameInfo.IsFavorite = !gameInfo.IsFavorite;

		AudioManager.instance.playFavorite();
		ThemeSettings.UiElement_Favorite_Update(gameInfo.IsFavorite);
	}

	/*!
 * Set the selected game as Tagged
 */
	public void ActionTagged()
	{
		// Same pattern as ActionFavorite, for the tagged flag and tagged.ini.
		Game gameInfo = gameIndex[masterIndex].Game;
		gameInfo.IsTagged = !gameInfo.IsTagged;

		AudioManager.instance.playTagged();
		ThemeSettings.UiElement_Tagged_Update(gameInfo.IsTagged);
	}

	/*!
 * Launch game
 */
	public void ActionLaunch()
	{
		// Update only calls this when gameIndex is not empty.
		LaunchGame(gameIndex[masterIndex].Game);
	}

	/*!
 * Switch between all games and favorites only
 */
	public void ActionSwitchFav()
	{
		SwitchFavoritesOnly();
	}

	/*!
 * Switch to the previous system
 */
	public void ActionPrevSystem()
	{
		// The old index is passed so that EmuSwitch can save the user lists under the old system's
		// GUID before loading the new one.
		if (selectedSystemIndex > 0)
		{
			int prevSystemIndex = selectedSystemIndex;
			selectedSystemIndex--;
			EmuSwitch(prevSystemIndex);
		}
	}

	/*!
 * Switch to the next system
 */
	public void ActionNextSystem()
	{
		if (selectedSystemIndex < systemIndex.Count - 1)
		{
			int prevSystemIndex = selectedSystemIndex;
			selectedSystemIndex++;
			EmuSwitch(prevSystemIndex);
		}
	}

	/*!
 * Change Background music (radio)
 */
	public void ActionChangeMusic()
	{
		AudioManager.instance.NextSong();
	}

	/*!*
 * Random Game
 */
	public void ActionRandomGame()
	{
		// Random.Next excludes its upper bound, so the index is between 0 and Count - 1; an empty
		// gameIndex gives 0, and ListUpdate then shows the empty-list message.
		System.Random random = new System.Random();

		int randomIndex = 0;
		randomIndex = random.Next(0, gameIndex.Count);

		masterIndex = randomIndex;
		ListUpdate(masterIndex);
	}

	/*!
 * Open Preferences Panel
 */
	public void ActionPreferences()
	{
		PanelManager.instance.openPanel("Preferences");
	}

	/*!
 * Open Controllers Panel
 */
	public void ActionControllers()
	{
		PanelManager.instance.openPanel("Controllers");
	}

	/*!
 * Open Search Panel
 */
	public void ActionSearch()
	{
		PanelManager.instance.openPanel("Search");
	}

	/*!
* Open Top10 Panel
*/
	public void ActionTop10()
	{
		PanelManager.instance.openPanel("Top10");
	}

	/*!
* Open Systems Panel
*/
	public void ActionSystems()
	{
		PanelManager.instance.openPanel("Systems");
	}

	/*!
* Open Theme Panel
*/
	public void ActionTheme()
	{
		PanelManager.instance.openPanel("Theme");
	}

	/*!
* Open Menu Panel
*/
	public void ActionMenu()
	{
		PanelManager.instance.openPanel("Menu");
	}

	public void ActionMinimize()
	{
	}

	/*!
* Capture screen
*/
	public void ActionScreenCapture()
	{
		// Writes at twice the screen resolution (superSize 2) and overwrites the same
		// ScreenCapture.png on every capture.
		ScreenCapture.CaptureScreenshot(PreferencesManager.instance.path_Data + "ScreenCapture.png", 2);
	}

	#endregion
	#region Start

	//  Use this for initialization
	void Start()
	{
		// The integrity check gets the application paths and Application.version padded to four
		// parts by GetIntegrityCheckVersion; when it fails, the log is written, saving on quit is
		// switched off and Lockdown quits, so none of the startup below runs.
		zenraRio.IntegrityCheckResult result = new zenraRio.IntegrityCheck(PreferencesManager.instance.path_App, PreferencesManager.instance.path_AppRoaming, GetIntegrityCheckVersion(Application.version)).Start();
		if (result._success)
		{
			LogRawText(result._log);
		}
		else
		{
			LogRawText(result._log);

			skipSaveOnQuit = true;
			Lockdown(result._log);
			return;
		}

		// Logger
		LogInfo(Environment.NewLine + "================" + Environment.NewLine + "mGalaxy started!" + Environment.NewLine + "================");

		// Set Quality/Rendering Settings
		SetQualitySettings();

		// Set Display
		List<DisplayInfo> displaysLayout = new List<DisplayInfo>();
		// Picks the display whose name equals the Display value in Settings.xml; an empty or
		// unknown name gives -1, which falls back to the first display.
		Screen.GetDisplayLayout(displaysLayout);

		int currentDisplay = displaysLayout.FindIndex(
			delegate (DisplayInfo display)
			{
				return display.name.Equals(GetOutputScreen());
			});

		if (currentDisplay < 0) currentDisplay = 0;

		DisplayInfo selectedDisplay = displaysLayout[currentDisplay];

		// The window is moved to the chosen display before the resolution is applied, so
		// SetResolution acts on that display.
		Screen.MoveMainWindowTo(ref selectedDisplay, Vector2Int.zero);  // Move to right Display

		// SetResolutionSettings must run first: it replaces a saved size the monitor does not list
		// with the current desktop size, and that is the size SetResolution then uses.
		SetResolutionSettings();
		Screen.SetResolution(PreferencesManager.instance.mgPrefs.screen_width, PreferencesManager.instance.mgPrefs.screen_height, true);

		// Invoke Methods
		InvokeRepeating("FPSCalc", 1.0f, updateRateSeconds);
		// FPSCalc always runs because SendSystemAnalytics reads FPS; only the on-screen FPSOutput
		// depends on the preference.
		if (PreferencesManager.instance.mgPrefs.advanced_showfps == true)
		{
			FPS_TextBlock.gameObject.SetActive(true);

			InvokeRepeating("FPSOutput", 1.0f, updateRateSeconds);
		}
		else
		{
			FPS_TextBlock.gameObject.SetActive(false);
		}

		SceneManager.sceneLoaded += SceneManager_sceneLoaded;

		outputTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);

		// Starts the background scan of the custom screensaver media folder.
		FeedSsaverCustomFolderList();

		// Listeners
		Application.logMessageReceivedThreaded += HandleLog;
		// Music title changes update the theme, the Preferences panel and the playlist log.
		AudioManager.instance.UpdateMusicTitle += OnMusicTitleChanged;

		// Reads the UI language from Settings.xml, falling back to "en".
		LocalizationHelper.CurrentLanguage = GetUILanguage();

		// Player 0 is the only input source; SetKeyrepeat below reads player.id, so it must come
		// after this line. sceneIsLoading is then set before LoadEmulators starts the load chain
		// so that Update ignores input while loading.
		player = ReInput.players.GetPlayer(0);

		// Keyrepeat
		SetKeyrepeat(PreferencesManager.instance.mgPrefs.keyrepeat_speed);

		// GameManager is loading...
		sceneIsLoading = true;

		// Let's go
		LoadEmulators();
	}

	#endregion
	#region Quit

	/// <summary>
	/// Order on quit: analytics (outside the editor), preferences, the current system's user lists
	/// to systemWritingPath, a quit event to the local display endpoint, and finally, outside the
	/// editor, the process kills itself by id.
	/// </summary>
	void OnApplicationQuit()
	{
		// skipSaveOnQuit is set by ErrorQuit and by Start, so a failed startup does not overwrite user files
		// with empty lists.
		if (!skipSaveOnQuit)
		{
			// Analytics
			if (Application.isEditor == false)
			{
				string deviceEvent = "Device";

				Dictionary<string, object> deviceData = new Dictionary<string, object>();
				deviceData.Add("Platform", Application.platform.ToString());
				deviceData.Add("Graphic card", SystemInfo.graphicsDeviceName);
				deviceData.Add("Graphic driver version", SystemInfo.graphicsDeviceVersion);
				deviceData.Add("Operating system", SystemInfo.operatingSystem);
				deviceData.Add("Processor type", SystemInfo.processorType);
				deviceData.Add("Memory size", SystemInfo.systemMemorySize);

				Analytics.CustomEvent(deviceEvent, deviceData);

				string sessionEvent = "Session";

				Dictionary<string, object> sessionData = new Dictionary<string, object>();
				// Duration is in whole minutes: 754 s since startup gives floor(12.57) = 12. On
				// the first call GetCountry makes a web request that can block for up to 3000 ms.
				sessionData.Add("Total", PreferencesManager.instance.mgPrefs.advanced_launchnumber);
				sessionData.Add("Duration", Mathf.Floor(Time.realtimeSinceStartup / 60f));
				sessionData.Add("Licensed", LicenseManager.instance.FCFBLGJFDPO);
				sessionData.Add("Country", GetCountry());

				Analytics.CustomEvent(sessionEvent, sessionData);

				string audioEvent = "Audio";

				Dictionary<string, object> audioData = new Dictionary<string, object>();
				audioData.Add("Music source", PreferencesManager.instance.mgPrefs.music_source);

				Analytics.CustomEvent(audioEvent, audioData);

				string graphicsEvent = "Graphics";

				Dictionary<string, object> graphicsData = new Dictionary<string, object>();
				graphicsData.Add("Screen resolution", PreferencesManager.instance.mgPrefs.screen_width + " x " + PreferencesManager.instance.mgPrefs.screen_height);
				// Rounded to two decimals: 1920 / 1080 = 1.777... is sent as 1.78.
				graphicsData.Add("Aspect ratio", RoundTo2Decimals((float)PreferencesManager.instance.mgPrefs.screen_width / (float)PreferencesManager.instance.mgPrefs.screen_height).
					ToString());

				Analytics.CustomEvent(graphicsEvent, graphicsData);

				Analytics.FlushEvents();
			}

			// These six files go to the current system's folder; other systems were already saved
			// by EmuSwitch when the user left them.
			PreferencesManager.instance.mgPrefs_save();

			// Save
			saveFavorites(systemWritingPath);
			saveTagged(systemWritingPath);
			saveLastPlayed(systemWritingPath);
			saveTop10(systemWritingPath);
			saveLastSelected(systemWritingPath);
			saveThemeSettings(systemWritingPath);
		}

		// No request is made unless pixelcadeEnabled is true.
		sendPixelcade("http://localhost:8080/arcade/stream/black/dummy?event=FEQuit");

		// When in the editor we might kill ourself on quit.
		if (Application.isEditor == false)
		{
			Process thisProcess = Process.GetProcessById(Process.GetCurrentProcess().Id);
			if (thisProcess.HasExited == false)
				thisProcess.Kill();
		}
	}

	private void Quit()
	{
		Application.Quit();
	}

	#endregion
	#region FadeMethod

	/// <summary>
	/// Out fades the overlay from opaque to clear and then disables the image; In enables it first
	/// and fades to opaque. The loops run until alpha crosses the end value, so the last alpha
	/// written can overshoot it by up to one frame's step.
	/// </summary>
	IEnumerator Fade(FadeDirection fadeDirection)
	{
		// Fade Params
		//
		float alpha = (fadeDirection == FadeDirection.Out) ? 1 : 0;
		float fadeEndValue = (fadeDirection == FadeDirection.Out) ? 0 : 1;

		if (fadeDirection == FadeDirection.Out)
		{
			while (alpha >= fadeEndValue)
			{
				setFadeValues(ref alpha, fadeDirection);
				yield return null;
			}

			fadeOutUIImage.enabled = false;
		}
		else
		{
			fadeOutUIImage.enabled = true;

			while (alpha <= fadeEndValue)
			{
				setFadeValues(ref alpha, fadeDirection);
				yield return null;
			}
		}
	}

	/*!
 * Set fade values
 */
	private void setFadeValues(ref float alpha, FadeDirection fadeDirection)
	{
		// The sign follows the direction: at 60 FPS with fadeSpeed 0.7 each frame moves alpha by
		// about 0.024, which is about 42 frames per fade.
		alpha += Time.deltaTime * (1 / fadeSpeed) * ((fadeDirection == FadeDirection.Out) ? -1 : 1);
		fadeOutUIImage.color = new Color(fadeOutUIImage.color.r, fadeOutUIImage.color.g, fadeOutUIImage.color.b, alpha);
	}

	#endregion
	#region SetQualitySettings

	/*!
 * Set Quality/Rendering Settings
 */
	private void SetQualitySettings()
	{
		// Anti Aliasing (AA)
		switch (PreferencesManager.instance.mgPrefs.advanced_antialiasing.ToLower())
		{
			// The preference is lower-cased before matching; any value other than these four
			// leaves QualitySettings.antiAliasing unchanged.
			case "none":
				QualitySettings.antiAliasing = 0;
				break;

			case "2x":
				QualitySettings.antiAliasing = 2;
				break;

			case "4x":
				QualitySettings.antiAliasing = 4;
				break;

			case "8x":
				QualitySettings.antiAliasing = 8;
				break;
		}

		// Shadow Resolution
		switch (PreferencesManager.instance.mgPrefs.advanced_shadowresolution.ToLower())
		{
			// "ultra" maps to ShadowResolution.VeryHigh; an unknown value keeps the current
			// resolution.
			case "low":
				QualitySettings.shadowResolution = ShadowResolution.Low;
				break;

			case "medium":
				QualitySettings.shadowResolution = ShadowResolution.Medium;
				break;

			case "high":
				QualitySettings.shadowResolution = ShadowResolution.High;
				break;

			case "ultra":
				QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
				break;
		}

		// Shadows
		switch (PreferencesManager.instance.mgPrefs.advanced_shadow.ToLower())
		{
			// "soft" selects ShadowQuality.All, which allows hard and soft shadows; an unknown
			// value changes nothing.
			case "none":
				QualitySettings.shadows = ShadowQuality.Disable;
				break;

			case "hard":
				QualitySettings.shadows = ShadowQuality.HardOnly;
				break;

			case "soft":
				QualitySettings.shadows = ShadowQuality.All;
				break;
		}

		// 1 syncs to every vertical blank; 0 turns vsync off.
		if (PreferencesManager.instance.mgPrefs.advanced_vsync == true)
		{
			QualitySettings.vSyncCount = 1;
		}
		else
		{
			QualitySettings.vSyncCount = 0;
		}
	}
	#endregion
	#region SetResolutionSettings

	/*!
 * Set Resolution settings
 */
	private void SetResolutionSettings()
	{
		// Check if selected resolution is available
		bool resolutionIsAvailable = false;

		// go through to check the settings
		Resolution[] availableResolutions = Screen.resolutions;

		// Only width and height must match a listed mode; refresh rate is ignored. If nothing
		// matches, the current desktop size is written into the preferences, so it is also what
		// gets saved on quit.
		foreach (Resolution r in availableResolutions)
		{
			if (PreferencesManager.instance.mgPrefs.screen_width == r.width & PreferencesManager.instance.mgPrefs.screen_height == r.height)
			{
				resolutionIsAvailable = true;
				break;
			}
		}

		if (!resolutionIsAvailable)
		{
			PreferencesManager.instance.mgPrefs.screen_width = Screen.currentResolution.width;
			PreferencesManager.instance.mgPrefs.screen_height = Screen.currentResolution.height;
		}
	}
	#endregion
	#region FPSCalc

	// FPS calculation every 0.5 sec
	void FPSCalc()
	{
		// The factor 2 matches the 0.5 s updateRateSeconds: 27 frames counted give 54 FPS.
		// Changing the rate without changing this factor gives wrong values.
		FPS = 2f * loop;

		loop = 0;
	}

	void FPSOutput()
	{
		// Same thresholds as in the format constants: 14.9 uses the first format, 15 to 28.9 the
		// second, 29 and above the third.
		if (FPS < 15f)
		{
			FPS_TextBlock.text = string.Format(FPSColoredGreater15, FPS);
		}
		else if (FPS < 29f)
		{
			FPS_TextBlock.text = string.Format(FPSColoredGreater29, FPS);
		}
		else
		{
			FPS_TextBlock.text = string.Format(FPSColoredLess30, FPS);
		}
	}
	#endregion
	#region Update

	// Update is called each FRAME
	void Update()
	{
		// FPS init
		loop++;

		// Cursor
		if (Input.GetAxis("Mouse X") == 0f & Input.GetAxis("Mouse Y") == 0f)
		{
			// A still mouse starts one 3-second hide coroutine; the reference is not cleared when
			// it finishes, so it is not started again until the mouse moves, which stops it,
			// clears it and shows the cursor.
			if (AutoHideCursorCoroutine == null)
				AutoHideCursorCoroutine = StartCoroutine(AutoHideCursor());
		}
		else
		{
			if (AutoHideCursorCoroutine != null)
			{
				StopCoroutine(AutoHideCursorCoroutine);
				AutoHideCursorCoroutine = null;
				Cursor.visible = true;
			}
		}

		// Keyboard / Joystick Events
		if (PanelManager.instance.panelOpened == false && sceneIsLoading == false && backFromGame == false &&
			 screensaver_screenSaverActive == false)
		{
			// These actions all index gameIndex[masterIndex], so they only run when the list is
			// not empty.
			if (!(gameIndex.Count == 0))
			{
				// In a vertical list the vertical axis steps one entry and the horizontal axis
				// jumps a row; in a horizontal list the roles swap, so positive UIVertical means
				// ActionUp in one layout and ActionLeft in the other.
				if (player.GetButtonRepeating("UIVertical"))
				{
					if (listSetting.VerticalList == true)
						ActionUp();
					else
						ActionLeft();
				}
				else if (player.GetNegativeButtonRepeating("UIVertical"))
				{
					if (listSetting.VerticalList == true)
						ActionDown();
					else
						ActionRight();
				}
				else if (player.GetNegativeButtonRepeating("UIHorizontal"))
				{
					if (listSetting.VerticalList == true)
						ActionLeft();
					else
						ActionUp();
				}
				else if (player.GetButtonRepeating("UIHorizontal"))
				{
					if (listSetting.VerticalList == true)
						ActionRight();
					else
						ActionDown();
				}
				else if (player.GetButtonDown("UISubmit"))
				{
					// Being one else-if chain, at most one list action fires per frame, the first
					// match in this order.
					ActionLaunch();
				}
				else if (player.GetButtonDown("Home"))
				{
					ActionHome();
				}
				else if (player.GetButtonDown("End"))
				{
					ActionEnd();
				}
				else if (player.GetButtonRepeating("Next"))
				{
					ActionNext();
				}
				else if (player.GetButtonRepeating("Previous"))
				{
					ActionPrevious();
				}
				else if ((PreferencesManager.instance.mgPrefs.actionLock_Favorite && player.GetButtonTimedPressDown("Favorite[Lockable]", 5.0f)) ||
						  (!PreferencesManager.instance.mgPrefs.actionLock_Favorite && player.GetButtonDown("Favorite[Lockable]"))
				)
				{
					// With the lock preference on, the button must be held for 5 s
					// (GetButtonTimedPressDown); with it off a normal press is enough. The other
					// lockable actions below follow the same rule.
					ActionFavorite();
				}
				else if ((PreferencesManager.instance.mgPrefs.actionLock_Tagged && player.GetButtonTimedPressDown("Tagged[Lockable]", 5.0f)) ||
						  (!PreferencesManager.instance.mgPrefs.actionLock_Tagged && player.GetButtonDown("Tagged[Lockable]"))
				)
				{
					ActionTagged();
				}
			}

			//--

			if (PreferencesManager.instance.mgPrefs.actionLock_SwitchFav && player.GetButtonTimedPressDown("SwitchFav[Lockable]", 5.0f) ||
				 !PreferencesManager.instance.mgPrefs.actionLock_SwitchFav && player.GetButtonDown("SwitchFav[Lockable]"))
			{
				// These lockable actions are separate if statements, so several can fire in the
				// same frame.
				ActionSwitchFav();
			}

			if (PreferencesManager.instance.mgPrefs.actionLock_PrevSystem && player.GetButtonTimedPressDown("PrevSystem[Lockable]", 5.0f) ||
				 !PreferencesManager.instance.mgPrefs.actionLock_PrevSystem && player.GetButtonDown("PrevSystem[Lockable]"))
			{
				ActionPrevSystem();
			}

			if (PreferencesManager.instance.mgPrefs.actionLock_NextSystem && player.GetButtonTimedPressDown("NextSystem[Lockable]", 5.0f) ||
				 !PreferencesManager.instance.mgPrefs.actionLock_NextSystem && player.GetButtonDown("NextSystem[Lockable]"))
			{
				ActionNextSystem();
			}

			if (PreferencesManager.instance.mgPrefs.actionLock_Theme && player.GetButtonTimedPressDown("Theme[Lockable]", 5.0f) ||
				 !PreferencesManager.instance.mgPrefs.actionLock_Theme && player.GetButtonDown("Theme[Lockable]"))
			{
				ActionTheme();
			}

			if (PreferencesManager.instance.mgPrefs.actionLock_Search && player.GetButtonTimedPressDown("Search[Lockable]", 5.0f) ||
				 !PreferencesManager.instance.mgPrefs.actionLock_Search && player.GetButtonDown("Search[Lockable]"))
			{
				ActionSearch();
			}

			if (PreferencesManager.instance.mgPrefs.actionLock_Preferences && player.GetButtonTimedPressDown("Preferences[Lockable]", 5.0f) ||
				 !PreferencesManager.instance.mgPrefs.actionLock_Preferences && player.GetButtonDown("Preferences[Lockable]"))
			{
				ActionPreferences();
			}

			if (PreferencesManager.instance.mgPrefs.actionLock_Systems && player.GetButtonTimedPressDown("Systems[Lockable]", 5.0f) ||
				 !PreferencesManager.instance.mgPrefs.actionLock_Systems && player.GetButtonDown("Systems[Lockable]"))
			{
				ActionSystems();
			}

			if (PreferencesManager.instance.mgPrefs.actionLock_Controllers && player.GetButtonTimedPressDown("Controllers[Lockable]", 5.0f) ||
				 !PreferencesManager.instance.mgPrefs.actionLock_Controllers && player.GetButtonDown("Controllers[Lockable]"))
			{
				ActionControllers();
			}

			if (PreferencesManager.instance.mgPrefs.actionLock_Menu && player.GetButtonTimedPressDown("Menu[Lockable]", 5.0f) ||
				 !PreferencesManager.instance.mgPrefs.actionLock_Menu && player.GetButtonDown("Menu[Lockable]"))
			{
				// ChangeMusic, RandomGame and Top10 are only checked when Menu did not fire this
				// frame.
				ActionMenu();
			}
			else if (player.GetButtonDown("ChangeMusic"))
			{
				ActionChangeMusic();
			}
			else if (player.GetButtonDown("RandomGame"))
			{
				ActionRandomGame();
			}
			else if (player.GetButtonDown("Top10"))
			{
				ActionTop10();
			}

			if (player.GetButtonDown("UIMinimize"))
			{
				ActionMinimize();
			}
		}

		// Check devices last activity
		checkControllersLastActivity();

		// Check Screensaver status
		if (sceneIsLoading == false && PreferencesManager.instance.mgPrefs.ssaver_start > 0)
		{
			// Idle time is in seconds of Rewired unscaled time: with ssaver_start 120, 121 idle
			// seconds turn the screensaver on, and any activity turns it off on the next frame. A
			// value of 0 disables the screensaver.
			double idle = ReInput.time.unscaledTime - screensaver_lastActiveControllerTime;

			if (idle > PreferencesManager.instance.mgPrefs.ssaver_start)
			{
				if (screensaver_screenSaverActive == false)
					setScreenSaverStatus(true);
			}
			else if (screensaver_screenSaverActive == true)
			{
				setScreenSaverStatus(false);
			}
		}
	}

	#endregion
	#region AutoHideCursor

	private IEnumerator AutoHideCursor()
	{
		// Hides the cursor once after 3 seconds with no mouse movement.
		yield return new WaitForSeconds(3f);
		Cursor.visible = false;
	}

	#endregion
	#region LastActiveControllerTime

	void checkControllersLastActivity()
	{
		// Runs each frame and folds the keyboard, the mouse, every joystick and every custom
		// controller into one latest-activity time.
		InputControllerLastActivity(ReInput.controllers.Keyboard);
		InputControllerLastActivity(ReInput.controllers.Mouse);

		int controllerCount = ReInput.controllers.joystickCount;
		IList<Joystick> allJoysticks = ReInput.controllers.Joysticks;
		for (int i = 0; i < controllerCount; i++)
			InputControllerLastActivity(allJoysticks[i]);

		controllerCount = ReInput.controllers.customControllerCount;
		IList<CustomController> allCustomControllers = ReInput.controllers.CustomControllers;
		for (int i = 0; i < controllerCount; i++)
			InputControllerLastActivity(allCustomControllers[i]);
	}

	void InputControllerLastActivity(Controller controller)
	{
		// The stored time only ever moves forward.
		double devTime = controller.GetLastTimeActive();
		if (devTime > screensaver_lastActiveControllerTime)
			screensaver_lastActiveControllerTime = devTime;
	}

	#endregion
	#region ScreenSaver

	/// <summary>
	/// Setting the state it already has does nothing. "Embedded_Slideshow" cycles random games in
	/// the current list; any other value loads the additive scene "Screensaver_&lt;value&gt;" and
	/// hides the main camera, the post-process volume and the UI camera while it runs.
	/// </summary>
	private void setScreenSaverStatus(bool enable)
	{
		if (screensaver_screenSaverActive == enable)
			return;

		screensaver_screenSaverActive = enable;

		if (enable)
		{
			if (PreferencesManager.instance.mgPrefs.ssaver_selected == "Embedded_Slideshow")
			{
				// With an empty list the active flag is already set, so input is still blocked,
				// but panels and audio are left unchanged.
				if (gameIndex.Count == 0)
					return;

				if (screensaver_switchGameCoRoutine == null)
					screensaver_switchGameCoRoutine = StartCoroutine(ScreensaverSwitchGame(lastSelectedTitle));
			}
			else
			{
				ThemeSettings.mainCamera.transform.gameObject.SetActive(false);
				if (ThemeSettings.ppVolume != null)
					ThemeSettings.ppVolume.transform.gameObject.SetActive(false);
				if (ThemeSettings.uiCamera != null)
					ThemeSettings.uiCamera.transform.gameObject.SetActive(false);

				SceneManager.LoadSceneAsync("Screensaver_" + PreferencesManager.instance.mgPrefs.ssaver_selected, LoadSceneMode.Additive);
			}

			// Panels, ambient sound and video audio are shut on entry; music volume is changed
			// with setMusicVolumeSmoothly(4f) in both directions.
			PanelManager.instance.closeAllPanels();

			AudioManager.instance.muteAmbientVolume(true);
			AudioManager.instance.muteVideoVolume(true);
			AudioManager.instance.setMusicVolumeSmoothly(4f);
		}
		else
		{
			// Stopping the slideshow reselects lastSelectedTitle, which ScreensaverSwitchGame kept
			// at the title selected before the screensaver started.
			if (PreferencesManager.instance.mgPrefs.ssaver_selected == "Embedded_Slideshow")
			{
				if (screensaver_switchGameCoRoutine != null)
				{
					StopCoroutine(screensaver_switchGameCoRoutine);
					screensaver_switchGameCoRoutine = null;

					RestoreSelection();
				}
			}
			else
			{
				SceneManager.UnloadSceneAsync("Screensaver_" + PreferencesManager.instance.mgPrefs.ssaver_selected);

				ThemeSettings.mainCamera.transform.gameObject.SetActive(true);
				if (ThemeSettings.ppVolume != null)
					ThemeSettings.ppVolume.transform.gameObject.SetActive(true);
				if (ThemeSettings.uiCamera != null)
					ThemeSettings.uiCamera.transform.gameObject.SetActive(true);
			}

			AudioManager.instance.muteAmbientVolume(false);
			AudioManager.instance.muteVideoVolume(false);
			AudioManager.instance.setMusicVolumeSmoothly(4f);
		}
	}

	/// <summary>
	/// ActionRandomGame ends in UiFeed, which overwrites lastSelectedTitle, so the saved title is
	/// put back after every jump; quitting during the screensaver then saves the user's own
	/// selection. Waits ssaver_switch seconds between jumps.
	/// </summary>
	private IEnumerator ScreensaverSwitchGame(string savedTitle)
	{
		while (true)
		{
			ActionRandomGame();
			lastSelectedTitle = savedTitle;

			yield return new WaitForSeconds(PreferencesManager.instance.mgPrefs.ssaver_switch);
		}
	}

	/// <summary>
	/// Public entry point; the coroutine reference stops it from starting a second scan.
	/// </summary>
	public void FeedSsaverCustomFolderList()
	{
		if (screensaverCustomFolderFileListCoroutine == null)
			screensaverCustomFolderFileListCoroutine = StartCoroutine(FeedSsaverFolders());
	}

	/// <summary>
	/// Waits for co_getFilesRecursive, run through a tracked task, to fill
	/// screensaverCustomFolderFileList with the mp4 and png files under the screensaver media
	/// folder.
	/// </summary>
	private IEnumerator FeedSsaverFolders()
	{
		if (fileScanTask != null)
		{
			if (fileScanTask.state == TaskState.Running)
				yield break;
		}

		CoroutineHelper.Create(this, co_getFilesRecursive(MediaType.Screensaver, new[] { "*.mp4", "*.png" }, screensaverCustomFolderFileList), out fileScanTask);

		yield return StartCoroutine(fileScanTask.Get());

		screensaverCustomFolderFileListCoroutine = null;
	}
	#endregion
	#region getOneGame

	/// <summary>
	/// Picks from the current filtered gameIndex; returns null when it is empty.
	/// </summary>
	public Game GetOneGame()
	{
		if (gameIndex.Count == 0)
			return null;

		System.Random random = new System.Random();

		int randomIndex = random.Next(0, gameIndex.Count);
		return gameIndex[randomIndex].Game;
	}

	/// <summary>
	/// The folder ends with a separator; it is null until LoadSelectedSystem has run once.
	/// </summary>
	public string GetSystemWritingPath()
	{
		return systemWritingPath;
	}
	#endregion
	#region ErrorQuit

	/// <summary>
	/// Shows the message for duration seconds and then quits; skipSaveOnQuit is set before the
	/// wait, so quitting at any point meanwhile also skips the saves.
	/// </summary>
	private IEnumerator ErrorQuit(float duration, string msg)
	{
		PanelManager.instance.displayMsg("LoadingError", 1, 2, duration, StringResources.Error, msg);
		skipSaveOnQuit = true;

		yield return new WaitForSeconds(duration);

		Quit();
	}
	#endregion
	#region Keyrepeat

	/// <summary>
	/// Writes the same repeat rate into every input behavior of the player, which sets how fast the
	/// GetButtonRepeating checks in Update fire while a button is held.
	/// </summary>
	public void SetKeyrepeat(int speed)
	{
		IList<InputBehavior> behaviors = ReInput.mapping.GetInputBehaviors(player.id);
		for (int i = 0; i < behaviors.Count; i++)
		{
			behaviors[i].buttonRepeatRate = speed;
		}
	}
	#endregion
	#region Settings

	/// <summary>
	/// Streams Settings.xml and takes the ui attribute of the first Languages element; a missing
	/// file, an XML error or an empty value all give "en". Setting XmlResolver to null keeps
	/// external references from being resolved.
	/// </summary>
	private string GetUILanguage()
	{
		string language = null;

		try
		{
			using (XmlTextReader reader = new XmlTextReader(PreferencesManager.instance.path_Data + "Settings.xml"))
			{
				reader.XmlResolver = null;

				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element && reader.Name == "Languages")
					{
						language = reader.GetAttribute("ui");
						break;
					}
				}
			}
		}
		catch (Exception)
		{
		}

		if (string.IsNullOrEmpty(language))
			language = "en";

		return language;
	}

	/// <summary>
	/// reader.Read() moves to the node just after the Display start tag, which is its text for
	/// &lt;Display&gt;name&lt;/Display&gt;; any failure returns "".
	/// </summary>
	private string GetOutputScreen()
	{
		string display = null;

		try
		{
			using (XmlTextReader reader = new XmlTextReader(PreferencesManager.instance.path_Data + "Settings.xml"))
			{
				reader.XmlResolver = null;

				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element && reader.Name == "Display")
					{
						reader.Read();
						display = reader.Value;
						break;
					}
				}
			}
		}
		catch (Exception)
		{
		}

		if (string.IsNullOrEmpty(display))
			display = "";

		return display;
	}
	#endregion
	#region StartUp

	/// <summary>
	/// An empty path stays empty, because Path.GetFullPath throws on ""; a relative path is
	/// resolved against the current working directory.
	/// </summary>
	private string FullPathOrEmpty(string path)
	{
		if (path != "")
			path = Path.GetFullPath(path);

		return path;
	}

	/// <summary>
	/// Reads the emulator definitions (emulators, their systems and each system's command options),
	/// then UserEmulators.xml for executable paths; only emulators in both files reach emuDataDic.
	/// A missing attribute, a missing Systems node or a duplicate emulator name throws, shows the
	/// error and stops the startup chain.
	/// </summary>
	private void LoadEmulators()
	{
		Dictionary<string, EmulatorDefinition> emulators = new Dictionary<string, EmulatorDefinition>();

		try
		{
			XmlDocument definitionXml = new XmlDocument();
			definitionXml.XmlResolver = null;
			string definitionFile = "Emulators[Mac].xml";
			definitionXml.Load(string.Format("{0}Definition{1}{2}", PreferencesManager.instance.path_Data, Path.DirectorySeparatorChar, definitionFile));

			foreach (XmlNode emulatorNode in definitionXml.DocumentElement.SelectNodes("Emulator"))
			{
				EmulatorDefinition emulator = new EmulatorDefinition
				{
					Name = emulatorNode.Attributes["name"].Value,
					Hidden = emulatorNode.Attributes["hidden"].Value
				};

				Dictionary<string, EmulatorSystem> systems = new Dictionary<string, EmulatorSystem>();

				// A system listed twice is merged into one entry; for a repeated option name the
				// first definition wins.
				foreach (XmlNode systemNode in emulatorNode.SelectSingleNode("Systems").SelectNodes("System"))
				{
					string systemName = systemNode.Attributes["name"].Value;
					string option = systemNode.Attributes["option"].Value;
					string script = systemNode.Attributes["script"].Value;
					string command = systemNode.Attributes["cmd"].Value;
					// "zip|7z" becomes ".zip,.7z", the form LoadGames splits on commas and
					// compares with file extensions.
					string extensions = ReformatExtension(systemNode.Attributes["extensions"].Value);

					if (!systems.ContainsKey(systemName))
						systems.Add(systemName, new EmulatorSystem { Name = systemName, Options = new Dictionary<string, EmulatorSystemOption>() });

					if (!systems[systemName].Options.ContainsKey(option))
						systems[systemName].Options.Add(option, new EmulatorSystemOption { Option = option, Script = script, Command = command, Extensions = extensions });
				}

				emulator.Systems = systems;
				emulators.Add(emulator.Name, emulator);
			}
		}
		catch (Exception)
		{
			StartCoroutine(ErrorQuit(8f, string.Format(StringResources.UnableProcessFile, "Emulators.xml") + Environment.NewLine + StringResources.PleaseReinstallMG + Environment.NewLine + StringResources.MgalaxyWillNowQuit));
			return;
		}

		try
		{
			XmlDocument userXml = new XmlDocument();
			userXml.XmlResolver = null;
			userXml.Load(string.Format("{0}User{1}UserEmulators.xml", PreferencesManager.instance.path_Data, Path.DirectorySeparatorChar));

			foreach (XmlNode emulatorNode in userXml.DocumentElement.SelectNodes("Emulator"))
			{
				string name = emulatorNode.Attributes["name"].Value;

				if (emulators.ContainsKey(name))
				{
					emulators[name].ExecutablePath = FullPathOrEmpty(emulatorNode.Attributes["path"].Value);
					// A name that appears twice in the user file makes Add throw, which ends
					// startup through ErrorQuit.
					emuDataDic.Add(name, emulators[name]);
				}
			}
		}
		catch (Exception)
		{
			StartCoroutine(ErrorQuit(8f, string.Format(StringResources.UnableProcessFile, "UserEmulators.xml") + Environment.NewLine + StringResources.MgalaxyWillNowQuit));
			return;
		}

		LoadSystems();
	}

	/// <summary>
	/// The definitions map each system name to its type and the pc attribute of its DBID node. User
	/// systems with no definition are skipped; a duplicate definition name or GUID, or a missing
	/// node, throws and ends startup.
	/// </summary>
	private void LoadSystems()
	{
		Dictionary<string, string[]> systemDefinitions = new Dictionary<string, string[]>();
		string definitionFile = "Systems[Mac].xml";

		try
		{
			XmlDocument definitionXml = new XmlDocument();
			definitionXml.XmlResolver = null;
			definitionXml.Load(string.Format("{0}Definition{1}{2}", PreferencesManager.instance.path_Data, Path.DirectorySeparatorChar, definitionFile));

			foreach (XmlNode systemNode in definitionXml.DocumentElement.SelectNodes("System"))
			{
				systemDefinitions.Add(systemNode.Attributes["name"].Value, new string[] { systemNode.Attributes["type"].Value, systemNode.SelectSingleNode("DBID").Attributes["pc"].Value });
			}
		}
		catch (Exception)
		{
			StartCoroutine(ErrorQuit(8f, string.Format(StringResources.UnableProcessFile, "Systems.xml") + Environment.NewLine + StringResources.PleaseReinstallMG + Environment.NewLine + StringResources.MgalaxyWillNowQuit));
			return;
		}

		try
		{
			XmlDocument userXml = new XmlDocument();
			userXml.XmlResolver = null;
			userXml.Load(string.Format("{0}User{1}UserSystems.xml", PreferencesManager.instance.path_Data, Path.DirectorySeparatorChar));

			foreach (XmlNode systemNode in userXml.DocumentElement.SelectNodes("System"))
			{
				string name = systemNode.Attributes["name"].Value;

				if (!systemDefinitions.ContainsKey(name))
					continue;

				bool active;
				// Only text that bool.TryParse accepts as true ("True", "true") makes the system
				// visible; anything else hides it.
				bool visible = bool.TryParse(systemNode.SelectSingleNode("Active").InnerText, out active) ? active : false;

				string romPath = FullPathOrEmpty(systemNode.SelectSingleNode("RomPath").InnerText);
				string imagePath = FullPathOrEmpty(systemNode.SelectSingleNode("SnapPath").InnerText);
				string videoPath = FullPathOrEmpty(systemNode.SelectSingleNode("VidPath").InnerText);
				string coverPath = FullPathOrEmpty(systemNode.SelectSingleNode("CoverPath").InnerText);
				string logoPath = FullPathOrEmpty(systemNode.SelectSingleNode("LogoPath").InnerText);
				string artPath = FullPathOrEmpty(systemNode.SelectSingleNode("ArtPath").InnerText);
				string mediaPath = FullPathOrEmpty(systemNode.SelectSingleNode("MediaPath").InnerText);
				string prelaunchApp = FullPathOrEmpty(systemNode.SelectSingleNode("Prelaunch/Data").Attributes["app"].Value);

				// The Has* and ScanRomFolder flags come from Directory.Exists here, once per
				// session, so folders created later are not seen until the next start.
				GameSystem system = new GameSystem
				{
					Name = name,
					Type = systemDefinitions[name][0],
					PixelcadeId = systemDefinitions[name][1],
					Guid = systemNode.Attributes["guid"].Value,
					DisplayName = systemNode.Attributes["username"].Value,
					EmulatorName = systemNode.SelectSingleNode("Emulator").InnerText,
					RomPath = romPath,
					ImagePath = imagePath,
					VideoPath = videoPath,
					CoverPath = coverPath,
					LogoPath = logoPath,
					ArtPath = artPath,
					MediaPath = mediaPath,
					Script = systemNode.SelectSingleNode("Script").InnerText,
					DatabasePath = systemNode.SelectSingleNode("Database").InnerText,
					Theme = systemNode.SelectSingleNode("Theme").InnerText,
					PrelaunchEnabled = systemNode.SelectSingleNode("Prelaunch").Attributes["enable"].Value,
					PrelaunchApp = prelaunchApp,
					PrelaunchArguments = systemNode.SelectSingleNode("Prelaunch/Data").Attributes["cmd"].Value,
					PrelaunchWindowStyle = systemNode.SelectSingleNode("Prelaunch/Data").Attributes["state"].Value,
					ScanRomFolder = Directory.Exists(romPath),
					HasImage = Directory.Exists(imagePath),
					HasVideo = Directory.Exists(videoPath),
					HasCover = Directory.Exists(coverPath),
					HasLogo = Directory.Exists(logoPath),
					HasArt = Directory.Exists(artPath),
					HasMedia = Directory.Exists(mediaPath),
					PrelaunchExists = File.Exists(prelaunchApp),
					Visible = visible,
					IsUserGroup = false
				};
				// A plain system lists itself as its only subsystem, so LoadGames can walk
				// Subsystems the same way for systems and groups.
				system.Subsystems = new List<GameSystem> { system };

				systemDataDic.Add(system.Guid, system);

				// Hidden systems stay in systemDataDic for group lookups but do not appear in
				// systemIndex.
				if (system.Visible)
					systemIndex.Add(systemDataDic[system.Guid]);
			}
		}
		catch (Exception)
		{
			StartCoroutine(ErrorQuit(8f, string.Format(StringResources.UnableProcessFile, "UserSystems.xml") + Environment.NewLine + StringResources.MgalaxyWillNowQuit));
			return;
		}

		LoadGroups();
	}

	/// <summary>
	/// Groups need Active exactly "True" and at least one member GUID found in systemDataDic;
	/// unknown members are skipped. Keys are kept in document order, and GameMatchesGroupFilter
	/// reads them by position 0 to 5, so each group needs its six Key nodes in that order.
	/// </summary>
	private void LoadGroups()
	{
		systemIndex.Sort(GameSystem.NameComparer);

		try
		{
			XmlDocument groupsXml = new XmlDocument();
			groupsXml.XmlResolver = null;
			groupsXml.Load(string.Format("{0}User{1}UserGroups.xml", PreferencesManager.instance.path_Data, Path.DirectorySeparatorChar));

			foreach (XmlNode groupNode in groupsXml.DocumentElement.SelectNodes("Group"))
			{
				if (groupNode.SelectSingleNode("Active").InnerText != "True")
					continue;

				XmlNodeList memberNodes = groupNode.SelectNodes("Systems/System");
				if (memberNodes.Count < 1)
					continue;

				List<GameSystem> members = new List<GameSystem>();
				foreach (XmlNode memberNode in memberNodes)
				{
					if (systemDataDic.ContainsKey(memberNode.Attributes["guid"].Value))
						members.Add(systemDataDic[memberNode.Attributes["guid"].Value]);
				}

				if (members.Count < 1)
					continue;

				List<SystemFilterKey> keys = new List<SystemFilterKey>();
				foreach (XmlNode keyNode in groupNode.SelectNodes("Keys/Key"))
				{
					keys.Add(new SystemFilterKey
					{
						Name = keyNode.Attributes["name"].Value,
						Operator = keyNode.Attributes["operator"].Value,
						Value = keyNode.InnerText
					});
				}

				// A group has no media or ROM folders of its own; its games come from its members
				// through Subsystems.
				GameSystem group = new GameSystem
				{
					Guid = groupNode.Attributes["guid"].Value,
					Name = "Group",
					Type = "Group",
					DisplayName = groupNode.SelectSingleNode("UserName").InnerText,
					Subsystems = members,
					FilterKeys = keys,
					Theme = groupNode.SelectSingleNode("Theme").InnerText,
					IsUserGroup = true
				};

				systemDataDic.Add(group.Guid, group);
				systemIndex.Add(systemDataDic[group.Guid]);
			}
		}
		catch (Exception)
		{
			StartCoroutine(ErrorQuit(8f, string.Format(StringResources.UnableProcessFile, "UserGroups.xml") + Environment.NewLine + StringResources.MgalaxyWillNowQuit));
			return;
		}

		SelectStartSystem();
	}

	/// <summary>
	/// The final sort orders systems and groups together by DisplayName, ignoring case. The saved
	/// system_current GUID is reselected when found, otherwise the first entry; an empty list ends
	/// startup.
	/// </summary>
	private void SelectStartSystem()
	{
		systemIndex.Sort(GameSystem.NameComparer);

		if (systemIndex.Count == 0)
		{
			StartCoroutine(ErrorQuit(8f, StringResources.NoSystemActivatedInRunway));
			return;
		}

		int index = systemIndex.FindIndex(system => system.Guid == PreferencesManager.instance.mgPrefs.system_current);
		selectedSystemIndex = index == -1 ? 0 : index;

		LoadSelectedSystem();
	}

	/// <summary>
	/// The caller has already changed selectedSystemIndex. The saves must come before
	/// LoadSelectedSystem, because they read gameKeyIndex, lastplayed, top10, lastSelectedTitle and
	/// ThemeSettings, which still hold the old system's data until the reload.
	/// </summary>
	public void EmuSwitch(int previousSystemIndex)
	{
		sendPixelcade("http://localhost:8080/console/stream/" + systemIndex[selectedSystemIndex].PixelcadeId + "?t=Switching%20to%20" + Uri.EscapeDataString(systemIndex[selectedSystemIndex].Name) + "&c=red&s=120&size=28");

		// With reset_settings on, the genre and player-count filters go back to All, not
		// simultaneous, and 1 player on every switch.
		if (PreferencesManager.instance.mgPrefs.reset_settings)
		{
			PreferencesManager.instance.mgPrefs.genre_selected = "All";
			PreferencesManager.instance.mgPrefs.players_sim = false;
			PreferencesManager.instance.mgPrefs.players_number = 1;
		}

		string previousPath = string.Format("{0}User{1}{2}{3}", PreferencesManager.instance.path_Data, Path.DirectorySeparatorChar, systemIndex[previousSystemIndex].Guid, Path.DirectorySeparatorChar);

		saveFavorites(previousPath);
		saveTagged(previousPath);
		saveLastPlayed(previousPath);
		saveTop10(previousPath);
		saveLastSelected(previousPath);
		saveThemeSettings(previousPath);

		PreferencesManager.instance.mgPrefs.system_current = systemIndex[selectedSystemIndex].Guid;

		LoadSelectedSystem();
	}

	/// <summary>
	/// Input is blocked here, and systemWritingPath is switched to the new system's folder before
	/// any load or save uses it.
	/// </summary>
	private void LoadSelectedSystem()
	{
		sceneIsLoading = true;

		GameSystem system = systemIndex[selectedSystemIndex];
		systemWritingPath = string.Format("{0}User{1}{2}{3}", PreferencesManager.instance.path_Data, Path.DirectorySeparatorChar, system.Guid, Path.DirectorySeparatorChar);

		LoadTheme();
	}

	/// <summary>
	/// Finishes running tweens and stops the clock updates and ambient sound of the old theme
	/// first. The base theme replaces the system's own theme when the license check property is
	/// false or the theme scene cannot be loaded; integer division picks the variant: 1920/1080 = 1
	/// gives "Base", 1080/1920 = 0 gives "BaseVertical".
	/// </summary>
	private void LoadTheme()
	{
		DOTween.CompleteAll(false);
		CancelInvoke("UiElement_Time_Update");

		if (ThemeSettings != null)
			ThemeSettings.UiElement_AmbientSoundStop();

		if (!LicenseManager.instance.FCFBLGJFDPO || !Application.CanStreamedLevelBeLoaded(systemIndex[selectedSystemIndex].Theme))
		{
			if (Screen.currentResolution.width / Screen.currentResolution.height >= 1)
				systemIndex[selectedSystemIndex].Theme = "Base";
			else
				systemIndex[selectedSystemIndex].Theme = "BaseVertical";
		}

		StartCoroutine(SceneTransition(systemIndex[selectedSystemIndex].Theme));
	}

	/// <summary>
	/// Fades to black, loads "Loading" in single mode (which unloads the old theme), fades out,
	/// loads the theme additively, sets it up, then fades in, unloads "Loading" and fades out
	/// again.
	/// </summary>
	private IEnumerator SceneTransition(string sceneToLoad)
	{
		yield return Fade(FadeDirection.In);
		yield return SceneManager.LoadSceneAsync("Loading");
		yield return Fade(FadeDirection.Out);
		yield return SceneManager.LoadSceneAsync(sceneToLoad, LoadSceneMode.Additive);
		yield return StartCoroutine(ThemeSceneLoad());
		yield return Fade(FadeDirection.In);
		yield return SceneManager.UnloadSceneAsync("Loading");
		yield return StartCoroutine(Fade(FadeDirection.Out));
	}

	/// <summary>
	/// Finds the "ThemeManager" object in the new scene, applies the saved theme settings and list
	/// format, starts the one-second clock, then loads games, shows startup messages and reads the
	/// user lists, which end in FeedArray and the first ListUpdate. Input is only released once all
	/// of that is done.
	/// </summary>
	private IEnumerator ThemeSceneLoad()
	{
		ThemeSettings = GameObject.Find("ThemeManager").GetComponent<ThemeSettings>();

		if (ThemeSettings == null)
		{
			StartCoroutine(ErrorQuit(8f, "Error while loading scene!" + Environment.NewLine + StringResources.MgalaxyWillNowQuit));
			yield return null;
		}

		ThemeSettings.UpdateListFormat += CheckListFormat;

		GameObject theme = ThemeSettings.GetThemePanel();
		PanelManager.instance.SetThemePanel(theme);

		Dictionary<string, string> parser = new Dictionary<string, string>();
		parser = ThemeSettingsFromXML();

		yield return ThemeSettings.StartCoroutine(ThemeSettings.SetThemeSettings(parser));

		GetsetThemeListFormat();
		InvokeRepeating("UiElement_Time_Update", 0f, 1f);
		OnMusicTitleChanged();

		yield return CoroutineHelper.Create(this, LoadGames());

		ShowStartupMessages();
		LoadFavorites();
		LoadTagged();

		sceneIsLoading = false;

		CancelInvoke("SendSystemAnalytics");
		// Restarting the 20 s timer on each switch sends analytics only for a system that stays
		// selected that long.
		Invoke("SendSystemAnalytics", 20f);
	}

	/// <summary>
	/// FPS is sent in 8-wide buckets: 54 FPS becomes "[48 - 55]". The theme name is part of the
	/// event name, so each theme gets its own event.
	/// </summary>
	private void SendSystemAnalytics()
	{
		if (Application.isEditor)
			return;

		string systemEvent = "System";

		Dictionary<string, object> systemData = new Dictionary<string, object>();
		systemData.Add("Name", systemIndex[selectedSystemIndex].Name);
		systemData.Add("Emulator", systemIndex[selectedSystemIndex].EmulatorName);
		systemData.Add("Theme", systemIndex[selectedSystemIndex].Theme);

		Analytics.CustomEvent(systemEvent, systemData);

		string fpsRange = "NA";

		if (FPS < 8f)
			fpsRange = "[00 - 07]";
		else if (FPS < 16f)
			fpsRange = "[08 - 15]";
		else if (FPS < 24f)
			fpsRange = "[16 - 23]";
		else if (FPS < 32f)
			fpsRange = "[24 - 31]";
		else if (FPS < 40f)
			fpsRange = "[32 - 39]";
		else if (FPS < 48f)
			fpsRange = "[40 - 47]";
		else if (FPS < 56f)
			fpsRange = "[48 - 55]";
		else if (FPS < 64f)
			fpsRange = "[56 - 63]";
		else
			fpsRange = "[64 - ++]";

		string themeEvent = "Theme: " + systemIndex[selectedSystemIndex].Theme;

		Dictionary<string, object> themeData = new Dictionary<string, object>();
		themeData.Add("FPS", fpsRange);

		Analytics.CustomEvent(themeEvent, themeData);
	}

	private void SceneManager_sceneLoaded(Scene scene, LoadSceneMode mode)
	{
	}

	#endregion
	#region ThemeSettingsFromXML

	/// <summary>
	/// A missing file gives an empty dictionary. On a read error, or on a duplicate setting name
	/// that makes Add throw, the error is logged and the entries read so far are returned.
	/// </summary>
	private Dictionary<string, string> ThemeSettingsFromXML()
	{
		Dictionary<string, string> settings = new Dictionary<string, string>();

		XmlDocument themeSettingsXml = new XmlDocument();
		themeSettingsXml.XmlResolver = null;
		string themeSettingsPath = systemWritingPath + "themeSettings.xml";

		try
		{
			if (File.Exists(themeSettingsPath))
			{
				themeSettingsXml.Load(themeSettingsPath);

				foreach (XmlNode node in themeSettingsXml.DocumentElement.SelectNodes("setting"))
				{
					settings.Add(node.Attributes["name"].Value, node.Attributes["value"].Value);
				}
			}
		}
		catch (Exception)
		{
			UnityEngine.Debug.Log("themeSettings.xml read error");
		}

		return settings;
	}
	#endregion
	#region ListFormat

	/// <summary>
	/// The old render texture is released before a new one of the rounded theme size, with a 24-bit
	/// depth buffer, replaces it; the font is loaded from Resources by the theme's path.
	/// </summary>
	public void GetsetThemeListFormat()
	{
		listSetting = ThemeSettings.UiElement_GetListFormat();

		if (Cam_TextToImage.targetTexture != null)
			Cam_TextToImage.targetTexture.Release();

		int width = Mathf.RoundToInt(listSetting.TextureWidth);
		int height = Mathf.RoundToInt(listSetting.TextureHeight);

		Cam_TextToImage.targetTexture = new RenderTexture(width, height, 24);
		TextMeshBlock.fontSize = listSetting.FontSize;
		TextMeshBlock.font = Resources.Load<TMP_FontAsset>(listSetting.FontPath);
	}

	private void CheckListFormat()
	{
		StartCoroutine(ListRefresh());
	}

	/// <summary>
	/// ListUpdate runs only after WaitForEndOfFrame, one frame after the new format has been
	/// applied.
	/// </summary>
	private IEnumerator ListRefresh()
	{
		GetsetThemeListFormat();

		yield return new WaitForEndOfFrame();

		ListUpdate(masterIndex);
	}

	private void UiElement_Time_Update()
	{
		ThemeSettings.UiElement_Time_Update(DateTime.Now);
	}

	/// <summary>
	/// ThemeSettings is null until the first theme has loaded, so early title changes are ignored
	/// and not logged.
	/// </summary>
	private void OnMusicTitleChanged()
	{
		if (ThemeSettings != null)
		{
			MusicInfo musicLink = AudioManager.instance.getMusicLink();

			ThemeSettings.UiElement_Music_Update(musicLink);
			PanelManager.instance.DataUpdate("Preferences", "SongInfoUpdate", musicLink);
			playListLogger(PreferencesManager.instance.mgPrefs.music_source, musicLink);
		}
	}
	#endregion
	#region LoadGames

	/// <summary>
	/// Rebuilds the game lists for every subsystem of the selected system or group. DatabasePath
	/// holds "True" or "False" text, not a path, and bool.Parse throws on anything else. The
	/// extension list defaults to ".zip" unless the system's emulator option lists its own. All the
	/// loading runs before the single yield at the end.
	/// </summary>
	private IEnumerator LoadGames()
	{
		gameDic.Clear();
		gameKeyIndex.Clear();
		genreList.Clear();
		lastSelectedTitle = "";

		GameSystem selectedSystem = systemIndex[selectedSystemIndex];

		foreach (GameSystem system in selectedSystem.Subsystems)
		{
			bool parsingError = false;
			bool useDatabase = bool.Parse(system.DatabasePath);

			List<string> extensions = new List<string> { ".zip" };
			string[] emulatorParts = returnEmu(system.EmulatorName);

			if (emuDataDic.ContainsKey(emulatorParts[0]) && emuDataDic[emulatorParts[0]].Systems.ContainsKey(system.Name) &&
				emuDataDic[emulatorParts[0]].Systems[system.Name].Options.ContainsKey(emulatorParts[1]))
			{
				string extensionList = emuDataDic[emulatorParts[0]].Systems[system.Name].Options[emulatorParts[1]].Extensions;
				if (extensionList != "")
					extensions = new List<string>(extensionList.Split(','));
			}

			// Favorites of the member system (used by group filters)
			List<string> favorites = new List<string>();
			// Only groups need the member's favorites, for the favorites key in
			// GameMatchesGroupFilter; the list is sorted for its BinarySearch.
			if (selectedSystem.IsUserGroup)
			{
				string favoritesPath = string.Format("{0}User{1}{2}{3}favorites.ini", PreferencesManager.instance.path_Data, Path.DirectorySeparatorChar, system.Guid, Path.DirectorySeparatorChar);

				if (File.Exists(favoritesPath))
				{
					try
					{
						using (StreamReader reader = new StreamReader(favoritesPath))
						{
							string line;
							while ((line = reader.ReadLine()) != null)
								favorites.Add(line);
						}
					}
					catch (Exception)
					{
					}

					favorites.Sort();
				}
			}

			string databasePath = string.Format("{0}User{1}{2}{3}xmlout.xml", PreferencesManager.instance.path_Data, Path.DirectorySeparatorChar, system.Guid, Path.DirectorySeparatorChar);

			// With a database the games come from xmlout.xml and the ROM scan only marks which of
			// them have a file; without one, every ROM file of a listed extension becomes a game
			// titled with its file name.
			if (useDatabase & File.Exists(databasePath))
			{
				try
				{
					string name = "";
					string emuSelected = "";
					string cloneOf = "";
					bool hidden = false;
					string description = "";
					string release = "";
					bool vertical = false;
					string overview = "";
					string genre = "";
					string players = "";

					using (XmlTextReader reader = new XmlTextReader(databasePath))
					{
						reader.XmlResolver = null;

						while (reader.Read())
						{
							// Skips everything up to the dbase element; the game elements are read
							// after it.
							if (reader.NodeType == XmlNodeType.Element && reader.Name == "dbase")
							{
								reader.MoveToAttribute("version");
								break;
							}
						}

						while (reader.Read())
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								// A missing or non-boolean hidden attribute makes bool.Parse
								// throw, which marks the whole database as a parsing error.
								if (reader.Name == "game" && reader.HasAttributes)
								{
									reader.MoveToAttribute("name");
									name = reader.GetAttribute("name");
									reader.MoveToAttribute("emuselected");
									emuSelected = reader.GetAttribute("emuselected");
									reader.MoveToAttribute("cloneof");
									cloneOf = reader.GetAttribute("cloneof");
									reader.MoveToAttribute("hidden");
									hidden = bool.Parse(reader.GetAttribute("hidden"));
								}

								if (reader.Name == "description")
									description = reader.ReadString();

								if (reader.Name == "release")
									release = reader.ReadString();

								if (reader.Name == "vertical")
									vertical = bool.Parse(reader.ReadString());

								if (reader.Name == "overview")
									overview = reader.ReadString();

								// The comma-separated genres are trimmed and added to genreList
								// once each; the Game keeps the raw string, which FeedArray
								// searches by substring.
								if (reader.Name == "genre")
								{
									genre = reader.ReadString();

									if (genre != "")
									{
										string[] genres = genre.Split(',');
										for (int i = 0; i <= genres.Length - 1; i++)
										{
											genres[i] = genres[i].Trim();
											if (!genreList.Contains(genres[i]))
												genreList.Add(genres[i]);
										}
									}
								}

								if (reader.Name == "players")
									players = reader.ReadString();
							}

							// The Game is built when the game end tag is reached, from the values
							// gathered since the previous one.
							if (reader.Name == "game" & reader.NodeType == XmlNodeType.EndElement)
							{
								string key = name + "<|>" + system.Guid;

								Game game = new Game
								{
									Key = key,
									FileName = name,
									EmulatorOverride = emuSelected,
									CloneOf = cloneOf,
									Title = description,
									Release = release,
									Vertical = vertical,
									Overview = overview,
									Genre = genre,
									IsFavorite = false,
									IsAvailable = false,
									Hidden = hidden,
									Players = players,
									FolderPath = "",
									Extension = "",
									IsFiltered = false,
									IsTagged = false,
									ParentSystem = system
								};

								// For a group, only games passing its filter are kept; a duplicate
								// key makes Add throw and is reported as a parsing error.
								if (!selectedSystem.IsUserGroup || GameMatchesGroupFilter(selectedSystem, system, favorites, game))
								{
									gameDic.Add(key, game);
									gameKeyIndex.Add(gameDic[key]);
								}

								name = "";
								emuSelected = "";
								cloneOf = "";
								description = "";
								release = "";
								overview = "";
								genre = "";
								hidden = false;
								players = "";
							}
						}
					}

					genreList.Sort();
				}
				catch (Exception)
				{
					parsingError = true;
				}

				// Games added before a parsing error stay in the lists, but the ROM scan is
				// skipped, so none of them are marked as available.
				if (parsingError)
				{
					PanelManager.instance.displayMsg("DbParsingError", 1, 2, 3f, StringResources.Error, system.DisplayName + ": " + StringResources.DatabaseReadFileError);
				}
				else if (system.ScanRomFolder)
				{
					// On an access or path-length error the file list stays empty. The sort makes
					// the first path in order win when a name exists in several subfolders,
					// because IsAvailable is checked before a match is accepted; extensions are
					// lower-cased first, so GAME.ZIP matches .zip.
					string[] files = new string[0];
					try
					{
						files = Directory.GetFiles(system.RomPath, "*.*", SearchOption.AllDirectories);
					}
					catch (UnauthorizedAccessException ex)
					{
						UnityEngine.Debug.Log(ex.Message);
					}
					catch (PathTooLongException ex)
					{
						UnityEngine.Debug.Log(ex.Message);
					}

					Array.Sort(files);

					foreach (string file in files)
					{
						string extension = Path.GetExtension(file);

						if (extension != "" && extensions.Contains(extension.ToLower()))
						{
							string key = Path.GetFileNameWithoutExtension(file) + "<|>" + system.Guid;

							if (gameDic.ContainsKey(key) && !gameDic[key].IsAvailable)
							{
								gameDic[key].IsAvailable = true;
								gameDic[key].FolderPath = Path.GetDirectoryName(file);
								gameDic[key].Extension = extension;
							}
						}
					}
				}
			}
			else if (system.ScanRomFolder)
			{
				string[] files = new string[0];
				try
				{
					files = Directory.GetFiles(system.RomPath, "*.*", SearchOption.AllDirectories);
				}
				catch (UnauthorizedAccessException ex)
				{
					UnityEngine.Debug.Log(ex.Message);
				}
				catch (PathTooLongException ex)
				{
					UnityEngine.Debug.Log(ex.Message);
				}

				Array.Sort(files);

				foreach (string file in files)
				{
					string extension = Path.GetExtension(file);

					if (extension != "" && extensions.Contains(extension.ToLower()))
					{
						string fileName = Path.GetFileNameWithoutExtension(file);
						string key = fileName + "<|>" + system.Guid;

						// The first file with a given name wins, so the same name with another
						// listed extension is ignored.
						if (!gameDic.ContainsKey(key))
						{
							Game game = new Game
							{
								Key = key,
								FileName = fileName,
								EmulatorOverride = "Default",
								CloneOf = "",
								Title = fileName,
								Release = "",
								Vertical = false,
								Overview = "",
								Genre = "",
								IsFavorite = false,
								IsAvailable = true,
								Hidden = false,
								Players = "",
								FolderPath = Path.GetDirectoryName(file),
								Extension = extension,
								IsFiltered = false,
								IsTagged = false,
								ParentSystem = system
							};

							if (!selectedSystem.IsUserGroup || GameMatchesGroupFilter(selectedSystem, system, favorites, game))
							{
								gameDic.Add(key, game);
								gameKeyIndex.Add(gameDic[key]);
							}
						}
					}
				}
			}
		}

		// Every later BinarySearch on gameKeyIndex depends on this sort.
		gameKeyIndex.Sort(Game.KeyComparer);

		yield return null;
	}

	/// <summary>
	/// Reads FilterKeys by position: 0 title keywords, 1 favorites, 2 vertical, 3 release, 4
	/// players, 5 genre keywords. An empty value, "0" for players, or anything but "True" for the
	/// two flags turns a key off; for the others "=" includes matches and any other operator
	/// excludes them.
	/// </summary>
	private bool GameMatchesGroupFilter(GameSystem group, GameSystem system, List<string> favorites, Game game)
	{
		// Title keywords
		if (group.FilterKeys[0].Value != "")
		{
			// Keywords are lower-cased and split on commas with empty parts dropped; the title
			// matches if it contains any of them as a substring.
			string[] keywords = group.FilterKeys[0].Value.ToLower().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

			if (group.FilterKeys[0].Operator == "=")
			{
				if (!ContainAnyOf(game.Title.ToLower(), keywords))
					return false;
			}
			else if (ContainAnyOf(game.Title.ToLower(), keywords))
			{
				return false;
			}
		}

		// Favorites
		if (group.FilterKeys[1].Value == "True")
		{
			if (group.FilterKeys[1].Operator == "=")
			{
				if (favorites.BinarySearch(game.Key) <= -1)
					return false;
			}
			else if (favorites.BinarySearch(game.Key) >= 0)
			{
				return false;
			}
		}

		// Vertical
		if (group.FilterKeys[2].Value == "True")
		{
			if (group.FilterKeys[2].Operator == "=")
			{
				if (!game.Vertical)
					return false;
			}
			else if (game.Vertical)
			{
				return false;
			}
		}

		// Release
		if (group.FilterKeys[3].Value != "")
		{
			// "=" and "!=" compare the release as a string prefix; "<" and ">" compare the digits
			// only, so "Dec 1994" is read as 1994. An unknown operator applies no release filter.
			switch (group.FilterKeys[3].Operator)
			{
				case "=":
					if (!game.Release.StartsWith(group.FilterKeys[3].Value))
						return false;
					break;

				case "!=":
					if (game.Release.StartsWith(group.FilterKeys[3].Value))
						return false;
					break;

				case "<":
					if (readInt(game.Release) >= readInt(group.FilterKeys[3].Value))
						return false;
					break;

				case ">":
					if (readInt(game.Release) <= readInt(group.FilterKeys[3].Value))
						return false;
					break;
			}
		}

		// Players
		if (group.FilterKeys[4].Value != "0")
		{
			// "=" keeps games with at least that many players: "2 sim" reads as 2 and passes a
			// value of 2. Any other operator keeps games with fewer.
			if (group.FilterKeys[4].Operator == "=")
			{
				if (readInt(game.Players) < readInt(group.FilterKeys[4].Value))
					return false;
			}
			else if (readInt(game.Players) >= readInt(group.FilterKeys[4].Value))
			{
				return false;
			}
		}

		// Genre keywords
		if (group.FilterKeys[5].Value != "")
		{
			string[] keywords = group.FilterKeys[5].Value.ToLower().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

			if (group.FilterKeys[5].Operator == "=")
			{
				if (!ContainAnyOf(game.Genre.ToLower(), keywords))
					return false;
			}
			else if (ContainAnyOf(game.Genre.ToLower(), keywords))
			{
				return false;
			}
		}

		return true;
	}
	#endregion
	#region StartupMessages

	/// <summary>
	/// Once per session. Below two launches a welcome message names the keyboard keys mapped to
	/// UICancel and the Controllers action ("NA" when unmapped); the launch counter rises on every
	/// start. The license and version messages can be hidden by a preference; the not-connected
	/// message is skipped when it is set as well.
	/// </summary>
	private void ShowStartupMessages()
	{
		if (FirstStartMsg)
			return;

		FirstStartMsg = true;

		if (PreferencesManager.instance.mgPrefs.advanced_launchnumber < 2)
		{
			string cancelKey = player.controllers.maps.GetFirstElementMapWithAction(ControllerType.Keyboard, "UICancel", true)?.elementIdentifierName;
			string controllersKey = player.controllers.maps.GetFirstElementMapWithAction(ControllerType.Keyboard, "Controllers[Lockable]", true)?.elementIdentifierName;

			if (cancelKey == null)
				cancelKey = "NA";

			if (controllersKey == null)
				controllersKey = "NA";

			string message = string.Format(StringResources.WindowOpen, StringResources.Controller) + Environment.NewLine +
							 StringResources.TakeTimeToDiscover + Environment.NewLine +
							 Environment.NewLine +
							 StringResources.Example.ToUpper() + ":" + Environment.NewLine +
							 "• <indent=3em>" + string.Format(StringResources.ToCloseWindow, cancelKey) + Environment.NewLine +
							 "(" + StringResources.ActionName + ": " + StringResources.KeyAssignBack.ToUpper() + ")</indent>" + Environment.NewLine +
							 "• <indent=3em>" + string.Format(StringResources.ToOpenWindow, StringResources.Controller, controllersKey) + Environment.NewLine +
							 "(" + StringResources.ActionName + ": " + StringResources.ControllersWindow.ToUpper() + ")</indent>" + Environment.NewLine +
							 Environment.NewLine +
							 "<b>" + string.Format(StringResources.PressToCloseWindow, cancelKey, StringResources.ControllersWindow) + "</b>";

			PanelManager.instance.displayMsg("Welcome", 0, 5, 3600f, StringResources.WelcomeToMgalaxy, message);

			StartCoroutine(WelcomeControllersPanel());
		}

		PreferencesManager.instance.mgPrefs.advanced_launchnumber++;

		// License
		if (LicenseManager.instance.HENBAIGDDKO && !PreferencesManager.instance.mgPrefs.advanced_hidenotifications)
		{
			PanelManager.instance.displayMsg("License", 0, 0, 6f, StringResources.LicenseExpiredTitle,
				string.Format(StringResources.LicenseExpired, LicenseManager.instance.CAJAFJHJPFJ.ToShortDateString(), Environment.NewLine));
		}

		// New version
		if (Crosstales.OnlineCheck.OnlineCheck.Instance.isInternetAvailable)
		{
			try
			{
				Version currentVersion = new Version(Application.version);
				string remoteVersionText = "";

				// A blocking request on the main thread with 3000 ms connect and read timeouts;
				// the first line of the reply is parsed as a Version, and any network or parse
				// error is ignored.
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://www.frontend-updates.example/appdata/version.txt");
				request.Timeout = 3000;
				request.ReadWriteTimeout = 3000;

				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				using (StreamReader reader = new StreamReader(response.GetResponseStream(), true))
				{
					remoteVersionText = reader.ReadLine();
				}

				Version remoteVersion = new Version(remoteVersionText);

				if (currentVersion.CompareTo(remoteVersion) < 0 && !PreferencesManager.instance.mgPrefs.advanced_hidenotifications)
				{
					PanelManager.instance.displayMsg("Version", 0, 1, 6f, StringResources.NewMGalaxyVersionTitle,
						string.Format(StringResources.NewMGalaxyVersion, Environment.NewLine, currentVersion.ToString(), remoteVersion.ToString()));
				}
			}
			catch (Exception)
			{
			}
		}

		// Network
		if (!Crosstales.OnlineCheck.OnlineCheck.Instance.isInternetAvailable && !PreferencesManager.instance.mgPrefs.advanced_hidenotifications)
		{
			PanelManager.instance.displayMsg("NetworkInit", 0, 3, 6f, StringResources.NotConnected, StringResources.NotConnectedLimitations);
		}
	}

	/// <summary>
	/// Keeps the Controllers panel open and checks every frame until UICancel is pressed, then
	/// removes the Welcome message, which would otherwise stay for 3600 s.
	/// </summary>
	private IEnumerator WelcomeControllersPanel()
	{
		PanelManager.instance.openPanel("Controllers");

		do
		{
			yield return null;
		}
		while (!player.GetButtonDown("UICancel"));

		PanelManager.instance.stopMsg("Welcome");
	}
	#endregion
	#region LoadUserLists

	/// <summary>
	/// Each line is a game key looked up with a case-insensitive binary search; keys not found in
	/// the current system are dropped, and because saveFavorites writes only from gameKeyIndex they
	/// are gone after the next save. It continues the chain with LoadTagged.
	/// </summary>
	private void LoadFavorites()
	{
		if (File.Exists(systemWritingPath + "favorites.ini"))
		{
			try
			{
				using (StreamReader reader = new StreamReader(systemWritingPath + "favorites.ini"))
				{
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						Game searchGame = new Game { Key = line };
						int index = gameKeyIndex.BinarySearch(0, gameKeyIndex.Count, searchGame, Game.KeyComparer);

						if (index >= 0)
							gameKeyIndex[index].IsFavorite = true;
					}
				}
			}
			catch (Exception)
			{
				LogInfo("Error while reading " + systemWritingPath + "favorites.ini");
			}
		}

		LoadTagged();
	}

	private void LoadTagged()
	{
		if (File.Exists(systemWritingPath + "tagged.ini"))
		{
			try
			{
				using (StreamReader reader = new StreamReader(systemWritingPath + "tagged.ini"))
				{
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						Game searchGame = new Game { Key = line };
						int index = gameKeyIndex.BinarySearch(0, gameKeyIndex.Count, searchGame, Game.KeyComparer);

						if (index >= 0)
							gameKeyIndex[index].IsTagged = true;
					}
				}
			}
			catch (Exception)
			{
				LogInfo("Error while reading " + systemWritingPath + "tagged.ini");
			}
		}

		LoadLastPlayed();
	}

	/// <summary>
	/// Keeps the file's order and at most 10 keys that still exist, then continues with LoadTop10.
	/// </summary>
	private void LoadLastPlayed()
	{
		lastplayed.Clear();

		if (File.Exists(systemWritingPath + "last10.ini"))
		{
			try
			{
				using (StreamReader reader = new StreamReader(systemWritingPath + "last10.ini"))
				{
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						Game searchGame = new Game { Key = line };
						int index = gameKeyIndex.BinarySearch(0, gameKeyIndex.Count, searchGame, Game.KeyComparer);

						if (index >= 0 && lastplayed.Count < 10)
							lastplayed.Add(gameKeyIndex[index].Key);
					}
				}
			}
			catch (Exception)
			{
				LogInfo("Error while reading " + systemWritingPath + "last10.ini");
			}
		}

		LoadTop10();
	}

	/// <summary>
	/// Lines look like "3=&lt;key&gt;"; a position that does not parse becomes 0. A position
	/// outside 0-9 throws, which is logged and stops reading the rest of the file. Keys not in the
	/// current list leave their slot empty.
	/// </summary>
	private void LoadTop10()
	{
		for (int i = 0; i <= 9; i++)
			top10[i] = "";

		if (File.Exists(systemWritingPath + "top10.ini"))
		{
			try
			{
				using (StreamReader reader = new StreamReader(systemWritingPath + "top10.ini"))
				{
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						if (line.Contains("="))
						{
							string[] parts = line.Split('=');
							int position = 0;
							int.TryParse(parts[0], out position);

							Game searchGame = new Game { Key = parts[1] };
							if (gameKeyIndex.BinarySearch(0, gameKeyIndex.Count, searchGame, Game.KeyComparer) >= 0)
								top10[position] = parts[1];
						}
					}
				}
			}
			catch (Exception)
			{
				LogInfo("Error while reading " + systemWritingPath + "top10.ini");
			}
		}

		HiddenRoms();
	}
	#endregion
	#region GameList

	/// <summary>
	/// Recomputes IsFiltered for every game in gameDic: it starts from the database hidden flag,
	/// then applies the player-count and search filters. Games with an empty Players value are
	/// never filtered by player count. It ends with FeedArray.
	/// </summary>
	public void HiddenRoms()
	{
		int keywordLength = searchKeyword.Length;

		foreach (KeyValuePair<string, Game> entry in gameDic)
		{
			Game game = entry.Value;
			game.IsFiltered = game.Hidden;

			if (!game.IsFiltered && game.Players != "")
			{
				if (!PreferencesManager.instance.mgPrefs.players_sim)
				{
					int players = 0;

					// Without the simultaneous option only the first character counts: "4+ sim"
					// reads 4, and "1-2" reads 1. A first character that is not a digit filters
					// the game once more than one player is asked for.
					if (int.TryParse(game.Players.Substring(0, 1), out players))
					{
						switch (PreferencesManager.instance.mgPrefs.players_number)
						{
							case 2:
								if (players < 2)
									game.IsFiltered = true;
								break;

							case 3:
								if (players < 3)
									game.IsFiltered = true;
								break;

							case 4:
								if (players < 4)
									game.IsFiltered = true;
								break;
						}
					}
					else if (PreferencesManager.instance.mgPrefs.players_number > 1)
					{
						game.IsFiltered = true;
					}
				}
				else
				{
					// With the simultaneous option the text must contain a matching "n sim" tag:
					// asking for 3 keeps "3 sim" and "4+ sim" and filters "2 sim".
					switch (PreferencesManager.instance.mgPrefs.players_number)
					{
						case 2:
							if (!game.Players.Contains("2 sim") & !game.Players.Contains("3 sim") & !game.Players.Contains("4+ sim"))
								game.IsFiltered = true;
							break;

						case 3:
							if (!game.Players.Contains("3 sim") & !game.Players.Contains("4+ sim"))
								game.IsFiltered = true;
							break;

						case 4:
							if (!game.Players.Contains("4+ sim"))
								game.IsFiltered = true;
							break;
					}
				}
			}

			if (!game.IsFiltered && keywordLength > 2 && !game.Title.ToUpper().Contains(searchKeyword))
				game.IsFiltered = true;
		}

		FeedArray();
	}

	/// <summary>
	/// Rebuilds gameIndex from gameDic with the preference filters (available only, genre,
	/// favorites only, clones) on top of IsFiltered, resets the selection to the first entry and
	/// shows a header with one symbol per active filter. The list is sorted by title, ignoring
	/// case, before the selection is restored.
	/// </summary>
	public void FeedArray()
	{
		gameIndex.Clear();
		masterIndex = 0;

		GameSystem system = systemIndex[selectedSystemIndex];
		ThemeSettings.UiElement_System_Update(system.DisplayName + " (" + system.Name + ")");

		string filters = PreferencesManager.instance.mgPrefs.genre_selected;
		if (filters == "All")
			filters = StringResources.All;

		if (PreferencesManager.instance.mgPrefs.show_userroms)
			filters += " ♦";

		if (PreferencesManager.instance.mgPrefs.show_favorites)
			filters += " ☺";

		if (PreferencesManager.instance.mgPrefs.players_number > 1)
			filters += " ☻";

		if (searchKeyword.Length > 2)
			filters += " ♥";

		ThemeSettings.UiElement_Filters_Update(filters);

		foreach (KeyValuePair<string, Game> entry in gameDic)
		{
			Game game = entry.Value;

			if (PreferencesManager.instance.mgPrefs.show_userroms && !game.IsAvailable)
				continue;

			// The genre filter is a substring test on the raw genre text, so a selected genre also
			// matches any longer genre that contains it.
			if (PreferencesManager.instance.mgPrefs.genre_selected != "All" && !game.Genre.Contains(PreferencesManager.instance.mgPrefs.genre_selected))
				continue;

			if (PreferencesManager.instance.mgPrefs.show_favorites && !game.IsFavorite)
				continue;

			if (!PreferencesManager.instance.mgPrefs.show_clones && game.CloneOf != "")
				continue;

			if (game.IsFiltered)
				continue;

			gameIndex.Add(new GameEntry { Game = game });
		}

		gameIndexMaxIndex = gameIndex.Count - 1;
		gameIndex.Sort(GameEntry.TitleComparer);

		RestoreSelection();
	}

	/// <summary>
	/// lastSelected.ini is only read when the title is empty, which happens after LoadGames; its
	/// last line wins. The binary search relies on FeedArray's title sort; with duplicate titles
	/// any one of them can be found. When nothing is found, masterIndex keeps its current value.
	/// </summary>
	private void RestoreSelection()
	{
		if (lastSelectedTitle == "" && File.Exists(systemWritingPath + "lastSelected.ini"))
		{
			using (StreamReader reader = new StreamReader(systemWritingPath + "lastSelected.ini"))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
					lastSelectedTitle = line;
			}
		}

		GameEntry searchEntry = new GameEntry { Game = new Game { Title = lastSelectedTitle } };
		int index = gameIndex.BinarySearch(0, gameIndex.Count, searchEntry, new GameEntry.GameTitleComparer());

		if (index >= 0)
			masterIndex = index;

		ListUpdate(masterIndex);
	}

	/// <summary>
	/// Needs GetsetThemeListFormat to have set the camera's target texture. The camera renders the
	/// title into it, the caller's texture is resized to that size and filled with ReadPixels, and
	/// RenderTexture.active is cleared afterwards.
	/// </summary>
	public void TextToImageFactory(string title, Texture2D texture)
	{
		if (PreferencesManager.instance.mgPrefs.cleanup_names)
			title = CleanUpName(title);

		TextMeshBlock.text = title;

		RenderTexture.active = Cam_TextToImage.targetTexture;
		Cam_TextToImage.Render();

		texture.Reinitialize(RenderTexture.active.width, RenderTexture.active.height);
		texture.ReadPixels(new Rect(0f, 0f, RenderTexture.active.width, RenderTexture.active.height), 0, 0);
		texture.Apply();

		RenderTexture.active = null;
	}

	/// <summary>
	/// Removes each "(...)" and then each "[...]" group, collapses double spaces and trims: "Game
	/// (Europe) [b1]" becomes "Game". A bracket at index 0 stops the loop, because only start &gt;
	/// 0 enters it, so "(Demo) Game" is returned unchanged.
	/// </summary>
	public string CleanUpName(string name)
	{
		int start = name.IndexOf("(");
		while (start > 0)
		{
			int end = name.IndexOf(")", start);
			if (end > 0)
			{
				name = name.Substring(0, start) + name.Substring(end + 1);
				start = name.IndexOf("(");
			}
			else
			{
				break;
			}
		}

		start = name.IndexOf("[");
		while (start > 0)
		{
			int end = name.IndexOf("]", start);
			if (end > 0)
			{
				name = name.Substring(0, start) + name.Substring(end + 1);
				start = name.IndexOf("[");
			}
			else
			{
				break;
			}
		}

		while (name.Contains("  "))
			name = name.Replace("  ", " ");

		name = name.Trim();
		return name;
	}

	/// <summary>
	/// Fills slots index - Margin to index + Margin, so 2 * Margin + 1 slots must fit in
	/// ColumnCount or the arrays overflow. With Margin 2, ColumnCount 5 and index 0, slots 0 and 1
	/// stay null and slots 2 to 4 get entries 0 to 2. The image, logo and cover entries hold the
	/// system folders; the theme gets the file name separately.
	/// </summary>
	public void ListUpdate(int index)
	{
		ListUpdateData data = new ListUpdateData
		{
			Images = new string[listSetting.ColumnCount],
			Covers = new string[listSetting.ColumnCount],
			Logos = new string[listSetting.ColumnCount],
			Titles = new string[listSetting.ColumnCount],
			FileNames = new string[listSetting.ColumnCount]
		};

		int slot = 0;
		for (int i = index - listSetting.Margin; i <= index + listSetting.Margin; i++)
		{
			if (i > -1 & i < gameIndex.Count)
			{
				Game game = gameIndex[i].Game;

				if (game.ParentSystem.HasImage)
					data.Images[slot] = game.ParentSystem.ImagePath;

				if (game.ParentSystem.HasLogo)
					data.Logos[slot] = game.ParentSystem.LogoPath;

				if (game.ParentSystem.HasCover)
					data.Covers[slot] = game.ParentSystem.CoverPath;

				data.Titles[slot] = game.Title;
				data.FileNames[slot] = game.FileName;
			}

			slot++;
		}

		ThemeSettings.UiElement_ListUpdate(data);

		// An empty list still updates the details panel, with a blank Game whose null FileName
		// keeps every media path null.
		if (gameIndex.Count == 0)
		{
			PanelManager.instance.displayMsg("EmptyList", 0, 2, 0f, StringResources.EmptyGameList, StringResources.FilteringProducedEmptyGameList);
			UiFeed(new Game { ParentSystem = new GameSystem() });
			return;
		}

		UiFeed(gameIndex[masterIndex].Game);
	}

	/// <summary>
	/// Sends the single entry entering the window. Scrolling down only checks the upper bound and
	/// scrolling up only the lower one, which holds because the callers pass masterIndex + Margin
	/// or masterIndex - Margin; an entry out of range is sent as empty slots.
	/// </summary>
	private void ScrollUpdate(bool up, int index)
	{
		ListUpdateData data = new ListUpdateData
		{
			Images = new string[1],
			Covers = new string[1],
			Logos = new string[1],
			Titles = new string[1],
			FileNames = new string[1]
		};

		if (!up & index < gameIndex.Count || up & index > -1)
		{
			Game game = gameIndex[index].Game;

			if (game.ParentSystem.HasImage)
				data.Images[0] = game.ParentSystem.ImagePath;

			if (game.ParentSystem.HasLogo)
				data.Logos[0] = game.ParentSystem.LogoPath;

			if (game.ParentSystem.HasCover)
				data.Covers[0] = game.ParentSystem.CoverPath;

			data.Titles[0] = game.Title;
			data.FileNames[0] = game.FileName;
		}

		ThemeSettings.UiElement_Scroll(up, data);
		UiFeed(gameIndex[masterIndex].Game);
	}

	/// <summary>
	/// Remembers the title for RestoreSelection and saving, and sends a scroll event for the game.
	/// Index is 1-based and Count is the list size. Each media path is
	/// "&lt;folder&gt;/&lt;FileName&gt;.png" (video ".mp4"), or null when the folder was missing at
	/// load, there is no file name, or, for video, previews are off.
	/// </summary>
	private void UiFeed(Game game)
	{
		if (game.Title != null)
			lastSelectedTitle = game.Title;

		if (game.FileName != null)
			sendPixelcade("http://localhost:8080/arcade/stream/" + game.ParentSystem.PixelcadeId + "/" + game.FileName + "?event=FEScroll");

		GameSystem system = game.ParentSystem;
		bool hasFile = game.FileName != null;

		GameDetails details = new GameDetails
		{
			Index = masterIndex + 1,
			Count = gameIndexMaxIndex + 1,
			SystemId = system.Name,
			SystemName = system.DisplayName,
			Title = game.Title,
			Overview = game.Overview,
			Release = game.Release,
			Genre = game.Genre,
			Players = game.Players,
			IsFavorite = game.IsFavorite,
			IsTagged = game.IsTagged,
			ImagePath = system.HasImage && hasFile ? string.Format("{0}{1}{2}.png", system.ImagePath, Path.DirectorySeparatorChar, game.FileName) : null,
			VideoPath = system.HasVideo && PreferencesManager.instance.mgPrefs.video_preview && hasFile ? string.Format("{0}{1}{2}.mp4", system.VideoPath, Path.DirectorySeparatorChar, game.FileName) : null,
			CoverPath = system.HasCover && hasFile ? string.Format("{0}{1}{2}.png", system.CoverPath, Path.DirectorySeparatorChar, game.FileName) : null,
			LogoPath = system.HasLogo && hasFile ? string.Format("{0}{1}{2}.png", system.LogoPath, Path.DirectorySeparatorChar, game.FileName) : null,
			CabinetPath = system.HasMedia && hasFile ? string.Format("{0}{1}{2}.png", system.MediaPath, Path.DirectorySeparatorChar, game.FileName) : null,
			ArtPath = system.HasArt && hasFile ? string.Format("{0}{1}{2}.png", system.ArtPath, Path.DirectorySeparatorChar, game.FileName) : null
		};

		ThemeSettings.UiElement_Update(details);
	}

	/// <summary>
	/// Flips the favorites-only preference and rebuilds the list; the change is saved with the
	/// other preferences.
	/// </summary>
	public void SwitchFavoritesOnly()
	{
		PreferencesManager.instance.mgPrefs.show_favorites = !PreferencesManager.instance.mgPrefs.show_favorites;
		FeedArray();
	}

	public void SetOutputScreenSettings()
	{
		ThemeSettings.SetAspectRatio();
	}

	/// <summary>
	/// Looks up the scene object named "Video Player" and stops its VideoPlayer.
	/// </summary>
	private void StopVideoPlayer()
	{
		VideoPlayer videoPlayer = GameObject.Find("Video Player").GetComponent<VideoPlayer>();
		if (videoPlayer != null)
			videoPlayer.Stop();
	}
	#endregion
	#region LaunchGame

	/// <summary>
	/// Checks in order that the ROM file was found, the emulator is known and has a path, and it
	/// supports the system and option; each failure shows a message and returns. "Default" uses the
	/// system's emulator; other values take the form "Name (Option)".
	/// </summary>
	public void LaunchGame(Game game)
	{
		if (!game.IsAvailable)
		{
			PanelManager.instance.displayMsg("LaunchGame_Error", 1, 2, 0f, StringResources.Error, game.FileName + " : " + StringResources.RomError);
			return;
		}

		string emulatorSelection = game.EmulatorOverride == "Default" ? game.ParentSystem.EmulatorName : game.EmulatorOverride;
		string[] emulatorParts = returnEmu(emulatorSelection);
		string emulatorName = emulatorParts[0];
		string emulatorOption = emulatorParts[1];

		if (!emuDataDic.ContainsKey(emulatorName))
		{
			PanelManager.instance.displayMsg("LaunchGame_Error", 1, 2, 0f, StringResources.Error, emulatorName + " : " + StringResources.EmulatorError);
			return;
		}

		if (emuDataDic[emulatorName].ExecutablePath == "")
		{
			PanelManager.instance.displayMsg("LaunchGame_Error", 1, 2, 0f, StringResources.Error, emulatorName + " : " + StringResources.EmulatorPathError);
			return;
		}

		if (!emuDataDic[emulatorName].Systems.ContainsKey(game.ParentSystem.Name))
		{
			PanelManager.instance.displayMsg("LaunchGame_Error", 1, 2, 0f, StringResources.Error, emulatorName + " : " + StringResources.EmulatorCompatibilityError);
			return;
		}

		if (!emuDataDic[emulatorName].Systems[game.ParentSystem.Name].Options.ContainsKey(emulatorOption))
		{
			PanelManager.instance.displayMsg("LaunchGame_Error", 1, 2, 0f, StringResources.Error, emulatorName + " : " + StringResources.EmulatorOptionError);
			return;
		}

		EmulatorDefinition emulator = emuDataDic[emulatorName];

		// Prelaunch application
		Process prelaunchProcess = new Process();
		bool prelaunchStarted = false;
		bool mediaStopped = false;

		try
		{

			// Both PrelaunchEnabled and PrelaunchWindowStyle are text from UserSystems.xml;
			// bool.Parse and int.Parse throw on bad values, which ends up in the catch below.
			// Window styles 0 to 3 map to Normal, Hidden, Minimized and Maximized.
			if (bool.Parse(game.ParentSystem.PrelaunchEnabled) & game.ParentSystem.PrelaunchExists)
			{
				string prelaunchArguments = game.ParentSystem.PrelaunchArguments;
				// The placeholders are replaced in this order: "%path%slash%file%ext" with folder
				// /roms/nes, file "game" and extension ".zip" becomes "/roms/nes/game.zip".
				prelaunchArguments = prelaunchArguments.Replace("%path", game.FolderPath);
				prelaunchArguments = prelaunchArguments.Replace("%slash", Path.DirectorySeparatorChar.ToString());
				prelaunchArguments = prelaunchArguments.Replace("%file", game.FileName);
				prelaunchArguments = prelaunchArguments.Replace("%ext", game.Extension);

				prelaunchProcess.StartInfo.FileName = game.ParentSystem.PrelaunchApp;
				prelaunchProcess.StartInfo.WindowStyle = (ProcessWindowStyle)int.Parse(game.ParentSystem.PrelaunchWindowStyle);
				prelaunchProcess.StartInfo.Arguments = prelaunchArguments;
				prelaunchProcess.Start();

				prelaunchStarted = true;
			}

			// Emulator command line
			EmulatorSystemOption option = emulator.Systems[game.ParentSystem.Name].Options[emulatorOption];
			string arguments = option.Command;

			// Each "%volume(a,b)" token is replaced by mame_volume mapped onto the range a to b:
			// with "%volume(-32,0)" and a volume of 0.5 the step is 32 and the result is 16 - 32 =
			// -16. Each bound may be 1 to 4 characters, and Convert.ToInt32 throws if it is not a
			// number.
			foreach (Match volumeMatch in Regex.Matches(arguments, @"%volume\(.{1,4},.{1,4}\)"))
			{
				foreach (Capture capture in volumeMatch.Captures)
				{
					Match rangeMatch = Regex.Match(capture.Value, @"\((.{1,4},.{1,4})\)");
					if (rangeMatch.Success)
					{
						string[] range = rangeMatch.Groups[1].Value.Split(',');
						int volume = MapRange(0, 1, Convert.ToInt32(range[0]), Convert.ToInt32(range[1]), PreferencesManager.instance.mgPrefs.mame_volume);
						arguments = arguments.Replace(volumeMatch.Value, Convert.ToString(volume, CultureInfo.InvariantCulture));
					}
				}
			}

			arguments = arguments.Replace("%path", game.FolderPath);
			arguments = arguments.Replace("%slash", Path.DirectorySeparatorChar.ToString());
			arguments = arguments.Replace("%file", game.FileName);
			arguments = arguments.Replace("%ext", game.Extension);

			string executable = Path.GetFileName(emulator.ExecutablePath);
			string workingDirectory = Path.GetDirectoryName(emulator.ExecutablePath);
			string hidden = emulator.Hidden;
			string scriptPath = string.Format("{0}Scripts{1}{2}.au3", PreferencesManager.instance.path_Data, Path.DirectorySeparatorChar, emulator.Name);
			bool useScript;

			// Script mode needs the option's Script text to parse as true and
			// Scripts/<emulator>.au3 to exist. Quotes in the arguments are replaced with %s so
			// they fit inside one quoted argument; the script interpreter then gets the script,
			// the emulator path and the arguments, runs from the folder that contains the data
			// folder, and is never minimized.
			if (bool.TryParse(option.Script, out useScript) & useScript & File.Exists(scriptPath))
			{
				arguments = arguments.Replace("\"", "%s");
				arguments = "/AutoIt3ExecuteScript \"" + scriptPath + "\" \"" + emulator.ExecutablePath + "\" \"" + arguments + "\"";
				executable = "AutoIt3.exe";
				workingDirectory = Path.GetFullPath(Path.GetDirectoryName(Application.dataPath));
				hidden = "false";
			}

			// Audio and video stop before the launch; mediaStopped tells the catch block whether
			// they need to be restarted.
			AudioManager.instance.playLaunch();
			AudioManager.instance.backMusicStop();
			ThemeSettings.UiElement_AmbientSoundStop();
			AudioManager.instance.setVideoVolume(0f);
			ThemeSettings.UiElement_VideoStop();
			mediaStopped = true;

			Process emulatorProcess = new Process();
			emulatorProcess.StartInfo.FileName = string.Format("{0}{1}{2}", workingDirectory, Path.DirectorySeparatorChar, executable);
			emulatorProcess.StartInfo.WorkingDirectory = workingDirectory;

			// The emulator definition's Hidden value must be exactly "true" to start the window
			// minimized.
			if (hidden == "true")
				emulatorProcess.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;

			emulatorProcess.StartInfo.Arguments = arguments;
			emulatorProcess.Start();
			// WaitForExit blocks Unity's main thread, so the frontend renders nothing and takes no
			// input until the emulator exits.
			emulatorProcess.WaitForExit();

			backFromGame = true;

			// The pre-launch program gets a window-close request and 1000 ms to exit before it is
			// killed.
			if (prelaunchStarted && !prelaunchProcess.HasExited)
			{
				prelaunchProcess.CloseMainWindow();
				prelaunchProcess.WaitForExit(1000);

				if (!prelaunchProcess.HasExited)
					prelaunchProcess.Kill();
			}

			prelaunchProcess.Close();
			emulatorProcess.Close();

			// Bring the frontend back to the front
			ProcessStartInfo focusInfo = new ProcessStartInfo
			{
				FileName = "/usr/bin/osascript",
				UseShellExecute = true,
				Arguments = "-e 'Tell application \"System Events\"' -e 'Tell process \"mGalaxy\" to set frontmost to true' -e 'end tell'"
			};

			// Runs osascript so that System Events brings the frontend's own process to the front,
			// and waits for it to finish.
			Process focusProcess = new Process { StartInfo = focusInfo };
			focusProcess.Start();
			focusProcess.WaitForExit();
			focusProcess.Close();

			// Only a launch that returned without an exception is recorded in the last-played
			// list.
			AddToLastPlayed(game);

			AudioManager.instance.NextSong();
			ThemeSettings.UiElement_VideoStart();
			AudioManager.instance.setVideoVolumeSmoothly(4f);
			ThemeSettings.UiElement_AmbientSoundStart();

			StartCoroutine(ReturnFromGame());
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.Log(ex.Message);
			PanelManager.instance.displayMsg("LaunchGame_Error", 1, 2, 0f, StringResources.Error, emulatorName + " : " + ex.Message);

			try
			{
				// Kill errors are ignored here, so the launch error message stays the one shown.
				if (prelaunchStarted && !prelaunchProcess.HasExited)
					prelaunchProcess.Kill();
			}
			catch (Exception)
			{
			}

			if (mediaStopped)
			{
				AudioManager.instance.NextSong();
				ThemeSettings.UiElement_VideoStart();
				AudioManager.instance.setVideoVolumeSmoothly(4f);
				ThemeSettings.UiElement_AmbientSoundStart();
			}
		}
	}

	/// <summary>
	/// 0.5 s after returning, input handling in Update resumes.
	/// </summary>
	private IEnumerator ReturnFromGame()
	{
		yield return new WaitForSeconds(0.5f);
		backFromGame = false;
	}

	/// <summary>
	/// With the 0-to-1 source range used by LaunchGame, step is the target span: mapping 0.25 onto
	/// 0..100 gives 25 + 0 = 25.
	/// </summary>
	private int MapRange(int fromMin, int fromMax, int toMin, int toMax, float value)
	{
		int fromRange = fromMax - fromMin;
		float step = (toMax - toMin) / fromRange;

		return Convert.ToInt32(value * step) + toMin;
	}

	/// <summary>
	/// A new key goes to the front and the eleventh entry is dropped; a key already in the list is
	/// moved to the front. With A, B, C, launching B gives B, A, C.
	/// </summary>
	private void AddToLastPlayed(Game game)
	{
		int position = lastplayed.IndexOf(game.Key);

		if (position < 0)
		{
			lastplayed.Insert(0, game.Key);

			if (lastplayed.Count > 10)
				lastplayed.RemoveAt(10);
		}
		else
		{
			lastplayed.RemoveAt(position);
			lastplayed.Insert(0, game.Key);
		}
	}

	/// <summary>
	/// Resolves keys to Game objects in the current system, skipping any not found, and returns
	/// null instead of an empty list when none remain.
	/// </summary>
	public List<Game> GetLastPlayed()
	{
		List<Game> result = new List<Game>();

		foreach (string key in lastplayed)
		{
			Game searchGame = new Game { Key = key };
			int index = gameKeyIndex.BinarySearch(0, gameKeyIndex.Count, searchGame, Game.KeyComparer);

			if (index >= 0)
				result.Add(gameKeyIndex[index]);
		}

		if (result.Count == 0)
			return null;

		return result;
	}
	#endregion
	#region saveFavorites

	/// <summary>
	/// Rewrites the whole file from gameKeyIndex in key order with only the favorite keys; any
	/// write error is ignored, and the existing file can be left partly written.
	/// </summary>
	void saveFavorites(string path)
	{
		try
		{
			using (StreamWriter writer = new StreamWriter(path + "favorites.ini"))
			{
				foreach (Game game in gameKeyIndex)
				{
					if (game.IsFavorite == true)
						writer.WriteLine(game.Key);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	#endregion
	#region saveTagged

	/// <summary>
	/// Same as saveFavorites for tagged games and tagged.ini.
	/// </summary>
	void saveTagged(string path)
	{
		try
		{
			using (StreamWriter writer = new StreamWriter(path + "tagged.ini"))
			{
				foreach (Game game in gameKeyIndex)
				{
					if (game.IsTagged == true)
						writer.WriteLine(game.Key);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	#endregion
	#region saveLastPlayed

	/// <summary>
	/// Writes the keys most recent first, the order LoadLastPlayed reads back.
	/// </summary>
	void saveLastPlayed(string path)
	{
		// Save last10 played
		try
		{
			using (StreamWriter writer = new StreamWriter(path + "last10.ini"))
			{
				foreach (string r in lastplayed)
				{
					writer.WriteLine(r);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	#endregion
	#region saveTop10

	/// <summary>
	/// Always writes ten lines "0=" to "9=", with an empty key for vacant slots, in the format
	/// LoadTop10 parses.
	/// </summary>
	void saveTop10(string path)
	{
		// Save top10
		try
		{
			using (StreamWriter writer = new StreamWriter(path + "top10.ini"))
			{
				string towrite = null;

				for (int r = 0; r <= 9; r++)
				{
					towrite = r + "=" + top10[r];
					writer.WriteLine(towrite);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	#endregion
	#region saveLastSelected

	/// <summary>
	/// One line; RestoreSelection reads the last line of this file.
	/// </summary>
	void saveLastSelected(string path)
	{
		// Commit the last selected
		try
		{
			using (StreamWriter writer = new StreamWriter(path + "lastSelected.ini"))
			{
				writer.WriteLine(lastSelectedTitle);
			}
		}
		catch (Exception)
		{
		}
	}
	#endregion
	#region ThemeSettingsToXML

	/// <summary>
	/// Returns the current theme's settings as name/value pairs.
	/// </summary>
	public Dictionary<string, string> GetThemeSettings()
	{
		return this.ThemeSettings.GetThemeSettings();
	}

	/// <summary>
	/// Writes &lt;themesettings&gt; with one &lt;setting name value/&gt; per entry, the layout
	/// ThemeSettingsFromXML reads back.
	/// </summary>
	private void saveThemeSettings(string path)
	{
		Dictionary<string, string> themeParser = this.ThemeSettings.GetThemeSettings();

		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Indent = true;

		try
		{
			using (XmlWriter writer = XmlWriter.Create(path + "themeSettings.xml", settings))
			{
				writer.WriteStartDocument();

				writer.WriteStartElement("themesettings");

				foreach (KeyValuePair<string, string> entry in themeParser)
				{
					writer.WriteStartElement("setting");
					writer.WriteAttributeString("name", entry.Key);
					writer.WriteAttributeString("value", entry.Value);
					writer.WriteEndElement();
				}

				writer.WriteEndElement();

				writer.WriteEndDocument();
			}
		}
		catch (Exception)
		{
		}
	}
	#endregion
	#region GetIntegrityCheckVersion

	private Version GetIntegrityCheckVersion(string version)
	{
		Version dotnetVersion = new Version(version);

		return new Version(dotnetVersion.Major, dotnetVersion.Minor, dotnetVersion.Build == -1 ? 0 : dotnetVersion.Build, dotnetVersion.Revision == -1 ? 0 : dotnetVersion.Revision);
	}

	#endregion
	#region Lockdown

	/// <summary>
	/// The message includes the check log and the Backup folder under path_AppRoaming;
	/// Application.Quit is called right after it is shown.
	/// </summary>
	private void Lockdown(string msg)
	{
		PanelManager.instance.displayMsg("InstallUpdateError",
			1,
			2,
			0.0f,
			StringResources.Error,
			string.Format(StringResources.InstallUpdateError,
				msg,
				string.Format("{0}{1}Backup{2}",
					PreferencesManager.instance.path_AppRoaming,
					Path.DirectorySeparatorChar,
					Path.DirectorySeparatorChar),
				StringResources.MgalaxyWillNowQuit)
		);

		Quit();
	}

	#endregion
	#region LogHandler

	/// <summary>
	/// Subscribed to the threaded log callback, so it can run on any thread. Log and Warning
	/// entries are ignored; for errors, asserts and exceptions with no stack trace, the current one
	/// is captured.
	/// </summary>
	private void HandleLog(string msg, string stackTrace, LogType type)
	{
		if (type == LogType.Warning || type == LogType.Log)
			return;

		if (stackTrace == null || stackTrace == "")
		{
			stackTrace = new StackTrace().ToString();
		}

		LogFormatted(msg, stackTrace, type);
	}

	/// <summary>
	/// Writes a timestamped header with the log type, then the stack trace between two separator
	/// lines.
	/// </summary>
	private void LogFormatted(string msg, string stackTrace, LogType type)
	{
		string text = string.Format("[{0}] [{1}] {2}{3}", DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt"), type.ToString(), msg, Environment.NewLine);
		text += "-----------------------------------------------------------" + Environment.NewLine;
		text += string.Format("StackTrace: {0}", stackTrace) + Environment.NewLine;
		text += "-----------------------------------------------------------" + Environment.NewLine;

		// Log
		LogRawTextFormated(text);
	}

	#endregion
	#region logInfo
	/// <summary>
	/// Adds a timestamp and an [Info] tag to the message.
	/// </summary>
	void LogInfo(string msg)
	{
		string text = string.Format("[{0}] [Info] {1}{2}", DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt"), msg, Environment.NewLine);

		// Log
		LogRawTextFormated(text);
	}
	#endregion
	#region LogRawText
	/// <summary>
	/// Adds a newline before writing, and WriteLine adds another, so raw entries are followed by a
	/// blank line.
	/// </summary>
	public void LogRawText(string msg)
	{
		LogRawTextFormated(msg + Environment.NewLine);
	}

	/// <summary>
	/// Opens and closes the file on every write. Only the first write of a session can truncate it
	/// (when it is missing or 128000 bytes or more); every write after that appends. Write errors
	/// are ignored.
	/// </summary>
	private void LogRawTextFormated(string msg)
	{
		try
		{
			if (!logAppend)
			{
				FileInfo fileInfo = new FileInfo(PreferencesManager.instance.path_AppRoaming + "mGalaxy.log");

				if (fileInfo.Exists && fileInfo.Length < 128000)
				{
					logAppend = true;
				}
			}

			using (StreamWriter writer = logWriter = new StreamWriter(PreferencesManager.instance.path_AppRoaming + "mGalaxy.log", logAppend))
			{
				writer.WriteLine(msg);
			}

			logAppend = true;
		}
		catch (Exception)
		{
		}
	}
	#endregion
	#region PlaylistLogger
	/// <summary>
	/// One line per song change with artist, title, source and station, using the same
	/// truncate-once rule as the main log with a 64000-byte limit.
	/// </summary>
	private void playListLogger(string musicSource, MusicInfo musicLink)
	{
		try
		{
			if (!playlistLogAppend)
			{
				FileInfo fileInfo = new FileInfo(PreferencesManager.instance.path_AppRoaming + "MusicPlaylist.log");

				if (fileInfo.Exists && fileInfo.Length < 64000)
				{
					playlistLogAppend = true;
				}
			}

			using (StreamWriter writer = playlistLogWriter = new StreamWriter(PreferencesManager.instance.path_AppRoaming + "MusicPlaylist.log", playlistLogAppend))
			{
				writer.WriteLine("[" + DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt") + "]  Artist: " + musicLink.Artist + " - Title: " + musicLink.Title + "  (Source: " +
								 musicSource + " - Station: " + musicLink.Station + ")");
			}

			playlistLogAppend = true;
		}
		catch (Exception)
		{
		}
	}
	#endregion
	#region Pixelcade
	/// <summary>
	/// Does nothing unless pixelcadeEnabled is true. SendAsync is not awaited, so the response and
	/// any network error are never seen; the catch only covers synchronous failures such as a
	/// malformed URL.
	/// </summary>
	public void sendPixelcade(string url)
	{
		if (!pixelcadeEnabled)
		{
			return;
		}

		try
		{
			HttpRequestMessage requestMessage = new HttpRequestMessage
			{
				RequestUri = new Uri(url),
				Method = HttpMethod.Get,
			};

			httpClient.SendAsync(requestMessage);
		}
		catch (Exception)
		{
		}
	}
	#endregion
	#region co_getFilesRecursive
	/// <summary>
	/// Does an iterative depth-first walk from the folder set for the media type, collecting files
	/// that match each pattern. It has no yield inside the loop, so the whole scan runs in one
	/// frame. The result list is only cleared and refilled, then shuffled with CTShuffle, at the
	/// end; a missing folder leaves it untouched.
	/// </summary>
	public IEnumerator co_getFilesRecursive(MediaType type, string[] extensions, List<string> resultList)
	{
		string path = "";

		switch (type)
		{
			case MediaType.Music:
				path = PreferencesManager.instance.mgPrefs.music_folder;
				break;

			case MediaType.Screensaver:
				path = PreferencesManager.instance.mgPrefs.ssaver_media_path;
				break;
		}

		if (path != "")
		{
			path = Path.GetFullPath(path);
		}

		if (!Directory.Exists(path))
		{
			yield break;
		}

		List<string> result = new List<string>();
		Stack<string> stack = new Stack<string>(20);
		stack.Push(path);

		// The preference path is read again on each pass: if it changed, the scan restarts from
		// the new folder with an empty result; if it no longer exists, the scan stops without
		// touching resultList.
		while (stack.Count > 0)
		{
			string path1 = "";

			switch (type)
			{
				case MediaType.Music:
					path1 = PreferencesManager.instance.mgPrefs.music_folder;
					break;

				case MediaType.Screensaver:
					path1 = PreferencesManager.instance.mgPrefs.ssaver_media_path;
					break;
			}

			if (path1 != "")
			{
				path1 = Path.GetFullPath(path1);
			}

			if (!Directory.Exists(path1))
			{
				yield break;
			}

			if (path != path1)
			{
				if (Directory.Exists(path1))
				{
					result = new List<string>();
					path = path1;
					stack = new Stack<string>(20);
					stack.Push(path);
					continue;
				}
				else
				{
					result = new List<string>();
					break;
				}
			}

			string dir = stack.Pop();

			string[] subDirs;
			try
			{
				// A folder that cannot be listed, or has vanished, is skipped with all of its
				// subfolders.
				subDirs = Directory.GetDirectories(dir);
			}
			catch (UnauthorizedAccessException)
			{
				continue;
			}
			catch (DirectoryNotFoundException)
			{
				continue;
			}

			// The top directory files
			List<string> files = new List<string>();
			try
			{
				foreach (string filter in extensions)
				{
					files.AddRange(Directory.GetFiles(dir, filter));
				}
			}
			catch (UnauthorizedAccessException)
			{
				continue;
			}
			catch (DirectoryNotFoundException)
			{
				continue;
			}

			foreach (string file in files)
			{
				try
				{
					result.Add(file);
				}
				catch (FileNotFoundException)
				{ // ignore it
				}
			}

			// Add Subdirectories
			foreach (string subDir in subDirs)
			{
				stack.Push(subDir);
			}
		}

		resultList.Clear();
		resultList.AddRange(result);
		if ((resultList != null) && resultList.Count > 0)
		{
			resultList.CTShuffle();
		}

		yield break;
	}
	#endregion
	#region Helpers
	/// <summary>
	/// Returns 0 when the text does not parse as an integer.
	/// </summary>
	private int ReturnInt(string st)
	{
		int result = 0;
		int.TryParse(st, out result);

		return result;
	}

	/// <summary>
	/// Joins every digit in the string, ignoring other characters: "4+ sim" gives 4, "Dec 1994"
	/// gives 1994, "1-2" gives 12, and a string with no digits gives 0.
	/// </summary>
	private int readInt(string st)
	{
		StringBuilder returnThis = new StringBuilder(st.Length);
		int result = 0;

		foreach (Char c in st)
		{
			if (c >= '0' && c <= '9')
			{
				returnThis.Append(c);
			}
			else
			{
				returnThis.Append("");
			}
		}

		int.TryParse(returnThis.ToString(), out result);

		return result;
	}

	/// <summary>
	/// Math.Round rounds midpoints to the even neighbour by default.
	/// </summary>
	public float RoundTo2Decimals(float val)
	{
		return (float)Math.Round(val, 2);
	}

	public int RoundToNearest10(float val)
	{// val is rounded to nearest 10 // 121 changed to 120 // 125 changed to 120 // 126 changed to 130
		// Midpoints go to the even neighbour, so 135 becomes 13.5, which rounds to 14, giving 140.
		return (int)((float)Math.Round(val / 10) * 10);
	}

	/// <summary>
	/// Uses a case-sensitive Contains, so the callers lower-case both the text and the keywords
	/// first.
	/// </summary>
	public bool ContainAnyOf(string text, string[] keywords)
	{
		for (int i = 0; i <= keywords.Length - 1; i++)
		{
			if (text.Contains(keywords[i]) == true)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Returns seconds of reading time, not a word count: 50 words give round(50 / 200 * 60) = 15.
	/// A null string gives 0.
	/// </summary>
	public float WordsCount(string st)
	{
		if (st == null)
			return 0;

		MatchCollection currentRE = Regex.Matches(st, @"\S+");

		return (float)Math.Round(currentRE.Count / 200f * 60f);  // Average reading speed of 200 words per minute
	}

	/// <summary>
	/// Creates the target folder, copies every file with overwrite, then recurses into each
	/// subfolder.
	/// </summary>
	private void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target)
	{
		Directory.CreateDirectory(target.FullName);

		foreach (FileInfo fi in source.GetFiles())
		{
			fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
		}

		foreach (DirectoryInfo dirInfo in source.GetDirectories())
		{
			DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(dirInfo.Name);
			CopyFilesRecursively(dirInfo, nextTargetSubDir);
		}
	}

	/// <summary>
	/// Splits "Name (Option)" at " (" and strips ")": "Emu (Fast)" gives ["Emu", "Fast"], and a
	/// name without " (" gives [name, ""].
	/// </summary>
	private string[] returnEmu(string emu)
	{
		string eselect = "";
		string estate = "";

		string[] split;
		string[] splitparams = new string[] { " (" };
		split = emu.Split(splitparams, StringSplitOptions.None);
		eselect = split[0];

		if (split.Length > 1)
		{
			estate = split[1].Replace(")", "");
		}

		return new string[]
			{
				eselect,
				estate
			};
	}

	/// <summary>
	/// "zip|7z" gives ".zip,.7z"; empty parts such as those from "zip||" are dropped.
	/// </summary>
	private string ReformatExtension(string extension)
	{
		string[] extArray = extension.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i <= extArray.Length - 1; i++)
		{
			extArray[i] = "." + extArray[i];
		}

		return string.Join(",", extArray);
	}
	#endregion
	#region Location

	/// <summary>
	/// A successful lookup is cached; a failure returns "" and is retried on the next call, each
	/// time possibly blocking for up to the request timeout.
	/// </summary>
	public string GetCountry()
	{
		if (countryFromWS != "")
			return countryFromWS;

		string[] data = getLatLongFromRemote();
		if (data == null)
			return "";

		countryFromWS = data[0];
		return countryFromWS;
	}

	/// <summary>
	/// Returns the cached values once all three are set; on failure it returns three zeros and
	/// caches nothing, so the next call asks again. Numbers are parsed with the invariant culture.
	/// </summary>
	public float[] GetLatLongUTC()
	{
		if (latFromWS != float.MaxValue & longFromWS != float.MaxValue & utcFromWS != float.MaxValue)
		{
			return new float[]
			{
				latFromWS,
				longFromWS,
				utcFromWS
			};
		}

		string[] data = getLatLongFromRemote();
		if (data == null)
			return new float[3];

		countryFromWS = data[0];
		latFromWS = float.Parse(data[1], CultureInfo.InvariantCulture);
		longFromWS = float.Parse(data[2], CultureInfo.InvariantCulture);
		utcFromWS = float.Parse(data[3], CultureInfo.InvariantCulture);

		return new float[]
		{
				latFromWS,
				longFromWS,
				utcFromWS
		};
	}

	/// <summary>
	/// Skips the request when the connectivity check reports no internet. Otherwise it does a
	/// blocking GET to a public geolocation service with a 3000 ms timeout and returns country,
	/// latitude, longitude and offset as text; a missing node or any error gives null.
	/// </summary>
	private string[] getLatLongFromRemote()
	{
		if (Crosstales.OnlineCheck.OnlineCheck.Instance.isInternetAvailable == false)
			return null;

		try
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;

			WebRequest wrGETURL = WebRequest.Create("http://ip-api.com/xml/?fields=status,country,lat,lon,offset");
			wrGETURL.Timeout = 3000;

			using (WebResponse webResponse = wrGETURL.GetResponse())
			using (Stream stream = webResponse.GetResponseStream())
			{
				doc.Load(stream);
			}

			return new string[]
			{
				doc.SelectSingleNode("/query/country").InnerText,
				doc.SelectSingleNode("/query/lat").InnerText,
				doc.SelectSingleNode("/query/lon").InnerText,
				doc.SelectSingleNode("/query/offset").InnerText
			};
		}
		catch (Exception)
		{
			return null;
		}
	}
	#endregion
	#region EmulatorDefinition
	/// <summary>
	/// One emulator from the definition file; Systems is keyed by system name, and ExecutablePath
	/// comes from the user file, empty when not set.
	/// </summary>
	public class EmulatorDefinition
	{
		public string Name;
		public string Hidden;
		public Dictionary<string, EmulatorSystem> Systems;
		public string ExecutablePath;
	}

	/// <summary>
	/// Command options of one emulator for one system, keyed by option name.
	/// </summary>
	public class EmulatorSystem
	{
		public string Name;
		public Dictionary<string, EmulatorSystemOption> Options;
	}

	/// <summary>
	/// Script is "True"/"False" text, Command is the argument template with % placeholders, and
	/// Extensions is the comma-joined dotted list made by ReformatExtension.
	/// </summary>
	public class EmulatorSystemOption
	{
		public string Option;
		public string Script;
		public string Command;
		public string Extensions;
	}
	#endregion
	#region GameSystem
	/// <summary>
	/// Used both for real systems and for user groups (IsUserGroup); several fields keep raw XML
	/// text, such as the "True"/"False" in DatabasePath and PrelaunchEnabled.
	/// </summary>
	public class GameSystem
	{
		public string Guid;
		public string Type;
		public string PixelcadeId;
		public List<GameSystem> Subsystems;
		public List<SystemFilterKey> FilterKeys;
		public string Name;
		public string DisplayName;
		public string EmulatorName;
		public string RomPath;
		public string ImagePath;
		public string VideoPath;
		public string CoverPath;
		public string LogoPath;
		public string ArtPath;
		public string MediaPath;
		public string Script;
		public string DatabasePath;
		public string Theme; //Filename of the theme
		public string PrelaunchEnabled;
		public string PrelaunchApp;
		public string PrelaunchArguments;
		public string PrelaunchWindowStyle;

		//Calculated parameters
		public bool ScanRomFolder;
		/// <summary>
		/// The Has* flags record whether each media folder existed at load; UiFeed builds media
		/// paths only for those that did.
		/// </summary>
		public bool HasImage;
		public bool HasVideo;
		public bool HasCover;
		public bool HasLogo;
		public bool HasArt;
		public bool HasMedia;
		public bool PrelaunchExists;
		public bool Visible;
		public bool IsUserGroup;

		/// <summary>
		/// Sorts by DisplayName ignoring case; LoadGroups and SelectStartSystem use it on
		/// systemIndex.
		/// </summary>
		public static readonly SystemNameComparer NameComparer = new SystemNameComparer();

		public class SystemNameComparer : IComparer<GameSystem>
		{
			public int Compare(GameSystem x, GameSystem y)
			{
				return string.Compare(x.DisplayName, y.DisplayName, true);
			}
		}
	}
	#endregion
	#region SystemFilterKey (Keys)
	/// <summary>
	/// GameMatchesGroupFilter uses each key's position in the list together with Operator and
	/// Value.
	/// </summary>
	public class SystemFilterKey
	{
		public string Name;
		public string Operator;
		public string Value;
	}
	#endregion
	#region Game
	/// <summary>
	/// Key is FileName + "&lt;|&gt;" + the system GUID, which keeps games of different member
	/// systems apart in a group.
	/// </summary>
	public class Game
	{
		public string Key;
		public string FileName;
		public string EmulatorOverride;
		public string CloneOf;
		public string Title;
		public string Release;
		public bool Vertical;
		public string Overview;
		public string Genre;
		public bool IsFavorite;
		/// <summary>
		/// True only when a ROM file for the game was found during LoadGames.
		/// </summary>
		public bool IsAvailable;
		public bool Hidden;
		public string Players;
		public string FolderPath;
		public string Extension;
		/// <summary>
		/// Set by HiddenRoms and read by FeedArray.
		/// </summary>
		public bool IsFiltered;
		public bool IsTagged;
		public GameSystem ParentSystem;

		/// <summary>
		/// Compares keys ignoring case; gameKeyIndex is sorted with it, and every key BinarySearch
		/// uses it too.
		/// </summary>
		public static readonly GameKeyComparer KeyComparer = new GameKeyComparer();

		public class GameKeyComparer : IComparer<Game>
		{
			public int Compare(Game x, Game y)
			{
				return string.Compare(x.Key, y.Key, true);
			}
		}
	}

	/// <summary>
	/// Wraps a Game for gameIndex; TitleComparer, which ignores case, sorts that list and drives
	/// the RestoreSelection search.
	/// </summary>
	private class GameEntry
	{
		public Game gameValue;

		public Game Game
		{
			get { return gameValue; }
			set { gameValue = value; }
		}

		public static readonly GameTitleComparer TitleComparer = new GameTitleComparer();

		public class GameTitleComparer : IComparer<GameEntry>
		{
			public int Compare(GameEntry x, GameEntry y)
			{
				return string.Compare(x.Game.Title, y.Game.Title, true);
			}
		}
	}
	#endregion
	#region ListSettings
	/// <summary>
	/// Comes from the theme: Margin is the number of entries on each side of the selection,
	/// ColumnCount sizes the ListUpdate arrays and is the row step for left and right, and the
	/// texture and font values set up the text-to-image camera.
	/// </summary>
	public class ListSettings
	{
		public bool VerticalList;
		public int Margin;
		public int ColumnCount;
		public float TextureWidth;
		public float TextureHeight;
		public string FontPath;
		public float FontSize;
	}
	#endregion
	#region MusicInfo
	/// <summary>
	/// Filled by AudioManager; the theme, the Preferences panel and the playlist log read it.
	/// </summary>
	public class MusicInfo
	{
		public string Id;
		public string Station;
		public string Artist;
		public string Title;
		public Sprite Cover;
	}
	#endregion
	#region ListUpdateData
	/// <summary>
	/// Parallel arrays with one entry per visible slot; ListUpdate fills ColumnCount slots and
	/// ScrollUpdate one.
	/// </summary>
	public class ListUpdateData
	{
		public string[] Logos;
		public string[] Covers;
		public string[] Images;
		public string[] FileNames;
		public string[] Titles;
	}
	#endregion
	#region GameDetails
	/// <summary>
	/// Built by UiFeed: Index is 1-based, Count is the number of entries in gameIndex, and a null
	/// media path means no file is expected.
	/// </summary>
	public class GameDetails
	{
		public int Index;
		public int Count;
		public string SystemId;
		public string SystemName;
		public string Title;
		public string Overview;
		public string Release;
		public string Genre;
		public string Players;
		public bool IsFavorite;
		public bool IsTagged;
		public string ImagePath;
		public string VideoPath;
		public string CoverPath;
		public string LogoPath;
		public string CabinetPath;
		public string ArtPath;
	}
	#endregion
	#region Enums
	/// <summary>
	/// Selects which preference folder co_getFilesRecursive scans.
	/// </summary>
	public enum MediaType
	{
		Music,
		Screensaver
	}

	/// <summary>
	/// In raises the overlay alpha to opaque; Out lowers it to clear.
	/// </summary>
	public enum FadeDirection
	{
		In,
		Out
	}
	#endregion
}
