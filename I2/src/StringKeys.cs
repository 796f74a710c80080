/// <summary>
/// Keys of the localized interface texts.
/// </summary>
public static class StringKeys
{
	/// <summary>
	/// Holds localization keys as compile-time string constants, so callers refer to an identifier
	/// instead of typing a key. Because these are const, each value is copied into the calling code
	/// when it compiles, and code in another assembly keeps the old string until it is rebuilt.
	/// Changing a value changes the key passed by every referencing call, while renaming an
	/// identifier does not. The identifier of this first entry differs from its value,
	/// "24HoursFormat", because a C# name cannot start with a digit.
	/// </summary>
	public const string TwentyFourHoursFormat = "24HoursFormat";

	public const string ActionName = "ActionName";

	public const string AddRemoveFavo = "AddRemoveFavo";

	public const string AddRemoveTagged = "AddRemoveTagged";

	public const string All = "All";

	public const string AmbientSound = "AmbientSound";

	public const string Amount = "Amount";

	public const string AnimateHue = "AnimateHue";

	public const string ArcadeGameRoom = "ArcadeGameRoom";

	public const string AudioVolume = "AudioVolume";

	public const string AvailableRomsOnly = "AvailableRomsOnly";

	public const string Background = "Background";

	public const string BaseThemeCustomizationContest = "BaseThemeCustomizationContest";

	public const string Blind = "Blind";

	public const string Cabinet = "Cabinet";

	public const string ChildLock = "ChildLock";

	public const string ChildLockExplanation = "ChildLockExplanation";

	public const string CleanUpNames = "CleanUpNames";

	public const string Clear = "Clear";

	public const string Clock = "Clock";

	public const string Clones = "Clones";

	public const string Color = "Color";

	public const string ConflictingAssignment = "ConflictingAssignment";

	public const string Console = "Console";

	public const string Controller = "Controller";

	public const string ControllersWindow = "ControllersWindow";

	public const string Cover = "Cover";

	public const string Covers = "Covers";

	public const string Curtain = "Curtain";

	public const string Custom = "Custom";

	public const string CycleSpeed = "CycleSpeed";

	public const string DatabaseReadFileError = "DatabaseReadFileError";

	public const string DefaultSetting = "DefaultSetting";

	public const string Delay = "Delay";

	public const string Delete = "Delete";

	public const string Display = "Display";

	public const string EmbeddedSlideshow = "EmbeddedSlideshow";

	public const string EmptyGameList = "EmptyGameList";

	public const string Emulator = "Emulator";

	public const string EmulatorCompatibilityError = "EmulatorCompatibilityError";

	public const string EmulatorError = "EmulatorError";

	public const string EmulatorOptionError = "EmulatorOptionError";

	public const string EmulatorPathError = "EmulatorPathError";

	public const string Error = "Error";

	public const string Example = "Example";

	public const string FavoritesOnly = "FavoritesOnly";

	public const string FavoritesOnlyOnOff = "FavoritesOnlyOnOff";

	public const string FillTheSpace = "FillTheSpace";

	public const string FilteringProducedEmptyGameList = "FilteringProducedEmptyGameList";

	public const string Fireplace = "Fireplace";

	public const string Folder = "Folder";

	public const string Foreground = "Foreground";

	public const string Forest = "Forest";

	public const string Furniture = "Furniture";

	public const string Gamepad = "Gamepad";

	public const string Gamma = "Gamma";

	public const string Genre = "Genre";

	public const string GoEndOfList = "GoEndOfList";

	public const string GoTopOfList = "GoTopOfList";

	public const string Group = "Group";

	public const string HeavyRain = "HeavyRain";

	public const string Hue = "Hue";

	public const string Illumination = "Illumination";

	public const string InfoView = "InfoView";

	public const string InstallUpdateError = "InstallUpdateError";

	public const string Interface = "Interface";

	public const string JapaneseGarden = "JapaneseGarden";

	public const string JumpNextLetter = "JumpNextLetter";

	public const string JumpPrevLetter = "JumpPrevLetter";

	public const string Kaleidoscope = "Kaleidoscope";

	/// <summary>
	/// Each KeyAssign value keeps an underscore that its identifier drops; KeyAssignBack holds
	/// KeyAssign_Back. As a result, a text search for the identifier will not find the stored key.
	/// </summary>
	public const string KeyAssignBack = "KeyAssign_Back";

	public const string KeyAssignDown = "KeyAssign_Down";

	public const string KeyAssignLeft = "KeyAssign_Left";

	public const string KeyAssignLeftRight = "KeyAssign_LeftRight";

	public const string KeyAssignRight = "KeyAssign_Right";

	public const string KeyAssignSelect = "KeyAssign_Select";

	public const string KeyAssignUp = "KeyAssign_Up";

	public const string KeyAssignUpDown = "KeyAssign_UpDown";

	public const string KeyReserved = "KeyReserved";

	/// <summary>
	/// Entries are ordered by the ordinal character codes of their values, not by their
	/// identifiers. Keyboard follows KeyReserved because uppercase R (82) comes before lowercase b
	/// (98).
	/// </summary>
	public const string Keyboard = "Keyboard";

	public const string Last10PlayedGames = "Last10PlayedGames";

	public const string LavaLamp = "LavaLamp";

	public const string LicenseExpired = "LicenseExpired";

	/// <summary>
	/// This follows the same underscore rule, since LicenseExpiredTitle holds LicenseExpired_Title.
	/// It sits directly after its base key, LicenseExpired.
	/// </summary>
	public const string LicenseExpiredTitle = "LicenseExpired_Title";

	public const string Lifting = "Lifting";

	public const string Light = "Light";

	public const string LightRain = "LightRain";

	/// <summary>
	/// Lightness comes after LightRain because R (82) sorts before n (110) in ordinal order.
	/// </summary>
	public const string Lightness = "Lightness";

	public const string List = "List";

	public const string Listeners = "Listeners";

	public const string Listening = "Listening";

	public const string Loading = "Loading";

	public const string Logo = "Logo";

	public const string Logos = "Logos";

	public const string Mask = "Mask";

	public const string MediaSource = "MediaSource";

	public const string MenuWindow = "MenuWindow";

	public const string MgalaxyWillNowQuit = "MgalaxyWillNowQuit";

	public const string Mouse = "Mouse";

	public const string Music = "Music";

	/// <summary>
	/// This is one of only two values that contain a space: the key is "Music source", not
	/// "MusicSource". The space (32) sorts before F, so this entry comes before
	/// MusicFolderScanWarning.
	/// </summary>
	public const string MusicSource = "Music source";

	public const string MusicFolderScanWarning = "MusicFolderScanWarning";

	public const string MusicVidAutoLevel = "MusicVidAutoLevel";

	public const string Never = "Never";

	public const string NewMGalaxyVersion = "NewMGalaxyVersion";

	/// <summary>
	/// The identifier again drops the underscore of a _Title suffix, the same pattern as
	/// LicenseExpiredTitle.
	/// </summary>
	public const string NewMGalaxyVersionTitle = "NewMGalaxyVersion_Title";

	public const string Night = "Night";

	public const string No = "No";

	public const string NoConnectionOrOffline = "NoConnectionOrOffline";

	public const string NoSystemActivatedInRunway = "NoSystemActivatedInRunway";

	public const string None = "None";

	public const string NotConnected = "NotConnected";

	public const string NotConnectedLimitations = "NotConnectedLimitations";

	/// <summary>
	/// This is the other value with a space. NowPlaying holds "Now playing", with a lowercase p,
	/// and it sorts after NotConnectedLimitations because w follows t.
	/// </summary>
	public const string NowPlaying = "Now playing";

	public const string Number = "Number";

	public const string Opacity = "Opacity";

	public const string Opening = "Opening";

	public const string Options = "Options";

	public const string Pattern = "Pattern";

	public const string Players = "Players";

	public const string PleaseReinstallMG = "PleaseReinstallMG";

	/// <summary>
	/// The value has two underscores, PreferencePanel_Radio_Hint, and the identifier removes both.
	/// </summary>
	public const string PreferencePanelRadioHint = "PreferencePanel_Radio_Hint";

	public const string PreferencesWindow = "PreferencesWindow";

	/// <summary>
	/// PremiumFeatureLong and PremiumFeatureShort share the stored base PremiumFeature_, followed
	/// by Long or Short.
	/// </summary>
	public const string PremiumFeatureLong = "PremiumFeature_Long";

	public const string PremiumFeatureShort = "PremiumFeature_Short";

	public const string Preset = "Preset";

	public const string PressToCloseWindow = "PressToCloseWindow";

	public const string Pulling = "Pulling";

	public const string Quit = "Quit";

	public const string QuitMgalaxy = "QuitMgalaxy";

	public const string Radio = "Radio";

	/// <summary>
	/// RadioPanelHint holds RadioPanel_Hint and, like VisualEffectPanelHint further down, drops the
	/// underscore before Hint.
	/// </summary>
	public const string RadioPanelHint = "RadioPanel_Hint";

	public const string RandomGamePick = "RandomGamePick";

	public const string RandomMusicPick = "RandomMusicPick";

	public const string ReallyQuit = "ReallyQuit";

	public const string Realtime = "Realtime";

	public const string Repetition = "Repetition";

	public const string ResetOnSystemChange = "ResetOnSystemChange";

	public const string Resolution = "Resolution";

	public const string RomError = "RomError";

	public const string Saturation = "Saturation";

	public const string Screen = "Screen";

	public const string Screens = "Screens";

	public const string Screensaver = "Screensaver";

	public const string ScrollingSpeed = "ScrollingSpeed";

	public const string Search = "Search";

	public const string SearchWindow = "SearchWindow";

	public const string SelectSystem = "SelectSystem";

	public const string Selected = "Selected";

	public const string Settings = "Settings";

	public const string Show = "Show";

	public const string ShowBar = "ShowBar";

	public const string ShowPosters = "ShowPosters";

	public const string ShutdownOnQuit = "ShutdownOnQuit";

	public const string Simultaneous = "Simultaneous";

	public const string Slideshow = "Slideshow";

	public const string SmartBackground = "SmartBackground";

	public const string SmoothScrolling = "SmoothScrolling";

	public const string SnapshotsSeparated = "SnapshotsSeparated";

	public const string Source = "Source";

	public const string Space = "Space";

	public const string StartAfter = "StartAfter";

	public const string Station = "Station";

	public const string Stripe = "Stripe";

	public const string SummerGarden = "SummerGarden";

	public const string SwitchGameAfter = "SwitchGameAfter";

	public const string SwitchToNextSystem = "SwitchToNextSystem";

	public const string SwitchToPrevSystem = "SwitchToPrevSystem";

	public const string Systems = "Systems";

	public const string SystemsWindow = "SystemsWindow";

	public const string TakeTimeToDiscover = "TakeTimeToDiscover";

	public const string Television = "Television";

	public const string Texts = "Texts";

	public const string Theme = "Theme";

	public const string ThemeWindow = "ThemeWindow";

	/// <summary>
	/// Theme_Furniture_Info sorts after ThemeWindow because the underscore (95) follows W (87).
	/// </summary>
	public const string ThemeFurnitureInfo = "Theme_Furniture_Info";

	public const string ThemeWallpaperInfo = "Theme_Wallpaper_Info";

	public const string TimeOfDay = "TimeOfDay";

	public const string ToCloseWindow = "ToCloseWindow";

	public const string ToOpenWindow = "ToOpenWindow";

	public const string Top10Window = "Top10Window";

	public const string TurnOn = "TurnOn";

	public const string UnableCreateWriteDataFolder = "UnableCreateWriteDataFolder";

	public const string UnableProcessFile = "UnableProcessFile";

	public const string UseImages = "UseImages";

	public const string User = "User";

	public const string Video = "Video";

	public const string VideoPreview = "VideoPreview";

	public const string View = "View";

	public const string VisualEffect = "VisualEffect";

	public const string VisualEffectPanelHint = "VisualEffectPanel_Hint";

	public const string Volume = "Volume";

	public const string WaitingKeyInput = "WaitingKeyInput";

	public const string Wallpaper = "Wallpaper";

	public const string Warning = "Warning";

	public const string WelcomeToMgalaxy = "WelcomeToMgalaxy";

	public const string WindowOpen = "WindowOpen";

	public const string Yes = "Yes";

	/// <summary>
	/// Duration keys begin with an underscore (95). That character sorts after the digit or
	/// uppercase letter at the start of every earlier value, so these keys come after Yes.
	/// </summary>
	public const string Duration10Min = "_10min";

	public const string Duration15Min = "_15min";

	public const string Duration15Sec = "_15sec";

	/// <summary>
	/// Durations are ordered as text, not by length of time. _1min comes after _15sec because m
	/// (109) follows 5 (53).
	/// </summary>
	public const string Duration1Min = "_1min";

	public const string Duration2Min = "_2min";

	public const string Duration30Min = "_30min";

	public const string Duration30Sec = "_30sec";

	public const string Duration3Min = "_3min";

	public const string Duration4Min = "_4min";

	public const string Duration5Min = "_5min";

	public const string Duration5Sec = "_5sec";

	public const string Duration60Min = "_60min";

	public const string Duration6Min = "_6min";

	public const string Duration7Min = "_7min";

	public const string Duration8Min = "_8min";

	public const string Duration9Min = "_9min";

	/// <summary>
	/// _Default and _Select share the leading underscore with the durations. Their identifiers
	/// replace it with an Option suffix, and uppercase D (68) sorts after every digit, placing
	/// _Default after _9min.
	/// </summary>
	public const string DefaultOption = "_Default";

	public const string SelectOption = "_Select";
}
