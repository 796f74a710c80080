/*
 * Mirrors fields of PreferencesManager.instance.mgPrefs into Unity UI controls and writes user
 * changes back to them. Start looks up the private controls by GameObject name and seeds them from
 * the stored prefs. OnEnable refreshes the text labels and the music and screensaver media source
 * fields each time the panel becomes active. The public Set_ handlers, wired to controls, store a
 * value in mgPrefs and then call a private _Enable helper that pushes it back to the control and,
 * for some settings, on to GameManager or AudioManager. openPanel and closePanel slide the panel
 * with DOTween tweens tagged "panelin" and "panelout", each finishing the other first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelSettings_Window_Preferences : PanelSettings
{
	/// <summary>
	/// Assigned in the Inspector. OnEnable uses only these fields, which matters because in Unity
	/// OnEnable runs before Start on first activation, when the private controls below are still
	/// unset.
	/// </summary>
	public Text GenreTextBox;
	public Text ResolutionTextBox;
	public Text SsaverSelectedTextBox;
	public Text SsaverStartTextBox;
	public Text SsaverSwitchTextBox;
	public Button SsaverMediaSourceSelect;
	public InputField SsaverMediaSourceInputField;
	public Button musicSourceSelect;
	public InputField musicSourceInputField;
	public TMPro.TMP_Text stationName;
	public TMPro.TMP_Text trackInfo;
	/// <summary>
	/// Fallback cover shown when a song update carries no artwork, so the previous track's art is
	/// not left on screen.
	/// </summary>
	public Sprite albumArt_Blank;
	public Image albumArt;
	public Text hintText;

	/// <summary>
	/// Resolved in Start with GameObject.Find using names equal to the field names. GameObject.Find
	/// returns only active objects, so each named object must exist and be active when Start runs.
	/// </summary>
	private Toggle Toggle_Show_AvailableRoms;
	private Toggle Toggle_Show_Clones;
	private Toggle Toggle_Show_Favorites;
	private Toggle Toggle_Show_Reset;
	private Toggle Toggle_Show_Players_1;
	private Toggle Toggle_Show_Players_2;
	private Toggle Toggle_Show_Players_3;
	private Toggle Toggle_Show_Players_4;
	private Toggle Toggle_Show_Simultaneous;
	/// <summary>
	/// Groups the four player-count toggles in order 1 to 4 so Set_Show_Players_Enable can switch
	/// them all off before turning one on.
	/// </summary>
	private Toggle[] Toggles_Show_Players_;
	private Toggle Toggle_List_CleanNames;
	private Toggle Toggle_Vol_Fade;
	private Toggle Toggle_Music_None;
	private Toggle Toggle_Music_Folder;
	private Toggle Toggle_Music_Radio;
	private Toggle Toggle_Music_Sound;
	/// <summary>
	/// Order None, Folder, Radio, Sound, matching the music_source strings handled by
	/// Set_Music_Source_Enable(string).
	/// </summary>
	private Toggle[] Toggles_Music_Source_;
	private Toggle Toggle_SsaverMediaSource_Default;
	private Toggle Toggle_SsaverMediaSource_Custom;
	/// <summary>
	/// Holds the Default and Custom toggles, so the helper can keep exactly one of them on.
	/// </summary>
	private Toggle[] Toggles_Screensaver_DefaultMediaSource_;
	private Toggle Toggle_Settings_Snap;
	private Toggle Toggle_Settings_Video;
	private Toggle Toggle_Settings_Shutdown;
	private Slider Slider_Vol_Emulator;
	private Slider Slider_Vol_Interface;
	private Slider Slider_Vol_Music;
	private Slider Slider_Vol_Video;
	private Slider Slider_Ssaver_Music;
	private Slider Slider_Ssaver_Video;
	private Slider Slider_List_Speed;

    protected override void OnEnable()
    {
        base.OnEnable();

		// Only the stored key "All" is swapped for its localized text; any other genre name is
		// shown as stored, in upper case.
		string tempGenre = PreferencesManager.instance.mgPrefs.genre_selected;
		if(tempGenre == "All")
			tempGenre = StringResources.All;
		GenreTextBox.text = tempGenre.ToUpper();
			
		// Width and height are joined as text, e.g. 1920 and 1080 give "1920 x 1080".
		string tempSetting = PreferencesManager.instance.mgPrefs.screen_width.ToString() + " x " + PreferencesManager.instance.mgPrefs.screen_height.ToString();
		ResolutionTextBox.text = tempSetting;

		string tempScreensaver = PreferencesManager.instance.mgPrefs.ssaver_selected;
		// A stored key that matches no case leaves the label with whatever text it already had.
		switch(tempScreensaver)
		{
			case "Kaleidoscope" : SsaverSelectedTextBox.text = StringResources.Kaleidoscope; break;
			case "Slideshow" 	: SsaverSelectedTextBox.text = StringResources.Slideshow; break;
			case "Embedded_Slideshow" : SsaverSelectedTextBox.text = StringResources.EmbeddedSlideshow; break;
			// The VJ entries use fixed labels, not StringResources.
			case "VJ_One" 		: SsaverSelectedTextBox.text = "VJ 1"; break;
			case "VJ_Two" 		: SsaverSelectedTextBox.text = "VJ 2"; break;
			case "VJ_Three" 	: SsaverSelectedTextBox.text = "VJ 3"; break;
			case "VJ_Four" 		: SsaverSelectedTextBox.text = "VJ 4"; break;
			case "VJ_Five" 		: SsaverSelectedTextBox.text = "VJ 5"; break;
		}

		// The value is in seconds, e.g. 300 shows StringResources.Min5. Leading zeros such as 030
		// are ordinary decimal literals in C#, so 030 equals 30.
		int tempSsaverStart = PreferencesManager.instance.mgPrefs.ssaver_start;
		switch(tempSsaverStart)
		{
			case 000 : SsaverStartTextBox.text = StringResources.Never; break;
			case 030 : SsaverStartTextBox.text = StringResources.Sec30; break;
			case 060 : SsaverStartTextBox.text = StringResources.Min1; break;
			case 120 : SsaverStartTextBox.text = StringResources.Min2; break;
			case 300 : SsaverStartTextBox.text = StringResources.Min5; break;
			case 600 : SsaverStartTextBox.text = StringResources.Min10; break;
			case 900 : SsaverStartTextBox.text = StringResources.Min15; break;
			case 1800 : SsaverStartTextBox.text = StringResources.Min30; break;
			case 3600 : SsaverStartTextBox.text = StringResources.Min60; break;
		}

		// Same scheme with its own set of seconds: 5, 15, 30, then whole minutes up to 600. Any
		// other value leaves the label unchanged.
		int tempSsaverSwitch = PreferencesManager.instance.mgPrefs.ssaver_switch;
		switch(tempSsaverSwitch)
		{
			case 000 : SsaverSwitchTextBox.text = StringResources.Never; break;
			case 005 : SsaverSwitchTextBox.text = StringResources.Sec5; break;
			case 015 : SsaverSwitchTextBox.text = StringResources.Sec15; break;
			case 030 : SsaverSwitchTextBox.text = StringResources.Sec30; break;
			case 060 : SsaverSwitchTextBox.text = StringResources.Min1; break;
			case 120 : SsaverSwitchTextBox.text = StringResources.Min2; break;
			case 180 : SsaverSwitchTextBox.text = StringResources.Min3; break;
			case 240 : SsaverSwitchTextBox.text = StringResources.Min4; break;
			case 300 : SsaverSwitchTextBox.text = StringResources.Min5; break;
			case 360 : SsaverSwitchTextBox.text = StringResources.Min6; break;
			case 420 : SsaverSwitchTextBox.text = StringResources.Min7; break;
			case 480 : SsaverSwitchTextBox.text = StringResources.Min8; break;
			case 540 : SsaverSwitchTextBox.text = StringResources.Min9; break;
			case 600 : SsaverSwitchTextBox.text = StringResources.Min10; break;
		}

		// With no argument these calls resolve to the parameterless overloads, which set
		// interactivity and input text from the prefs and leave the toggles alone.
		Set_Music_Source_Enable();
		Set_Screensaver_DefaultMediaSource_Enable();
    }

	/// <summary>
	/// Only the "SongInfoUpdate" event is handled; any other event, or data that is not a
	/// GameManager.MusicInfo, is ignored.
	/// </summary>
	public override void DataUpdate(string _event, object _data)
	{
		if(_event == "SongInfoUpdate")
		{
			GameManager.MusicInfo _info = _data as GameManager.MusicInfo;
			if(_info != null)
			{
				stationName.text = _info.Station;
				// Artist and title go on two lines of the same label.
				trackInfo.text = _info.Artist + System.Environment.NewLine + _info.Title;
				Sprite tempAlbumart = _info.Cover;
				if(tempAlbumart == null)
					tempAlbumart = albumArt_Blank;
				albumArt.sprite = tempAlbumart;
			}
		}
	}

    protected override void Start()
	{
		base.Start();

		// The log path is built by plain concatenation onto path_AppRoaming, with no separator
		// added.
		hintText.text = string.Format(StringResources.PreferencePanelRadioHint, PreferencesManager.instance.path_AppRoaming + "MusicPlaylist.log");

		Toggle_Show_AvailableRoms = GameObject.Find("Toggle_Show_AvailableRoms").GetComponent<Toggle>();
		Toggle_Show_Clones = GameObject.Find("Toggle_Show_Clones").GetComponent<Toggle>();
		Toggle_Show_Favorites = GameObject.Find("Toggle_Show_Favorites").GetComponent<Toggle>();
		Toggle_Show_Reset = GameObject.Find("Toggle_Show_Reset").GetComponent<Toggle>();
		Toggle_Show_Players_1 = GameObject.Find("Toggle_Show_Players_1").GetComponent<Toggle>();
		Toggle_Show_Players_2 = GameObject.Find("Toggle_Show_Players_2").GetComponent<Toggle>();
		Toggle_Show_Players_3 = GameObject.Find("Toggle_Show_Players_3").GetComponent<Toggle>();
		Toggle_Show_Players_4 = GameObject.Find("Toggle_Show_Players_4").GetComponent<Toggle>();
		// Built after the four lookups so it holds the found instances. Until Start has run, this
		// and the other toggle arrays are null, so the helpers that loop over them depend on
		// Start.
		Toggles_Show_Players_ = new Toggle[] { Toggle_Show_Players_1, Toggle_Show_Players_2, Toggle_Show_Players_3, Toggle_Show_Players_4 };
		Toggle_Show_Simultaneous = GameObject.Find("Toggle_Show_Simultaneous").GetComponent<Toggle>();		
		Toggle_List_CleanNames = GameObject.Find("Toggle_List_CleanNames").GetComponent<Toggle>();
		Toggle_Vol_Fade = GameObject.Find("Toggle_Vol_Fade").GetComponent<Toggle>();
		Toggle_Music_None = GameObject.Find("Toggle_Music_None").GetComponent<Toggle>();
		Toggle_Music_Folder = GameObject.Find("Toggle_Music_Folder").GetComponent<Toggle>();
		Toggle_Music_Radio = GameObject.Find("Toggle_Music_Radio").GetComponent<Toggle>();
		Toggle_Music_Sound = GameObject.Find("Toggle_Music_Sound").GetComponent<Toggle>();
		Toggles_Music_Source_ = new Toggle[] { Toggle_Music_None, Toggle_Music_Folder, Toggle_Music_Radio, Toggle_Music_Sound };
		Toggle_SsaverMediaSource_Default = GameObject.Find("Toggle_SsaverMediaSource_Default").GetComponent<Toggle>();
		Toggle_SsaverMediaSource_Custom = GameObject.Find("Toggle_SsaverMediaSource_Custom").GetComponent<Toggle>();
		Toggles_Screensaver_DefaultMediaSource_ = new Toggle[] { Toggle_SsaverMediaSource_Default, Toggle_SsaverMediaSource_Custom };
		Toggle_Settings_Snap = GameObject.Find("Toggle_Settings_Snap").GetComponent<Toggle>();
		Toggle_Settings_Video = GameObject.Find("Toggle_Settings_Video").GetComponent<Toggle>();
		Toggle_Settings_Shutdown = GameObject.Find("Toggle_Settings_Shutdown").GetComponent<Toggle>();

		Slider_Vol_Emulator = GameObject.Find("Slider_Vol_Emulator").GetComponent<Slider>();
		Slider_Vol_Interface = GameObject.Find("Slider_Vol_Interface").GetComponent<Slider>();
		Slider_Vol_Music = GameObject.Find("Slider_Vol_Music").GetComponent<Slider>();
		Slider_Vol_Video = GameObject.Find("Slider_Vol_Video").GetComponent<Slider>();
		Slider_Ssaver_Music = GameObject.Find("Slider_Ssaver_Music").GetComponent<Slider>();
		Slider_Ssaver_Video = GameObject.Find("Slider_Ssaver_Video").GetComponent<Slider>();
		Slider_List_Speed = GameObject.Find("Slider_List_Speed").GetComponent<Slider>();

		// Seeds every control from the stored prefs. Radio-style groups go through their helpers
		// so that only the matching toggle ends up on.
		UiValueSetter.SetValue(Toggle_Show_AvailableRoms, PreferencesManager.instance.mgPrefs.show_userroms);
		UiValueSetter.SetValue(Toggle_Show_Clones, PreferencesManager.instance.mgPrefs.show_clones);
		UiValueSetter.SetValue(Toggle_Show_Favorites, PreferencesManager.instance.mgPrefs.show_favorites);
		UiValueSetter.SetValue(Toggle_Show_Reset, PreferencesManager.instance.mgPrefs.reset_settings);
		// A stored count outside 1 to 4 leaves all four player toggles off.
		Set_Show_Players_Enable(PreferencesManager.instance.mgPrefs.players_number);
		UiValueSetter.SetValue(Toggle_Show_Simultaneous, PreferencesManager.instance.mgPrefs.players_sim);
		UiValueSetter.SetValue(Toggle_List_CleanNames, PreferencesManager.instance.mgPrefs.cleanup_names);
		UiValueSetter.SetValue(Toggle_Vol_Fade, PreferencesManager.instance.mgPrefs.fade_music);
		Set_Music_Source_Enable(PreferencesManager.instance.mgPrefs.music_source);
		Set_Screensaver_DefaultMediaSource_Enable(PreferencesManager.instance.mgPrefs.ssaver_media_default);
		UiValueSetter.SetValue(Toggle_Settings_Snap, PreferencesManager.instance.mgPrefs.snaps_separated);
		UiValueSetter.SetValue(Toggle_Settings_Video, PreferencesManager.instance.mgPrefs.video_preview);
		UiValueSetter.SetValue(Toggle_Settings_Shutdown, PreferencesManager.instance.mgPrefs.quit_shutdown);

		// Volumes are cast to float for the sliders. Slider_List_Speed gets the integer key-repeat
		// speed as a float.
		UiValueSetter.SetValue(Slider_Vol_Emulator, (float)PreferencesManager.instance.mgPrefs.mame_volume);
		UiValueSetter.SetValue(Slider_Vol_Interface, (float)PreferencesManager.instance.mgPrefs.interface_volume);
		UiValueSetter.SetValue(Slider_Vol_Music, (float)PreferencesManager.instance.mgPrefs.music_volume);
		UiValueSetter.SetValue(Slider_Vol_Video, (float)PreferencesManager.instance.mgPrefs.video_volume);
		UiValueSetter.SetValue(Slider_Ssaver_Music, (float)PreferencesManager.instance.mgPrefs.ssaver_music_volume);
		UiValueSetter.SetValue(Slider_Ssaver_Video, (float)PreferencesManager.instance.mgPrefs.ssaver_video_volume);
		UiValueSetter.SetValue(Slider_List_Speed, (float)PreferencesManager.instance.mgPrefs.keyrepeat_speed);
	}

	public override void openPanel()
	{		
		base.openPanel();

		// Finishes a running close tween at once. DOTween.Complete fires its OnComplete, which
		// deactivates the object, before the activation below. If that deactivation fired later,
		// it would hide the panel just opened.
		DOTween.Complete("panelout");
		
		this.gameObject.SetActive(true);
		// Slides the panel to world x = 25 over 0.3 seconds.
		this.gameObject.transform.DOMoveX(25, 0.3f).SetId("panelin").SetEase(Ease.OutQuart);
	}

    public override void closePanel()
    {        
		base.closePanel();

		// Ends an unfinished open tween first so two tweens do not drive the same x position at
		// once.
		DOTween.Complete("panelin");

		// Slides off to the negative of PanelOffset.x, and only deactivates the object when the
		// slide ends.
		this.gameObject.transform.DOMoveX(PanelOffset.x * -1f, 0.3f).SetId("panelout").SetEase(Ease.InQuart).OnComplete(() => this.gameObject.SetActive(false));       
    }

	// ------------------------------------------------------------------------------------

	public void Set_Show_Available(bool _isOn)
	{
		// Stored first so that GameManager.FeedArray, called next, runs after the new flag is in
		// place.
		PreferencesManager.instance.mgPrefs.show_userroms = _isOn;
		GameManager.instance.FeedArray();
	}

	public void Set_Show_Clones(bool _isOn)
	{
		PreferencesManager.instance.mgPrefs.show_clones = _isOn;
		GameManager.instance.FeedArray();
	}

	public void Set_Show_Favorites(bool _isOn)
	{
		// The toggle's value is not used here; the switch is left to
		// GameManager.SwitchFavoritesOnly.
		GameManager.instance.SwitchFavoritesOnly();
	}

    public void Set_Show_Reset(bool _isOn)
	{
		// Only stored; nothing else is updated here.
		PreferencesManager.instance.mgPrefs.reset_settings = _isOn;
	}

	public void Set_Show_Select()
	{
		PanelManager.instance.openPanel("Genres");
	}

	public void Set_Show_Players(int _count)
	{
		// Stores the count, has GameManager recompute hidden ROMs, then shows the chosen toggle as
		// the only one on.
		PreferencesManager.instance.mgPrefs.players_number = _count;
		GameManager.instance.HiddenRoms();		
		Set_Show_Players_Enable(_count);
	}

	public void Set_Show_Simultaneous(bool _isOn)
	{
		PreferencesManager.instance.mgPrefs.players_sim = _isOn;
		GameManager.instance.HiddenRoms();		
	}

	public void Set_List_CleanUp(bool _isOn)
	{
		PreferencesManager.instance.mgPrefs.cleanup_names = _isOn;
		// The list is redrawn through ListUpdate, which is passed the current masterIndex.
		GameManager.instance.ListUpdate(GameManager.instance.masterIndex);
	}

	public void Set_AudioVol_FadeMusic(bool _isOn)
	{
		PreferencesManager.instance.mgPrefs.fade_music = _isOn;
		AudioManager.instance.setMusicVolumeSmoothly(1f);
	}

	/// <summary>
	/// The toggles are updated first with the chosen option. Only a real change stores it,
	/// refreshes the input field and refeeds the AudioManager list. Example: stored "Radio", user
	/// picks "Folder": only the Folder toggle stays on, music_source becomes "Folder", the field
	/// shows music_folder, then FeedList runs. Picking "Radio" again would only refresh the
	/// toggles.
	/// </summary>
	public void Set_Music_Source(string _option)
	{		
		Set_Music_Source_Enable(_option);
		if(_option != PreferencesManager.instance.mgPrefs.music_source)
		{
			PreferencesManager.instance.mgPrefs.music_source = _option;
			Set_Music_Source_Enable();
			AudioManager.instance.FeedList();
		}
	}

	/// <summary>
	/// Opens the picker that fits the current source. "None" or any other value opens nothing.
	/// </summary>
	public void Set_Directories_Music_Select()
	{
		if(PreferencesManager.instance.mgPrefs.music_source == "Folder")
		{
			PanelManager.instance.openPanel("Directories", "Music");
		}
		else if(PreferencesManager.instance.mgPrefs.music_source == "Radio")
		{
			PanelManager.instance.openPanel("Radios");
		}
		else if(PreferencesManager.instance.mgPrefs.music_source == "Sound")
		{
			PanelManager.instance.openPanel("Sounds");
		}
	}

	/// <summary>
	/// The typed text goes to the field of the current source. Under "None" nothing is stored, but
	/// FeedList is still called.
	/// </summary>
	public void Set_Directories_TextInput(string _input)
	{		
		if(PreferencesManager.instance.mgPrefs.music_source == "Folder")
		{
			PreferencesManager.instance.mgPrefs.music_folder = _input;
		}
		else if(PreferencesManager.instance.mgPrefs.music_source == "Radio")
		{
			PreferencesManager.instance.mgPrefs.music_radio = _input;
		}
		else if(PreferencesManager.instance.mgPrefs.music_source == "Sound")
		{
			PreferencesManager.instance.mgPrefs.music_sound = _input;
		}

		AudioManager.instance.FeedList();
	}

	/// <summary>
	/// These three only open sub-panels; the labels here are refreshed by OnEnable.
	/// </summary>
	public void Set_Screensaver_Selected()
	{		
		PanelManager.instance.openPanel("Screensaver");
	}

	public void Set_Screensaver_Start()
	{		
		PanelManager.instance.openPanel("Screensaver_Start");
	}

	public void Set_Screensaver_Switch()
	{		
		PanelManager.instance.openPanel("Screensaver_Switch");
	}	

	/// <summary>
	/// Same pattern as Set_Music_Source: the toggles are updated first, and the stored flag and
	/// media field change only when the value differs.
	/// </summary>
	public void Set_Screensaver_DefaultMediaSource(bool _isOn)
	{		
		Set_Screensaver_DefaultMediaSource_Enable(_isOn);
		if(_isOn != PreferencesManager.instance.mgPrefs.ssaver_media_default)
		{
			PreferencesManager.instance.mgPrefs.ssaver_media_default = _isOn;
        	Set_Screensaver_DefaultMediaSource_Enable();
		}
	}

	public void Set_Directories_Screensaver_Select()
	{
		PanelManager.instance.openPanel("Directories", "Screensaver");
	}

	public void Set_Directories_Screensaver_TextInput(string _input)
	{
		// Stored only; no list refresh follows, unlike the music text input.
		PreferencesManager.instance.mgPrefs.ssaver_media_path = _input;
	}	

	public void Set_Settings_Select()
	{		
		PanelManager.instance.openPanel("Resolutions");
	}

	public void Set_Settings_Snaps(bool _isOn)
	{
		PreferencesManager.instance.mgPrefs.snaps_separated = _isOn;

		// Snap separation changes what GameManager builds, so FeedArray runs after the flag is
		// stored.
		GameManager.instance.FeedArray();
	}

	public void Set_Settings_Video(bool _isOn)
	{
		PreferencesManager.instance.mgPrefs.video_preview = _isOn;
	}

	public void Set_Settings_Shutdown(bool _isOn)
	{
		PreferencesManager.instance.mgPrefs.quit_shutdown = _isOn;
	}

	// ------------------------------------------------------------------------------------

	public void Set_List_Speed(float _speed)
	{		
		// The slider value is rounded to an int, e.g. 3.6 becomes 4. The helper then sets the
		// slider back to that whole value and passes it to GameManager.SetKeyrepeat.
		PreferencesManager.instance.mgPrefs.keyrepeat_speed = Mathf.RoundToInt(_speed);
		Set_List_Speed_Enable(PreferencesManager.instance.mgPrefs.keyrepeat_speed);
	}

	public void Set_List_Speed_Minus()
	{		
		// The guard is >= 2, so the minus button stops at 1.
		if(PreferencesManager.instance.mgPrefs.keyrepeat_speed >= 2)
		{
			PreferencesManager.instance.mgPrefs.keyrepeat_speed--;
			Set_List_Speed_Enable(PreferencesManager.instance.mgPrefs.keyrepeat_speed);			
		}
	}

	public void Set_List_Speed_Plus()
	{		
		// The guard is <= 10, so the plus button can reach 11: 10 becomes 11, and at 11 nothing
		// changes.
		if(PreferencesManager.instance.mgPrefs.keyrepeat_speed <= 10)
		{
			PreferencesManager.instance.mgPrefs.keyrepeat_speed++;
			Set_List_Speed_Enable(PreferencesManager.instance.mgPrefs.keyrepeat_speed);
		}
	}

	public void Set_Vol_Emulator(float _vol)
	{
		// Snaps the slider value to steps of 0.1. Example: 0.46 / 0.1 = 4.6, which rounds to 5 and
		// gives 0.5. The emulator helper updates only the slider.
		PreferencesManager.instance.mgPrefs.mame_volume = Mathf.Round(_vol / 0.1f) * 0.1f;
		Slider_Vol_Emulator_Enable(PreferencesManager.instance.mgPrefs.mame_volume);
	}

	public void Set_Vol_Emulator_Minus()
	{		
		// Allowed only from 0.1 up. The result is passed through GameManager.RoundTo2Decimals
		// before storing, e.g. 0.3 becomes 0.2.
		if(PreferencesManager.instance.mgPrefs.mame_volume >= 0.1f)
		{
			PreferencesManager.instance.mgPrefs.mame_volume = GameManager.instance.RoundTo2Decimals(PreferencesManager.instance.mgPrefs.mame_volume - 0.1f);
			Slider_Vol_Emulator_Enable(PreferencesManager.instance.mgPrefs.mame_volume);			
		}
	}

	public void Set_Vol_Emulator_Plus()
	{		
		// The guard is <= 0.9, so a step up from 0.9 gives 1.0 and no further step is taken from
		// there.
		if(PreferencesManager.instance.mgPrefs.mame_volume <= 0.9f)
		{
			PreferencesManager.instance.mgPrefs.mame_volume = GameManager.instance.RoundTo2Decimals(PreferencesManager.instance.mgPrefs.mame_volume + 0.1f);
			Slider_Vol_Emulator_Enable(PreferencesManager.instance.mgPrefs.mame_volume);			
		}
	}

	public void Set_Vol_Interface(float _vol)
	{
		// Snapped to 0.1 steps like the emulator volume. The helper also passes the value to
		// AudioManager.setInterfaceVolume.
		PreferencesManager.instance.mgPrefs.interface_volume = Mathf.Round(_vol / 0.1f) * 0.1f;
		Slider_Vol_Interface_Enable(PreferencesManager.instance.mgPrefs.interface_volume);
	}

	/// <summary>
	/// Steps down by 0.1, rounded through RoundTo2Decimals, while the volume is at least 0.1.
	/// </summary>
	public void Set_Vol_Interface_Minus()
	{		
		if(PreferencesManager.instance.mgPrefs.interface_volume >= 0.1f)
		{
			PreferencesManager.instance.mgPrefs.interface_volume = GameManager.instance.RoundTo2Decimals(PreferencesManager.instance.mgPrefs.interface_volume - 0.1f);
			Slider_Vol_Interface_Enable(PreferencesManager.instance.mgPrefs.interface_volume);
		}
	}

	/// <summary>
	/// Steps up by 0.1 while the volume is at most 0.9.
	/// </summary>
	public void Set_Vol_Interface_Plus()
	{		
		if(PreferencesManager.instance.mgPrefs.interface_volume <= 0.9f)
		{
			PreferencesManager.instance.mgPrefs.interface_volume = GameManager.instance.RoundTo2Decimals(PreferencesManager.instance.mgPrefs.interface_volume + 0.1f);
			Slider_Vol_Interface_Enable(PreferencesManager.instance.mgPrefs.interface_volume);			
		}
	}

	public void Set_Vol_Music(float _vol)
	{
		// Snapped to 0.1 steps. The helper moves the slider and calls
		// AudioManager.setMusicVolumeSmoothly.
		PreferencesManager.instance.mgPrefs.music_volume = Mathf.Round(_vol / 0.1f) * 0.1f;
		Slider_Vol_Music_Enable(PreferencesManager.instance.mgPrefs.music_volume);		
	}

	/// <summary>
	/// Same 0.1 step and lower guard as the other volumes.
	/// </summary>
	public void Set_Vol_Music_Minus()
	{		
		if(PreferencesManager.instance.mgPrefs.music_volume >= 0.1f)
		{
			PreferencesManager.instance.mgPrefs.music_volume = GameManager.instance.RoundTo2Decimals(PreferencesManager.instance.mgPrefs.music_volume - 0.1f);
			Slider_Vol_Music_Enable(PreferencesManager.instance.mgPrefs.music_volume);			
		}
	}

	/// <summary>
	/// Same 0.1 step and upper guard as the other volumes.
	/// </summary>
	public void Set_Vol_Music_Plus()
	{		
		if(PreferencesManager.instance.mgPrefs.music_volume <= 0.9f)
		{
			PreferencesManager.instance.mgPrefs.music_volume = GameManager.instance.RoundTo2Decimals(PreferencesManager.instance.mgPrefs.music_volume + 0.1f);
			Slider_Vol_Music_Enable(PreferencesManager.instance.mgPrefs.music_volume);
		}
	}

	public void Set_Vol_Video(float _vol)
	{
		// Snapped to 0.1 steps. A slider value below 0.05 rounds to step 0 and gives exactly 0f,
		// which triggers the fade reset in Slider_Vol_Video_Enable.
		PreferencesManager.instance.mgPrefs.video_volume = Mathf.Round(_vol / 0.1f) * 0.1f;		
		Slider_Vol_Video_Enable(PreferencesManager.instance.mgPrefs.video_volume);		
	}

	/// <summary>
	/// Stepping down to zero also reaches that helper, which turns fade_music off if the stored
	/// result equals 0f.
	/// </summary>
	public void Set_Vol_Video_Minus()
	{		
		if(PreferencesManager.instance.mgPrefs.video_volume >= 0.1f)
		{
			PreferencesManager.instance.mgPrefs.video_volume = GameManager.instance.RoundTo2Decimals(PreferencesManager.instance.mgPrefs.video_volume - 0.1f);			
			Slider_Vol_Video_Enable(PreferencesManager.instance.mgPrefs.video_volume);
		}
	}

	/// <summary>
	/// Same 0.1 step and 0.9 guard as the other volumes.
	/// </summary>
	public void Set_Vol_Video_Plus()
	{		
		if(PreferencesManager.instance.mgPrefs.video_volume <= 0.9f)
		{
			PreferencesManager.instance.mgPrefs.video_volume = GameManager.instance.RoundTo2Decimals(PreferencesManager.instance.mgPrefs.video_volume + 0.1f);
			Slider_Vol_Video_Enable(PreferencesManager.instance.mgPrefs.video_volume);			
		}
	}

	public void Set_Ssaver_Music(float _vol)
	{
		// Screensaver music volume is only stored and shown on its slider; no AudioManager call is
		// made here.
		PreferencesManager.instance.mgPrefs.ssaver_music_volume = Mathf.Round(_vol / 0.1f) * 0.1f;
		Slider_Ssaver_Music_Enable(PreferencesManager.instance.mgPrefs.ssaver_music_volume);		
	}

	/// <summary>
	/// Same 0.1 step and lower guard as the other volumes.
	/// </summary>
	public void Set_Ssaver_Music_Minus()
	{		
		if(PreferencesManager.instance.mgPrefs.ssaver_music_volume >= 0.1f)
		{
			PreferencesManager.instance.mgPrefs.ssaver_music_volume = GameManager.instance.RoundTo2Decimals(PreferencesManager.instance.mgPrefs.ssaver_music_volume - 0.1f);
			Slider_Ssaver_Music_Enable(PreferencesManager.instance.mgPrefs.ssaver_music_volume);			
		}
	}

	/// <summary>
	/// Same 0.1 step and upper guard as the other volumes.
	/// </summary>
	public void Set_Ssaver_Music_Plus()
	{		
		if(PreferencesManager.instance.mgPrefs.ssaver_music_volume <= 0.9f)
		{
			PreferencesManager.instance.mgPrefs.ssaver_music_volume = GameManager.instance.RoundTo2Decimals(PreferencesManager.instance.mgPrefs.ssaver_music_volume + 0.1f);
			Slider_Ssaver_Music_Enable(PreferencesManager.instance.mgPrefs.ssaver_music_volume);
		}
	}

	public void Set_Ssaver_Video(float _vol)
	{
		// Screensaver video volume is only stored and shown on its slider.
		PreferencesManager.instance.mgPrefs.ssaver_video_volume = Mathf.Round(_vol / 0.1f) * 0.1f;		
		Slider_Ssaver_Video_Enable(PreferencesManager.instance.mgPrefs.ssaver_video_volume);		
	}

	/// <summary>
	/// Same 0.1 step and lower guard as the other volumes.
	/// </summary>
	public void Set_Ssaver_Video_Minus()
	{		
		if(PreferencesManager.instance.mgPrefs.ssaver_video_volume >= 0.1f)
		{
			PreferencesManager.instance.mgPrefs.ssaver_video_volume = GameManager.instance.RoundTo2Decimals(PreferencesManager.instance.mgPrefs.ssaver_video_volume - 0.1f);			
			Slider_Ssaver_Video_Enable(PreferencesManager.instance.mgPrefs.ssaver_video_volume);
		}
	}

	/// <summary>
	/// Same 0.1 step and upper guard as the other volumes.
	/// </summary>
	public void Set_Ssaver_Video_Plus()
	{		
		if(PreferencesManager.instance.mgPrefs.ssaver_video_volume <= 0.9f)
		{
			PreferencesManager.instance.mgPrefs.ssaver_video_volume = GameManager.instance.RoundTo2Decimals(PreferencesManager.instance.mgPrefs.ssaver_video_volume + 0.1f);
			Slider_Ssaver_Video_Enable(PreferencesManager.instance.mgPrefs.ssaver_video_volume);			
		}
	}

	// ------------ METHODS ------------

	private void Set_Show_Players_Enable(int _number)
	{
		// Clears every toggle before setting one, so at most one is on. A number outside 1 to 4
		// leaves all of them off.
		foreach(Toggle _toggle in Toggles_Show_Players_)
			UiValueSetter.SetValue(_toggle, false);

		switch(_number)
		{
			case 1 : UiValueSetter.SetValue(Toggle_Show_Players_1, true); break;
			case 2 : UiValueSetter.SetValue(Toggle_Show_Players_2, true); break;
			case 3 : UiValueSetter.SetValue(Toggle_Show_Players_3, true); break;
			case 4 : UiValueSetter.SetValue(Toggle_Show_Players_4, true); break;
		}
	}

	/// <summary>
	/// Called only with an explicit option. The default "" matches no case, so it would leave every
	/// toggle off.
	/// </summary>
	private void Set_Music_Source_Enable(string _option = "")
	{		
		foreach(Toggle _toggle in Toggles_Music_Source_)
			UiValueSetter.SetValue(_toggle, false);

		switch(_option)
		{
			case "None" : UiValueSetter.SetValue(Toggle_Music_None, true); break;
			case "Folder" : UiValueSetter.SetValue(Toggle_Music_Folder, true); break;
			case "Radio" : UiValueSetter.SetValue(Toggle_Music_Radio, true); break;
			case "Sound" : UiValueSetter.SetValue(Toggle_Music_Sound, true); break;
		}
	}

	/// <summary>
	/// Exactly one of the two toggles ends up on: Default when _isOn is true, Custom otherwise.
	/// </summary>
	private void Set_Screensaver_DefaultMediaSource_Enable(bool _isOn = false)
	{		
		foreach(Toggle _toggle in Toggles_Screensaver_DefaultMediaSource_)
			UiValueSetter.SetValue(_toggle, false);

		if(_isOn)
			UiValueSetter.SetValue(Toggle_SsaverMediaSource_Default, true);
		else
			UiValueSetter.SetValue(Toggle_SsaverMediaSource_Custom, true);
	}	

	/// <summary>
	/// Slider and GameManager key repeat are updated together, so the two stay in step.
	/// </summary>
	private void Set_List_Speed_Enable(int _value = 1)		{ UiValueSetter.SetValue(Slider_List_Speed, (float)_value); GameManager.instance.SetKeyrepeat(_value); }
	private void Slider_Vol_Emulator_Enable(float _value = 0f)	{ UiValueSetter.SetValue(Slider_Vol_Emulator, _value); }
	private void Slider_Vol_Interface_Enable(float _value = 0f)	{ UiValueSetter.SetValue(Slider_Vol_Interface, _value); AudioManager.instance.setInterfaceVolume(_value); }
	/// <summary>
	/// _value goes only to the slider; the AudioManager call always receives 0f.
	/// </summary>
	private void Slider_Vol_Music_Enable(float _value = 0f) { UiValueSetter.SetValue(Slider_Vol_Music, _value); AudioManager.instance.setMusicVolumeSmoothly(0f); }
	private void Slider_Vol_Video_Enable(float _value = 0f) { UiValueSetter.SetValue(Slider_Vol_Video, _value); AudioManager.instance.setVideoVolume(_value);

		// The exact comparison with 0f holds for slider input that rounds to step 0. At that point
		// fade_music is switched off, its toggle is cleared, and Set_AudioVol_FadeMusic runs its
		// store and AudioManager call.
		if(_value == 0f)
		{
			PreferencesManager.instance.mgPrefs.fade_music = false;
			UiValueSetter.SetValue(Toggle_Vol_Fade, PreferencesManager.instance.mgPrefs.fade_music);
			Set_AudioVol_FadeMusic(PreferencesManager.instance.mgPrefs.fade_music);
		}
	}

	/// <summary>
	/// Uses only Inspector fields, so it is safe to call from OnEnable. A source string that
	/// matches no branch still enables the controls, with an empty field.
	/// </summary>
	private void Set_Music_Source_Enable()
	{
		string _playlist = "";		

		if(PreferencesManager.instance.mgPrefs.music_source == "None")
		{
			// With no music source, the picker and text field are disabled and the now-playing
			// text is cleared.
			musicSourceSelect.interactable = false;
			musicSourceInputField.interactable = false;
			stationName.text = "";
			trackInfo.text = "";
		}
		else
		{
			if(PreferencesManager.instance.mgPrefs.music_source == "Folder")
			{
				_playlist = PreferencesManager.instance.mgPrefs.music_folder;
			}
			else if(PreferencesManager.instance.mgPrefs.music_source == "Radio")
			{
				_playlist = PreferencesManager.instance.mgPrefs.music_radio;
			}
			else if(PreferencesManager.instance.mgPrefs.music_source == "Sound")
			{
				_playlist = PreferencesManager.instance.mgPrefs.music_sound;
			}

			musicSourceSelect.interactable = true;
			musicSourceInputField.interactable = true;
		}

		// The field is always overwritten, including with "" for "None", so text from an earlier
		// source is not left behind.
		UiValueSetter.SetValue(musicSourceInputField, _playlist);
	}

	/// <summary>
	/// When the default media is used, both controls are disabled and the field is cleared.
	/// Otherwise they are enabled and the field shows ssaver_media_path.
	/// </summary>
	private void Set_Screensaver_DefaultMediaSource_Enable()
	{
		string _playlist = "";

		if(PreferencesManager.instance.mgPrefs.ssaver_media_default)
		{
			SsaverMediaSourceSelect.interactable = false;
			SsaverMediaSourceInputField.interactable = false;
		}
		else
		{
			SsaverMediaSourceSelect.interactable = true;
			SsaverMediaSourceInputField.interactable = true;
			
			_playlist = PreferencesManager.instance.mgPrefs.ssaver_media_path;
		}

		UiValueSetter.SetValue(SsaverMediaSourceInputField, _playlist);
	}

	/// <summary>
	/// The screensaver volume helpers only move their sliders; nothing else is notified.
	/// </summary>
	private void Slider_Ssaver_Music_Enable(float _value = 0f)		{ UiValueSetter.SetValue(Slider_Ssaver_Music, _value); }
	private void Slider_Ssaver_Video_Enable(float _value = 0f)		{ UiValueSetter.SetValue(Slider_Ssaver_Video, _value); }
}
