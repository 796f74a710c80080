/*
 * Runs a furnished 3D room scene on top of the ThemeSettings base class. Each setting lives in a
 * private field. A public Set_ method changes it from a slider value or a Minus/Plus step, and a
 * matching Update method applies it to materials, lights, animations, camera or post-processing,
 * then mirrors it into panelScript when Theme_Panel is active. SetThemeSettings resets every field
 * with GetDefaultSettings, overlays the keys found in a string dictionary and runs
 * ApplyThemeSettings, which calls every Update method in turn; GetThemeSettings writes the same
 * keys back out. The overridden UiElement_ members drive music text and cover tweens, clock
 * digits, screenshot and cover textures, video playback and a rotating list whose slot layout is
 * captured in Start and SetupListItems.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using DG.Tweening;
using AmazingAssets.TextureAdjustments;
using UnityEngine.Rendering.PostProcessing;
using MudBun;
using UnityEngine.AzureSky;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;




public class ThemeSettings_MVR2: ThemeSettings
{
	#region Extra scripts
	[Header("Custom panel script")]	
	public PanelSettings_MVR2 panelScript; //

	#endregion


	#region AudioClip
	/// <summary>
	/// Holds the clip Update last chose for the ambient loop. Update compares it each frame, so the
	/// ambient is restarted only when the day/night choice actually changes.
	/// </summary>
	private AudioClip currentAudioSource; //Currently playing audio

	public AudioClip Ambient_Sound_Day; //Ambient sound clip default
	public AudioClip Ambient_Sound_Night; //Ambient sound clip default
	#endregion


	#region UI elements

	/// <summary>
	/// Both list backgrounds get the same HSV-plus-alpha color from UpdateListBackgroundColor,
	/// whichever list canvas is enabled.
	/// </summary>
	public Image list_Text_Background;	
	public Image list_Image_Background;
	#endregion


	#region Ambient VFX elements

	/// <summary>
	/// Each emitter is played by Update on its own random 15 to 50 second timer.
	/// </summary>
	public ParticleSystem birdsLeft; //Birds
	public ParticleSystem birdsRight; //Birds

	/// <summary>
	/// Read by Update for the day/night sound choice, and driven by SetRealtimeLighting,
	/// SetManualLighting and UpdateTimeOfDay through SetTimeline and SetNewDayLength.
	/// </summary>
	public AzureTimeController timeController; //GameObject containing AzureTimeController script

	#endregion


	#region Blind elements

	/// <summary>
	/// Carries the Animation component that Start fills with the Open1-4 and Lift1-4 sub-clips.
	/// </summary>
	public GameObject Blind; //Blind object
	public AnimationClip BlindLiftAnim;
	public AnimationClip BlindOpenAnim;

	#endregion


	#region Curtain elements	
	public GameObject Curtain; //Curtain object	
	public AnimationClip CurtainAnim;
	#endregion


	#region Light

	public Light LavaLampLight_Emission; //Emissive lava lamp light
	public Light LavaLampLight_Diffuse; //Diffuse lava lamp light
	/// <summary>
	/// Parent of the MudSphere blobs that HandleMudBlob creates; ClearMudBlob destroys every child
	/// under it.
	/// </summary>
	public GameObject MudRendererBlobs; //3D blobs
	/// <summary>
	/// Its _Color0 follows the lamp hue set in UpdateLavaLampHue.
	/// </summary>
	public Material LavaLampLight_Mat; //Emissive light material

	#endregion


	#region Alarmclock

	/// <summary>
	/// Its Renderer is cached in Start so UiElement_Music_Update can call UpdateGIMaterials after
	/// changing the emission colors.
	/// </summary>
	public GameObject AlarmClock_EmissionPlane; //Light plane on alarmclock to update global illumination
	public Material AlarmClock_EmissionPlane_Mat; //Display material
	public Material AlarmClock_Display_Mat; //Display material

	#endregion


	#region Materials

	public Material Curtain_Mat; //Curtain material	
	public Material Wallpaper_Mat; //Wallpaper material
	public Texture WallpaperTexture1;
	public Texture WallpaperTexture2;
	public Texture WallpaperTexture3;
	public Texture WallpaperTexture4;
	public Texture WallpaperTexture5;
	/// <summary>
	/// A 1x1 placeholder created in Start and handed to LoadImageFromFile as the target when the
	/// wallpaper pattern is "user".
	/// </summary>
	private Texture2D Wallpaper_Mat_User_Texture; //User texture
		
	public Material Furniture_Mat; //Furniture material
	public Texture FurnitureTexture1;
	public Texture FurnitureTexture2;
	public Texture FurnitureTexture3;
	public Texture FurnitureTexture4;
	public Texture FurnitureTexture5;
	/// <summary>
	/// Same role as the wallpaper user texture, for the furniture pattern "user".
	/// </summary>
	private Texture2D Furniture_Mat_User_Texture; //User texture	


	private Texture2D Furniture_Mat_Custom_Texture; //Furniture

	#endregion


	#region UI

	public Text DigitsLeft;
	public Text DigitsRight;

	#endregion


	#region Objects
	/// <summary>
	/// Every Update method below skips these scene references when they are null only if the code
	/// says so; none of them is checked, so each must be assigned in the scene.
	/// </summary>
	public GameObject TOD_rotator;
	public GameObject GameBox;	
	public Material GameBox_mat;
	public Material GameBox_mat2;
	public GameObject Poster1;
	public GameObject Poster2;
	public Light SideLight;
	public Material Screen_Mat_Unlit;
	public Material Screen_Mat_Emissive;
	public ReflectionProbe ReflectProbe;
	public Light SunLight;
	#endregion


	#region Couroutines
	/// <summary>
	/// Seconds accumulated since the left emitter last played; reset to 0 each time it fires.
	/// </summary>
	private float birds_1_timepassed;
	private float birds_2_timepassed;
	/// <summary>
	/// Random wait in seconds before the next play. It starts at 0, so the first Update plays both
	/// emitters and draws their first real waits.
	/// </summary>
	private float birds_1_timebeforenext;
	private float birds_2_timebeforenext;

	#endregion


	#region Animations
	private Animation blindAnimation;
	/// <summary>
	/// Opening index in force before the latest change. UpdateBlindOpening compares it with
	/// blindOpening_index to pick the forward or reversed clip.
	/// </summary>
	private int blindPastSetting;
	/// <summary>
	/// Same comparison role for the lift animation on layer 1.
	/// </summary>
	private int blindLiftPastSetting;
	private Animation curtainAnimation;
	/// <summary>
	/// Previous curtain index, compared in UpdateCurtainOpening.
	/// </summary>
	private int curtainPastSetting;
	/// <summary>
	/// Handle to RealtimeReflectionProbe, kept so switching lighting mode can stop the endless
	/// probe loop before starting another.
	/// </summary>
	private Coroutine realtimeCoroutine;
	/// <summary>
	/// Holds the screen blend fade started in UiElement_Video_Started; UiElement_Vid_UpdtCoroutine
	/// stops it before a new video loads.
	/// </summary>
	private Coroutine lavaLampCoroutine;
	#endregion	


	#region Settings values
	/// <summary>
	/// Minute shown on the clock digits. UiElement_Time_Update redraws only when the minute
	/// differs; UpdateClock24Hours sets 99 to force a redraw.
	/// </summary>
	private int last_minute;
	private Renderer alarmClockRenderer;

	private float lat_value;
	private float long_value;
	private float utcoffset_value;
	private bool lighting_realtime;
	/// <summary>
	/// Index into timeOfDayTimeLapse_slider, so it must stay within 0..6; the Minus/Plus methods
	/// keep it there.
	/// </summary>
	private int timeOfDay_index;
	/// <summary>
	/// Ambient volume on a 0.1 grid from 0 to 1, kept there by Set_Volume rounding and the
	/// Minus/Plus bounds.
	/// </summary>
	private float volume_value;
	private bool toggleGameBox_value;
	private bool togglePosters_value;
	private bool toggleClock24Hours_value;
	private bool toggleLavaLamp_value;
	private float lavaLamp_Hue_value;
	private bool toggleSideLight_value;
	/// <summary>
	/// Blind opening step from 0 to 4, matching the Open1-Open4 clips.
	/// </summary>
	private int blindOpening_index;
	/// <summary>
	/// Blind lift step from 0 to 4, matching the Lift1-Lift4 clips.
	/// </summary>
	private int blindLifting_index;
	/// <summary>
	/// Curtain step from 0 to 4, matching the curtain Open1-Open4 clips.
	/// </summary>
	private int curtainOpening_index;
	/// <summary>
	/// "none" means a plain HSV color; "user" loads wallpaper.jpg or wallpaper.png from the system
	/// writing path; "1" to "5" select WallpaperTexture1-5.
	/// </summary>
	private string wallpaper_value;
	/// <summary>
	/// Texture tiling count, clamped to 1..20 by every setter.
	/// </summary>
	private int wallpaperRepeat_X_value;
	private int wallpaperRepeat_Y_value;
	private float wallpaperColor_H_value;
	private float wallpaperColor_S_value;
	private float wallpaperColor_V_value;
	private float curtainColor_H_value;
	private float curtainColor_S_value;
	private float curtainColor_V_value;
	private string furniture_value;
	private int furnitureRepeat_X_value;
	private int furnitureRepeat_Y_value;
	private float furnitureColor_H_value;
	private float furnitureColor_S_value;
	private float furnitureColor_V_value;
	private float listTextColor_H_value;
	private float listTextColor_S_value;
	private float listTextColor_V_value;
	private float listBackgroundColor_H_value;
	private float listBackgroundColor_S_value;
	private float listBackgroundColor_V_value;
	private float listBackgroundColor_A_value;
	/// <summary>
	/// When true, the image list canvas is used and items try to load logo files; when false, the
	/// text canvas is shown and items are always rendered from their titles.
	/// </summary>
	private bool listTextOnly_value;
	private bool animateScroll_value;
	/// <summary>
	/// Brightness factor; UpdateGammaValue sends value minus 1 to the gamma override, so 1 is
	/// neutral.
	/// </summary>
	private float gammaValue_brightness_value;
	/// <summary>
	/// Camera view number 1 to 4, used by UpdateView.
	/// </summary>
	private float view_value;
	/// <summary>
	/// "none" clears the color-grading LUT; any other value is used as a file name under
	/// Assets/Bitmaps/Luts.
	/// </summary>
	private string lut_type_value;
	#endregion

	protected override void Start()
	{
		
		// The base Start must run first, because the list items, canvases and materials used below
		// are fields of ThemeSettings.
		base.Start();

		//Store default settins for list items
		for (var i = 0; i < listItems_Text.Length; i++)
		{
			// Captures each text item's layout from the scene as the defaults that SetupListItems
			// restores whenever the list mode is rebuilt.
			listItemSettings_Text.Add(new ListItemState{ localPosition = listItems_Text[i].transform.localPosition, 
				localScale = listItems_Text[i].transform.localScale, 
				alpha = listItems_Text[i].GetComponent< RawImage >().color.a});
		}
		for (var i = 0; i < listItems_Image.Length; i++){
			// Same default capture for the image list items. The video prepareCompleted
			// subscription and the zeroed ambient volume that follow are done once here, before
			// any setting is applied.
			listItemSettings_Image.Add(new ListItemState{ localPosition = listItems_Image[i].transform.localPosition, 
				localScale = listItems_Image[i].transform.localScale, 
				alpha = listItems_Image[i].GetComponent< RawImage >().color.a});
		}	

		//Subscribe to Video Player prepared event
		uiElement_VideoPlayer.prepareCompleted += UiElement_Video_Started;
	
		//Set ambient on 0 volume (until we fade this component in)
		AudioManager.instance.setAmbientVolume(0f);
		
		//Set global illumination flag 
		Screen_Mat_Emissive.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;

		//Set material values
		GameBox_mat.SetTextureScale("_MainTex", new Vector2(1f, 1f));
		// Scale 1 and offset 0 reset the cover and screen texture mappings that
		// UiElement_Snap_UpdtCoroutine later overwrites with aspect-fitting values. Each run
		// therefore starts unscaled rather than from values left on the shared materials.
		GameBox_mat.SetTextureOffset("_MainTex", new Vector2(0f, 0f));

		//Set material values
		Screen_Mat_Unlit.SetTextureScale("_MainTex", new Vector2(1f, 1f));
		Screen_Mat_Unlit.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
		
		// The screens also carry a second texture slot, _Texture2, which gets the same neutral
		// mapping.
		Screen_Mat_Unlit.SetTextureScale("_Texture2", new Vector2(1f, 1f));
		Screen_Mat_Unlit.SetTextureOffset("_Texture2", new Vector2(0f, 0f));
	
		//Set material values
		Screen_Mat_Emissive.SetTextureScale("_MainTex", new Vector2(1f, 1f));
		Screen_Mat_Emissive.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
		
		Screen_Mat_Emissive.SetTextureScale("_Texture2", new Vector2(1f, 1f));
		Screen_Mat_Emissive.SetTextureOffset("_Texture2", new Vector2(0f, 0f));

		//Initialize blank textures for materials	
		Wallpaper_Mat_User_Texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);	
		// The 1x1 textures are only targets for LoadImageFromFile; it fills them when a user
		// wallpaper or furniture image is found.
		Furniture_Mat_User_Texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		Furniture_Mat_Custom_Texture = new Texture2D(1, 1, TextureFormat.RGB565, false);
						
		//Get Renderer from alarmclock 
		alarmClockRenderer = AlarmClock_EmissionPlane.GetComponent< Renderer >();

		//Blind animation
		blindAnimation = Blind.GetComponent< Animation >();
		// Splits one opening clip into four 24-frame slices named Open1 to Open4, one per step
		// between indices 0 and 4; all of them share layer 0.
		blindAnimation.AddClip(BlindOpenAnim, "Open1", 0, 24, false);
		blindAnimation.AddClip(BlindOpenAnim, "Open2", 24, 48, false);
		blindAnimation.AddClip(BlindOpenAnim, "Open3", 48, 72, false);
		blindAnimation.AddClip(BlindOpenAnim, "Open4", 72, 96, false);	
		blindAnimation["Open1"].layer = 0;
		blindAnimation["Open2"].layer = 0;
		blindAnimation["Open3"].layer = 0;
		blindAnimation["Open4"].layer = 0;
		
		// The lift slices go on layer 1. Animation.Play stops only clips on the same layer by
		// default, so a lift change does not cut off a running opening clip and the reverse.
		blindAnimation.AddClip(BlindLiftAnim, "Lift1", 0, 24, false);
		blindAnimation.AddClip(BlindLiftAnim, "Lift2", 24, 48, false);
		blindAnimation.AddClip(BlindLiftAnim, "Lift3", 48, 72, false);
		blindAnimation.AddClip(BlindLiftAnim, "Lift4", 72, 96, false);	
		blindAnimation["Lift1"].layer = 1;
		blindAnimation["Lift2"].layer = 1;
		blindAnimation["Lift3"].layer = 1;
		blindAnimation["Lift4"].layer = 1;

		// Both previous values start at 0, so the first applied index above 0 counts as an upward
		// change and plays its forward clip.
		blindPastSetting = 0;
		blindLiftPastSetting = 0;

		
		//Curtain animation
		curtainAnimation = Curtain.GetComponent< Animation >();
		// The curtain clip is cut into four slices starting at frame 43; the first three are 9
		// frames long and the last runs 20 frames, up to 90. All sit on the default layer.
		curtainAnimation.AddClip(CurtainAnim, "Open1", 43, 52, false);
		curtainAnimation.AddClip(CurtainAnim, "Open2", 52, 61, false);
		curtainAnimation.AddClip(CurtainAnim, "Open3", 61, 70, false);
		curtainAnimation.AddClip(CurtainAnim, "Open4", 70, 90, false);

		curtainPastSetting = 0;
	}


	/// <summary>
	/// Spheres created by HandleMudBlob; the list is replaced each time the blobs are rebuilt.
	/// </summary>
	List<GameObject> blobObjects = new List<GameObject>();
	/// <summary>
	/// DOTween sequences for the blobs; ClearMudBlob kills each of them before the blob objects are
	/// destroyed.
	/// </summary>
	List<Sequence> animationSequences = new List<Sequence>();

	/// <summary>
	/// Seven timeline positions passed to SetTimeline, one per time-of-day index 0 to 6. For
	/// example index 3 sends 18f and index 5 sends 6.15f.
	/// </summary>
	float[] timeOfDayTimeLapse_slider = { 0, 3.3f, 18.9f, 18f, 17.8f, 6.15f, 14.5f,};
	/// <summary>
	/// Number of spheres HandleMudBlob spawns each time the lamp is switched on or rebuilt.
	/// </summary>
	int blobCount=6;
	/// <summary>
	/// Radius of the disc, in the blob parent's local XZ plane, where spheres spawn.
	/// </summary>
	float spawnRadius=0.006f;
	float blobRadius=0.011f;
	float blobBlend=0.05f;


	/// <summary>
	/// Used by GetRandomNumber for the blob delays and rise durations; the bird timers use
	/// UnityEngine.Random instead.
	/// </summary>
	private readonly System.Random rdm = new System.Random();

	/// <summary>
	/// Layout of the active mode's slots, indexed by slot position rather than item.
	/// UiElement_Scroll tweens items toward these entries and UiElement_ListUpdate reads their
	/// alpha.
	/// </summary>
	private List<ListItemState> listItemSettings = new List<ListItemState>();
	private List<ListItemState> listItemSettings_Text = new List<ListItemState>();
	private List<ListItemState> listItemSettings_Image = new List<ListItemState>();

	void Update()
	{
		//these is needed because the background particle effects for birds would instantly activate otherwise
		birds_1_timepassed += Time.deltaTime;
		// Both timers advance with frame time, so a paused timeScale also pauses the bird spawns.
		birds_2_timepassed += Time.deltaTime;

		// Once the wait is reached the emitter plays, a new wait between 15 and 50 seconds is
		// drawn and the timer restarts from 0.
		if (birds_1_timepassed >= birds_1_timebeforenext)
		{
			birdsLeft.Play();
			
			birds_1_timebeforenext = UnityEngine.Random.Range(15f, 50f);

			birds_1_timepassed = 0;
		}

		// The right emitter runs the same cycle independently, so the two flocks rarely coincide.
		if (birds_2_timepassed >= birds_2_timebeforenext)
		{
			birdsRight.Play();
			
			birds_2_timebeforenext = UnityEngine.Random.Range(15f, 50f);

			birds_2_timepassed = 0;
		}

		//Ambient sound
		if(timeController.GetTimeOfDay().x <6 || timeController.GetTimeOfDay().x >16)
		{
			// A time-of-day x value below 6 or above 16 selects the night clip. Otherwise the day
			// clip is used, so x between 6 and 16 inclusive counts as day.
			if(currentAudioSource != Ambient_Sound_Night)
			{
				currentAudioSource = Ambient_Sound_Night;
				
				// Stopping before starting replaces the old loop, and UiElement_AmbientSoundStart
				// plays the newly stored clip at volume_value.
				UiElement_AmbientSoundStop();
				UiElement_AmbientSoundStart();
			}
		}
		else
		{
			if(currentAudioSource != Ambient_Sound_Day)
			{
				currentAudioSource = Ambient_Sound_Day;
				
				UiElement_AmbientSoundStop();
				UiElement_AmbientSoundStart();
			}
		}
		
	}

	/// <summary>
	/// Rebuilds the list for the current listTextOnly_value. It restores every item of the chosen
	/// mode to its Start layout, enables that mode's canvas, points activeListItems2 and
	/// currentListSetting at it, gives each item a texture from GetPooledTexture and rebuilds
	/// indexList and listItemSettings.
	/// </summary>
	private IEnumerator SetupListItems()
	{
		// ReleasePooledTextures runs before any item is given a texture again from
		// GetPooledTexture in the loop below.
		ReleasePooledTextures();

		// A false listTextOnly_value selects the text items and text canvas; true selects the
		// image items and image canvas.
		if (!listTextOnly_value)
		{
			for (var i = 0; i < listItems_Text.Length; i++)
			{
				listItems_Text[i].transform.localPosition = listItemSettings_Text[i].localPosition;
				listItems_Text[i].transform.localScale = listItemSettings_Text[i].localScale;
				Color color = Color.white;
				color.a = listItemSettings_Text[i].alpha;
				// Color is forced to white with the stored alpha, so any tint applied earlier by
				// UiElement_ListUpdate_Item is dropped until items are drawn again.
				listItems_Text[i].GetComponent< RawImage >().color = color;
			}

			Canvas_List_Text.enabled = true;
			Canvas_List_Image.enabled = false;
			activeListItems2 = listItems_Text;
			currentListSetting = textModeSettings;
		}
		else
		{
			for (var i = 0; i < listItems_Image.Length; i++)
			{
				listItems_Image[i].transform.localPosition = listItemSettings_Image[i].localPosition;
				listItems_Image[i].transform.localScale = listItemSettings_Image[i].localScale;
				Color color = Color.white;
				color.a = listItemSettings_Image[i].alpha;
				listItems_Image[i].GetComponent< RawImage >().color = color;
			}

			Canvas_List_Text.enabled = false;
			Canvas_List_Image.enabled = true;
			activeListItems2 = listItems_Image;
			currentListSetting = imageModeSettings;
		}

		// indexList starts as the identity order 0..n-1, meaning item i sits in slot i, so a
		// scroll in progress in the old mode does not carry over.
		indexList = new List<int>();
		listItemSettings = new List<ListItemState>();

		for (var i = 0; i < activeListItems2.Length; i++)
		{
			activeListItems2[i].GetComponent< RawImage >().texture = GetPooledTexture();
			indexList.Add(i);
			// The slot targets are taken from the items just restored, which makes
			// listItemSettings equal to the stored defaults for this mode.
			listItemSettings.Add(new ListItemState{ localPosition = activeListItems2[i].transform.localPosition,
				localScale = activeListItems2[i].transform.localScale,
				alpha = activeListItems2[i].GetComponent< RawImage >().color.a});
		}

		// A single frame yield lets the coroutine be awaited from UpdateListTextOnly and
		// ApplyThemeSettings.
		yield return null;
	}
	
	

	public void Set_TOD_AutoManual(bool value)
	{
		// True hands the clock to the real time of day; false uses the fixed timeOfDay_index.
		lighting_realtime = value;

		UpdateLighting();
	}

	
	public void Set_TimeOfDay(float value)
	{
		// The slider value is truncated, so 3.7 becomes index 3; the slider range must stay within
		// 0..6.
		timeOfDay_index = (int)value; 

		UpdateTimeOfDay();

	
	}

	public void Set_TimeOfDay_Minus()
	{
		// Steps stop at 0 and at 6, the two ends of timeOfDayTimeLapse_slider.
		if (timeOfDay_index > 0)
		{
			timeOfDay_index--;
	
			UpdateTimeOfDay();
		}
	}

	public void Set_TimeOfDay_Plus()
	{		

		if (timeOfDay_index < 6)
		{
			timeOfDay_index++;
	
			UpdateTimeOfDay();
		}
	}

	

	public void Set_Volume(float value)
	{
		
		// Snaps to the nearest 0.1, for example 0.37 becomes round(3.7) × 0.1 = 0.4.
		volume_value = Mathf.Round(value / 0.1f) * 0.1f;
		
		Update_Volume(volume_value);
	}

	public void Set_Volume_Minus()
	{
		// Stepping stops once the value is below 0.1, so the minimum reached is 0.
		// RoundTo2Decimals removes float drift such as 0.30000001.
		if (volume_value >= 0.1f)
		{
			volume_value = GameManager.instance.RoundTo2Decimals(volume_value - 0.1f);
			
			Update_Volume(volume_value);
		}
	}

	public void Set_Volume_Plus()
	{
		// Allowed up to 0.9 before adding, so the maximum reached is 1.0.
		if (volume_value <= 0.9f)
		{
			volume_value = GameManager.instance.RoundTo2Decimals(volume_value + 0.1f);
			
			Update_Volume(volume_value);
		}
	}

	public void Set_Wallpaper(string value)
	{
		
		wallpaper_value = value;

		UpdateWallpaperPattern();
	}

	public void Set_Furniture(string value)
	{
		
		furniture_value = value;

		UpdateFurniturePattern();
	}

	public void Set_ScrollAnimate_OnOff(bool value)
	{
		animateScroll_value = value;

		UpdateListAnimate();
	}

	public void Set_UseImage_OnOff(bool value)
	{	
		// The list switch runs as a coroutine, and UpdateListFormat is invoked right after it
		// starts without waiting for the coroutine to finish.
		StartCoroutine(UpdateListTextOnly(value));

		UpdateListFormat.Invoke();
	}

	public void Set_BlindOpening(float value)
	{
		// The old index is saved first, because UpdateBlindOpening needs both values to decide the
		// direction.
		blindPastSetting = blindOpening_index;
		// Truncates the slider value. Jumping from 1 to 3 plays only the Open3 slice, because the
		// update looks only at the new index.
		blindOpening_index = (int)value;
		
		UpdateBlindOpening(); 	
	}

	public void Set_BlindOpening_Minus()
	{
		// Keeps the index within 0..4, the range covered by the Open1-Open4 slices.
		if (blindOpening_index > 0f)
		{
			blindPastSetting = blindOpening_index;
			blindOpening_index--;
		
			UpdateBlindOpening();
		}
	}


	public void Set_BlindOpening_Plus()
	{
		
		if (blindOpening_index < 4f)
		{
			blindPastSetting = blindOpening_index;
			blindOpening_index++;
		
			UpdateBlindOpening();
		}
	}

	public void Set_BlindLifting(float value)
	{
		// Same save-then-set order as the opening setters, feeding UpdateBlindLifting.
		blindLiftPastSetting = blindLifting_index;
		blindLifting_index = (int)value;
		
		UpdateBlindLifting(); 
	}

	public void Set_BlindLifting_Minus()
	{
		if (blindLifting_index > 0f)
		{
			blindLiftPastSetting = blindLifting_index;
			blindLifting_index--;
			
			UpdateBlindLifting();
		}
	}

	public void Set_BlindLifting_Plus()
	{
		
		if (blindLifting_index < 4f)
		{
			blindLiftPastSetting = blindLifting_index;
			blindLifting_index++;

			UpdateBlindLifting();
		}
	}

	public void Set_CurtainOpening(float value)
	{
		// Saves the old curtain index so UpdateCurtainOpening can tell raising from lowering.
		curtainPastSetting = curtainOpening_index;
		curtainOpening_index = (int)value;

		UpdateCurtainOpening();
	}

	public void Set_CurtainOpening_Minus()
	{
		if (curtainOpening_index > 0f)
		{
			curtainPastSetting = curtainOpening_index;
			curtainOpening_index--;
			
			UpdateCurtainOpening();
		}
	}


	public void Set_CurtainOpening_Plus()
	{
		
		if (curtainOpening_index < 4f)
		{
			curtainPastSetting = curtainOpening_index;
			curtainOpening_index++;

			UpdateCurtainOpening();
		}
	}

	public void Set_WallpaperColor_H(float value)
	{	
		// Hue snaps to a 0.02 grid, for example 0.331 becomes round(16.55) × 0.02 = 0.34.
		wallpaperColor_H_value = Mathf.Round(value / 0.02f) * 0.02f;

		UpdateWallpaperColor();
	}

	public void Set_WallpaperColor_H_Minus()
	{
		// Stepping down stops below 0.02, so hue never goes under 0. The update still runs at the
		// limit, which refreshes the panel widgets.
		if (wallpaperColor_H_value >= 0.02f)
		{
			wallpaperColor_H_value = GameManager.instance.RoundTo2Decimals(wallpaperColor_H_value - 0.02f);
		}

		UpdateWallpaperColor();
	}

	public void Set_WallpaperColor_H_Plus()
	{
		// Allowed up to 0.98 before adding 0.02, so the highest hue reached is 1.0.
		if (wallpaperColor_H_value <= 0.98f)
		{
			wallpaperColor_H_value = GameManager.instance.RoundTo2Decimals(wallpaperColor_H_value + 0.02f);
		}

		UpdateWallpaperColor();
	}

	public void Set_WallpaperColor_S(float value)
	{	
		// Saturation and value use a coarser 0.04 grid, for example 0.5 becomes round(12.5) × 0.04
		// = 0.48 under Mathf.Round's round-half-to-even.
		wallpaperColor_S_value = Mathf.Round(value / 0.04f) * 0.04f;

		UpdateWallpaperColor();
	}

	public void Set_WallpaperColor_S_Minus()
	{
		if (wallpaperColor_S_value >= 0.04f)
		{
			wallpaperColor_S_value = GameManager.instance.RoundTo2Decimals(wallpaperColor_S_value - 0.04f);
		}

		UpdateWallpaperColor();
	}

	public void Set_WallpaperColor_S_Plus()
	{
		// Up to 0.96 before adding 0.04, so the maximum reached is 1.0.
		if (wallpaperColor_S_value <= 0.96f)
		{
			wallpaperColor_S_value = GameManager.instance.RoundTo2Decimals(wallpaperColor_S_value + 0.04f);
		}

		UpdateWallpaperColor();
	}

	public void Set_WallpaperColor_V(float value)
	{	
		wallpaperColor_V_value = Mathf.Round(value / 0.04f) * 0.04f;

		UpdateWallpaperColor();
	}

	public void Set_WallpaperColor_V_Minus()
	{	
		if (wallpaperColor_V_value >= 0.04f)
		{
			wallpaperColor_V_value = GameManager.instance.RoundTo2Decimals(wallpaperColor_V_value - 0.04f);
		}

		UpdateWallpaperColor();
	}

	public void Set_WallpaperColor_V_Plus()
	{
		if (wallpaperColor_V_value <= 0.96f)
		{
			wallpaperColor_V_value = GameManager.instance.RoundTo2Decimals(wallpaperColor_V_value + 0.04f);
		}

		UpdateWallpaperColor();
	}

	public void Set_Wallpaper_RepeatX_TextInput(string value)
	{
				
		// Convert.ToInt32 returns 0 for a null string and throws FormatException for text that is
		// not an integer; the clamp below then maps 0 to 1.
		wallpaperRepeat_X_value = Convert.ToInt32(value);

		// Clamps typed input to 1..20, for example "35" becomes 20 and "0" becomes 1.
		if (wallpaperRepeat_X_value < 1)
		{
			wallpaperRepeat_X_value = 1;
		}
		else if (wallpaperRepeat_X_value > 20)
		{
			wallpaperRepeat_X_value = 20;
		}

		UpdateWallpaperRepeat();	
	}

	public void Set_Wallpaper_RepeatX_Minus()
	{
		// Stepping down stops at 1 tile.
		if (wallpaperRepeat_X_value < 2)
		{
			return;	
		}

		wallpaperRepeat_X_value--;

		UpdateWallpaperRepeat();
	}

	public void Set_Wallpaper_RepeatX_Plus()
	{
		// Stepping up stops at 20 tiles, the same ceiling as typed input.
		if (wallpaperRepeat_X_value > 19)
		{
			return;	
		}

		wallpaperRepeat_X_value++;

		UpdateWallpaperRepeat();
	}

	public void Set_Wallpaper_RepeatY_TextInput(string value)
	{
				
		// Same parse and 1..20 clamp for the vertical repeat.
		wallpaperRepeat_Y_value = Convert.ToInt32(value);

		if (wallpaperRepeat_Y_value < 1)
		{
			wallpaperRepeat_Y_value = 1;
		}
		else if (wallpaperRepeat_Y_value > 20)
		{
			wallpaperRepeat_Y_value = 20;
		}

		UpdateWallpaperRepeat();	
	}

	public void Set_Wallpaper_RepeatY_Minus()
	{
		if (wallpaperRepeat_Y_value < 2)
		{
			return;	
		}

		wallpaperRepeat_Y_value--;

		UpdateWallpaperRepeat();
	}

	public void Set_Wallpaper_RepeatY_Plus()
	{
		if (wallpaperRepeat_Y_value > 19)
		{
			return;	
		}

		wallpaperRepeat_Y_value++;

		UpdateWallpaperRepeat();
	}

	public void Set_CurtainColor_H(float value)
	{	
		// Curtain colors follow the same grids: hue in 0.02 steps, saturation and value in 0.04
		// steps, each kept within 0..1 by the step bounds.
		curtainColor_H_value = Mathf.Round(value / 0.02f) * 0.02f;

		UpdateCurtainColor();
	}

	public void Set_CurtainColor_H_Minus()
	{
		if (curtainColor_H_value >= 0.02f)
		{
			curtainColor_H_value = GameManager.instance.RoundTo2Decimals(curtainColor_H_value - 0.02f);
		}

		UpdateCurtainColor();
	}

	public void Set_CurtainColor_H_Plus()
	{
		if (curtainColor_H_value <= 0.98f)
		{
			curtainColor_H_value = GameManager.instance.RoundTo2Decimals(curtainColor_H_value + 0.02f);
		}

		UpdateCurtainColor();
	}

	public void Set_CurtainColor_S(float value)
	{	
		curtainColor_S_value = Mathf.Round(value / 0.04f) * 0.04f;

		UpdateCurtainColor();
	}

	public void Set_CurtainColor_S_Minus()
	{
		if (curtainColor_S_value >= 0.04f)
		{
			curtainColor_S_value = GameManager.instance.RoundTo2Decimals(curtainColor_S_value - 0.04f);
		}

		UpdateCurtainColor();
	}

	public void Set_CurtainColor_S_Plus()
	{
		if (curtainColor_S_value <= 0.96f)
		{
			curtainColor_S_value = GameManager.instance.RoundTo2Decimals(curtainColor_S_value + 0.04f);
		}

		UpdateCurtainColor();
	}

	public void Set_CurtainColor_V(float value)
	{	
		curtainColor_V_value = Mathf.Round(value / 0.04f) * 0.04f;

		UpdateCurtainColor();
	}

	public void Set_CurtainColor_V_Minus()
	{	
		if (curtainColor_V_value >= 0.04f)
		{
			curtainColor_V_value = GameManager.instance.RoundTo2Decimals(curtainColor_V_value - 0.04f);
		}

		UpdateCurtainColor();
	}

	public void Set_CurtainColor_V_Plus()
	{
		if (curtainColor_V_value <= 0.96f)
		{
			curtainColor_V_value = GameManager.instance.RoundTo2Decimals(curtainColor_V_value + 0.04f);
		}

		UpdateCurtainColor();
	}

	public void Set_FurnitureColor_H(float value)
	{	
		// Furniture color uses the same grids and bounds as the wallpaper color.
		furnitureColor_H_value = Mathf.Round(value / 0.02f) * 0.02f;

		UpdateFurnitureColor();
	}

	public void Set_FurnitureColor_H_Minus()
	{
		if (furnitureColor_H_value >= 0.02f)
		{
			furnitureColor_H_value = GameManager.instance.RoundTo2Decimals(furnitureColor_H_value - 0.02f);
		}

		UpdateFurnitureColor();
	}

	public void Set_FurnitureColor_H_Plus()
	{
		if (furnitureColor_H_value <= 0.98f)
		{
			furnitureColor_H_value = GameManager.instance.RoundTo2Decimals(furnitureColor_H_value + 0.02f);
		}

		UpdateFurnitureColor();
	}

	public void Set_FurnitureColor_S(float value)
	{	
		furnitureColor_S_value = Mathf.Round(value / 0.04f) * 0.04f;

		UpdateFurnitureColor();
	}

	public void Set_FurnitureColor_S_Minus()
	{
		if (furnitureColor_S_value >= 0.04f)
		{
			furnitureColor_S_value = GameManager.instance.RoundTo2Decimals(furnitureColor_S_value - 0.04f);
		}

		UpdateFurnitureColor();
	}

	public void Set_FurnitureColor_S_Plus()
	{
		if (furnitureColor_S_value <= 0.96f)
		{
			furnitureColor_S_value = GameManager.instance.RoundTo2Decimals(furnitureColor_S_value + 0.04f);
		}

		UpdateFurnitureColor();
	}

	public void Set_FurnitureColor_V(float value)
	{	
		furnitureColor_V_value = Mathf.Round(value / 0.04f) * 0.04f;

		UpdateFurnitureColor();
	}

	public void Set_FurnitureColor_V_Minus()
	{
		if (furnitureColor_V_value >= 0.04f)
		{
			furnitureColor_V_value = GameManager.instance.RoundTo2Decimals(furnitureColor_V_value - 0.04f);
		}

		UpdateFurnitureColor();
	}

	public void Set_FurnitureColor_V_Plus()
	{
		if (furnitureColor_V_value <= 0.96f)
		{
			furnitureColor_V_value = GameManager.instance.RoundTo2Decimals(furnitureColor_V_value + 0.04f);
		}

		UpdateFurnitureColor();
	}
	
	public void Set_Furniture_RepeatX_TextInput(string value)
	{
		
		// Same parse and 1..20 clamp as the wallpaper repeat inputs.
		furnitureRepeat_X_value = Convert.ToInt32(value);

		if (furnitureRepeat_X_value < 1)
		{
			furnitureRepeat_X_value = 1;
		}
		else if (furnitureRepeat_X_value > 20)
		{
			furnitureRepeat_X_value = 20;
		}

		UpdateFurnitureRepeat();	
	}

	public void Set_Furniture_RepeatX_Minus()
	{
		if (furnitureRepeat_X_value < 2)
		{
			return;	
		}

		furnitureRepeat_X_value--;

		UpdateFurnitureRepeat();
	}

	public void Set_Furniture_RepeatX_Plus()
	{
		if (furnitureRepeat_X_value > 19)
		{
			return;	
		}

		furnitureRepeat_X_value++;

		UpdateFurnitureRepeat();
	}

	public void Set_Furniture_RepeatY_TextInput(string value)
	{
				
		furnitureRepeat_Y_value = Convert.ToInt32(value);

		if (furnitureRepeat_Y_value < 1)
		{
			furnitureRepeat_Y_value = 1;
		}
		else if (furnitureRepeat_Y_value > 20)
		{
			furnitureRepeat_Y_value = 20;
		}

		UpdateFurnitureRepeat();	
	}

	public void Set_Furniture_RepeatY_Minus()
	{
		if (furnitureRepeat_Y_value < 2)
		{
			return;	
		}

		furnitureRepeat_Y_value--;

		UpdateFurnitureRepeat();
	}

	public void Set_Furniture_RepeatY_Plus()
	{
		if (furnitureRepeat_Y_value > 19)
		{
			return;	
		}

		furnitureRepeat_Y_value++;

		UpdateFurnitureRepeat();
	}

	public void Set_ListText_H(float value)
	{	
		// List text colors follow the same grids. They are not written to any item here but read
		// by UiElement_ListUpdate_Item when items are drawn.
		listTextColor_H_value = Mathf.Round(value / 0.02f) * 0.02f;

		UpdateListTextColor();
	}

	public void Set_ListText_H_Minus()
	{
		if (listTextColor_H_value >= 0.02f)
		{
			listTextColor_H_value = GameManager.instance.RoundTo2Decimals(listTextColor_H_value - 0.02f);
		}

		UpdateListTextColor();
	}

	public void Set_ListText_H_Plus()
	{
		if (listTextColor_H_value <= 0.98f)
		{
			listTextColor_H_value = GameManager.instance.RoundTo2Decimals(listTextColor_H_value + 0.02f);
		}

		UpdateListTextColor();
	}

	public void Set_ListText_S(float value)
	{	
		listTextColor_S_value = Mathf.Round(value / 0.04f) * 0.04f;

		UpdateListTextColor();
	}

	public void Set_ListText_S_Minus()
	{
		if (listTextColor_S_value >= 0.04f)
		{
			listTextColor_S_value = GameManager.instance.RoundTo2Decimals(listTextColor_S_value - 0.04f);
		}

		UpdateListTextColor();
	}

	public void Set_ListText_S_Plus()
	{
		if (listTextColor_S_value <= 0.96f)
		{
			listTextColor_S_value = GameManager.instance.RoundTo2Decimals(listTextColor_S_value + 0.04f);
		}

		UpdateListTextColor();
	}

	public void Set_ListText_V(float value)
	{	
		listTextColor_V_value = Mathf.Round(value / 0.04f) * 0.04f;

		UpdateListTextColor();
	}

	public void Set_ListText_V_Minus()
	{	
		if (listTextColor_V_value >= 0.04f)
		{
			listTextColor_V_value = GameManager.instance.RoundTo2Decimals(listTextColor_V_value - 0.04f);
		}

		UpdateListTextColor();
	}

	public void Set_ListText_V_Plus()
	{
		if (listTextColor_V_value <= 0.96f)
		{
			listTextColor_V_value = GameManager.instance.RoundTo2Decimals(listTextColor_V_value + 0.04f);
		}

		UpdateListTextColor();
	}

	public void Set_ListBackground_H(float value)
	{	
		listBackgroundColor_H_value = Mathf.Round(value / 0.02f) * 0.02f;

		UpdateListBackgroundColor();
	}

	public void Set_ListBackground_H_Minus()
	{
		if (listBackgroundColor_H_value >= 0.02f)
		{
			listBackgroundColor_H_value = GameManager.instance.RoundTo2Decimals(listBackgroundColor_H_value - 0.02f);
		}

		UpdateListBackgroundColor();
	}

	public void Set_ListBackground_H_Plus()
	{
		if (listBackgroundColor_H_value <= 0.98f)
		{
			listBackgroundColor_H_value = GameManager.instance.RoundTo2Decimals(listBackgroundColor_H_value + 0.02f);
		}

		UpdateListBackgroundColor();
	}

	public void Set_ListBackground_S(float value)
	{	
		listBackgroundColor_S_value = Mathf.Round(value / 0.04f) * 0.04f;

		UpdateListBackgroundColor();
	}

	public void Set_ListBackground_S_Minus()
	{
		if (listBackgroundColor_S_value >= 0.04f)
		{
			listBackgroundColor_S_value = GameManager.instance.RoundTo2Decimals(listBackgroundColor_S_value - 0.04f);
		}

		UpdateListBackgroundColor();
	}

	public void Set_ListBackground_S_Plus()
	{
		if (listBackgroundColor_S_value <= 0.96f)
		{
			listBackgroundColor_S_value = GameManager.instance.RoundTo2Decimals(listBackgroundColor_S_value + 0.04f);
		}

		UpdateListBackgroundColor();
	}

	public void Set_ListBackground_V(float value)
	{	
		listBackgroundColor_V_value = Mathf.Round(value / 0.04f) * 0.04f;

		UpdateListBackgroundColor();
	}

	public void Set_ListBackground_V_Minus()
	{	
		if (listBackgroundColor_V_value >= 0.04f)
		{
			listBackgroundColor_V_value = GameManager.instance.RoundTo2Decimals(listBackgroundColor_V_value - 0.04f);
		}

		UpdateListBackgroundColor();
	}

	public void Set_ListBackground_V_Plus()
	{
		if (listBackgroundColor_V_value <= 0.96f)
		{
			listBackgroundColor_V_value = GameManager.instance.RoundTo2Decimals(listBackgroundColor_V_value + 0.04f);
		}

		UpdateListBackgroundColor();
	}

	public void Set_ListBackground_A(float value)
	{	
		// Alpha also snaps to 0.04 steps. Its Minus/Plus bounds keep it between 0 and 1, for
		// example the 0.52 default steps to 0.48 or 0.56.
		listBackgroundColor_A_value = Mathf.Round(value / 0.04f) * 0.04f;

		UpdateListBackgroundColor();
	}

	public void Set_ListBackground_A_Minus()
	{
		if (listBackgroundColor_A_value >= 0.04f)
		{
			listBackgroundColor_A_value = GameManager.instance.RoundTo2Decimals(listBackgroundColor_A_value - 0.04f);
		}

		UpdateListBackgroundColor();
	}
	
	public void Set_ListBackground_A_Plus()
	{
		if (listBackgroundColor_A_value <= 0.96f)
		{
			listBackgroundColor_A_value = GameManager.instance.RoundTo2Decimals(listBackgroundColor_A_value + 0.04f);
		}

		UpdateListBackgroundColor();
	}

	public void Set_Gamma(float value)
	{
		// Rounds to 0.1 steps without clamping, so a slider outside 0.5..1.5 passes straight
		// through.
		gammaValue_brightness_value = Mathf.Round(value / 0.1f) * 0.1f;

		UpdateGammaValue(gammaValue_brightness_value);	
	}

	public override void Set_Gamma_Minus()
	{	
		// Allowed down while at least 0.6, so the lowest step reached is 0.5.
		if (gammaValue_brightness_value >= 0.6f)
		{
			gammaValue_brightness_value = GameManager.instance.RoundTo2Decimals(gammaValue_brightness_value - 0.1f);
			
			UpdateGammaValue(gammaValue_brightness_value);
		}
		else
		{
			return;
		}
	}

	public override void Set_Gamma_Plus()
	{	
		// Allowed up while at most 1.4, so the highest step reached is 1.5.
		if (gammaValue_brightness_value <= 1.4f)
		{
			gammaValue_brightness_value = GameManager.instance.RoundTo2Decimals(gammaValue_brightness_value + 0.1f);
				
			UpdateGammaValue(gammaValue_brightness_value);
		}
		else
		{
			return;
		}
	}



	public void Set_View(float value)
	{
		
		// Stored unrounded; UpdateView rounds it to the nearest view number.
		view_value = value;
		
		UpdateView();
	}

	public void Set_View_Minus()
	{
		
		// Steps stop at views 1 and 4, the only cases UpdateView handles.
		if (view_value > 1f)
		{
			view_value--;
			
			UpdateView();
		}
	}

	public void Set_View_Plus()
	{	
		if (view_value < 4f)
		{
			view_value ++;
			
			UpdateView();
		}
	}

	public void Set_Lut_Select()
	{

		// Only opens the VisualEffects panel; the choice made there comes back through Set_LUT.
		PanelManager.instance.openPanel("VisualEffects");

	}

	public override void Set_LUT(string value)
	{	
		lut_type_value = value;
		
		UpdateLutProperty(lut_type_value);

		// Choosing a LUT always resets brightness to neutral 1, after the LUT change has been
		// started.
		gammaValue_brightness_value = 1f;
		UpdateGammaValue(gammaValue_brightness_value);
	}

	/// <summary>
	/// The first preset is exactly the theme's defaults from GetDefaultSettings.
	/// </summary>
	public void Set_Preset_01()
	{
		
		
		//Default settings
		GetDefaultSettings();	
		
		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_Preset_02()
	{
		

		// Differs from the defaults only in time-of-day index 1, blind lift 2 and lamp hue 0.75.
		// Like every preset, it writes the fields without touching blindPastSetting or
		// curtainPastSetting, so animation direction depends on the last values set.
		lat_value = 0f;
		long_value = 0f; 
		utcoffset_value = 0.0f;
		
		lighting_realtime = false;	
		timeOfDay_index = 1;
		
		volume_value = 0f;
		view_value = 1;
		
		blindOpening_index = 2;
		blindLifting_index = 2;
		curtainOpening_index = 1;

		toggleClock24Hours_value = false;
		
		toggleGameBox_value = true;
		togglePosters_value = true;
		toggleLavaLamp_value = true;		
		lavaLamp_Hue_value = 0.75f;
		toggleSideLight_value = false;

		wallpaper_value = "1";	
		wallpaperRepeat_X_value = 7;
		wallpaperRepeat_Y_value = 6;	
		wallpaperColor_H_value = 0f;
		wallpaperColor_S_value = 0f;
		wallpaperColor_V_value = 1f;

		curtainColor_H_value = 0f;
		curtainColor_S_value = 0f;
		curtainColor_V_value = 1f;

		furniture_value = "none";	
		furnitureRepeat_X_value = 1;
		furnitureRepeat_Y_value = 1;	
		furnitureColor_H_value = 0f;
		furnitureColor_S_value = 0f;
		furnitureColor_V_value = 1f;

		listTextColor_H_value = 0f;
		listTextColor_S_value = 0f;
		listTextColor_V_value = 1f;

		listBackgroundColor_H_value = 0.62f;
		listBackgroundColor_S_value = 1f;
		listBackgroundColor_V_value = 0.08f;
		listBackgroundColor_A_value = 0.52f;		

		listTextOnly_value = true;	
		animateScroll_value = true;

		gammaValue_brightness_value = 1f;
		lut_type_value = "none";

		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_Preset_03()
	{
		

		// Against the defaults: time-of-day 6, a plain wallpaper color (H 0, S 0.16, V 0.32) with
		// 1x1 tiling, curtain saturation 0.8 and furniture pattern "1".
		lat_value = 0f;
		long_value = 0f; 
		utcoffset_value = 0.0f;
		
		lighting_realtime = false;	
		timeOfDay_index = 6;
		
		volume_value = 0f;
		view_value = 1;
		
		blindOpening_index = 2;
		blindLifting_index = 0;
		curtainOpening_index = 1;

		toggleClock24Hours_value = false;
		
		toggleGameBox_value = true;
		togglePosters_value = true;
		toggleLavaLamp_value = true;		
		lavaLamp_Hue_value = 0.07f;
		toggleSideLight_value = false;

		wallpaper_value = "none";	
		wallpaperRepeat_X_value = 1;
		wallpaperRepeat_Y_value = 1;	
		wallpaperColor_H_value = 0f;
		wallpaperColor_S_value = 0.16f;
		wallpaperColor_V_value = 0.32f;

		curtainColor_H_value = 0f;
		curtainColor_S_value = 0.8f;
		curtainColor_V_value = 1f;

		furniture_value = "1";	
		furnitureRepeat_X_value = 1;
		furnitureRepeat_Y_value = 1;	
		furnitureColor_H_value = 0f;
		furnitureColor_S_value = 0f;
		furnitureColor_V_value = 1f;

		listTextColor_H_value = 0f;
		listTextColor_S_value = 0f;
		listTextColor_V_value = 1f;

		listBackgroundColor_H_value = 0.62f;
		listBackgroundColor_S_value = 1f;
		listBackgroundColor_V_value = 0.08f;
		listBackgroundColor_A_value = 0.52f;		

		listTextOnly_value = true;	
		animateScroll_value = true;

		gammaValue_brightness_value = 1f;
		lut_type_value = "none";

		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_Preset_04()
	{
		

		// Against the defaults: time-of-day 5, view 2, blind lift 1, curtain 0, side light on, a
		// plain wallpaper color (H 0.10, S 0.20, V 0.52) with 1x1 tiling and furniture pattern
		// "1".
		lat_value = 0f;
		long_value = 0f; 
		utcoffset_value = 0.0f;
		
		lighting_realtime = false;	
		timeOfDay_index = 5;
		
		volume_value = 0f;
		view_value = 2;
		
		blindOpening_index = 2;
		blindLifting_index = 1;
		curtainOpening_index = 0;

		toggleClock24Hours_value = false;
		
		toggleGameBox_value = true;
		togglePosters_value = true;
		toggleLavaLamp_value = true;		
		lavaLamp_Hue_value = 0.07f;
		toggleSideLight_value = true;

		wallpaper_value = "none";	
		wallpaperRepeat_X_value = 1;
		wallpaperRepeat_Y_value = 1;	
		wallpaperColor_H_value = 0.10f;
		wallpaperColor_S_value = 0.20f;
		wallpaperColor_V_value = 0.52f;

		curtainColor_H_value = 0f;
		curtainColor_S_value = 0f;
		curtainColor_V_value = 1f;

		furniture_value = "1";	
		furnitureRepeat_X_value = 1;
		furnitureRepeat_Y_value = 1;	
		furnitureColor_H_value = 0f;
		furnitureColor_S_value = 0f;
		furnitureColor_V_value = 1f;

		listTextColor_H_value = 0f;
		listTextColor_S_value = 0f;
		listTextColor_V_value = 1f;

		listBackgroundColor_H_value = 0.62f;
		listBackgroundColor_S_value = 1f;
		listBackgroundColor_V_value = 0.08f;
		listBackgroundColor_A_value = 0.52f;		

		listTextOnly_value = true;	
		animateScroll_value = true;

		gammaValue_brightness_value = 1f;
		lut_type_value = "none";

		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_Preset_05()
	{
		

		// Against the defaults: blind opening 1, blind lift 2, curtain 0, wallpaper tiling 11x1,
		// curtain saturation 0.68, brightness 0.6 and a named LUT.
		lat_value = 0f;
		long_value = 0f; 
		utcoffset_value = 0.0f;
		
		lighting_realtime = false;	
		timeOfDay_index = 4;
		
		volume_value = 0f;
		view_value = 1;
		
		blindOpening_index = 1;
		blindLifting_index = 2;
		curtainOpening_index = 0;

		toggleClock24Hours_value = false;
		
		toggleGameBox_value = true;
		togglePosters_value = true;
		toggleLavaLamp_value = true;		
		lavaLamp_Hue_value = 0.07f;
		toggleSideLight_value = false;

		wallpaper_value = "1";	
		wallpaperRepeat_X_value = 11;
		wallpaperRepeat_Y_value = 1;	
		wallpaperColor_H_value = 0f;
		wallpaperColor_S_value = 0.00f;
		wallpaperColor_V_value = 1f;

		curtainColor_H_value = 0f;
		curtainColor_S_value = 0.68f;
		curtainColor_V_value = 1f;

		furniture_value = "none";	
		furnitureRepeat_X_value = 1;
		furnitureRepeat_Y_value = 1;	
		furnitureColor_H_value = 0f;
		furnitureColor_S_value = 0f;
		furnitureColor_V_value = 1f;

		listTextColor_H_value = 0f;
		listTextColor_S_value = 0f;
		listTextColor_V_value = 1f;

		listBackgroundColor_H_value = 0.62f;
		listBackgroundColor_S_value = 1f;
		listBackgroundColor_V_value = 0.08f;
		listBackgroundColor_A_value = 0.52f;		

		listTextOnly_value = true;	
		animateScroll_value = true;

		gammaValue_brightness_value = 0.6f;
		lut_type_value = "Walden";

		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_Preset_06()
	{
		

		// Against the defaults: time-of-day 6, volume 0.1, view 3, a plain wallpaper color (H 0, S
		// 0.16, V 0.32) with 1x1 tiling, curtain saturation 0.68, furniture "1", list background
		// alpha 0.84, brightness 0.8 and a named LUT.
		lat_value = 0f;
		long_value = 0f; 
		utcoffset_value = 0.0f;
		
		lighting_realtime = false;	
		timeOfDay_index = 6;
		
		volume_value = 0.1f;
		view_value = 3;
		
		blindOpening_index = 2;
		blindLifting_index = 0;
		curtainOpening_index = 1;

		toggleClock24Hours_value = false;
		
		toggleGameBox_value = true;
		togglePosters_value = true;
		toggleLavaLamp_value = true;		
		lavaLamp_Hue_value = 0.07f;
		toggleSideLight_value = false;

		wallpaper_value = "none";	
		wallpaperRepeat_X_value = 1;
		wallpaperRepeat_Y_value = 1;	
		wallpaperColor_H_value = 0.0f;
		wallpaperColor_S_value = 0.16f;
		wallpaperColor_V_value = 0.32f;

		curtainColor_H_value = 0f;
		curtainColor_S_value = 0.68f;
		curtainColor_V_value = 1f;

		furniture_value = "1";	
		furnitureRepeat_X_value = 1;
		furnitureRepeat_Y_value = 1;	
		furnitureColor_H_value = 0f;
		furnitureColor_S_value = 0f;
		furnitureColor_V_value = 1f;

		listTextColor_H_value = 0f;
		listTextColor_S_value = 0f;
		listTextColor_V_value = 1f;

		listBackgroundColor_H_value = 0.62f;
		listBackgroundColor_S_value = 1f;
		listBackgroundColor_V_value = 0.08f;
		listBackgroundColor_A_value = 0.84f;		

		listTextOnly_value = true;	
		animateScroll_value = true;

		gammaValue_brightness_value = 0.8f;
		lut_type_value = "Sandywestern";

		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_Preset_07()
	{
		

		// Against the defaults: time-of-day 3, volume 0.1, view 2, curtain 0, lamp hue 0.72,
		// wallpaper tiling 11x1, curtain saturation 0.68, brightness 0.8 and a named LUT.
		lat_value = 0f;
		long_value = 0f; 
		utcoffset_value = 0.0f;
		
		lighting_realtime = false;	
		timeOfDay_index = 3;
		
		volume_value = 0.1f;
		view_value = 2;
		
		blindOpening_index = 2;
		blindLifting_index = 0;
		curtainOpening_index = 0;

		toggleClock24Hours_value = false;
		
		toggleGameBox_value = true;
		togglePosters_value = true;
		toggleLavaLamp_value = true;		
		lavaLamp_Hue_value = 0.72f;
		toggleSideLight_value = false;

		wallpaper_value = "1";	
		wallpaperRepeat_X_value = 11;
		wallpaperRepeat_Y_value = 1;	
		wallpaperColor_H_value = 0.0f;
		wallpaperColor_S_value = 0.0f;
		wallpaperColor_V_value = 1f;

		curtainColor_H_value = 0f;
		curtainColor_S_value = 0.68f;
		curtainColor_V_value = 1f;

		furniture_value = "none";	
		furnitureRepeat_X_value = 1;
		furnitureRepeat_Y_value = 1;	
		furnitureColor_H_value = 0f;
		furnitureColor_S_value = 0f;
		furnitureColor_V_value = 1f;

		listTextColor_H_value = 0f;
		listTextColor_S_value = 0f;
		listTextColor_V_value = 1f;

		listBackgroundColor_H_value = 0.62f;
		listBackgroundColor_S_value = 1f;
		listBackgroundColor_V_value = 0.08f;
		listBackgroundColor_A_value = 0.52f;		

		listTextOnly_value = true;	
		animateScroll_value = true;

		gammaValue_brightness_value = 0.8f;
		lut_type_value = "Lomo";

		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_Preset_08()
	{
		

		// Same as the previous preset apart from blind lift 2, lamp hue 0.06, brightness 0.9 and a
		// different LUT.
		lat_value = 0f;
		long_value = 0f; 
		utcoffset_value = 0.0f;
		
		lighting_realtime = false;	
		timeOfDay_index = 3;
		
		volume_value = 0.1f;
		view_value = 2;
		
		blindOpening_index = 2;
		blindLifting_index = 2;
		curtainOpening_index = 0;

		toggleClock24Hours_value = false;
		
		toggleGameBox_value = true;
		togglePosters_value = true;
		toggleLavaLamp_value = true;		
		lavaLamp_Hue_value = 0.06f;
		toggleSideLight_value = false;

		wallpaper_value = "1";	
		wallpaperRepeat_X_value = 11;
		wallpaperRepeat_Y_value = 1;	
		wallpaperColor_H_value = 0.0f;
		wallpaperColor_S_value = 0.0f;
		wallpaperColor_V_value = 1f;

		curtainColor_H_value = 0f;
		curtainColor_S_value = 0.68f;
		curtainColor_V_value = 1f;

		furniture_value = "none";	
		furnitureRepeat_X_value = 1;
		furnitureRepeat_Y_value = 1;	
		furnitureColor_H_value = 0f;
		furnitureColor_S_value = 0f;
		furnitureColor_V_value = 1f;

		listTextColor_H_value = 0f;
		listTextColor_S_value = 0f;
		listTextColor_V_value = 1f;

		listBackgroundColor_H_value = 0.62f;
		listBackgroundColor_S_value = 1f;
		listBackgroundColor_V_value = 0.08f;
		listBackgroundColor_A_value = 0.52f;		

		listTextOnly_value = true;	
		animateScroll_value = true;

		gammaValue_brightness_value = 0.9f;
		lut_type_value = "Hollywood";

		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_Preset_09()
	{
		

		// Against the defaults: time-of-day 5, view 3, blind opening 1, blind lift 2, curtain 0,
		// wallpaper tiling 11x1, brightness 0.6 and a named LUT.
		lat_value = 0f;
		long_value = 0f; 
		utcoffset_value = 0.0f;
		
		lighting_realtime = false;	
		timeOfDay_index = 5;
		
		volume_value = 0f;
		view_value = 3;
		
		blindOpening_index = 1;
		blindLifting_index = 2;
		curtainOpening_index = 0;

		toggleClock24Hours_value = false;
		
		toggleGameBox_value = true;
		togglePosters_value = true;
		toggleLavaLamp_value = true;		
		lavaLamp_Hue_value = 0.07f;
		toggleSideLight_value = false;

		wallpaper_value = "1";	
		wallpaperRepeat_X_value = 11;
		wallpaperRepeat_Y_value = 1;	
		wallpaperColor_H_value = 0f;
		wallpaperColor_S_value = 0f;
		wallpaperColor_V_value = 1f;

		curtainColor_H_value = 0f;
		curtainColor_S_value = 0f;
		curtainColor_V_value = 1f;

		furniture_value = "none";	
		furnitureRepeat_X_value = 1;
		furnitureRepeat_Y_value = 1;	
		furnitureColor_H_value = 0f;
		furnitureColor_S_value = 0f;
		furnitureColor_V_value = 1f;

		listTextColor_H_value = 0f;
		listTextColor_S_value = 0f;
		listTextColor_V_value = 1f;

		listBackgroundColor_H_value = 0.62f;
		listBackgroundColor_S_value = 1f;
		listBackgroundColor_V_value = 0.08f;
		listBackgroundColor_A_value = 0.52f;		

		listTextOnly_value = true;	
		animateScroll_value = true;

		gammaValue_brightness_value = 0.6f;
		lut_type_value = "Soft Orange";

		StartCoroutine(UpdateThemeSettings());
	}

	
	public void Set_GameBox_OnOff(bool value)
	{
		toggleGameBox_value = value;

		UpdateGameBox();
	}

	public void Set_Posters_OnOff(bool value)
	{
		togglePosters_value = value;

		UpdatePosters();
	}

	public void Set_Clock24Hours_OnOff(bool value)
	{
		toggleClock24Hours_value = value;

		UpdateClock24Hours();
	}
	
	public void Set_LavaLamp_OnOff(bool value)
	{
		toggleLavaLamp_value = value;
		
		UpdateLavaLamp();
	}

	public void Set_LavaLamp_Hue(float value)
	{
		// Hue snaps to 0.02 steps like the other hue settings and is applied through
		// UpdateLavaLampHue.
		lavaLamp_Hue_value = Mathf.Round(value / 0.02f) * 0.02f;
		
		UpdateLavaLampHue();
	}

	public void Set_LavaLamp_Hue_Minus()
	{
		if (lavaLamp_Hue_value >= 0.02f)
		{
			lavaLamp_Hue_value = GameManager.instance.RoundTo2Decimals(lavaLamp_Hue_value - 0.02f);
		}

		UpdateLavaLampHue();
	}

	public void Set_LavaLamp_Hue_Plus()
	{
		if (lavaLamp_Hue_value <= 0.98f)
		{
			lavaLamp_Hue_value = GameManager.instance.RoundTo2Decimals(lavaLamp_Hue_value + 0.02f);
		}

		UpdateLavaLampHue();
	}

	public void Set_SideLight_OnOff(bool value)
	{
		toggleSideLight_value = value;

		UpdateSideLight();
	}
	
	//Custom
	void UpdateBlindOpening()
	{ 
		// Upward: the new index's own slice plays forward from time 0. Downward or equal: the
		// slice just above the new index plays in reverse from time 1, so going from 3 to 2
		// rewinds Open3.
		if(blindPastSetting < blindOpening_index) //Up
	    {	
	    	// Index 0 has no upward case because the index cannot rise to 0.
	    	switch(blindOpening_index)
	    	{
	    		case 1: 

	    			blindAnimation["Open1"].speed = 1f;
   					blindAnimation["Open1"].time = 0f;
	    			blindAnimation.Play("Open1");
	    			break;
	    		case 2: 

	    			blindAnimation["Open2"].speed = 1f;
   					blindAnimation["Open2"].time = 0f;
	    			blindAnimation.Play("Open2");
	    			break;
	    		case 3: 

	    			blindAnimation["Open3"].speed = 1f;
   					blindAnimation["Open3"].time = 0f;
	    			blindAnimation.Play("Open3");
	    			break;
	    		case 4: 

	    			blindAnimation["Open4"].speed = 1f;
   					blindAnimation["Open4"].time = 0f;
	    			blindAnimation.Play("Open4");
	    			break;

	    	}
	    }
	    else //Down
	    {
	    	// An unchanged index also lands here. Index 4 has no case, so re-applying 4 plays
	    	// nothing, while re-applying 2 replays Open3 in reverse.
	    	switch(blindOpening_index)
	    	{
	    		
	    		case 0: 
	    			blindAnimation["Open1"].speed = -1f;
   					blindAnimation["Open1"].time = 1f;
	    			blindAnimation.Play("Open1");	   
	    			break;
	    		case 1: 
	    			
	    			blindAnimation["Open2"].speed = -1f;
   					blindAnimation["Open2"].time = 1f;
	    			blindAnimation.Play("Open2");
	    			break;
	    		case 2: 
	    			
	    			blindAnimation["Open3"].speed = -1f;
   					blindAnimation["Open3"].time = 1f;
	    			blindAnimation.Play("Open3");
	    			break;
	    		case 3: 
	    			
	    			blindAnimation["Open4"].speed = -1f;
   					blindAnimation["Open4"].time = 1f;
	    			blindAnimation.Play("Open4");
	    			break;

	    	}
	    }

		// The scene change above always happens; the panel only reflects it when Theme_Panel is
		// active.
		if(Theme_Panel.activeSelf)
			panelScript.update_BlindOpening(blindOpening_index);
	}
	
	void UpdateCurtainOpening()
	{
		// Same forward/reverse slice choice as UpdateBlindOpening, using the four curtain slices.
		if(curtainPastSetting < curtainOpening_index) //Up
	    {	
	    	switch(curtainOpening_index)
	    	{
	    		case 1: 

	    			curtainAnimation["Open1"].speed = 1f;
   					curtainAnimation["Open1"].time = 0f;
	    			curtainAnimation.Play("Open1");
	    			break;
	    		case 2: 

	    			curtainAnimation["Open2"].speed = 1f;
   					curtainAnimation["Open2"].time = 0f;
	    			curtainAnimation.Play("Open2");
	    			break;
	    		case 3: 

	    			curtainAnimation["Open3"].speed = 1f;
   					curtainAnimation["Open3"].time = 0f;
	    			curtainAnimation.Play("Open3");
	    			break;
	    		case 4: 

	    			curtainAnimation["Open4"].speed = 1f;
   					curtainAnimation["Open4"].time = 0f;
	    			curtainAnimation.Play("Open4");
	    			break;

	    	}
	    }
	    else //Down
	    {
	    	switch(curtainOpening_index)
	    	{
	    		
	    		case 0: 
	    			curtainAnimation["Open1"].speed = -1f;
   					curtainAnimation["Open1"].time = 1f;
	    			curtainAnimation.Play("Open1");	   
	    			break;
	    		case 1: 
	    			
	    			curtainAnimation["Open2"].speed = -1f;
   					curtainAnimation["Open2"].time = 1f;
	    			curtainAnimation.Play("Open2");
	    			break;
	    		case 2: 
	    			
	    			curtainAnimation["Open3"].speed = -1f;
   					curtainAnimation["Open3"].time = 1f;
	    			curtainAnimation.Play("Open3");
	    			break;
	    		case 3: 
	    			
	    			curtainAnimation["Open4"].speed = -1f;
   					curtainAnimation["Open4"].time = 1f;
	    			curtainAnimation.Play("Open4");
	    			break;

	    	}
	    }

		if(Theme_Panel.activeSelf)
			panelScript.update_CurtainOpening(curtainOpening_index);
	}

	void UpdateBlindLifting()
	{
			
		// Same forward/reverse slice choice on the Lift clips. Being on layer 1, these play
		// without stopping an opening slice.
		if(blindLiftPastSetting < blindLifting_index) //Up
	    {	
	    	switch(blindLifting_index)
	    	{
	    		case 1: 

	    			blindAnimation["Lift1"].speed = 1f;
   					blindAnimation["Lift1"].time = 0f;
	    			blindAnimation.Play("Lift1");
	    			break;
	    		case 2: 

	    			blindAnimation["Lift2"].speed = 1f;
   					blindAnimation["Lift2"].time = 0f;
	    			blindAnimation.Play("Lift2");
	    			break;
	    		case 3: 

	    			blindAnimation["Lift3"].speed = 1f;
   					blindAnimation["Lift3"].time = 0f;
	    			blindAnimation.Play("Lift3");
	    			break;
	    		case 4: 

	    			blindAnimation["Lift4"].speed = 1f;
   					blindAnimation["Lift4"].time = 0f;
	    			blindAnimation.Play("Lift4");
	    			break;

	    	}
	    }
	    else //Down
	    {
	    	switch(blindLifting_index)
	    	{
	    		
	    		case 0: 
	    			blindAnimation["Lift1"].speed = -1f;
   					blindAnimation["Lift1"].time = 1f;
	    			blindAnimation.Play("Lift1");	   
	    			break;
	    		case 1: 
	    			
	    			blindAnimation["Lift2"].speed = -1f;
   					blindAnimation["Lift2"].time = 1f;
	    			blindAnimation.Play("Lift2");
	    			break;
	    		case 2: 
	    			
	    			blindAnimation["Lift3"].speed = -1f;
   					blindAnimation["Lift3"].time = 1f;
	    			blindAnimation.Play("Lift3");
	    			break;
	    		case 3: 
	    			
	    			blindAnimation["Lift4"].speed = -1f;
   					blindAnimation["Lift4"].time = 1f;
	    			blindAnimation.Play("Lift4");
	    			break;

	    	}
	    }

		if(Theme_Panel.activeSelf)
			panelScript.update_BlindLifting(blindLifting_index);
	}

	/// <summary>
	/// Sets the mode flag, waits for SetupListItems to rebuild the list, then refreshes the panel
	/// toggle. ApplyThemeSettings yields on it so list colors are applied after the rebuild.
	/// </summary>
	private IEnumerator UpdateListTextOnly(bool value)
	{
		listTextOnly_value = value;

		yield return SetupListItems();

		if(Theme_Panel.activeSelf)
			panelScript.update_ToogleTextOnly(listTextOnly_value);
	}

	/// <summary>
	/// Sends the current hue, saturation and value to the panel, along with the two end colors for
	/// the saturation and value slider gradients: saturation from 0 to 1, value from 0 to 1.
	/// </summary>
	void UpdateListTextColorSliders()
	{
		if(Theme_Panel.activeSelf)
		{
			panelScript.update_SliderListText(new Vector3(listTextColor_H_value, listTextColor_S_value, listTextColor_V_value));
			panelScript.update_ListText_MaterialSat(new Vector3(listTextColor_H_value, 0f, listTextColor_V_value), new Vector3(listTextColor_H_value, 1f, listTextColor_V_value));
			panelScript.update_ListText_MaterialVal(new Vector3(listTextColor_H_value, listTextColor_S_value, 0f), new Vector3(listTextColor_H_value, listTextColor_S_value, 1f));
		}
	}

	void UpdateListTextColor()
	{
		UpdateListTextColorSliders();

		// No item color is written here; UpdateListFormat is invoked so the list is drawn again
		// with the new HSV values.
		UpdateListFormat.Invoke();
	}

	void UpdateListBackgroundColor()
	{
		// Converts HSV to RGB, then overrides alpha, because Color.HSVToRGB always returns alpha
		// 1.
		Color color = Color.HSVToRGB(listBackgroundColor_H_value, listBackgroundColor_S_value, listBackgroundColor_V_value);
		color.a = listBackgroundColor_A_value;

		list_Text_Background.color = color;
		list_Image_Background.color = color;

		if(Theme_Panel.activeSelf)
		{
			panelScript.update_SliderListBackground(new Vector4(listBackgroundColor_H_value, listBackgroundColor_S_value, listBackgroundColor_V_value, listBackgroundColor_A_value));
			panelScript.update_ListBackground_MaterialSat(new Vector3(listBackgroundColor_H_value, 0f, listBackgroundColor_V_value), new Vector3(listBackgroundColor_H_value, 1f, listBackgroundColor_V_value));
			panelScript.update_ListBackground_MaterialVal(new Vector3(listBackgroundColor_H_value, listBackgroundColor_S_value, 0f), new Vector3(listBackgroundColor_H_value, listBackgroundColor_S_value, 1f));
		}
	}

	void UpdateView()
	{
		// Convert.ToInt32 rounds half to even, so 2.5 gives view 2 and 3.5 gives view 4. Any
		// result outside 1..4 matches no case and leaves the camera unchanged.
		switch(Convert.ToInt32(view_value))
		{
			case 1:
				// Each view tweens position, rotation, field of view and two depth-of-field values
				// over 0.5 seconds with the same easing, so they arrive together.
				mainCamera.transform.DOMove(new Vector3(0.155893f, -0.373985f, 1.127241f), 0.5f).SetEase(Ease.InOutQuad);
				mainCamera.transform.DORotate(new Vector3(-1.6f, 179.55f, 0f), 0.5f).SetEase(Ease.InOutQuad);
				mainCamera.DOFieldOfView(31.41728f, 0.5f).SetEase(Ease.InOutQuad);
				// DOTween.To starts from the current aperture and writes every step through
				// SetAperture, because the post-processing parameter has to be set by Override.
				DOTween.To(SetAperture, depthOfField.aperture.value, 12f, 0.5f).SetEase(Ease.InOutQuad);
				DOTween.To(SetFocusDistance, depthOfField.focusDistance.value, 1.2f, 0.5f).SetEase(Ease.InOutQuad);
				break;
			case 2:
				mainCamera.transform.DOMove(new Vector3(0.13f, -0.36f, 0.73f), 0.5f).SetEase(Ease.InOutQuad);
				mainCamera.transform.DORotate(new Vector3(-2.607f, 180.367f, -0.038f), 0.5f).SetEase(Ease.InOutQuad);
				mainCamera.DOFieldOfView(37f, 0.5f).SetEase(Ease.InOutQuad);
				DOTween.To(SetAperture, depthOfField.aperture.value, 17f, 0.5f).SetEase(Ease.InOutQuad);
				DOTween.To(SetFocusDistance, depthOfField.focusDistance.value, 0.9f, 0.5f).SetEase(Ease.InOutQuad);
				break;
			case 3:
				mainCamera.transform.DOMove(new Vector3(0.11f, -0.27f, 0.54f), 0.5f).SetEase(Ease.InOutQuad);
				mainCamera.transform.DORotate(new Vector3(3.31f, 179.794f, 0f), 0.5f).SetEase(Ease.InOutQuad);
				mainCamera.DOFieldOfView(46f, 0.5f).SetEase(Ease.InOutQuad);
				DOTween.To(SetAperture, depthOfField.aperture.value, 17f, 0.5f).SetEase(Ease.InOutQuad);
				DOTween.To(SetFocusDistance, depthOfField.focusDistance.value, 0.78f, 0.5f).SetEase(Ease.InOutQuad);
				break;
			case 4:
				mainCamera.transform.DOMove(new Vector3(-0.01f, -0.36f, 1.11f), 0.5f).SetEase(Ease.InOutQuad);
				mainCamera.transform.DORotate(new Vector3(-2.7f, 180f, -0.038f), 0.5f).SetEase(Ease.InOutQuad);
				mainCamera.DOFieldOfView(24f, 0.5f).SetEase(Ease.InOutQuad);
				DOTween.To(SetAperture, depthOfField.aperture.value, 19.2f, 0.5f).SetEase(Ease.InOutQuad);
				DOTween.To(SetFocusDistance, depthOfField.focusDistance.value, 0.92f, 0.5f).SetEase(Ease.InOutQuad);
				break;
		}

		if(Theme_Panel.activeSelf)
			panelScript.update_SliderView(view_value);
	}

	private void SetAperture(float value)
	{
		// Override both sets the value and enables the parameter's override.
		depthOfField.aperture.Override(value);
	}

	private void SetFocusDistance(float value)
	{
		depthOfField.focusDistance.Override(value);
	}

	void UpdateLutProperty(string value)
	{
		// "none" removes the LUT immediately. Any other name starts an asynchronous Addressables
		// load, so the panel text below updates before the LUT actually changes.
		if(value == "none")
		{
			colorGrading.ldrLut.Override(null);
		}
		else
		{
			// For example "Lomo" loads the key Assets/Bitmaps/Luts/Lomo.png.
			Addressables.LoadAssetAsync<Texture2D>("Assets/Bitmaps/Luts/" + value + ".png").Completed += OnLutLoaded;
		}

		if(Theme_Panel.activeSelf)
			panelScript.update_TextLutSelected(value);
	}

	private void OnLutLoaded(AsyncOperationHandle<Texture2D> handle)
	{
		// A failed load leaves the previously applied LUT in place.
		if(handle.OperationException != null)
			return;

		Texture2D lut = handle.Result;
		colorGrading.ldrLut.Override(lut);
	}

	void UpdateGameBox()
	{
		GameBox.GetComponent< Renderer >().enabled = toggleGameBox_value;

		if(Theme_Panel.activeSelf)
			panelScript.update_ToogleDisplayBox(toggleGameBox_value);
	}

	void UpdatePosters()
	{
		Poster1.GetComponent< Renderer >().enabled = togglePosters_value;
		Poster2.GetComponent< Renderer >().enabled = togglePosters_value;

		if(Theme_Panel.activeSelf)
			panelScript.update_ToogleDisplayPosters(togglePosters_value);
	}

	void UpdateClock24Hours()
	{
		//Force the clock to refresh
		last_minute = 99;
		UiElement_Time_Update(DateTime.Now);

		if(Theme_Panel.activeSelf)
			panelScript.update_ToogleClockFormat(toggleClock24Hours_value);
	}

	void UpdateLighting()
	{
		if(lighting_realtime)
			SetRealtimeLighting();
		else
			SetManualLighting();

		if(Theme_Panel.activeSelf)
		{
			panelScript.update_ToogleRealtime(lighting_realtime);
			panelScript.update_ButtsIllum(lighting_realtime);
		}
	}

	void UpdateLavaLamp()
	{
		// Switching on rebuilds the blobs from scratch. Switching off kills their tweens and
		// destroys them before turning off both lights.
		if(toggleLavaLamp_value)
		{
			LavaLampLight_Diffuse.enabled = true;
			LavaLampLight_Emission.enabled = true;
			HandleMudBlob();
		}
		else
		{
			ClearMudBlob();
			LavaLampLight_Diffuse.enabled = false;
			LavaLampLight_Emission.enabled = false;
		}

		// The probe is re-rendered for a few seconds so reflections pick up the lamp change.
		StartCoroutine(RenderReflectionProbe());

		if(Theme_Panel.activeSelf)
			panelScript.update_LavaLampOn(toggleLavaLamp_value);
	}

	void UpdateLavaLampHue()
	{
		// The material and the diffuse light share one color at saturation 0.8392 and full value.
		LavaLampLight_Mat.SetColor("_Color0", Color.HSVToRGB(lavaLamp_Hue_value, 0.8392f, 1f));
		LavaLampLight_Diffuse.color = Color.HSVToRGB(lavaLamp_Hue_value, 0.8392f, 1f);

		// The emission light's hue is shifted by 0.0556 and wrapped into 0..1, for example 0.98 +
		// 0.0556 = 1.0356 becomes 0.0356.
		float emissionHue = lavaLamp_Hue_value + 0.0556f;
		if(emissionHue > 1f)
			emissionHue--;

		LavaLampLight_Emission.color = Color.HSVToRGB(emissionHue, 0.4863f, 1f);

		if(Theme_Panel.activeSelf)
			panelScript.update_SliderLavaLamp(new Vector3(lavaLamp_Hue_value, 1f, 1f));

		StartCoroutine(RenderReflectionProbe());
	}

	void UpdateSideLight()
	{
		// Each of these updates starts a new probe coroutine, so rapid changes can leave several
		// rendering the probe on the same frames.
		SideLight.GetComponent< Light >().enabled = toggleSideLight_value;

		StartCoroutine(RenderReflectionProbe());

		if(Theme_Panel.activeSelf)
			panelScript.update_ToogleSideLight(toggleSideLight_value);
	}

	void UpdateListAnimate()
	{
		if(Theme_Panel.activeSelf)
			panelScript.update_ToogleAnimate(animateScroll_value);
	}

	void UpdateGammaValue(float value)
	{
		// Only the w channel carries the brightness, as value minus 1: 1.0 sends 0, 0.6 sends -0.4
		// and 1.5 sends 0.5, while the RGB channels stay at 1.
		colorGrading.gamma.Override(new Vector4(1f, 1f, 1f, value - 1f));

		if(Theme_Panel.activeSelf)
			panelScript.update_SliderGamma(value);
	}

	void GetLatLongUTC()
	{
		// Expects at least three entries, read as latitude, longitude and UTC offset; these
		// overwrite whatever SetThemeSettings read for those keys.
		float[] latLongUTC = GameManager.instance.GetLatLongUTC();
		lat_value = latLongUTC[0];
		long_value = latLongUTC[1];
		utcoffset_value = latLongUTC[2];
	}

	void SetManualLighting()
	{
		// A day length of 0 is set before applying the fixed index, and the realtime probe loop is
		// stopped so it no longer re-renders every minute.
		timeController.SetNewDayLength(0f);

		if(realtimeCoroutine != null)
			StopCoroutine(realtimeCoroutine);

		UpdateTimeOfDay();
	}

	void UpdateTimeOfDay()
	{
		// Indexes the seven-entry table, so timeOfDay_index outside 0..6 would raise
		// IndexOutOfRangeException here.
		timeController.SetTimeline(timeOfDayTimeLapse_slider[timeOfDay_index]);

		StartCoroutine(RenderReflectionProbe());

		if(Theme_Panel.activeSelf)
			panelScript.update_SliderTime(timeOfDay_index);
	}

	//Render the reflection probe every frame for a few seconds
	private IEnumerator RenderReflectionProbe()
	{
		// Renders the probe every frame until 3 seconds of frame time have passed, covering the
		// lighting and color transitions that follow a change.
		float elapsedTime = 0f;

		while (elapsedTime < 3f)
		{
			elapsedTime += Time.deltaTime;
			ReflectProbe.RenderProbe();

			yield return null;
		}
	}

	/// <summary>
	/// Same 3-second burst, then one probe render per minute with no exit. It only ends when
	/// StopCoroutine is called on realtimeCoroutine.
	/// </summary>
	private IEnumerator RealtimeReflectionProbe()
	{
		float elapsedTime = 0f;

		while (elapsedTime < 3f)
		{
			elapsedTime += Time.deltaTime;
			ReflectProbe.RenderProbe();

			yield return null;
		}

		while (true)
		{
			yield return null;

			ReflectProbe.RenderProbe();

			yield return new WaitForSeconds(60f);
		}
	}

	void SetRealtimeLighting()
	{
		// Jumps the timeline to the current local time as hours, for example 14:30 gives 14.5,
		// then sets a day length of 1440.
		timeController.SetTimeline(Convert.ToSingle(DateTime.Now.TimeOfDay.TotalHours));
		timeController.SetNewDayLength(1440f);

		// Any earlier loop is stopped first, so exactly one minute-by-minute probe loop is kept in
		// realtimeCoroutine.
		if(realtimeCoroutine != null)
			StopCoroutine(realtimeCoroutine);

		realtimeCoroutine = StartCoroutine(RealtimeReflectionProbe());
	}

	void UpdateWallpaperPattern()
	{
		// "none" shows the HSV color with no texture. Every other value tints white so the texture
		// appears unaltered.
		if(wallpaper_value == "none")
		{
			Wallpaper_Mat.color = Color.HSVToRGB(wallpaperColor_H_value, wallpaperColor_S_value, wallpaperColor_V_value);
			Wallpaper_Mat.SetTexture("_MainTex", null);
		}
		else
		{
			Wallpaper_Mat.color = new Color(1f, 1f, 1f, 1f);

			// Values other than "user" and "1"-"5" match no case and also leave the previous
			// texture in place, now tinted white.
			switch(wallpaper_value)
			{
				// Tries wallpaper.jpg first and falls back to wallpaper.png. If neither loads, the
				// material keeps whatever texture it had before.
				case "user":
					string path = GameManager.instance.GetSystemWritingPath();
					if(LoadImageFromFile(path + "wallpaper.jpg", Wallpaper_Mat_User_Texture) || LoadImageFromFile(path + "wallpaper.png", Wallpaper_Mat_User_Texture))
						Wallpaper_Mat.SetTexture("_MainTex", Wallpaper_Mat_User_Texture);
					break;
				case "1":
					Wallpaper_Mat.SetTexture("_MainTex", WallpaperTexture1);
					break;
				case "2":
					Wallpaper_Mat.SetTexture("_MainTex", WallpaperTexture2);
					break;
				case "3":
					Wallpaper_Mat.SetTexture("_MainTex", WallpaperTexture3);
					break;
				case "4":
					Wallpaper_Mat.SetTexture("_MainTex", WallpaperTexture4);
					break;
				case "5":
					Wallpaper_Mat.SetTexture("_MainTex", WallpaperTexture5);
					break;
			}
		}

		if(Theme_Panel.activeSelf)
			panelScript.update_ToggleWallpaper(wallpaper_value);
	}

	void UpdateWallpaperRepeat()
	{
		// The repeat counts become the texture scale directly, so 7x6 tiles the pattern 7 times
		// across and 6 times down.
		Wallpaper_Mat.SetTextureScale("_MainTex", new Vector2(wallpaperRepeat_X_value, wallpaperRepeat_Y_value));

		if(Theme_Panel.activeSelf)
			panelScript.update_TextInputWallpaperRepeat(wallpaperRepeat_X_value, wallpaperRepeat_Y_value);
	}

	void UpdateWallpaperColor()
	{
		// The color only shows when no pattern is selected; with a pattern the material stays
		// white, but the sliders still update.
		if(wallpaper_value == "none")
			Wallpaper_Mat.color = Color.HSVToRGB(wallpaperColor_H_value, wallpaperColor_S_value, wallpaperColor_V_value);

		if(Theme_Panel.activeSelf)
		{
			panelScript.update_SliderWallpaper(new Vector3(wallpaperColor_H_value, wallpaperColor_S_value, wallpaperColor_V_value));
			panelScript.update_WallpaperSat(new Vector3(wallpaperColor_H_value, 0f, wallpaperColor_V_value), new Vector3(wallpaperColor_H_value, 1f, wallpaperColor_V_value));
			panelScript.update_WallpaperVal(new Vector3(wallpaperColor_H_value, wallpaperColor_S_value, 0f), new Vector3(wallpaperColor_H_value, wallpaperColor_S_value, 1f));
		}
	}

	void UpdateCurtainColor()
	{
		Curtain_Mat.color = Color.HSVToRGB(curtainColor_H_value, curtainColor_S_value, curtainColor_V_value);

		if(Theme_Panel.activeSelf)
		{
			panelScript.update_SliderCurtain(new Vector3(curtainColor_H_value, curtainColor_S_value, curtainColor_V_value));
			panelScript.update_CurtainSat(new Vector3(curtainColor_H_value, 0f, curtainColor_V_value), new Vector3(curtainColor_H_value, 1f, curtainColor_V_value));
			panelScript.update_CurtainVal(new Vector3(curtainColor_H_value, curtainColor_S_value, 0f), new Vector3(curtainColor_H_value, curtainColor_S_value, 1f));
		}
	}

	void UpdateFurniturePattern()
	{
		// Same rules as the wallpaper: "none" gives a plain color, "user" tries furniture.jpg then
		// furniture.png, and "1"-"5" pick the furniture textures.
		if(furniture_value == "none")
		{
			Furniture_Mat.color = Color.HSVToRGB(furnitureColor_H_value, furnitureColor_S_value, furnitureColor_V_value);
			Furniture_Mat.SetTexture("_MainTex", null);
		}
		else
		{
			Furniture_Mat.color = new Color(1f, 1f, 1f, 1f);

			switch(furniture_value)
			{
				case "user":
					string path = GameManager.instance.GetSystemWritingPath();
					if(LoadImageFromFile(path + "furniture.jpg", Furniture_Mat_User_Texture) || LoadImageFromFile(path + "furniture.png", Furniture_Mat_User_Texture))
						Furniture_Mat.SetTexture("_MainTex", Furniture_Mat_User_Texture);
					break;
				case "1":
					Furniture_Mat.SetTexture("_MainTex", FurnitureTexture1);
					break;
				case "2":
					Furniture_Mat.SetTexture("_MainTex", FurnitureTexture2);
					break;
				case "3":
					Furniture_Mat.SetTexture("_MainTex", FurnitureTexture3);
					break;
				case "4":
					Furniture_Mat.SetTexture("_MainTex", FurnitureTexture4);
					break;
				case "5":
					Furniture_Mat.SetTexture("_MainTex", FurnitureTexture5);
					break;
			}
		}

		if(Theme_Panel.activeSelf)
			panelScript.update_ToggleFurniture(furniture_value);
	}

	void UpdateFurnitureRepeat()
	{
		Furniture_Mat.SetTextureScale("_MainTex", new Vector2(furnitureRepeat_X_value, furnitureRepeat_Y_value));

		if(Theme_Panel.activeSelf)
			panelScript.update_TextInputFurnitureRepeat(furnitureRepeat_X_value, furnitureRepeat_Y_value);
	}

	void UpdateFurnitureColor()
	{
		if(furniture_value == "none")
			Furniture_Mat.color = Color.HSVToRGB(furnitureColor_H_value, furnitureColor_S_value, furnitureColor_V_value);

		if(Theme_Panel.activeSelf)
		{
			panelScript.update_SliderFurniture(new Vector3(furnitureColor_H_value, furnitureColor_S_value, furnitureColor_V_value));
			panelScript.update_FurnitureSat(new Vector3(furnitureColor_H_value, 0f, furnitureColor_V_value), new Vector3(furnitureColor_H_value, 1f, furnitureColor_V_value));
			panelScript.update_FurnitureVal(new Vector3(furnitureColor_H_value, furnitureColor_S_value, 0f), new Vector3(furnitureColor_H_value, furnitureColor_S_value, 1f));
		}
	}
	
	/// <summary>
	/// Resets to defaults first, so a key missing from setDict keeps its default instead of the
	/// previous value. Numbers are parsed with the invariant culture (a "." decimal separator) and
	/// booleans with Convert.ToBoolean, which accepts "True"/"False" in any case. A malformed value
	/// throws and ends the coroutine before ApplyThemeSettings runs.
	/// </summary>
	public override IEnumerator SetThemeSettings(Dictionary<string, string> setDict)
	{
		
		GetDefaultSettings();
		
		string _lat;
		if (setDict.TryGetValue("Latitude", out _lat))
		{
			lat_value = Convert.ToSingle(_lat, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _long;
		if (setDict.TryGetValue("Longitude", out _long))
		{
			long_value = Convert.ToSingle(_long, CultureInfo.InvariantCulture.NumberFormat); 
		}

		string _utcoffset;
		if (setDict.TryGetValue("Utcoffset", out _utcoffset))
		{
			utcoffset_value = Convert.ToSingle(_utcoffset, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _lighting_realtime;
		if (setDict.TryGetValue("Lighting_Realtime", out _lighting_realtime))
		{
			lighting_realtime = Convert.ToBoolean(_lighting_realtime);
		}

		string _timeOfDay_index;
		if (setDict.TryGetValue("Timeofday_Index", out _timeOfDay_index)) 
		{
			// Parsed values are not clamped here. An out-of-range index reaches the Update methods
			// as is; for the time-of-day index that means the table lookup in UpdateTimeOfDay.
			timeOfDay_index = Convert.ToInt32(_timeOfDay_index, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _volume_value;
		if (setDict.TryGetValue("Ambient_Sound_Volume", out _volume_value)) 
		{
			volume_value = Convert.ToSingle(_volume_value, CultureInfo.InvariantCulture.NumberFormat); 
		}

		string _view_value;
		if (setDict.TryGetValue("View", out _view_value)) 
		{
			view_value = Convert.ToSingle(_view_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _blindOpening_index;
		if (setDict.TryGetValue("Blind_Opening", out _blindOpening_index)) 
		{
			blindOpening_index = Convert.ToInt32(_blindOpening_index, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _blindLifting_index;
		if (setDict.TryGetValue("Blind_Lifting", out _blindLifting_index)) 
		{
			blindLifting_index = Convert.ToInt32(_blindLifting_index, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _curtainOpening_index;
		if (setDict.TryGetValue("Curtain_Opening", out _curtainOpening_index)) 
		{
			curtainOpening_index = Convert.ToInt32(_curtainOpening_index, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _toggleClock24Hours_value;
		if (setDict.TryGetValue("Clock_24hours", out _toggleClock24Hours_value)) 
		{
			toggleClock24Hours_value = Convert.ToBoolean(_toggleClock24Hours_value);
		}

		string _toggleGameBox_value;
		if (setDict.TryGetValue("Box_Show", out _toggleGameBox_value)) 
		{
			toggleGameBox_value = Convert.ToBoolean(_toggleGameBox_value);
		}

		string _togglePosters_value;
		if (setDict.TryGetValue("Posters_Show", out _togglePosters_value)) 
		{
			togglePosters_value = Convert.ToBoolean(_togglePosters_value);
		}

		string _toggleLavaLamp_value;
		if (setDict.TryGetValue("Lavalamp_On", out _toggleLavaLamp_value)) 
		{
			toggleLavaLamp_value = Convert.ToBoolean(_toggleLavaLamp_value);
		}
		
		string _lavaLamp_Hue_value;
		if (setDict.TryGetValue("Lavalamp_Hue", out _lavaLamp_Hue_value)) 
		{
			lavaLamp_Hue_value = Convert.ToSingle(_lavaLamp_Hue_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _toggleSideLight_value;
		if (setDict.TryGetValue("Sidelight_Show", out _toggleSideLight_value)) 
		{
			toggleSideLight_value = Convert.ToBoolean(_toggleSideLight_value);
		}

		string _wallpaper_value;
		if (setDict.TryGetValue("Wallpaper_Pattern", out _wallpaper_value)) 
		{
			wallpaper_value = _wallpaper_value;
		}

		string _wallpaperRepeat_X_value;
		if (setDict.TryGetValue("Wallpaper_Repeat_X", out _wallpaperRepeat_X_value)) 
		{
			wallpaperRepeat_X_value = Convert.ToInt32(_wallpaperRepeat_X_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _wallpaperRepeat_Y_value;
		if (setDict.TryGetValue("Wallpaper_Repeat_Y", out _wallpaperRepeat_Y_value)) 
		{
			wallpaperRepeat_Y_value = Convert.ToInt32(_wallpaperRepeat_Y_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _wallpaperColor_H_value;
		if (setDict.TryGetValue("Wallpaper_Hue", out _wallpaperColor_H_value)) 
		{
			wallpaperColor_H_value = Convert.ToSingle(_wallpaperColor_H_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _wallpaperColor_S_value;
		if (setDict.TryGetValue("Wallpaper_Sat", out _wallpaperColor_S_value)) 
		{
			wallpaperColor_S_value = Convert.ToSingle(_wallpaperColor_S_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _wallpaperColor_V_value;
		if (setDict.TryGetValue("Wallpaper_Val", out _wallpaperColor_V_value)) 
		{
			wallpaperColor_V_value = Convert.ToSingle(_wallpaperColor_V_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _curtainColor_H_value;
		if (setDict.TryGetValue("Curtain_Hue", out _curtainColor_H_value)) 
		{
			curtainColor_H_value = Convert.ToSingle(_curtainColor_H_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _curtainColor_S_value;
		if (setDict.TryGetValue("Curtain_Sat", out _curtainColor_S_value)) 
		{
			curtainColor_S_value = Convert.ToSingle(_curtainColor_S_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _curtainColor_V_value;
		if (setDict.TryGetValue("Curtain_Val", out _curtainColor_V_value)) 
		{
			curtainColor_V_value = Convert.ToSingle(_curtainColor_V_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _furniture_value;
		if (setDict.TryGetValue("Furniture_Pattern", out _furniture_value)) 
		{
			furniture_value = _furniture_value;
		}

		string _furnitureRepeat_X_value;
		if (setDict.TryGetValue("Furniture_Repeat_X", out _furnitureRepeat_X_value)) 
		{
			furnitureRepeat_X_value = Convert.ToInt32(_furnitureRepeat_X_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _furnitureRepeat_Y_value;
		if (setDict.TryGetValue("Furniture_Repeat_Y", out _furnitureRepeat_Y_value)) 
		{
			furnitureRepeat_Y_value = Convert.ToInt32(_furnitureRepeat_Y_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _furnitureColor_H_value;
		if (setDict.TryGetValue("Furniture_Hue", out _furnitureColor_H_value)) 
		{
			furnitureColor_H_value = Convert.ToSingle(_furnitureColor_H_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _furnitureColor_S_value;
		if (setDict.TryGetValue("Furniture_Sat", out _furnitureColor_S_value)) 
		{
			furnitureColor_S_value = Convert.ToSingle(_furnitureColor_S_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _furnitureColor_V_value;
		if (setDict.TryGetValue("Furniture_Val", out _furnitureColor_V_value)) 
		{
			furnitureColor_V_value = Convert.ToSingle(_furnitureColor_V_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _listTextColor_H_value;
		if (setDict.TryGetValue("ListText_Hue", out _listTextColor_H_value)) 
		{
			listTextColor_H_value = Convert.ToSingle(_listTextColor_H_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _listTextColor_S_value;
		if (setDict.TryGetValue("ListText_Sat", out _listTextColor_S_value)) 
		{
			listTextColor_S_value = Convert.ToSingle(_listTextColor_S_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _listTextColor_V_value;
		if (setDict.TryGetValue("ListText_Val", out _listTextColor_V_value)) 
		{
			listTextColor_V_value = Convert.ToSingle(_listTextColor_V_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _listBackgroundColor_H_value;
		if (setDict.TryGetValue("ListBackground_Hue", out _listBackgroundColor_H_value)) 
		{
			listBackgroundColor_H_value = Convert.ToSingle(_listBackgroundColor_H_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _listBackgroundColor_S_value;
		if (setDict.TryGetValue("ListBackground_Sat", out _listBackgroundColor_S_value)) 
		{
			listBackgroundColor_S_value = Convert.ToSingle(_listBackgroundColor_S_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _listBackgroundColor_V_value;
		if (setDict.TryGetValue("ListBackground_Val", out _listBackgroundColor_V_value)) 
		{
			listBackgroundColor_V_value = Convert.ToSingle(_listBackgroundColor_V_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _listBackgroundColor_A_value;
		if (setDict.TryGetValue("ListBackground_Alpha", out _listBackgroundColor_A_value)) 
		{
			listBackgroundColor_A_value = Convert.ToSingle(_listBackgroundColor_A_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _listTextOnly_value;
		if (setDict.TryGetValue("List_TextOnly", out _listTextOnly_value)) 
		{
			listTextOnly_value = Convert.ToBoolean(_listTextOnly_value);
		}

		string _animateScroll_value;
		if (setDict.TryGetValue("List_ScrollAnimate", out _animateScroll_value)) 
		{
			animateScroll_value = Convert.ToBoolean(_animateScroll_value);
		}
		
		string _gammaValue_brightness_value;
		if (setDict.TryGetValue("Gamma", out _gammaValue_brightness_value)) 
		{
			gammaValue_brightness_value = Convert.ToSingle(_gammaValue_brightness_value, CultureInfo.InvariantCulture.NumberFormat);
		}

		string _lut_type_value;
		if (setDict.TryGetValue("Lut", out _lut_type_value)) 
		{
			lut_type_value = _lut_type_value;
		}

		// Loading finishes only after every setting has been applied to the scene.
		yield return StartCoroutine(ApplyThemeSettings());
	}

	/// <summary>
	/// Writes exactly the keys SetThemeSettings reads, with invariant-culture numbers and
	/// "True"/"False" booleans, so the two round-trip. The pattern and LUT strings are stored
	/// unchanged.
	/// </summary>
	public override Dictionary<string, string> GetThemeSettings()
	{
		Dictionary<string, string> getDict = new Dictionary<string, string>();

		getDict.Add("Latitude", Convert.ToString(lat_value, CultureInfo.InvariantCulture));
		getDict.Add("Longitude", Convert.ToString(long_value, CultureInfo.InvariantCulture));
		getDict.Add("Utcoffset", Convert.ToString(utcoffset_value, CultureInfo.InvariantCulture));
		getDict.Add("Lighting_Realtime", Convert.ToString(lighting_realtime, CultureInfo.InvariantCulture));
		getDict.Add("Timeofday_Index", Convert.ToString(timeOfDay_index, CultureInfo.InvariantCulture));
		getDict.Add("Ambient_Sound_Volume", Convert.ToString(volume_value, CultureInfo.InvariantCulture));
		getDict.Add("View", Convert.ToString(view_value, CultureInfo.InvariantCulture));
		getDict.Add("Blind_Opening", Convert.ToString(blindOpening_index, CultureInfo.InvariantCulture));
		getDict.Add("Blind_Lifting", Convert.ToString(blindLifting_index, CultureInfo.InvariantCulture));
		getDict.Add("Curtain_Opening", Convert.ToString(curtainOpening_index, CultureInfo.InvariantCulture));
		getDict.Add("Clock_24hours", Convert.ToString(toggleClock24Hours_value, CultureInfo.InvariantCulture));
		getDict.Add("Box_Show", Convert.ToString(toggleGameBox_value, CultureInfo.InvariantCulture));
		getDict.Add("Posters_Show", Convert.ToString(togglePosters_value, CultureInfo.InvariantCulture));
		getDict.Add("Lavalamp_On", Convert.ToString(toggleLavaLamp_value, CultureInfo.InvariantCulture));
		getDict.Add("Lavalamp_Hue", Convert.ToString(lavaLamp_Hue_value, CultureInfo.InvariantCulture));
		getDict.Add("Sidelight_Show", Convert.ToString(toggleSideLight_value, CultureInfo.InvariantCulture));
		getDict.Add("Wallpaper_Pattern", wallpaper_value);
		getDict.Add("Wallpaper_Repeat_X", Convert.ToString(wallpaperRepeat_X_value, CultureInfo.InvariantCulture));
		getDict.Add("Wallpaper_Repeat_Y", Convert.ToString(wallpaperRepeat_Y_value, CultureInfo.InvariantCulture));
		getDict.Add("Wallpaper_Hue", Convert.ToString(wallpaperColor_H_value, CultureInfo.InvariantCulture));
		getDict.Add("Wallpaper_Sat", Convert.ToString(wallpaperColor_S_value, CultureInfo.InvariantCulture));
		getDict.Add("Wallpaper_Val", Convert.ToString(wallpaperColor_V_value, CultureInfo.InvariantCulture));
		getDict.Add("Curtain_Hue", Convert.ToString(curtainColor_H_value, CultureInfo.InvariantCulture));
		getDict.Add("Curtain_Sat", Convert.ToString(curtainColor_S_value, CultureInfo.InvariantCulture));
		getDict.Add("Curtain_Val", Convert.ToString(curtainColor_V_value, CultureInfo.InvariantCulture));
		getDict.Add("Furniture_Pattern", furniture_value);
		getDict.Add("Furniture_Repeat_X", Convert.ToString(furnitureRepeat_X_value, CultureInfo.InvariantCulture));
		getDict.Add("Furniture_Repeat_Y", Convert.ToString(furnitureRepeat_Y_value, CultureInfo.InvariantCulture));
		getDict.Add("Furniture_Hue", Convert.ToString(furnitureColor_H_value, CultureInfo.InvariantCulture));
		getDict.Add("Furniture_Sat", Convert.ToString(furnitureColor_S_value, CultureInfo.InvariantCulture));
		getDict.Add("Furniture_Val", Convert.ToString(furnitureColor_V_value, CultureInfo.InvariantCulture));
		getDict.Add("ListText_Hue", Convert.ToString(listTextColor_H_value, CultureInfo.InvariantCulture));
		getDict.Add("ListText_Sat", Convert.ToString(listTextColor_S_value, CultureInfo.InvariantCulture));
		getDict.Add("ListText_Val", Convert.ToString(listTextColor_V_value, CultureInfo.InvariantCulture));
		getDict.Add("ListBackground_Hue", Convert.ToString(listBackgroundColor_H_value, CultureInfo.InvariantCulture));
		getDict.Add("ListBackground_Sat", Convert.ToString(listBackgroundColor_S_value, CultureInfo.InvariantCulture));
		getDict.Add("ListBackground_Val", Convert.ToString(listBackgroundColor_V_value, CultureInfo.InvariantCulture));
		getDict.Add("ListBackground_Alpha", Convert.ToString(listBackgroundColor_A_value, CultureInfo.InvariantCulture));
		getDict.Add("List_TextOnly", Convert.ToString(listTextOnly_value, CultureInfo.InvariantCulture));
		getDict.Add("List_ScrollAnimate", Convert.ToString(animateScroll_value, CultureInfo.InvariantCulture));
		getDict.Add("Gamma", Convert.ToString(gammaValue_brightness_value, CultureInfo.InvariantCulture));
		getDict.Add("Lut", lut_type_value);

		return getDict;
	}

	/// <summary>
	/// Sets all 41 setting fields, and is the single source of defaults for Set_Preset_01 and
	/// SetThemeSettings.
	/// </summary>
	public void GetDefaultSettings()
	{
		//Theme's default
		lat_value = 0f;
		long_value = 0f; 
		utcoffset_value = 0.0f;
		
		lighting_realtime = false;	
		timeOfDay_index = 4;
		
		volume_value = 0f;
		view_value = 1;
		
		blindOpening_index = 2;
		blindLifting_index = 0;
		curtainOpening_index = 1;

		toggleClock24Hours_value = false;
		
		toggleGameBox_value = true;
		togglePosters_value = true;
		toggleLavaLamp_value = true;		
		lavaLamp_Hue_value = 0.07f;
		toggleSideLight_value = false;

		wallpaper_value = "1";	
		wallpaperRepeat_X_value = 7;
		wallpaperRepeat_Y_value = 6;	
		wallpaperColor_H_value = 0f;
		wallpaperColor_S_value = 0f;
		wallpaperColor_V_value = 1f;

		curtainColor_H_value = 0f;
		curtainColor_S_value = 0f;
		curtainColor_V_value = 1f;

		furniture_value = "none";	
		furnitureRepeat_X_value = 1;
		furnitureRepeat_Y_value = 1;	
		furnitureColor_H_value = 0f;
		furnitureColor_S_value = 0f;
		furnitureColor_V_value = 1f;

		listTextColor_H_value = 0f;
		listTextColor_S_value = 0f;
		listTextColor_V_value = 1f;

		listBackgroundColor_H_value = 0.62f;
		listBackgroundColor_S_value = 1f;
		listBackgroundColor_V_value = 0.08f;
		listBackgroundColor_A_value = 0.52f;		

		listTextOnly_value = true;	
		animateScroll_value = true;

		gammaValue_brightness_value = 1f;
		lut_type_value = "none";
	}

    

    public override IEnumerator ApplyThemeSettings()
    {
        // Waiting until the end of the frame lets any Start calls for this frame finish before
        // settings are applied.
        yield return new WaitForEndOfFrame();

        GetLatLongUTC();
        // Lighting runs first, using the lat/long/UTC just fetched from GameManager.
        UpdateLighting();

        Update_Volume(volume_value);

        UpdateView();

        // The past-index fields are left as they were, so each of these animations runs forward or
        // backward relative to the last interactive value.
        UpdateBlindOpening();
        UpdateBlindLifting();
        UpdateCurtainOpening();

        UpdateClock24Hours();

        UpdateGameBox();
        UpdatePosters();
        // The lamp toggle runs before the hue, so the blobs and lights exist and are enabled when
        // their color is set.
        UpdateLavaLamp();
        UpdateLavaLampHue();
        UpdateSideLight();

        // The list rebuild is awaited so the background color and list format are applied to the
        // rebuilt mode's items.
        yield return StartCoroutine(UpdateListTextOnly(listTextOnly_value));
        UpdateListAnimate();
 
        UpdateWallpaperPattern();
        UpdateWallpaperRepeat();
        UpdateWallpaperColor();

        UpdateCurtainColor();

        UpdateFurniturePattern();
        UpdateFurnitureRepeat();
        UpdateFurnitureColor();

        UpdateListTextColorSliders();
        UpdateListBackgroundColor();

        UpdateGammaValue(gammaValue_brightness_value);
        // The LUT comes last, and its load finishes asynchronously after this coroutine ends.
        UpdateLutProperty(lut_type_value);       
    }

    public override void UiElement_Music_Update(GameManager.MusicInfo songInfo)
    {
        if (uiElement_Music == null) return;

        if (songInfo == null) return;

        // Completing the three named sequences snaps any running title or cover animation to its
        // end before the next one starts.
        DG.Tweening.DOTween.Complete("Music_Update_CoverFade");
        DG.Tweening.DOTween.Complete("Music_Update_Completed");
        DG.Tweening.DOTween.Complete("Music_Update");
        
        
        // Slides the title pivot up and moves the cover down 15 units while fading it to
        // transparentWhite, over 1 second. When the sequence completes,
        // UpdateElement_ObjectBrightness swaps in the new content.
        Sequence s = DOTween.Sequence().SetId("Music_Update");
        s.OnComplete(() => UpdateElement_ObjectBrightness(songInfo));
        s.Join(uiElement_Music.rectTransform.DOPivotY(1, 1).SetEase(Ease.Linear));
        s.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(-15, 1).SetEase(Ease.Linear));
        s.Join(uiElement_AudioCover.DOColor(transparentWhite, 1).SetEase(Ease.Linear));
        s.Play();

		Color rgb = new Color(191.0f/255.0f,183.0f/255.0f,165.0f/255.0f);

		// Ids "None" and "Sound" get the fixed color multiplied by -1 on both alarm clock emission
		// materials; every other id gets it multiplied by 2.
		if(songInfo.Id == "None" || songInfo.Id == "Sound")
		{
			AlarmClock_Display_Mat.SetColor("_EmissionColor", rgb * -1);
			AlarmClock_EmissionPlane_Mat.SetColor("_EmissionColor", rgb * -1);
		}
		else
		{
			AlarmClock_Display_Mat.SetColor("_EmissionColor", rgb * 2);
			AlarmClock_EmissionPlane_Mat.SetColor("_EmissionColor", rgb * 2);
		}

		// Tells global illumination to pick up the changed emission of the clock's plane material.
		alarmClockRenderer.UpdateGIMaterials();

	}

	private void UpdateElement_ObjectBrightness(GameManager.MusicInfo songInfo)
	{
		// The spectrum shows only when the music source preference is not "None".
		uiElement_AudioSpectrum.enabled = PreferencesManager.instance.mgPrefs.music_source != "None";
        uiElement_Music.text = JoinWithSeparator( songInfo.Artist, songInfo.Title);
        uiElement_AudioCover.sprite = songInfo.Cover;

        Sequence s = DOTween.Sequence().SetId("Music_Update_Completed");
        s.OnComplete(() => UpdateElement_ObjectBrightnessCoverFade());
        s.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(0, 1).SetEase(Ease.Linear));
        // The cover fades back in only when album art is not set to "Never" and the song has a
        // cover; otherwise it stays transparent.
        if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "Never" && songInfo.Cover != null)
            s.Join(uiElement_AudioCover.DOColor(Color.white, 1).SetEase(Ease.InQuad));
            
        s.Join(uiElement_Music.rectTransform.DOPivotY(0, 1).SetEase(Ease.Linear));
        // The sequence starts 0.5 seconds after the hide animation ends.
        s.SetDelay(0.5f);
        s.Play();
        
    }
    private void UpdateElement_ObjectBrightnessCoverFade()
    {
        // Only the "5sec" album art setting hides the cover again, 5 seconds after it appeared.
        if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "5sec") return;

        Sequence s = DOTween.Sequence().SetId("Music_Update_CoverFade");
        s.Join(uiElement_AudioCover.DOColor(transparentWhite, 1).SetEase(Ease.Linear));
        s.SetDelay(5);
        s.Play();
    }

    public override void UiElement_Time_Update(DateTime dateTime)
    {
        // Runs at most once per new minute value; UpdateClock24Hours forces it with last_minute =
        // 99.
        if (dateTime.Minute == last_minute) return;

        last_minute = dateTime.Minute;

        // "%H" gives the hour 0-23 and "%h" the hour 1-12, both without a leading zero; the %
        // makes the single letter a custom format.
        DigitsLeft.text = dateTime.ToString(toggleClock24Hours_value == true ? "%H" : "%h");
        // The minute always has two digits, for example 5 becomes "05".
        DigitsRight.text = dateTime.Minute.ToString("00.##");
       
    }

    public override IEnumerator UiElement_Snap_UpdtCoroutine(string path)
    {
        //Delay change to avoid another screen blink
        yield return new WaitForSeconds(0.25f);

        var isDone = false;

        // The blend is reset to 0 before the image changes. UiElement_Video_StartedCoroutine later
        // raises it to 1 once a video plays.
        Screen_Mat_Unlit.SetFloat("_Blend", 0.0f);
        Screen_Mat_Emissive.SetFloat("_Blend", 0.0f);


        // isDone set to true here means the NoSnap fallback is shown, either because no path was
        // given or because loading into pixelTextureA failed.
        if (path == null)
        {
            isDone = true;
        }
        else if (!LoadImageFromFile(path, pixelTextureA))
        {
            isDone = true;
        }

        float xScale = 1.0f;
        float yScale = 1.0f;
        float xOffset = 0.0f;
        float yOffset = 0.0f;
        float xFileScale = 1.0f;
        float yFileScale = 1.0f;

        if (isDone)
        {
            // Both sizes are measured against a 640x480 reference, for example 1280x480 gives 2
            // and 1.
            xFileScale = NoSnap.width / 640.0f;
            yFileScale = NoSnap.height / 480.0f;
        }
        else
        {
            xFileScale = pixelTextureA.width / 640.0f;
            yFileScale = pixelTextureA.height / 480.0f;
        }

        //Portrait Image
        if (yFileScale > xFileScale)
        {
            // A relatively taller image widens the horizontal UV range and centres it. For a
            // 480x480 image, 0.75 and 1 give xScale 1.333 and xOffset -0.1667, sampling from
            // -0.1667 to 1.1667.
            xScale = yFileScale / xFileScale;
            xOffset = (1 - xScale) / 2.0f;
        }
        //Landscape Image
        else
        {
            // Equal ratios also land here and give scale 1, offset 0. The 1280x480 example gives
            // yScale 2 and yOffset -0.5.
            yScale = xFileScale / yFileScale; 
            yOffset = (1 - yScale) / 2.0f; 
        }

        if(isDone)
        {
            Screen_Mat_Unlit.SetTexture( "_MainTex", NoSnap );
            Screen_Mat_Emissive.SetTexture( "_MainTex", NoSnap);
        }
        else
        {
            Screen_Mat_Unlit.SetTexture( "_MainTex", pixelTextureA );
            Screen_Mat_Emissive.SetTexture( "_MainTex", pixelTextureA );                
        }

        // Both screen materials get the same mapping so their unlit and emissive layers stay
        // aligned.
        Screen_Mat_Unlit.SetTextureScale( "_MainTex", new Vector2(xScale, yScale) ); 
        Screen_Mat_Unlit.SetTextureOffset( "_MainTex", new Vector2(xOffset, yOffset) );	

        Screen_Mat_Emissive.SetTextureScale( "_MainTex", new Vector2(xScale, yScale) );
        Screen_Mat_Emissive.SetTextureOffset( "_MainTex", new Vector2(xOffset, yOffset) );	
    }

    public override IEnumerator UiElement_Cover_UpdtCoroutine(string coverpath)
    {
        //Delay change to avoid another cover blink
        yield return new WaitForSeconds(0.25f);

        var isDone = false;

        // Unlike the snapshot path, an empty string also triggers the NoCover fallback here.
        if (string.IsNullOrEmpty(coverpath))
        {
            isDone = true;
        }
        else if (!LoadImageFromFile(coverpath, placeholderTextureA))
        {
            isDone = true;
        }

        if(isDone)
        {
            GameBox_mat.SetTexture( "_MainTex", NoCover );
            // The second box material gets a single color taken from the chosen texture through
            // GetAverageColor.
            GameBox_mat2.SetColor( "_Color", NoCover.GetAverageColor() );
        }
        else
        {
            GameBox_mat.SetTexture( "_MainTex", placeholderTextureA );
            GameBox_mat2.SetColor( "_Color", placeholderTextureA.GetAverageColor() );
        }

        if (isDone)
        {
            // The box is scaled to the image's aspect with the longer side at 1, for example
            // 600x300 gives (1, 0.5, 1) and 300x600 gives (0.5, 1, 1).
            if (NoCover.width >= NoCover.height)
            {
                GameBox.transform.localScale = new Vector3(1, (float)NoCover.height / NoCover.width, 1);
            }
            else
            {
                GameBox.transform.localScale = new Vector3((float)NoCover.width / NoCover.height, 1, 1);
            }
        }
        else
        {
            if (placeholderTextureA.width >= placeholderTextureA.height)
            {
                GameBox.transform.localScale = new Vector3(1, (float)placeholderTextureA.height / placeholderTextureA.width, 1);
            }
            else
            {
                GameBox.transform.localScale = new Vector3((float)placeholderTextureA.width / placeholderTextureA.height, 1, 1);
            }
        }

    }

    public override IEnumerator UiElement_Vid_UpdtCoroutine(string path)
    {
        uiElement_VideoPlayer.Stop();
		// Releasing the render texture clears the previous frame before the next video is
		// prepared.
		uiElement_VideoPlayer.targetTexture.Release();

		//Fade In Back Music
        if (PreferencesManager.instance.mgPrefs.fade_music)
        {
            AudioManager.instance.backmusicIsFaded = false;
            AudioManager.instance.setMusicVolumeSmoothly(1f);
        }

		// Stops an unfinished screen blend fade so it cannot keep raising _Blend for the old
		// video.
		if (lavaLampCoroutine != null)
		{
			StopCoroutine(lavaLampCoroutine);
		}
        
		yield return new WaitForSeconds(PreferencesManager.instance.mgPrefs.advanced_videoplaydelay);

		// A missing file leaves the player stopped. Otherwise Prepare runs, and the
		// prepareCompleted handler subscribed in Start plays the video.
		if (path != null && File.Exists(path))
		{
			uiElement_VideoPlayer.url = path;
			uiElement_VideoPlayer.Prepare();
		}
    }

    public override void UiElement_Scroll(bool isDown, GameManager.ListUpdateData listInfo)
    {
    	int first;
		int last;

		// indexList maps slot position to item index. Scrolling down fills the item in slot 0 with
		// the first entry of listInfo and moves the last slot's item to the front; scrolling up
		// fills the last slot's item and moves the first item to the end.
		if (isDown)
		{
			first = 0;
			last = indexList.Count - 1;
		}
		else
		{
			first = indexList.Count - 1;
			last = 0;
		}

		UiElement_ListUpdate_Item(activeListItems2[indexList[first]], listInfo.Logos[0], listInfo.Titles[0], listInfo.FileNames[0], listItemSettings[first].alpha);

		

		// With five items, [0,1,2,3,4] becomes [4,0,1,2,3] going down: item 0, just refilled, now
		// sits in slot 1. Going up it becomes [1,2,3,4,0].
		if (isDown)
		{
			int f = indexList[last]; 
			indexList.RemoveAt(last); 
			indexList.Insert(0, f);
		}
		else
		{
			int l = indexList[last]; 
			indexList.RemoveAt(last); 
			indexList.Add(l);
		}	

		// Without scroll animation the duration is 0, so items snap to their new slots.
		float delay = animateScroll_value == true ? 0.175f : 0;
		// Completing the previous sequence puts every item at its settled slot before the new
		// tweens start from there.
		DG.Tweening.DOTween.Complete("listSequence");
		Sequence seq = DOTween.Sequence().SetId("listSequence");
		
		for (var i = 0; i < activeListItems2.Length; i++)
		{ 
			// Every item moves, scales and fades to the stored layout of its new slot, so the
			// whole list shifts by one position together.
			seq.Join(activeListItems2[indexList[i]].transform.DOLocalMove(listItemSettings[i].localPosition, delay).SetEase(Ease.Linear));
            seq.Join(activeListItems2[indexList[i]].transform.DOScale(listItemSettings[i].localScale, delay).SetEase(Ease.Linear));
            seq.Join(activeListItems2[indexList[i]].GetComponent< RawImage >().DOFade(listItemSettings[i].alpha, delay).SetEase(Ease.Linear));
		} 
		
		seq.Play();
    }

    public override void UiElement_ListUpdate(GameManager.ListUpdateData listInfo)
    {
    	// Fills slots 1 onward, leaving slot 0 untouched, so listInfo may hold at most one entry
    	// fewer than there are items.
    	for (var i = 0; i < listInfo.FileNames.GetLength(0); i++)
		{ 
			UiElement_ListUpdate_Item(activeListItems2[indexList[i + 1]], listInfo.Logos[i], listInfo.Titles[i], listInfo.FileNames[i], listItemSettings[i + 1].alpha);
		}
    }

    void UiElement_ListUpdate_Item(GameObject item, string logoFolder, string title, string fileName, float listItemAlpha)
	{
		RawImage img = item.GetComponent< RawImage >();

		//Hidden element if no title
		if (title == null)
		{
			img.enabled = false;
			return;
		}
		else
		{
			img.enabled = true;
		}

		float maxWidth;
		float maxHeight;
		float tmp;

		//Load list item from disk if needed
		if (listTextOnly_value == true && logoFolder != null && LoadImageFromFile(logoFolder + System.IO.Path.DirectorySeparatorChar + fileName + ".png", (Texture2D)img.texture) == true)					
		{
			img.color = Color.white;

			Color color = img.color;
			color.a = listItemAlpha;
			img.color = color;	
		}
		else
		{
			img.texture = GenerateTextImage(title, (Texture2D)img.texture);	
	
			img.color = Color.HSVToRGB( listTextColor_H_value,  listTextColor_S_value,  listTextColor_V_value);
			
			Color color = img.color;
			color.a = listItemAlpha;
			img.color = color;
		}							

		//Media-ready images' dimensions
		maxWidth = 0; 
		maxHeight = 0;
			
		// The item is fitted to its texture's aspect: first at full textureHeight, then shrunk if
		// too wide. For example a 400x100 texture with height 50 gives width 200, and a width
		// limit of 150 then makes it 150x37.5.
		tmp = (float)img.texture.width / (float)img.texture.height;
		maxHeight = currentListSetting.textureHeight;
		maxWidth = maxHeight * tmp;			
			
		if (maxWidth > currentListSetting.textureWidth)
		{
			maxWidth = currentListSetting.textureWidth;
			maxHeight = maxWidth / tmp;					
		}
			
		item.GetComponent< RectTransform >().sizeDelta = new Vector2(maxWidth, maxHeight);
	}

    public override void UiElement_AmbientSoundStart()
    {
        // The ambient loops at volume_value with the clip Update last chose.
        AudioManager.instance.playThemeAmbient(currentAudioSource, volume_value, true);
    }

    public override void UiElement_AmbientSoundStop()
    {
        AudioManager.instance.stopThemeAmbient();
    }

    public override GameManager.ListSettings UiElement_GetListFormat()
    {
    	GameManager.ListSettings listTextureInfo = new GameManager.ListSettings();
		listTextureInfo.VerticalList = verticalOrientation;
        
        
        // Integer division: 7 items give Margin 2 and ColumnCount 5, and 8 items give Margin 2 and
        // ColumnCount 6.
        listTextureInfo.Margin = (activeListItems2.Length - 3) / 2;
        listTextureInfo.ColumnCount = activeListItems2.Length - 2;
        listTextureInfo.TextureHeight = currentListSetting.textureHeight;
        listTextureInfo.TextureWidth = currentListSetting.textureWidth;
        listTextureInfo.FontPath = currentListSetting.textFont;
        listTextureInfo.FontSize = currentListSetting.textSize;


        return listTextureInfo;
    }

    public void Update_Volume(float value)
    {
        AudioManager.instance.setAmbientVolume(value);

        if (Theme_Panel.activeSelf) panelScript.update_SliderVolume(value);
    }

    void HandleMudBlob()
    {
        // Clearing first kills the old tweens and destroys the previous spheres, so repeated calls
        // do not pile up blobs.
        ClearMudBlob(); //Destroy previous blobs if they were created

        //Create new blobs
        blobObjects = new List<GameObject>();
        animationSequences = new List<Sequence>();

        for (int i = 0; i < blobCount; i++)
        { 
            // disc of spawn
            Vector2 spawn = UnityEngine.Random.insideUnitCircle * spawnRadius;

            // Create MudBun sphere
            GameObject obj = new GameObject();
            obj.transform.parent = MudRendererBlobs.transform;
            MudSphere mSphere = obj.AddComponent<MudSphere>(); 
            mSphere.Blend = blobBlend;
            mSphere.Radius = blobRadius;
            obj.transform.localPosition = new Vector3(spawn.x, 0, spawn.y);                            

            // Add to list
            blobObjects.Add(obj);
            
            // Use DOTween animator
            Sequence dotweenSequence = DOTween.Sequence();
            // The same random 2-4 second pause comes before and after the rise, and is drawn once
            // per blob.
            var RanXsecondDelay = GetRandomNumber(2, 4);
            dotweenSequence.PrependInterval(RanXsecondDelay);
            // Each blob rises to local Y 0.215 over a random 20 to 50 seconds with sine easing.
            // The Yoyo loop then sinks it back, so blobs drift up and down at different paces
            // indefinitely.
            dotweenSequence.Append(obj.transform.DOLocalMoveY(0.215f, GetRandomNumber(20, 50)).SetEase(Ease.InOutSine)); 
            dotweenSequence.AppendInterval(RanXsecondDelay); 
            dotweenSequence.SetLoops(-1, LoopType.Yoyo); 

            // Save in list
            animationSequences.Add(dotweenSequence);
        }

        ((MudRenderer)MudRendererBlobs.GetComponent< MudRenderer >()).RescanBrushes();
    }

    /// <summary>
    /// Kills each tween without completing it, so the blobs stay where they are, then destroys
    /// every child of the blob parent, blob or not.
    /// </summary>
    void ClearMudBlob(){
        foreach (Sequence sq in animationSequences) //Kill animations
        {
            sq.Kill(false);
        }
        
        foreach (Transform child in MudRendererBlobs.transform) //Destroy blobs
        {
            GameObject.Destroy(child.gameObject);
        }     

        ((MudRenderer)MudRendererBlobs.GetComponent< MudRenderer >()).RescanBrushes();
    }
    
	private int GetRandomNumber(int min, int max)
	{
		// System.Random.Next excludes its upper bound, so adding 1 makes max inclusive: (2, 4) can
		// return 2, 3 or 4.
		return rdm.Next(min, max + 1);
	}

	/// <summary>
	/// Runs on prepareCompleted. It starts playback, then the screen blend fade, whose handle is
	/// kept so the next video load can stop it.
	/// </summary>
	private void UiElement_Video_Started(VideoPlayer uiElement_VideoPlayer)
    {
        uiElement_VideoPlayer.Play();
		lavaLampCoroutine = StartCoroutine(UiElement_Video_StartedCoroutine());

    	if(PreferencesManager.instance.mgPrefs.fade_music)
    	{
    		AudioManager.instance.backmusicIsFaded = true;
			AudioManager.instance.setMusicVolumeSmoothly(1f);
    	}
    }

    private IEnumerator UiElement_Video_StartedCoroutine()
    {
        // The half-second wait gives the first video frames time to reach the texture before the
        // screens blend toward them.
        yield return new WaitForSeconds(0.5f);

        float currentValue = 0;
		float targetValue = 1;
		float duration = 1.5f;
		float elapsedTime = 0f;

		while (elapsedTime < 1f)
	    {
	        yield return null;

	        // Progress grows by frame time divided by 1.5, so the blend goes from 0 to 1 over
	        // about 1.5 seconds; at 60 fps that is about 90 frames.
	        elapsedTime += Time.deltaTime / duration;
	        Screen_Mat_Unlit.SetFloat("_Blend",  Mathf.Lerp(currentValue, targetValue, elapsedTime));
	        Screen_Mat_Emissive.SetFloat("_Blend",  Mathf.Lerp(currentValue, targetValue, elapsedTime));
	    }

	    // The final assignment pins the blend at exactly 1, since the loop's last step can
	    // overshoot.
	    Screen_Mat_Unlit.SetFloat("_Blend",  targetValue);
	    Screen_Mat_Emissive.SetFloat("_Blend",  targetValue);
    }

    /// <summary>
    /// Layout snapshot of one list slot: local position, local scale and image alpha, used as
    /// default and scroll target.
    /// </summary>
    private class ListItemState
    {
        public Vector3 localPosition;
        public Vector3 localScale;
        public float alpha;
    }

}
