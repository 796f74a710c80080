/*
 * Exposes the program's user-facing texts as static read-only string properties. Each property
 * passes one fixed key literal to LocalizationHelper.GetTranslation and returns that call's
 * result. No field or cache exists, so every read runs a fresh lookup. A caller that stores the
 * string keeps the text as it was at that moment, while a caller that reads the property again
 * gets whatever the lookup yields then. Every property passes the same seven trailing arguments,
 * so the key literal is the only thing that tells one entry from another. Callers bind to property
 * names, and the lookup binds only to the key literals.
 */
using System;
using UnityEngine;

/// <summary>
/// Being static, the class has no instance state. Its members are computed properties, not const
/// fields, so none of them can appear where C# requires a compile-time constant, such as attribute
/// arguments, switch case labels or optional parameter defaults. Callers must read them at run
/// time.
/// </summary>
public static class StringResources
{
	/// <summary>
	/// The key starts with a digit, which a C# identifier cannot, so the property moves the number
	/// to the end of its name. Renaming a property only affects callers; editing a key literal
	/// changes which entry is looked up. The same separation holds for every entry below.
	/// </summary>
	public static string HoursFormat24 => LocalizationHelper.GetTranslation("24HoursFormat", true, 0, true, false, null, null, true);
	/// <summary>
	/// Entries are ordered by the ordinal order of their key strings, not of their property names.
	/// That is why the digit-led "24HoursFormat" comes first and the underscore-led keys come last.
	/// A new entry keeps this order if it is placed by its key and copies the unchanged argument
	/// list.
	/// </summary>
	public static string ActionName => LocalizationHelper.GetTranslation("ActionName", true, 0, true, false, null, null, true);
	public static string AddRemoveFavo => LocalizationHelper.GetTranslation("AddRemoveFavo", true, 0, true, false, null, null, true);
	public static string AddRemoveTagged => LocalizationHelper.GetTranslation("AddRemoveTagged", true, 0, true, false, null, null, true);
	/// <summary>
	/// Each access calls GetTranslation again. A property read every frame, or inside a loop,
	/// repeats the lookup each time, and the result is not kept between reads.
	/// </summary>
	public static string All => LocalizationHelper.GetTranslation("All", true, 0, true, false, null, null, true);
	public static string AmbientSound => LocalizationHelper.GetTranslation("AmbientSound", true, 0, true, false, null, null, true);
	public static string Amount => LocalizationHelper.GetTranslation("Amount", true, 0, true, false, null, null, true);
	public static string AnimateHue => LocalizationHelper.GetTranslation("AnimateHue", true, 0, true, false, null, null, true);
	public static string ArcadeGameRoom => LocalizationHelper.GetTranslation("ArcadeGameRoom", true, 0, true, false, null, null, true);
	public static string AudioVolume => LocalizationHelper.GetTranslation("AudioVolume", true, 0, true, false, null, null, true);
	public static string AvailableRomsOnly => LocalizationHelper.GetTranslation("AvailableRomsOnly", true, 0, true, false, null, null, true);
	public static string Background => LocalizationHelper.GetTranslation("Background", true, 0, true, false, null, null, true);
	public static string BaseThemeCustomizationContest => LocalizationHelper.GetTranslation("BaseThemeCustomizationContest", true, 0, true, false, null, null, true);
	public static string Blind => LocalizationHelper.GetTranslation("Blind", true, 0, true, false, null, null, true);
	public static string Cabinet => LocalizationHelper.GetTranslation("Cabinet", true, 0, true, false, null, null, true);
	/// <summary>
	/// ChildLock and ChildLockExplanation are two independent keys. The longer key sorts right
	/// after its prefix, and fetching one never fetches the other.
	/// </summary>
	public static string ChildLock => LocalizationHelper.GetTranslation("ChildLock", true, 0, true, false, null, null, true);
	public static string ChildLockExplanation => LocalizationHelper.GetTranslation("ChildLockExplanation", true, 0, true, false, null, null, true);
	public static string CleanUpNames => LocalizationHelper.GetTranslation("CleanUpNames", true, 0, true, false, null, null, true);
	public static string Clear => LocalizationHelper.GetTranslation("Clear", true, 0, true, false, null, null, true);
	public static string Clock => LocalizationHelper.GetTranslation("Clock", true, 0, true, false, null, null, true);
	public static string Clones => LocalizationHelper.GetTranslation("Clones", true, 0, true, false, null, null, true);
	/// <summary>
	/// Inside this class, the simple name Color resolves to this string property before the
	/// UnityEngine.Color type. Any code added here that needs that type must qualify it as
	/// UnityEngine.Color.
	/// </summary>
	public static string Color => LocalizationHelper.GetTranslation("Color", true, 0, true, false, null, null, true);
	public static string ConflictingAssignment => LocalizationHelper.GetTranslation("ConflictingAssignment", true, 0, true, false, null, null, true);
	/// <summary>
	/// This member hides System.Console within the class body, so a call such as Console.WriteLine
	/// written here would bind to this string property and fail to compile. Use System.Console
	/// explicitly instead.
	/// </summary>
	public static string Console => LocalizationHelper.GetTranslation("Console", true, 0, true, false, null, null, true);
	public static string Controller => LocalizationHelper.GetTranslation("Controller", true, 0, true, false, null, null, true);
	public static string ControllersWindow => LocalizationHelper.GetTranslation("ControllersWindow", true, 0, true, false, null, null, true);
	/// <summary>
	/// Cover and Covers, like Logo and Logos below, are separate keys for singular and plural. Each
	/// is looked up on its own, and neither is derived from the other.
	/// </summary>
	public static string Cover => LocalizationHelper.GetTranslation("Cover", true, 0, true, false, null, null, true);
	public static string Covers => LocalizationHelper.GetTranslation("Covers", true, 0, true, false, null, null, true);
	public static string Curtain => LocalizationHelper.GetTranslation("Curtain", true, 0, true, false, null, null, true);
	public static string Custom => LocalizationHelper.GetTranslation("Custom", true, 0, true, false, null, null, true);
	public static string CycleSpeed => LocalizationHelper.GetTranslation("CycleSpeed", true, 0, true, false, null, null, true);
	public static string DatabaseReadFileError => LocalizationHelper.GetTranslation("DatabaseReadFileError", true, 0, true, false, null, null, true);
	/// <summary>
	/// DefaultSetting uses the key "DefaultSetting". It is a different entry from DefaultChoice,
	/// which reads "_Default" near the end of the class, so the two may return different texts.
	/// </summary>
	public static string DefaultSetting => LocalizationHelper.GetTranslation("DefaultSetting", true, 0, true, false, null, null, true);
	public static string Delay => LocalizationHelper.GetTranslation("Delay", true, 0, true, false, null, null, true);
	public static string Delete => LocalizationHelper.GetTranslation("Delete", true, 0, true, false, null, null, true);
	/// <summary>
	/// This property hides UnityEngine.Display inside the class, so code placed here must write
	/// UnityEngine.Display to reach the type.
	/// </summary>
	public static string Display => LocalizationHelper.GetTranslation("Display", true, 0, true, false, null, null, true);
	public static string EmbeddedSlideshow => LocalizationHelper.GetTranslation("EmbeddedSlideshow", true, 0, true, false, null, null, true);
	/// <summary>
	/// EmptyGameList and FilteringProducedEmptyGameList are unrelated keys despite the shared
	/// words. They sit apart because ordering follows the key strings, where "Em" precedes "Fi".
	/// </summary>
	public static string EmptyGameList => LocalizationHelper.GetTranslation("EmptyGameList", true, 0, true, false, null, null, true);
	public static string Emulator => LocalizationHelper.GetTranslation("Emulator", true, 0, true, false, null, null, true);
	public static string EmulatorCompatibilityError => LocalizationHelper.GetTranslation("EmulatorCompatibilityError", true, 0, true, false, null, null, true);
	public static string EmulatorError => LocalizationHelper.GetTranslation("EmulatorError", true, 0, true, false, null, null, true);
	public static string EmulatorOptionError => LocalizationHelper.GetTranslation("EmulatorOptionError", true, 0, true, false, null, null, true);
	public static string EmulatorPathError => LocalizationHelper.GetTranslation("EmulatorPathError", true, 0, true, false, null, null, true);
	public static string Error => LocalizationHelper.GetTranslation("Error", true, 0, true, false, null, null, true);
	public static string Example => LocalizationHelper.GetTranslation("Example", true, 0, true, false, null, null, true);
	/// <summary>
	/// FavoritesOnlyOnOff begins with the full text of this key, so in ordinal order it sorts
	/// directly after it. The same prefix rule places ControllersWindow after Controller and
	/// SystemsWindow after Systems.
	/// </summary>
	public static string FavoritesOnly => LocalizationHelper.GetTranslation("FavoritesOnly", true, 0, true, false, null, null, true);
	public static string FavoritesOnlyOnOff => LocalizationHelper.GetTranslation("FavoritesOnlyOnOff", true, 0, true, false, null, null, true);
	public static string FillTheSpace => LocalizationHelper.GetTranslation("FillTheSpace", true, 0, true, false, null, null, true);
	public static string FilteringProducedEmptyGameList => LocalizationHelper.GetTranslation("FilteringProducedEmptyGameList", true, 0, true, false, null, null, true);
	public static string Fireplace => LocalizationHelper.GetTranslation("Fireplace", true, 0, true, false, null, null, true);
	public static string Folder => LocalizationHelper.GetTranslation("Folder", true, 0, true, false, null, null, true);
	public static string Foreground => LocalizationHelper.GetTranslation("Foreground", true, 0, true, false, null, null, true);
	public static string Forest => LocalizationHelper.GetTranslation("Forest", true, 0, true, false, null, null, true);
	public static string Furniture => LocalizationHelper.GetTranslation("Furniture", true, 0, true, false, null, null, true);
	public static string Gamepad => LocalizationHelper.GetTranslation("Gamepad", true, 0, true, false, null, null, true);
	public static string Gamma => LocalizationHelper.GetTranslation("Gamma", true, 0, true, false, null, null, true);
	public static string Genre => LocalizationHelper.GetTranslation("Genre", true, 0, true, false, null, null, true);
	public static string GoEndOfList => LocalizationHelper.GetTranslation("GoEndOfList", true, 0, true, false, null, null, true);
	public static string GoTopOfList => LocalizationHelper.GetTranslation("GoTopOfList", true, 0, true, false, null, null, true);
	public static string Group => LocalizationHelper.GetTranslation("Group", true, 0, true, false, null, null, true);
	public static string HeavyRain => LocalizationHelper.GetTranslation("HeavyRain", true, 0, true, false, null, null, true);
	public static string Hue => LocalizationHelper.GetTranslation("Hue", true, 0, true, false, null, null, true);
	public static string Illumination => LocalizationHelper.GetTranslation("Illumination", true, 0, true, false, null, null, true);
	public static string InfoView => LocalizationHelper.GetTranslation("InfoView", true, 0, true, false, null, null, true);
	public static string InstallUpdateError => LocalizationHelper.GetTranslation("InstallUpdateError", true, 0, true, false, null, null, true);
	public static string Interface => LocalizationHelper.GetTranslation("Interface", true, 0, true, false, null, null, true);
	public static string JapaneseGarden => LocalizationHelper.GetTranslation("JapaneseGarden", true, 0, true, false, null, null, true);
	public static string JumpNextLetter => LocalizationHelper.GetTranslation("JumpNextLetter", true, 0, true, false, null, null, true);
	public static string JumpPrevLetter => LocalizationHelper.GetTranslation("JumpPrevLetter", true, 0, true, false, null, null, true);
	public static string Kaleidoscope => LocalizationHelper.GetTranslation("Kaleidoscope", true, 0, true, false, null, null, true);
	/// <summary>
	/// This is the first of eight KeyAssign_ entries. Each property name drops the underscore in
	/// its key, so KeyAssignBack reads "KeyAssign_Back". Every KeyAssign_ key shares the text up to
	/// and including the underscore, so the group sorts as a block before "KeyReserved".
	/// </summary>
	public static string KeyAssignBack => LocalizationHelper.GetTranslation("KeyAssign_Back", true, 0, true, false, null, null, true);
	public static string KeyAssignDown => LocalizationHelper.GetTranslation("KeyAssign_Down", true, 0, true, false, null, null, true);
	public static string KeyAssignLeft => LocalizationHelper.GetTranslation("KeyAssign_Left", true, 0, true, false, null, null, true);
	/// <summary>
	/// "KeyAssign_LeftRight" begins with the full text of "KeyAssign_Left", so it sorts right after
	/// it and before "KeyAssign_Right". The same rule places "KeyAssign_UpDown" after
	/// "KeyAssign_Up".
	/// </summary>
	public static string KeyAssignLeftRight => LocalizationHelper.GetTranslation("KeyAssign_LeftRight", true, 0, true, false, null, null, true);
	public static string KeyAssignRight => LocalizationHelper.GetTranslation("KeyAssign_Right", true, 0, true, false, null, null, true);
	public static string KeyAssignSelect => LocalizationHelper.GetTranslation("KeyAssign_Select", true, 0, true, false, null, null, true);
	public static string KeyAssignUp => LocalizationHelper.GetTranslation("KeyAssign_Up", true, 0, true, false, null, null, true);
	public static string KeyAssignUpDown => LocalizationHelper.GetTranslation("KeyAssign_UpDown", true, 0, true, false, null, null, true);
	public static string KeyReserved => LocalizationHelper.GetTranslation("KeyReserved", true, 0, true, false, null, null, true);
	/// <summary>
	/// "Keyboard" follows "KeyReserved" because ordinal comparison puts uppercase 'R' before
	/// lowercase 'b'. The list compares character codes, not letters regardless of case.
	/// </summary>
	public static string Keyboard => LocalizationHelper.GetTranslation("Keyboard", true, 0, true, false, null, null, true);
	public static string Last10PlayedGames => LocalizationHelper.GetTranslation("Last10PlayedGames", true, 0, true, false, null, null, true);
	public static string LavaLamp => LocalizationHelper.GetTranslation("LavaLamp", true, 0, true, false, null, null, true);
	public static string LicenseExpired => LocalizationHelper.GetTranslation("LicenseExpired", true, 0, true, false, null, null, true);
	/// <summary>
	/// The property drops the underscore from its key "LicenseExpired_Title". Title and body are
	/// two separate lookups, and LicenseExpired above supplies the body.
	/// </summary>
	public static string LicenseExpiredTitle => LocalizationHelper.GetTranslation("LicenseExpired_Title", true, 0, true, false, null, null, true);
	public static string Lifting => LocalizationHelper.GetTranslation("Lifting", true, 0, true, false, null, null, true);
	/// <summary>
	/// This property hides UnityEngine.Light within the class, and LightRain and Lightness are
	/// separate keys that sort after it. Qualify the Unity type if it is ever needed here.
	/// </summary>
	public static string Light => LocalizationHelper.GetTranslation("Light", true, 0, true, false, null, null, true);
	public static string LightRain => LocalizationHelper.GetTranslation("LightRain", true, 0, true, false, null, null, true);
	public static string Lightness => LocalizationHelper.GetTranslation("Lightness", true, 0, true, false, null, null, true);
	public static string List => LocalizationHelper.GetTranslation("List", true, 0, true, false, null, null, true);
	public static string Listeners => LocalizationHelper.GetTranslation("Listeners", true, 0, true, false, null, null, true);
	public static string Listening => LocalizationHelper.GetTranslation("Listening", true, 0, true, false, null, null, true);
	public static string Loading => LocalizationHelper.GetTranslation("Loading", true, 0, true, false, null, null, true);
	public static string Logo => LocalizationHelper.GetTranslation("Logo", true, 0, true, false, null, null, true);
	public static string Logos => LocalizationHelper.GetTranslation("Logos", true, 0, true, false, null, null, true);
	public static string Mask => LocalizationHelper.GetTranslation("Mask", true, 0, true, false, null, null, true);
	public static string MediaSource => LocalizationHelper.GetTranslation("MediaSource", true, 0, true, false, null, null, true);
	public static string MenuWindow => LocalizationHelper.GetTranslation("MenuWindow", true, 0, true, false, null, null, true);
	/// <summary>
	/// This key spells "Mgalaxy" with a lowercase g, while NewMGalaxyVersion below uses "MGalaxy".
	/// Each property mirrors its own key's casing, so keep each literal exactly as written when
	/// editing.
	/// </summary>
	public static string MgalaxyWillNowQuit => LocalizationHelper.GetTranslation("MgalaxyWillNowQuit", true, 0, true, false, null, null, true);
	public static string Mouse => LocalizationHelper.GetTranslation("Mouse", true, 0, true, false, null, null, true);
	public static string Music => LocalizationHelper.GetTranslation("Music", true, 0, true, false, null, null, true);
	/// <summary>
	/// The key "Music source" contains a space, which an identifier cannot hold, so the property
	/// name closes it up. In ordinal order the space sorts before every letter, which places this
	/// entry between "Music" and "MusicFolderScanWarning".
	/// </summary>
	public static string MusicSource => LocalizationHelper.GetTranslation("Music source", true, 0, true, false, null, null, true);
	public static string MusicFolderScanWarning => LocalizationHelper.GetTranslation("MusicFolderScanWarning", true, 0, true, false, null, null, true);
	public static string MusicVidAutoLevel => LocalizationHelper.GetTranslation("MusicVidAutoLevel", true, 0, true, false, null, null, true);
	public static string Never => LocalizationHelper.GetTranslation("Never", true, 0, true, false, null, null, true);
	/// <summary>
	/// NewMGalaxyVersion and NewMGalaxyVersionTitle form a body and title pair. The title's key
	/// keeps an underscore ("NewMGalaxyVersion_Title") that its property name drops.
	/// </summary>
	public static string NewMGalaxyVersion => LocalizationHelper.GetTranslation("NewMGalaxyVersion", true, 0, true, false, null, null, true);
	public static string NewMGalaxyVersionTitle => LocalizationHelper.GetTranslation("NewMGalaxyVersion_Title", true, 0, true, false, null, null, true);
	public static string Night => LocalizationHelper.GetTranslation("Night", true, 0, true, false, null, null, true);
	/// <summary>
	/// No and Yes are single-word keys read at call time. A caller that builds a prompt from them
	/// gets the texts as they are at the moment of that read.
	/// </summary>
	public static string No => LocalizationHelper.GetTranslation("No", true, 0, true, false, null, null, true);
	public static string NoConnectionOrOffline => LocalizationHelper.GetTranslation("NoConnectionOrOffline", true, 0, true, false, null, null, true);
	public static string NoSystemActivatedInRunway => LocalizationHelper.GetTranslation("NoSystemActivatedInRunway", true, 0, true, false, null, null, true);
	/// <summary>
	/// "None" sorts after "NoConnectionOrOffline" and "NoSystemActivatedInRunway" because uppercase
	/// 'C' and 'S' precede lowercase 'n'. "NotConnected" follows because 'n' precedes 't'.
	/// </summary>
	public static string None => LocalizationHelper.GetTranslation("None", true, 0, true, false, null, null, true);
	public static string NotConnected => LocalizationHelper.GetTranslation("NotConnected", true, 0, true, false, null, null, true);
	public static string NotConnectedLimitations => LocalizationHelper.GetTranslation("NotConnectedLimitations", true, 0, true, false, null, null, true);
	/// <summary>
	/// The key "Now playing" has a space and a lowercase p, while the property is NowPlaying. The
	/// literal, not the name, decides which entry GetTranslation receives.
	/// </summary>
	public static string NowPlaying => LocalizationHelper.GetTranslation("Now playing", true, 0, true, false, null, null, true);
	public static string Number => LocalizationHelper.GetTranslation("Number", true, 0, true, false, null, null, true);
	public static string Opacity => LocalizationHelper.GetTranslation("Opacity", true, 0, true, false, null, null, true);
	public static string Opening => LocalizationHelper.GetTranslation("Opening", true, 0, true, false, null, null, true);
	public static string Options => LocalizationHelper.GetTranslation("Options", true, 0, true, false, null, null, true);
	public static string Pattern => LocalizationHelper.GetTranslation("Pattern", true, 0, true, false, null, null, true);
	public static string Players => LocalizationHelper.GetTranslation("Players", true, 0, true, false, null, null, true);
	public static string PleaseReinstallMG => LocalizationHelper.GetTranslation("PleaseReinstallMG", true, 0, true, false, null, null, true);
	/// <summary>
	/// The key "PreferencePanel_Radio_Hint" has two underscores that the property name removes. It
	/// sorts before "PreferencesWindow" because uppercase 'P' precedes lowercase 's' at the first
	/// differing character.
	/// </summary>
	public static string PreferencePanelRadioHint => LocalizationHelper.GetTranslation("PreferencePanel_Radio_Hint", true, 0, true, false, null, null, true);
	public static string PreferencesWindow => LocalizationHelper.GetTranslation("PreferencesWindow", true, 0, true, false, null, null, true);
	/// <summary>
	/// PremiumFeatureLong and PremiumFeatureShort map to "PremiumFeature_Long" and
	/// "PremiumFeature_Short". These are two independent lookups, and the long form does not
	/// contain the short one.
	/// </summary>
	public static string PremiumFeatureLong => LocalizationHelper.GetTranslation("PremiumFeature_Long", true, 0, true, false, null, null, true);
	public static string PremiumFeatureShort => LocalizationHelper.GetTranslation("PremiumFeature_Short", true, 0, true, false, null, null, true);
	public static string Preset => LocalizationHelper.GetTranslation("Preset", true, 0, true, false, null, null, true);
	public static string PressToCloseWindow => LocalizationHelper.GetTranslation("PressToCloseWindow", true, 0, true, false, null, null, true);
	public static string Pulling => LocalizationHelper.GetTranslation("Pulling", true, 0, true, false, null, null, true);
	public static string Quit => LocalizationHelper.GetTranslation("Quit", true, 0, true, false, null, null, true);
	/// <summary>
	/// Quit and QuitMgalaxy are distinct keys, with the longer sorting right after its prefix.
	/// ReallyQuit further down is a third, separate entry.
	/// </summary>
	public static string QuitMgalaxy => LocalizationHelper.GetTranslation("QuitMgalaxy", true, 0, true, false, null, null, true);
	public static string Radio => LocalizationHelper.GetTranslation("Radio", true, 0, true, false, null, null, true);
	/// <summary>
	/// The property drops the underscore from its key "RadioPanel_Hint". VisualEffectPanelHint
	/// later in the class uses the same naming scheme.
	/// </summary>
	public static string RadioPanelHint => LocalizationHelper.GetTranslation("RadioPanel_Hint", true, 0, true, false, null, null, true);
	public static string RandomGamePick => LocalizationHelper.GetTranslation("RandomGamePick", true, 0, true, false, null, null, true);
	public static string RandomMusicPick => LocalizationHelper.GetTranslation("RandomMusicPick", true, 0, true, false, null, null, true);
	public static string ReallyQuit => LocalizationHelper.GetTranslation("ReallyQuit", true, 0, true, false, null, null, true);
	public static string Realtime => LocalizationHelper.GetTranslation("Realtime", true, 0, true, false, null, null, true);
	public static string Repetition => LocalizationHelper.GetTranslation("Repetition", true, 0, true, false, null, null, true);
	public static string ResetOnSystemChange => LocalizationHelper.GetTranslation("ResetOnSystemChange", true, 0, true, false, null, null, true);
	public static string Resolution => LocalizationHelper.GetTranslation("Resolution", true, 0, true, false, null, null, true);
	public static string RomError => LocalizationHelper.GetTranslation("RomError", true, 0, true, false, null, null, true);
	public static string Saturation => LocalizationHelper.GetTranslation("Saturation", true, 0, true, false, null, null, true);
	/// <summary>
	/// This property hides UnityEngine.Screen inside the class, so a call to that type written here
	/// needs full qualification. Screens and Screensaver are further keys that sort directly after
	/// it.
	/// </summary>
	public static string Screen => LocalizationHelper.GetTranslation("Screen", true, 0, true, false, null, null, true);
	public static string Screens => LocalizationHelper.GetTranslation("Screens", true, 0, true, false, null, null, true);
	public static string Screensaver => LocalizationHelper.GetTranslation("Screensaver", true, 0, true, false, null, null, true);
	public static string ScrollingSpeed => LocalizationHelper.GetTranslation("ScrollingSpeed", true, 0, true, false, null, null, true);
	public static string Search => LocalizationHelper.GetTranslation("Search", true, 0, true, false, null, null, true);
	public static string SearchWindow => LocalizationHelper.GetTranslation("SearchWindow", true, 0, true, false, null, null, true);
	public static string SelectSystem => LocalizationHelper.GetTranslation("SelectSystem", true, 0, true, false, null, null, true);
	/// <summary>
	/// "SelectSystem" precedes "Selected" because uppercase 'S' sorts before lowercase 'e'.
	/// SelectChoice, which reads "_Select", is a separate entry at the end of the class.
	/// </summary>
	public static string Selected => LocalizationHelper.GetTranslation("Selected", true, 0, true, false, null, null, true);
	public static string Settings => LocalizationHelper.GetTranslation("Settings", true, 0, true, false, null, null, true);
	public static string Show => LocalizationHelper.GetTranslation("Show", true, 0, true, false, null, null, true);
	public static string ShowBar => LocalizationHelper.GetTranslation("ShowBar", true, 0, true, false, null, null, true);
	public static string ShowPosters => LocalizationHelper.GetTranslation("ShowPosters", true, 0, true, false, null, null, true);
	public static string ShutdownOnQuit => LocalizationHelper.GetTranslation("ShutdownOnQuit", true, 0, true, false, null, null, true);
	public static string Simultaneous => LocalizationHelper.GetTranslation("Simultaneous", true, 0, true, false, null, null, true);
	public static string Slideshow => LocalizationHelper.GetTranslation("Slideshow", true, 0, true, false, null, null, true);
	public static string SmartBackground => LocalizationHelper.GetTranslation("SmartBackground", true, 0, true, false, null, null, true);
	public static string SmoothScrolling => LocalizationHelper.GetTranslation("SmoothScrolling", true, 0, true, false, null, null, true);
	public static string SnapshotsSeparated => LocalizationHelper.GetTranslation("SnapshotsSeparated", true, 0, true, false, null, null, true);
	public static string Source => LocalizationHelper.GetTranslation("Source", true, 0, true, false, null, null, true);
	public static string Space => LocalizationHelper.GetTranslation("Space", true, 0, true, false, null, null, true);
	public static string StartAfter => LocalizationHelper.GetTranslation("StartAfter", true, 0, true, false, null, null, true);
	public static string Station => LocalizationHelper.GetTranslation("Station", true, 0, true, false, null, null, true);
	public static string Stripe => LocalizationHelper.GetTranslation("Stripe", true, 0, true, false, null, null, true);
	public static string SummerGarden => LocalizationHelper.GetTranslation("SummerGarden", true, 0, true, false, null, null, true);
	public static string SwitchGameAfter => LocalizationHelper.GetTranslation("SwitchGameAfter", true, 0, true, false, null, null, true);
	public static string SwitchToNextSystem => LocalizationHelper.GetTranslation("SwitchToNextSystem", true, 0, true, false, null, null, true);
	public static string SwitchToPrevSystem => LocalizationHelper.GetTranslation("SwitchToPrevSystem", true, 0, true, false, null, null, true);
	public static string Systems => LocalizationHelper.GetTranslation("Systems", true, 0, true, false, null, null, true);
	/// <summary>
	/// SystemsWindow follows Systems under the prefix rule. Like the other Window entries, it is an
	/// ordinary key with no link to the shorter one.
	/// </summary>
	public static string SystemsWindow => LocalizationHelper.GetTranslation("SystemsWindow", true, 0, true, false, null, null, true);
	public static string TakeTimeToDiscover => LocalizationHelper.GetTranslation("TakeTimeToDiscover", true, 0, true, false, null, null, true);
	public static string Television => LocalizationHelper.GetTranslation("Television", true, 0, true, false, null, null, true);
	public static string Texts => LocalizationHelper.GetTranslation("Texts", true, 0, true, false, null, null, true);
	public static string Theme => LocalizationHelper.GetTranslation("Theme", true, 0, true, false, null, null, true);
	public static string ThemeWindow => LocalizationHelper.GetTranslation("ThemeWindow", true, 0, true, false, null, null, true);
	/// <summary>
	/// The key is "Theme_Furniture_Info", and the property drops both underscores. It sorts after
	/// "ThemeWindow" because the underscore's code follows uppercase 'W', and ThemeWallpaperInfo
	/// sorts after it in turn.
	/// </summary>
	public static string ThemeFurnitureInfo => LocalizationHelper.GetTranslation("Theme_Furniture_Info", true, 0, true, false, null, null, true);
	public static string ThemeWallpaperInfo => LocalizationHelper.GetTranslation("Theme_Wallpaper_Info", true, 0, true, false, null, null, true);
	public static string TimeOfDay => LocalizationHelper.GetTranslation("TimeOfDay", true, 0, true, false, null, null, true);
	public static string ToCloseWindow => LocalizationHelper.GetTranslation("ToCloseWindow", true, 0, true, false, null, null, true);
	public static string ToOpenWindow => LocalizationHelper.GetTranslation("ToOpenWindow", true, 0, true, false, null, null, true);
	public static string Top10Window => LocalizationHelper.GetTranslation("Top10Window", true, 0, true, false, null, null, true);
	public static string TurnOn => LocalizationHelper.GetTranslation("TurnOn", true, 0, true, false, null, null, true);
	/// <summary>
	/// UnableCreateWriteDataFolder and UnableProcessFile are plain lookups. The property only
	/// returns the text and does not check or report anything about folders or files.
	/// </summary>
	public static string UnableCreateWriteDataFolder => LocalizationHelper.GetTranslation("UnableCreateWriteDataFolder", true, 0, true, false, null, null, true);
	public static string UnableProcessFile => LocalizationHelper.GetTranslation("UnableProcessFile", true, 0, true, false, null, null, true);
	public static string UseImages => LocalizationHelper.GetTranslation("UseImages", true, 0, true, false, null, null, true);
	public static string User => LocalizationHelper.GetTranslation("User", true, 0, true, false, null, null, true);
	public static string Video => LocalizationHelper.GetTranslation("Video", true, 0, true, false, null, null, true);
	public static string VideoPreview => LocalizationHelper.GetTranslation("VideoPreview", true, 0, true, false, null, null, true);
	public static string View => LocalizationHelper.GetTranslation("View", true, 0, true, false, null, null, true);
	public static string VisualEffect => LocalizationHelper.GetTranslation("VisualEffect", true, 0, true, false, null, null, true);
	/// <summary>
	/// The property drops the underscore from its key "VisualEffectPanel_Hint". It sits after
	/// VisualEffect because the key begins with that full text.
	/// </summary>
	public static string VisualEffectPanelHint => LocalizationHelper.GetTranslation("VisualEffectPanel_Hint", true, 0, true, false, null, null, true);
	public static string Volume => LocalizationHelper.GetTranslation("Volume", true, 0, true, false, null, null, true);
	public static string WaitingKeyInput => LocalizationHelper.GetTranslation("WaitingKeyInput", true, 0, true, false, null, null, true);
	public static string Wallpaper => LocalizationHelper.GetTranslation("Wallpaper", true, 0, true, false, null, null, true);
	public static string Warning => LocalizationHelper.GetTranslation("Warning", true, 0, true, false, null, null, true);
	public static string WelcomeToMgalaxy => LocalizationHelper.GetTranslation("WelcomeToMgalaxy", true, 0, true, false, null, null, true);
	public static string WindowOpen => LocalizationHelper.GetTranslation("WindowOpen", true, 0, true, false, null, null, true);
	public static string Yes => LocalizationHelper.GetTranslation("Yes", true, 0, true, false, null, null, true);
	/// <summary>
	/// This begins the underscore-led duration keys, each renamed with the unit first and the
	/// number last: "_10min" becomes Min10 and "_15sec" becomes Sec15. Ordering compares
	/// characters, so "_10min" precedes "_1min", since '0' sorts before 'm'.
	/// </summary>
	public static string Min10 => LocalizationHelper.GetTranslation("_10min", true, 0, true, false, null, null, true);
	public static string Min15 => LocalizationHelper.GetTranslation("_15min", true, 0, true, false, null, null, true);
	/// <summary>
	/// Seconds and minutes are interleaved because ordering follows the key text. "_15min" and
	/// "_15sec" match up to 'm' and 's', so Sec15 falls between Min15 and Min1.
	/// </summary>
	public static string Sec15 => LocalizationHelper.GetTranslation("_15sec", true, 0, true, false, null, null, true);
	public static string Min1 => LocalizationHelper.GetTranslation("_1min", true, 0, true, false, null, null, true);
	public static string Min2 => LocalizationHelper.GetTranslation("_2min", true, 0, true, false, null, null, true);
	public static string Min30 => LocalizationHelper.GetTranslation("_30min", true, 0, true, false, null, null, true);
	/// <summary>
	/// "_30sec" follows "_30min" for the same 'm' before 's' reason. Both sort after "_2min"
	/// because '3' follows '2', regardless of the numeric values.
	/// </summary>
	public static string Sec30 => LocalizationHelper.GetTranslation("_30sec", true, 0, true, false, null, null, true);
	public static string Min3 => LocalizationHelper.GetTranslation("_3min", true, 0, true, false, null, null, true);
	public static string Min4 => LocalizationHelper.GetTranslation("_4min", true, 0, true, false, null, null, true);
	public static string Min5 => LocalizationHelper.GetTranslation("_5min", true, 0, true, false, null, null, true);
	/// <summary>
	/// Sec5 sits after Min5 because "_5sec" follows "_5min" at the 'm' and 's' position. Both
	/// precede Min60 because '5' comes before '6'.
	/// </summary>
	public static string Sec5 => LocalizationHelper.GetTranslation("_5sec", true, 0, true, false, null, null, true);
	/// <summary>
	/// "_60min" sorts before "_6min" because '0' precedes 'm' at the third character. The ordering
	/// is textual, so Min60 does not follow Min9.
	/// </summary>
	public static string Min60 => LocalizationHelper.GetTranslation("_60min", true, 0, true, false, null, null, true);
	public static string Min6 => LocalizationHelper.GetTranslation("_6min", true, 0, true, false, null, null, true);
	public static string Min7 => LocalizationHelper.GetTranslation("_7min", true, 0, true, false, null, null, true);
	public static string Min8 => LocalizationHelper.GetTranslation("_8min", true, 0, true, false, null, null, true);
	public static string Min9 => LocalizationHelper.GetTranslation("_9min", true, 0, true, false, null, null, true);
	/// <summary>
	/// The key "_Default" makes this a different entry from DefaultSetting near the top of the
	/// class. The leading underscore sorts it after every letter-led key and after the digit-led
	/// duration keys.
	/// </summary>
	public static string DefaultChoice => LocalizationHelper.GetTranslation("_Default", true, 0, true, false, null, null, true);
	/// <summary>
	/// The key "_Select" sorts last of all: after "_Default" since 'S' follows 'D', and after the
	/// durations since letters follow digits. It is unrelated to the SelectSystem and Selected
	/// entries.
	/// </summary>
	public static string SelectChoice => LocalizationHelper.GetTranslation("_Select", true, 0, true, false, null, null, true);
}
