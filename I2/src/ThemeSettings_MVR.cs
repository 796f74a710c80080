/*
 * Drives a 3D scene theme whose settings (sky lighting and time of day, a side light, a
 * cover-textured box, a tinted television, list text colour, gamma and a colour lookup texture)
 * live in private fields and are turned into scene, post-processing and list changes by the
 * update_ methods. Setting methods called from UI controls snap or step a value, store it and call
 * the matching update_ method, which also mirrors the value onto the panel script whenever the
 * theme panel is active. Settings round-trip through a string dictionary: SetThemeSettings loads
 * defaults, overlays the dictionary, then runs ApplyThemeSettings, and GetThemeSettings writes the
 * same keys back. Overrides of the base hooks swap snaps, covers, video, music text and the clock,
 * and keep a ring of list items whose order indexList tracks and whose slot targets Snappos_list
 * holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.Video;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.AddressableAssets;
using Rewired;
using DG.Tweening;

public class ThemeSettings_MVR : ThemeSettings
{
	/// <summary>
	/// Receives mirrored values for the panel's sliders, toggles and gradients; every call to it
	/// here is guarded by Theme_Panel.activeSelf, so values changed while the panel is closed reach
	/// it only through a later update_ call.
	/// </summary>
	[Header("Custom panel script")]
	public PanelSettings_MVR panelScript;

    [Header("Custom theme elements")]
    public Material Television_Mat;
    public Text DigitsLeft;
    public Text DigitsRight;
    public GameObject TOD_rotator;
    public GameObject GameBox;
    public Material GameBox_mat;
    public Light SideLight;
    public Material Screen_Mat_Unlit;
    public Material Screen_Mat_Emissive;
    public ReflectionProbe ReflectProbe;

	/// <summary>
	/// Sentinel that no clock minute (0 to 59) can equal, so the next UiElement_Time_Update always
	/// redraws; update_Clock resets it to force a redraw after a format change.
	/// </summary>
	private int minuteLastClock = 99;
    /// <summary>
    /// Handle of the periodic reflection-probe coroutine started by EnableRealtimeLighting, kept so
    /// a later mode switch can stop it before starting or skipping a new one.
    /// </summary>
    private Coroutine tod_Coroutine = null;
    /// <summary>
    /// Handle of the video fade-in started by OnVideoPrepared, stopped when a new video request
    /// arrives so an old fade cannot keep raising the screen blend.
    /// </summary>
    private Coroutine videoClip_Coroutine = null;
    private float gameBox_Latitude = 0f;
    private float gameBox_Longitude = 0f;
    /// <summary>
    /// Held in seconds: EnableRealtimeLighting divides it by 3600 to get the sky's UTC offset in
    /// hours.
    /// </summary>
    private float gameBox_Utcoffset = 0f;
    private bool lighting_Realtime = false;
    private float tod_Timeofday;
    private bool gameBox_Show;
    private bool clock_24hours = false;
    private bool sideLight_Show = false;
    private float television_Color_H;
    private float television_Color_S;
    private float television_Color_V;
    private float listText_Hue = 0f;
    private float listText_Sat = 0f;
    private float listText_Val;
    private bool list_TextOnly = false;
    private bool list_ScrollAnimate;
    private float post_Gamma;
    private string post_Lut;
    /// <summary>
    /// Per-slot target layout for the list ring, rebuilt by SetupListMode from the active item set;
    /// slot i is where activeListItems2[indexList[i]] is tweened to on each scroll.
    /// </summary>
    private List<ThemeSettings_MVR.ItemLayout> Snappos_list = new List<ThemeSettings_MVR.ItemLayout>(); 
    /// <summary>
    /// Snapshots taken once in Start of each item set's editor layout, so SetupListMode can restore
    /// items that earlier scroll tweens moved, scaled or faded; they are indexed in the same order
    /// as the item arrays.
    /// </summary>
    private List<ThemeSettings_MVR.ItemLayout> imageItemLayouts = new List<ThemeSettings_MVR.ItemLayout>();
    private List<ThemeSettings_MVR.ItemLayout> textItemLayouts = new List<ThemeSettings_MVR.ItemLayout>();

	/// <summary>
	/// Position, scale and RawImage alpha of one list item, used both for the Start snapshots and
	/// for the per-slot scroll targets.
	/// </summary>
	private class ItemLayout
	{
		public Vector3 LocalPosition;
		public Vector3 LocalScale;
		public float Alpha;
	}

	/// <summary>
	/// Must run before SetupListMode, since that method indexes textItemLayouts and
	/// imageItemLayouts by item number and would go out of range on empty lists.
	/// </summary>
	protected override void Start ()
	{
		base.Start ();
		for (int i = 0; i < listItems_Text.Length; i++) {
			textItemLayouts.Add(new ThemeSettings_MVR.ItemLayout() 
			{
				LocalPosition = listItems_Text[i].transform.localPosition,
				LocalScale = listItems_Text[i].transform.localScale,
				Alpha = ((Graphic)listItems_Text[i].GetComponent<RawImage>()).color.a
			});
		}
		for (int i = 0; i < listItems_Image.Length; i++) {
			imageItemLayouts.Add(new ThemeSettings_MVR.ItemLayout() 
			{
				LocalPosition = listItems_Image[i].transform.localPosition,
				LocalScale = listItems_Image[i].transform.localScale,
				Alpha = ((Graphic)listItems_Image[i].GetComponent<RawImage>()).color.a
			});
		}
		// OnVideoPrepared is the second half of the video path: UiElement_Vid_UpdtCoroutine only
		// calls Prepare, and playback starts from this event.
		this.uiElement_VideoPlayer.prepareCompleted += new VideoPlayer.EventHandler(this.OnVideoPrepared);
		Screen_Mat_Emissive.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;
		// Tiling and offsets on the box and both screen materials are reset to identity, so both
		// screen texture slots start unscaled until UiElement_Snap_UpdtCoroutine sets new values
		// for _MainTex.
		GameBox_mat.SetTextureScale("_MainTex", new Vector2(1.0f, 1.0f));
		GameBox_mat.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
		Screen_Mat_Unlit.SetTextureScale("_MainTex", new Vector2(1.0f, 1.0f));
		Screen_Mat_Unlit.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
		Screen_Mat_Unlit.SetTextureScale("_Texture2", new Vector2(1.0f, 1.0f));
		Screen_Mat_Unlit.SetTextureOffset("_Texture2", new Vector2(0.0f, 0.0f));
		Screen_Mat_Emissive.SetTextureScale("_MainTex", new Vector2(1.0f, 1.0f));
		Screen_Mat_Emissive.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
		Screen_Mat_Emissive.SetTextureScale("_Texture2", new Vector2(1.0f, 1.0f));
		Screen_Mat_Emissive.SetTextureOffset("_Texture2", new Vector2(0.0f, 0.0f));
	}

    /// <summary>
    /// Rebuilds the list for the current list_TextOnly value: pooled textures are released, the
    /// chosen item set is put back to its Start layout and its canvas alone is enabled, then every
    /// item gets a fresh pooled texture while indexList is reset to identity order (0, 1, 2, ...)
    /// and Snappos_list is rebuilt from the restored layouts.
    /// </summary>
    private IEnumerator SetupListMode()
    {
		ReleasePooledTextures();
		// When list_TextOnly is false the text item set, text canvas and textModeSettings are
		// used; when true, the image set, image canvas and imageModeSettings.
		if (this.list_TextOnly == false)
		{
			for (int i = 0; i < listItems_Text.Length; i++)
			{
				listItems_Text[i].transform.localPosition = textItemLayouts[i].LocalPosition;
				listItems_Text[i].transform.localScale = textItemLayouts[i].LocalScale;
				Color color = Color.white;
				color.a = textItemLayouts[i].Alpha;
				((Graphic)listItems_Text[i].GetComponent<RawImage>()).color = color;
			}
			Canvas_List_Text.enabled = true;
			Canvas_List_Image.enabled = false;
			activeListItems2 = listItems_Text;
			currentListSetting = textModeSettings;
		}
		else
		{
			for (int i = 0; i < listItems_Image.Length; i++)
			{
				listItems_Image[i].transform.localPosition = imageItemLayouts[i].LocalPosition;
				listItems_Image[i].transform.localScale = imageItemLayouts[i].LocalScale;
				Color color = Color.white;
				color.a = imageItemLayouts[i].Alpha;
				((Graphic)listItems_Image[i].GetComponent<RawImage>()).color = color;
			}
			Canvas_List_Text.enabled = false;
			Canvas_List_Image.enabled = true;
			activeListItems2 = listItems_Image;
			currentListSetting = imageModeSettings;
		}
		// Identity order means item i starts in slot i; UiElement_Scroll later rotates this list
		// rather than moving entries in activeListItems2.
		indexList = new List<int>();
		Snappos_list = new List<ThemeSettings_MVR.ItemLayout>();
		for (int i = 0; i < activeListItems2.Length; i++)
		{
			activeListItems2[i].GetComponent<RawImage>().texture = GetPooledTexture();
			indexList.Add(i);
			Snappos_list.Add(new ThemeSettings_MVR.ItemLayout() 
			{
				LocalPosition = activeListItems2[i].transform.localPosition,
				LocalScale = activeListItems2[i].transform.localScale,
				Alpha = ((Graphic)activeListItems2[i].GetComponent<RawImage>()).color.a
			});
		}
		// Waiting one frame lets callers that yield on this method see the canvas switch take
		// effect before they continue.
		yield return null;
    }

	public void Set_ScrollAnimate_OnOff(bool lit)
	{
		list_ScrollAnimate = lit;
		update_ToogleAnimate();
	}

	public void Set_UseImage_OnOff(bool lit)
	{
		// The mode change runs as a coroutine, while the list-format refresh is invoked right away
		// on this call.
		StartCoroutine(SetTextOnlyMode(lit));
		this.UpdateListFormat.Invoke();
	}
	/// <summary>
	/// Shared by the toggle and by ApplyThemeSettings; the panel toggle is updated only after
	/// SetupListMode has finished.
	/// </summary>
	private IEnumerator SetTextOnlyMode(bool lit)
	{
		this.list_TextOnly = lit;
		yield return this.SetupListMode();
		if (this.Theme_Panel.activeSelf)
			this.panelScript.update_ToogleTextOnly(this.list_TextOnly);
		yield break;
	}

	public void Set_ListText_H(float val)
	{
		// Snaps a slider value to steps of 0.02; for example 0.345 gives 17.25 steps, rounded to
		// 17, so 0.34 is stored.
		this.listText_Hue = Mathf.Round(val / 0.02f) * 0.02f;
		update_ListText();
	}

	/// <summary>
	/// Stepping down only happens from 0.02 or more, so the hue stops at 0; the rounding to two
	/// decimals keeps repeated float subtraction from drifting off the 0.02 grid.
	/// </summary>
	public void Set_ListText_H_Minus()
	{
		if (this.listText_Hue >= 0.02f)
			this.listText_Hue = GameManager.instance.RoundTo2Decimals(this.listText_Hue - 0.02f);
		update_ListText();
	}

	public void Set_ListText_H_Plus()
	{
		// Stepping up is allowed from 0.98 or less, so the highest value reached is 1.0.
		if (this.listText_Hue <= 0.98f)
			this.listText_Hue = GameManager.instance.RoundTo2Decimals(this.listText_Hue + 0.02f);
		update_ListText();
	}

	public void Set_ListText_S(float val)
	{
		// Saturation and value use steps of 0.04, so the buttons walk 0, 0.04, ... 0.96, 1.0 and
		// the slider snaps to the same grid.
		this.listText_Sat = Mathf.Round(val / 0.04f) * 0.04f;
		update_ListText();
	}

	public void Set_ListText_S_Minus()
	{
		if (this.listText_Sat >= 0.04f)
			this.listText_Sat = GameManager.instance.RoundTo2Decimals(this.listText_Sat - 0.04f);
		update_ListText();
	}

	public void Set_ListText_S_Plus()
	{
		if (this.listText_Sat <= 0.96f)
			this.listText_Sat = GameManager.instance.RoundTo2Decimals(this.listText_Sat + 0.04f);
		update_ListText();
	}

	public void Set_ListText_V(float val)
	{
		this.listText_Val = Mathf.Round(val / 0.04f) * 0.04f;
		update_ListText();
	}

	public void Set_ListText_V_Minus()
	{
		if (this.listText_Val >= 0.04f)
			this.listText_Val = GameManager.instance.RoundTo2Decimals(this.listText_Val - 0.04f);
		update_ListText();
	}

	public void Set_ListText_V_Plus()
	{
		if (this.listText_Val <= 0.96f)
			this.listText_Val = GameManager.instance.RoundTo2Decimals(this.listText_Val + 0.04f);
		update_ListText();
	}

	public void Set_Gamma(float val)
	{
		// Slider gamma snaps to steps of 0.1; the buttons below keep it between 0.5 and 1.5.
		this.post_Gamma = Mathf.Round(val / 0.1f) * 0.1f;
		this.update_Gamma(this.post_Gamma);
	}

	public override void Set_Gamma_Minus()
	{
		// Minus acts only from 0.6 up, so one step from 0.6 gives 0.5 and a further press does
		// nothing; unlike the list text buttons, nothing is refreshed when the limit is hit.
		if (this.post_Gamma >= 0.6f)
		{
			this.post_Gamma = GameManager.instance.RoundTo2Decimals(this.post_Gamma - 0.1f);
			this.update_Gamma(this.post_Gamma);
		}
	}

	public override void Set_Gamma_Plus()
	{
		// Plus acts only up to 1.4, so 1.4 steps to 1.5 and stops there.
		if (this.post_Gamma <= 1.4f)
		{
			this.post_Gamma = GameManager.instance.RoundTo2Decimals(this.post_Gamma + 0.1f);
			this.update_Gamma(this.post_Gamma);
		}
	}

	public void Set_Lut_Select()
	{
		PanelManager.instance.openPanel("VisualEffects");
	}

	/// <summary>
	/// Choosing a lookup texture also resets gamma to 1, which update_Gamma turns into a zero
	/// fourth component.
	/// </summary>
	public override void Set_LUT(string val)
	{
		this.post_Lut = val;
		this.update_Lut(this.post_Lut);
		this.post_Gamma = 1f;
		this.update_Gamma(this.post_Gamma);
	}

	public void Set_Preset_01()
	{
		// Presets only fill the setting fields; the scene changes when the UpdateThemeSettings
		// coroutine from the base class runs.
		GetDefaultSettings();
		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_Preset_02()
	{        
        // Location fields are zeroed but lighting_Realtime is false, so EnableManualLighting is
        // used and these values do not feed the sky.
        gameBox_Latitude = 0f;
        gameBox_Longitude = 0f;
        gameBox_Utcoffset = 0f;
        lighting_Realtime = false;
        tod_Timeofday = 9f;
        gameBox_Show = true;
        clock_24hours = false;
        sideLight_Show = false;
        // With saturation 1 and value 1 this hue gives a saturated television colour; presets 3
        // and 4 keep the hue but set saturation 0, which turns HSVToRGB into plain white.
        television_Color_H = 0.0745098f;
        television_Color_S = 1f;
        television_Color_V = 1f;
        listText_Hue = 0f;
        listText_Sat = 0f;
        listText_Val = 1f;
        list_TextOnly = false;
        list_ScrollAnimate = true;
        post_Gamma = 1.1f;
        post_Lut = "none";

        StartCoroutine(UpdateThemeSettings());
	}

	public void Set_Preset_03()
	{
        gameBox_Latitude = 0f;
        gameBox_Longitude = 0f;
        gameBox_Utcoffset = 0f;
        lighting_Realtime = false;
        tod_Timeofday = 7.5f;
        gameBox_Show = true;
        clock_24hours = false;
        sideLight_Show = false;
        television_Color_H = 0.0745098f;
        television_Color_S = 0f;
        television_Color_V = 1f;
        listText_Hue = 0f;
        listText_Sat = 0f;
        listText_Val = 1f;
        list_TextOnly = false;
        list_ScrollAnimate = true;
        post_Gamma = 0.8f;
        post_Lut = "Sandywestern";

		StartCoroutine(UpdateThemeSettings());
	}

    public void Set_Preset_04()
	{
        gameBox_Latitude = 0f;
        gameBox_Longitude = 0f;
        gameBox_Utcoffset = 0f;
        lighting_Realtime = false;
        tod_Timeofday = 5f;
        gameBox_Show = true;
        clock_24hours = false;
        sideLight_Show = true;
        television_Color_H = 0.0745098f;
        television_Color_S = 0f;
        television_Color_V = 1f;
        listText_Hue = 0f;
        listText_Sat = 0f;
        listText_Val = 1f;
        list_TextOnly = false;
        list_ScrollAnimate = true;
        post_Gamma = 0.8f;
        post_Lut = "Sandywestern";

		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_TOD_AutoManual(bool lit)
	{
		this.lighting_Realtime = lit;
		update_TimeOfDayMode();
	}

	public void Set_GameBox_OnOff(bool lit)
	{
		this.gameBox_Show = lit;
		update_GameBox();
	}

	public void Set_Clock24Hours_OnOff(bool lit)
	{
		this.clock_24hours = lit;
		update_Clock();
	}

	public void Set_SideLight_OnOff(bool lit)
	{
		this.sideLight_Show = lit;
		update_SideLight();
	}

	public void Set_TimeOfDay(float val)
	{
		// Slider time snaps to half hours, for example 7.3 becomes 14.6 steps, rounded to 15,
		// stored as 7.5; the slider path applies no range limit.
		this.tod_Timeofday = Mathf.Round(val / 0.5f) * 0.5f;
		update_TimeOfDay();
	}

	public void Set_TimeOfDay_Minus()
	{
		// The buttons keep manual time between 4 and 11 in half-hour steps: 4.5 can drop to 4, and
		// 10.5 can rise to 11.
		if (this.tod_Timeofday > 4)
		{
			this.tod_Timeofday -= 0.5f;
			update_TimeOfDay();
		}
	}

	public void Set_TimeOfDay_Plus()
	{
		if (this.tod_Timeofday < 11)
		{
			this.tod_Timeofday += 0.5f;
			update_TimeOfDay();
		}
	}

	public void Set_TvColor_H(float val)
	{
		// Television hue, saturation and value follow the same grids and button limits as the list
		// text colour (0.02 for hue, 0.04 for the others, 0 to 1).
		this.television_Color_H = Mathf.Round(val / 0.02f) * 0.02f;
		update_TelevisionColor();
	}

	public void Set_TvColor_H_Minus()
	{
		if (this.television_Color_H >= 0.02f)
			this.television_Color_H = GameManager.instance.RoundTo2Decimals(this.television_Color_H - 0.02f);
		update_TelevisionColor();
	}

	public void Set_TvColor_H_Plus()
	{
		if (this.television_Color_H <= 0.98f)
			this.television_Color_H = GameManager.instance.RoundTo2Decimals(this.television_Color_H + 0.02f);
		update_TelevisionColor();
	}

	public void Set_TvColor_S(float val)
	{
		this.television_Color_S = Mathf.Round(val / 0.04f) * 0.04f;
		update_TelevisionColor();
	}

	public void Set_TvColor_S_Minus()
	{
		if (this.television_Color_S >= 0.04f)
			this.television_Color_S = GameManager.instance.RoundTo2Decimals(this.television_Color_S - 0.04f);
		update_TelevisionColor();
	}

	public void Set_TvColor_S_Plus()
	{
		if (this.television_Color_S <= 0.96f)
			this.television_Color_S = GameManager.instance.RoundTo2Decimals(this.television_Color_S + 0.04f);
		update_TelevisionColor();
	}

	public void Set_TvColor_V(float val)
	{
		this.television_Color_V = Mathf.Round(val / 0.04f) * 0.04f;
		update_TelevisionColor();
	}

	public void Set_TvColor_V_Minus()
	{
		if (this.television_Color_V >= 0.04f)
			this.television_Color_V = GameManager.instance.RoundTo2Decimals(this.television_Color_V - 0.04f);
		update_TelevisionColor();
	}

	public void Set_TvColor_V_Plus()
	{
		if (this.television_Color_V <= 0.96f)
			this.television_Color_V = GameManager.instance.RoundTo2Decimals(this.television_Color_V + 0.04f);
		update_TelevisionColor();
	}

	/// <summary>
	/// Sends the panel the current list text HSV plus the two end colours of each gradient:
	/// saturation runs from S=0 to S=1 and value from V=0 to V=1, each with the other two
	/// components held.
	/// </summary>
	private void update_ListTextPanel()
	{
		if (this.Theme_Panel.activeSelf)
		{
			this.panelScript.update_SliderListText(new Vector3(this.listText_Hue, this.listText_Sat, this.listText_Val));
			this.panelScript.update_ListText_MaterialSat(new Vector3(this.listText_Hue, 0f, this.listText_Val), new Vector3(this.listText_Hue, 1f, this.listText_Val));
			this.panelScript.update_ListText_MaterialVal(new Vector3(this.listText_Hue, this.listText_Sat, 0f), new Vector3(this.listText_Hue, this.listText_Sat, 1f));
		}
	}

	/// <summary>
	/// The text colour itself is applied when list items are regenerated, since UpdateListItem
	/// reads the listText_ fields; invoking UpdateListFormat is what triggers that refresh here.
	/// </summary>
	private void update_ListText()
	{
		this.update_ListTextPanel();
		this.UpdateListFormat.Invoke();
	}

	private void update_GameBox()
	{
		if (this.gameBox_Show == true)
			GameBox.GetComponent<Renderer>().enabled = true;
		else
			GameBox.GetComponent<Renderer>().enabled = false;
		if (this.Theme_Panel.activeSelf)
			this.panelScript.update_ToogleDisplayBox(this.gameBox_Show);
	}

	private void update_Clock()
	{		
		// Without this reset the clock would keep its old format until the minute changes, because
		// UiElement_Time_Update skips same-minute calls.
		this.minuteLastClock = 99;
		UiElement_Time_Update(DateTime.Now);
		if (this.Theme_Panel.activeSelf)
			this.panelScript.update_ToogleClockFormat(this.clock_24hours);
	}

	private void update_TimeOfDayMode()
	{
		// Realtime mode drives the sky from the clock and saved location; manual mode pins the
		// date and uses tod_Timeofday.
		if (this.lighting_Realtime == true)
			this.EnableRealtimeLighting();
		else
			this.EnableManualLighting();
		if (this.Theme_Panel.activeSelf)
		{
			this.panelScript.update_ToogleRealtime(this.lighting_Realtime);
			this.panelScript.update_ButtsIllum(this.lighting_Realtime);
		}
	}

	private void update_SideLight()
	{
		if (this.sideLight_Show)
			SideLight.GetComponent<Light>().enabled = true;
		else
			SideLight.GetComponent<Light>().enabled = false;
		// Each call starts its own untracked three-second probe refresh so reflections pick up the
		// light change.
		StartCoroutine(this.RefreshReflectionProbe());
		if (this.Theme_Panel.activeSelf)
			this.panelScript.update_ToogleSideLight(this.sideLight_Show);
	}

	private void update_ToogleAnimate()
	{
		if (this.Theme_Panel.activeSelf)
			this.panelScript.update_ToogleAnimate(this.list_ScrollAnimate);
	}

	private void update_Gamma(float gamma)
	{
		// The stored gamma is sent as an offset in the fourth component, so 1.1 becomes 0.1 and
		// 0.8 becomes -0.2.
		colorGrading.gamma.Override(new Vector4(1.0f, 1.0f, 1.0f, gamma - 1.0f)); 
		if (this.Theme_Panel.activeSelf)
			this.panelScript.update_SliderGamma(gamma);
	}

	private void update_Lut(string val)
	{
		// The string "none" clears the lookup texture; any other name becomes an Addressables
		// address under the Luts folder with a .png extension.
		if (val == "none")
			colorGrading.ldrLut.Override(null);
		else
			Addressables.LoadAssetAsync<Texture2D>("Assets/Bitmaps/Luts/" + val + ".png").Completed += this.OnLutLoaded;
		if (this.Theme_Panel.activeSelf)
			this.panelScript.update_TextLutSelected(val);
	}
	private void OnLutLoaded(AsyncOperationHandle<Texture2D> handle)
	{
		// A failed load leaves the previous lookup texture in place.
		if (handle.OperationException != null)
			return;
		Texture2D result = handle.Result;
		colorGrading.ldrLut.Override(result);
	}

	private void LoadLocation()
	{
		// Expects three entries in the order latitude, longitude, UTC offset in seconds.
		float[] latLongUTC = GameManager.instance.GetLatLongUTC();
		gameBox_Latitude = latLongUTC[0];
		gameBox_Longitude = latLongUTC[1];
		gameBox_Utcoffset = latLongUTC[2];
	}

	private void EnableManualLighting()
	{
		// Stopping time progression and FaceSun fixes the sun to tod_Timeofday on 21 June at
		// latitude and longitude 0, with the rotator at a fixed yaw of 235 degrees.
		TOD_Sky.Instance.Components.TimeController.ProgressTime = false;
		TOD_rotator.GetComponent<FaceSun>().enabled = false;
		TOD_Sky.Instance.World.Latitude = 0f;
		TOD_Sky.Instance.World.Longitude = 0f;
		TOD_Sky.Instance.World.UTC = 0f;
		TOD_Sky.Instance.Cycle.Day = 21;
		TOD_Sky.Instance.Cycle.Month = 6;
		TOD_rotator.transform.localEulerAngles = new Vector3(0f, 235f, 0f);
		// The periodic probe refresh of realtime mode is stopped here, and update_TimeOfDay starts
		// a single three-second refresh instead.
		if (this.tod_Coroutine != null)
			StopCoroutine(this.tod_Coroutine);
		update_TimeOfDay();
	}

	private void update_TimeOfDay()
	{
		// Changing the hour moves the sky, so the reflection probe is re-rendered for the next
		// three seconds.
		TOD_Sky.Instance.Cycle.Hour = this.tod_Timeofday;
		StartCoroutine(RefreshReflectionProbe());
		if (this.Theme_Panel.activeSelf)
			this.panelScript.update_SliderTime(this.tod_Timeofday);
	}

	private IEnumerator RefreshReflectionProbe()
	{
		// Renders the probe once per frame until about three seconds of frame time have passed, so
		// reflections follow lighting that keeps changing over those frames.
		float timerEmission = 0f;
		while (timerEmission < 3f)
		{
			timerEmission += Time.deltaTime;
			ReflectProbe.RenderProbe();
			yield return null;
		}
		yield break;
	}

	private IEnumerator RefreshReflectionProbePeriodically()
	{
		float timerEmission = 0f;
		while (timerEmission < 3f)
		{
			timerEmission += Time.deltaTime;
			ReflectProbe.RenderProbe();
			yield return null;
		}
		// After the first three seconds the probe is rendered once, then once every 60 seconds,
		// until StopCoroutine ends this loop on a mode change.
		while (true)
		{
			yield return null;
			ReflectProbe.RenderProbe();
			yield return new WaitForSeconds(60f);
		}
	}

	private void EnableRealtimeLighting()
	{
		TOD_Sky.Instance.Components.TimeController.ProgressTime = true;
		TOD_rotator.GetComponent<FaceSun>().enabled = true;
		TOD_Sky.Instance.World.Latitude = gameBox_Latitude;
		TOD_Sky.Instance.World.Longitude = gameBox_Longitude;
		// The offset is stored in seconds, so 7200 becomes a UTC offset of 2 hours.
		TOD_Sky.Instance.World.UTC = (gameBox_Utcoffset / 3600f);
		// The sky is set to the local clock's current hour and date; with ProgressTime on, the
		// time controller advances it from there.
		TOD_Sky.Instance.Cycle.Hour = Convert.ToSingle(DateTime.Now.TimeOfDay.TotalHours);
		TOD_Sky.Instance.Cycle.Day = DateTime.Now.Day;
		TOD_Sky.Instance.Cycle.Month = DateTime.Now.Month;
		if (this.tod_Coroutine != null)
			StopCoroutine(this.tod_Coroutine);
		this.tod_Coroutine = StartCoroutine(RefreshReflectionProbePeriodically());
	}

	private void update_TelevisionColor()
	{
		// HSV components are 0 to 1; for example S=0 with V=1 gives white for any hue.
		Television_Mat.color = Color.HSVToRGB(this.television_Color_H, this.television_Color_S, this.television_Color_V);
		if (this.Theme_Panel.activeSelf)
		{
			this.panelScript.update_SliderTelevision(new Vector3(this.television_Color_H, this.television_Color_S, this.television_Color_V));
			this.panelScript.update_MaterialSat(new Vector3(this.television_Color_H, 0f, this.television_Color_V), new Vector3(this.television_Color_H, 1f, this.television_Color_V));
			this.panelScript.update_MaterialVal(new Vector3(this.television_Color_H, this.television_Color_S, 0f), new Vector3(this.television_Color_H, this.television_Color_S, 1f));
		}
	}

	public override IEnumerator SetThemeSettings(Dictionary<string, string> setDict)
	{
		// Defaults are loaded first, so a key missing from the dictionary keeps its default rather
		// than the value from the previous theme.
		this.GetDefaultSettings();
		string latitude;
		if (setDict.TryGetValue("Latitude", out latitude))
			this.gameBox_Latitude = Convert.ToSingle(latitude, CultureInfo.InvariantCulture);
		string longitude;
		if (setDict.TryGetValue("Longitude", out longitude))
			this.gameBox_Longitude = Convert.ToSingle(longitude, CultureInfo.InvariantCulture);
		string utcOffset;
		if (setDict.TryGetValue("Utcoffset", out utcOffset))
			this.gameBox_Utcoffset = Convert.ToSingle(utcOffset, CultureInfo.InvariantCulture);
		string realtime;
		if (setDict.TryGetValue("Lighting_Realtime", out realtime))
			this.lighting_Realtime = Convert.ToBoolean(realtime);
		string timeOfDay;
		if (setDict.TryGetValue("Timeofday", out timeOfDay))
			this.tod_Timeofday = Convert.ToSingle(timeOfDay, CultureInfo.InvariantCulture);
		string boxShow;
		if (setDict.TryGetValue("Box_Show", out boxShow))
			this.gameBox_Show = Convert.ToBoolean(boxShow);
		string clock24;
		if (setDict.TryGetValue("Clock_24hours", out clock24))
			this.clock_24hours = Convert.ToBoolean(clock24);
		string sideLight;
		if (setDict.TryGetValue("Sidelight_Show", out sideLight))
			this.sideLight_Show = Convert.ToBoolean(sideLight);
		string tvHue;
		if (setDict.TryGetValue("Television_Color_H", out tvHue))
			this.television_Color_H = Convert.ToSingle(tvHue, CultureInfo.InvariantCulture);
		string tvSat;
		if (setDict.TryGetValue("Television_Color_S", out tvSat))
			this.television_Color_S = Convert.ToSingle(tvSat, CultureInfo.InvariantCulture);
		string tvVal;
		if (setDict.TryGetValue("Television_Color_V", out tvVal))
			this.television_Color_V = Convert.ToSingle(tvVal, CultureInfo.InvariantCulture);
		string textHue;
		if (setDict.TryGetValue("ListText_Hue", out textHue))
			this.listText_Hue = Convert.ToSingle(textHue, CultureInfo.InvariantCulture);
		string textSat;
		if (setDict.TryGetValue("ListText_Sat", out textSat))
			this.listText_Sat = Convert.ToSingle(textSat, CultureInfo.InvariantCulture);
		string textVal;
		if (setDict.TryGetValue("ListText_Val", out textVal))
			this.listText_Val = Convert.ToSingle(textVal, CultureInfo.InvariantCulture);
		string textOnly;
		if (setDict.TryGetValue("List_TextOnly", out textOnly))
			this.list_TextOnly = Convert.ToBoolean(textOnly);
		string scrollAnimate;
		if (setDict.TryGetValue("List_ScrollAnimate", out scrollAnimate))
			this.list_ScrollAnimate = Convert.ToBoolean(scrollAnimate);
		string gamma;
		if (setDict.TryGetValue("Gamma", out gamma))
			this.post_Gamma = Convert.ToSingle(gamma, CultureInfo.InvariantCulture);
		string lut;
		if (setDict.TryGetValue("Lut", out lut))
			this.post_Lut = lut;
		// ApplyThemeSettings begins by calling LoadLocation, so the latitude, longitude and offset
		// read above are replaced by the values from GameManager before any lighting uses them.
		yield return StartCoroutine(ApplyThemeSettings());
		yield break;
	}

	public override Dictionary<string, string> GetThemeSettings()
	{
		// Writes the same keys SetThemeSettings reads, with invariant-culture numbers and
		// "True"/"False" booleans, so the dictionary round-trips; Lut is stored as the raw name.
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("Latitude", Convert.ToString(gameBox_Latitude, CultureInfo.InvariantCulture));
		dictionary.Add("Longitude", Convert.ToString(gameBox_Longitude, CultureInfo.InvariantCulture));
		dictionary.Add("Utcoffset", Convert.ToString(gameBox_Utcoffset, CultureInfo.InvariantCulture));
		dictionary.Add("Lighting_Realtime", Convert.ToString(lighting_Realtime, CultureInfo.InvariantCulture));
		dictionary.Add("Timeofday", Convert.ToString(tod_Timeofday, CultureInfo.InvariantCulture));
		dictionary.Add("Box_Show", Convert.ToString(gameBox_Show, CultureInfo.InvariantCulture));
		dictionary.Add("Clock_24hours", Convert.ToString(clock_24hours, CultureInfo.InvariantCulture));
		dictionary.Add("Sidelight_Show", Convert.ToString(sideLight_Show, CultureInfo.InvariantCulture));
		dictionary.Add("Television_Color_H", Convert.ToString(television_Color_H, CultureInfo.InvariantCulture));
		dictionary.Add("Television_Color_S", Convert.ToString(television_Color_S, CultureInfo.InvariantCulture));
		dictionary.Add("Television_Color_V", Convert.ToString(television_Color_V, CultureInfo.InvariantCulture));
		dictionary.Add("ListText_Hue", Convert.ToString(listText_Hue, CultureInfo.InvariantCulture));
		dictionary.Add("ListText_Sat", Convert.ToString(listText_Sat, CultureInfo.InvariantCulture));
		dictionary.Add("ListText_Val", Convert.ToString(listText_Val, CultureInfo.InvariantCulture));
		dictionary.Add("List_TextOnly", Convert.ToString(list_TextOnly, CultureInfo.InvariantCulture));
		dictionary.Add("List_ScrollAnimate", Convert.ToString(list_ScrollAnimate, CultureInfo.InvariantCulture));
		dictionary.Add("Gamma", Convert.ToString(post_Gamma, CultureInfo.InvariantCulture));
		dictionary.Add("Lut", post_Lut);
		return dictionary;
	}

	/// <summary>
	/// Only fills the fields; nothing changes on screen until an apply step such as
	/// ApplyThemeSettings runs.
	/// </summary>
	public void GetDefaultSettings()
	{
		this.gameBox_Latitude = 0f;
		this.gameBox_Longitude = 0f;
		this.gameBox_Utcoffset = 0f;
		this.lighting_Realtime = true;
		this.tod_Timeofday = 6f;
		this.gameBox_Show = true;
		this.clock_24hours = false;
		this.sideLight_Show = true;
		this.television_Color_H = 0f;
		this.television_Color_S = 0f;
		this.television_Color_V = 1f;
		this.listText_Hue = 0f;
		this.listText_Sat = 0f;
		this.listText_Val = 1f;
		this.list_TextOnly = false;
		this.list_ScrollAnimate = true;
		this.post_Gamma = 1f;
		this.post_Lut = "none";
	}

	public override IEnumerator ApplyThemeSettings()
	{
		// Waiting for the end of the frame lets the scene finish its current frame before the
		// settings are applied.
		yield return new WaitForEndOfFrame();
		// Location must be loaded before update_TimeOfDayMode, because realtime lighting reads the
		// three location fields.
		this.LoadLocation();
		this.update_TimeOfDayMode();
		this.update_GameBox();
		this.update_Clock();
		this.update_SideLight();
		// The list is rebuilt and awaited before later steps, so the list panel state below
		// follows the final item set.
		yield return StartCoroutine(SetTextOnlyMode(list_TextOnly));
		this.update_ToogleAnimate();
		this.update_TelevisionColor();
		this.update_ListTextPanel();
		this.update_Gamma(this.post_Gamma);
		this.update_Lut(this.post_Lut);
		yield break;
	}

	public override void UiElement_Music_Update(GameManager.MusicInfo songInfo)
	{
		if (this.uiElement_Music == null)
			return;
		if (songInfo == null)
			return;
			
		// Completing any running music tweens first snaps their targets to their end values and
		// runs their callbacks, so a quick song change starts from a settled state.
		DOTween.Complete("Music_Update_CoverFade");
		DOTween.Complete("Music_Update_Completed");
		DOTween.Complete("Music_Update");
		Sequence sequence = DOTween.Sequence(); sequence.SetId("Music_Update");
		// The new text and cover are applied only after the hide animation (pivot up, cover down
		// 15 units and faded out over one second) has finished.
		sequence.OnComplete(delegate ()
		{
			ApplySongInfo(songInfo);
		});
		sequence.Join(uiElement_Music.rectTransform.DOPivotY(1f, 1f).SetEase(Ease.Linear));
		sequence.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(-15f, 1f).SetEase(Ease.Linear));
		sequence.Join(uiElement_AudioCover.DOColor(transparentWhite, 1f).SetEase(Ease.Linear));
		sequence.Play();
	}

	private void ApplySongInfo(GameManager.MusicInfo songInfo)
	{
		// The spectrum is shown unless the music source preference is the string "None".
		uiElement_AudioSpectrum.enabled = (PreferencesManager.instance.mgPrefs.music_source == "None" ? false : true);
		uiElement_Music.text = this.JoinWithSeparator(songInfo.Artist, songInfo.Title);
		uiElement_AudioCover.sprite = songInfo.Cover;
		Sequence sequence = DOTween.Sequence(); sequence.SetId("Music_Update_Completed");
		sequence.OnComplete(delegate ()
		{
			this.OnSongInfoShown();
		});
		sequence.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(0f, 1f).SetEase(Ease.Linear));
		// The cover fades back to white only when album art is not set to "Never" and the song has
		// a cover; otherwise it stays transparent from the hide step.
		if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "Never" && songInfo.Cover != null)
			sequence.Join(uiElement_AudioCover.DOColor(Color.white, 1f).SetEase(Ease.InQuad));
		sequence.Join(uiElement_Music.rectTransform.DOPivotY(0f, 1f).SetEase(Ease.Linear));
		// The show animation starts half a second after the content swap.
		sequence.SetDelay(0.5f);
		sequence.Play();
	}

	private void OnSongInfoShown()
	{
		FadeCoverDelayed();
	}

	private void FadeCoverDelayed() // Delay cover fade
	{
		// Only the "5sec" album-art preference schedules a fade-out, five seconds after the cover
		// was shown.
		if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "5sec")
			return;
		Sequence sequence = DOTween.Sequence(); sequence.SetId("Music_Update_CoverFade");
		sequence.Join(uiElement_AudioCover.DOColor(transparentWhite, 1f).SetEase(Ease.Linear));
		sequence.SetDelay(5f);
		sequence.Play();
	}

	public override void UiElement_Time_Update(DateTime time)
	{		
		// Redraws happen at most once per minute value; the same minute in a different hour is
		// skipped too until the minute changes.
		if (time.Minute == this.minuteLastClock)
			return;
		this.minuteLastClock = time.Minute;
		// The % prefix makes H or h a single custom format, giving the hour without a leading zero
		// in 24- or 12-hour form, for example 9 or 21.
		DigitsLeft.text = time.ToString(this.clock_24hours ? "%H" : "%h");
		// Minutes are padded to two digits, so 5 becomes "05".
		DigitsRight.text = time.Minute.ToString("00.##");
	}

	public override IEnumerator UiElement_Snap_UpdtCoroutine(string snapPath)
	{
		// Both screens first show only the snap: _Blend is set to 0 here and FadeInVideo raises it
		// once a video is ready.
		yield return new WaitForSeconds(0.25f);
		Screen_Mat_Unlit.SetFloat("_Blend", 0f);
		Screen_Mat_Emissive.SetFloat("_Blend", 0f);
		bool useFallback = false;
		// A null path or a failed load into pixelTextureA switches to the NoSnap texture, and the
		// ratios below come from whichever texture is shown.
		if (snapPath == null)
			useFallback = true;
        else if (!this.LoadImageFromFile(snapPath, this.pixelTextureA))
			useFallback = true;
		float scaleX = 1f;
		float scaleY = 1f;
		float offsetX = 0f;
		float offsetY = 0f;
		float ratioWidth = 1f;
		float ratioHeight = 1f;
		if (useFallback)
		{
			ratioWidth = this.NoSnap.width / 640f;
			ratioHeight = this.NoSnap.height / 480f;
		}
		else
		{
			ratioWidth = this.pixelTextureA.width / 640f;
			ratioHeight = this.pixelTextureA.height / 480f;
		}
		// The image is fitted to a 640x480 frame by stretching the tiling on the longer relative
		// axis and centring it. For example, a 1280x480 snap gives a width ratio of 2 and a height
		// ratio of 1, so the y scale becomes 2 and the y offset becomes -0.5.
		if (ratioHeight > ratioWidth)
		{
			// The other branch fits narrow images: a 480x480 snap gives ratios 0.75 and 1, so the
			// x scale becomes 1.333 and the x offset -0.1667.
			scaleX = ratioHeight / ratioWidth;
			offsetX = (1f - scaleX) / 2f;
		}
		else
		{
			scaleY = ratioWidth / ratioHeight;
			offsetY = (1f - scaleY) / 2f;
		}

		if (useFallback)
		{
			Screen_Mat_Unlit.SetTexture("_MainTex", NoSnap);
			Screen_Mat_Emissive.SetTexture("_MainTex", NoSnap);
		}
		else
		{
			Screen_Mat_Unlit.SetTexture("_MainTex", pixelTextureA);
			Screen_Mat_Emissive.SetTexture("_MainTex", pixelTextureA);
		}

		Screen_Mat_Unlit.SetTextureScale("_MainTex", new Vector2(scaleX, scaleY));
		Screen_Mat_Unlit.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
		Screen_Mat_Emissive.SetTextureScale("_MainTex", new Vector2(scaleX, scaleY));
		Screen_Mat_Emissive.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
		yield break;
	}

	public override IEnumerator UiElement_Cover_UpdtCoroutine(string coverPath)
	{
		yield return new WaitForSeconds(0.25f);
		bool useFallback = false;
		// An empty or null path, or a failed load into placeholderTextureA, shows NoCover instead.
		if (string.IsNullOrEmpty(coverPath))
			useFallback = true;
		else if (!this.LoadImageFromFile(coverPath, this.placeholderTextureA))
			useFallback = true;

		if (useFallback) 
			GameBox_mat.SetTexture("_MainTex", this.NoCover);
		else
			GameBox_mat.SetTexture("_MainTex", this.placeholderTextureA);

		if (useFallback)
		{
			// The box keeps the image's aspect by shrinking one axis: a 400x300 cover gives an x
			// scale of 0.75, a 300x400 cover a z scale of 0.75, and y stays 1.
			if (this.NoCover.width >= this.NoCover.height)
				GameBox.transform.localScale = new Vector3((float)this.NoCover.height / (float)this.NoCover.width, 1f, 1f);
			else
				GameBox.transform.localScale = new Vector3(1f, 1f, (float)this.NoCover.width / (float)this.NoCover.height);
		}
		else
		{
			if (this.placeholderTextureA.width >= this.placeholderTextureA.height)
				GameBox.transform.localScale = new Vector3((float)this.placeholderTextureA.height / (float)this.placeholderTextureA.width, 1f, 1f);
			else
				GameBox.transform.localScale = new Vector3(1f, 1f, (float)this.placeholderTextureA.width / (float)this.placeholderTextureA.height);
		}
		yield break;
	}

	public override IEnumerator UiElement_Vid_UpdtCoroutine(string videoPath)
	{
		// The current video is stopped and its render texture released before waiting, so the
		// previous clip does not stay on screen during the delay.
		this.uiElement_VideoPlayer.Stop();
		this.uiElement_VideoPlayer.targetTexture.Release();
		if (PreferencesManager.instance.mgPrefs.fade_music)
		{
			AudioManager.instance.backmusicIsFaded = false;
			AudioManager.instance.setMusicVolumeSmoothly(1f);
		}
		// A fade-in still running for the previous video is stopped so it cannot drive the blend
		// of the next one.
		if (videoClip_Coroutine != null)
			StopCoroutine(videoClip_Coroutine);
		yield return new WaitForSeconds(PreferencesManager.instance.mgPrefs.advanced_videoplaydelay);
		// Only an existing file is prepared; otherwise no video plays and the screens keep showing
		// the snap.
		if (videoPath != null && File.Exists(videoPath))
		{
			this.uiElement_VideoPlayer.url = videoPath;
			this.uiElement_VideoPlayer.Prepare();
		}
		yield break;
	}

	private void OnVideoPrepared(VideoPlayer player)
	{
		player.Play();
		videoClip_Coroutine = StartCoroutine(FadeInVideo());
		if (PreferencesManager.instance.mgPrefs.fade_music)
		{
			AudioManager.instance.backmusicIsFaded = true;
			AudioManager.instance.setMusicVolumeSmoothly(1f);
		}
	}

	/// <summary>
	/// Waits half a second, then raises _Blend on both screens linearly from 0 to 1 over 1.5
	/// seconds; Lerp clamps the last frame's overshoot and the end value is written once more after
	/// the loop.
	/// </summary>
	private IEnumerator FadeInVideo()
	{
		yield return new WaitForSeconds(0.5f);
		float blendStart = 0f;
		float blendEnd = 1f;
		float duration = 1.5f;
		float progress = 0f;
		while (progress < 1f)
		{
			yield return null;
			progress += Time.deltaTime / duration;
			Screen_Mat_Unlit.SetFloat("_Blend", Mathf.Lerp(blendStart, blendEnd, progress));
			Screen_Mat_Emissive.SetFloat("_Blend", Mathf.Lerp(blendStart, blendEnd, progress));
		}
		Screen_Mat_Unlit.SetFloat("_Blend", blendEnd);
		Screen_Mat_Emissive.SetFloat("_Blend", blendEnd);
		yield break;
	}

	/// <summary>
	/// Scrolling recycles one item: the item in the hidden end slot on the side the entry comes in
	/// from is refilled with it, then the item at the other end is rotated round to that side, which
	/// moves the refilled item into the first visible slot. Afterwards, slot i of Snappos_list is
	/// always occupied by activeListItems2[indexList[i]].
	/// </summary>
	public override void UiElement_Scroll(bool scrollUp, GameManager.ListUpdateData listData)
	{
		int first;
		int last;
		if (scrollUp)
		{
			// Scrolling up refills slot 0 and moves the last entry of indexList to the front;
			// scrolling down refills the last slot and moves the first entry to the back.
			first = 0;
			last = this.indexList.Count - 1;
		}
		else
		{
			first = this.indexList.Count - 1;
			last = 0;
		}
		// The item refilled here sits in a hidden end slot, so it takes on that slot's alpha. The
		// tween below then moves it into the first visible slot. Only the first entry of listData
		// is read.
		this.UpdateListItem(this.activeListItems2[this.indexList[first]], listData.Logos[0], listData.Titles[0], listData.FileNames[0], this.Snappos_list[first].Alpha);
		if (scrollUp)
		{
			// Trace with five items and indexList 0,1,2,3,4 scrolling up: item 0 is refilled in
			// slot 0, then the list becomes 4,0,1,2,3, so item 0 moves to slot 1 and item 4 to
			// slot 0.
			int wrapped = this.indexList[last];
			this.indexList.RemoveAt(last);
			this.indexList.Insert(0, wrapped);
		}
		else
		{
			// Scrolling down from the same start refills item 4 in slot 4, then the list becomes
			// 1,2,3,4,0, so item 4 moves to slot 3 and item 0 to slot 4.
			int wrapped = this.indexList[last];
			this.indexList.RemoveAt(last);
			this.indexList.Add(wrapped);
		}
		// With animation off, a zero duration moves items straight to their slots.
		float overrideDuration = this.list_ScrollAnimate ? 0.175f : 0f;
		// Completing the previous sequence first puts every item at its last target, so rapid
		// scrolls do not start new tweens from midway positions.
		DOTween.Complete("listSequence");
		Sequence sequence = DOTween.Sequence(); sequence.SetId("listSequence");
		for (int i = 0; i < this.activeListItems2.Length; i++)
		{
			sequence.Join(this.activeListItems2[this.indexList[i]].transform.DOLocalMove(this.Snappos_list[i].LocalPosition, overrideDuration).SetEase(Ease.Linear));
			sequence.Join(this.activeListItems2[this.indexList[i]].transform.DOScale(this.Snappos_list[i].LocalScale, overrideDuration).SetEase(Ease.Linear));
			sequence.Join(this.activeListItems2[this.indexList[i]].GetComponent<RawImage>().DOFade(this.Snappos_list[i].Alpha, overrideDuration).SetEase(Ease.Linear));
		}
		sequence.Play();
	}

	public override void UiElement_ListUpdate(GameManager.ListUpdateData listData)
	{
		// Fills slots 1 onward from listData entries 0 onward, leaving slot 0 untouched; listData
		// may therefore hold at most one entry fewer than there are items.
		for (int i = 0; i < listData.FileNames.GetLength(0); i++)
		{
			this.UpdateListItem(this.activeListItems2[this.indexList[i + 1]], listData.Logos[i], listData.Titles[i], listData.FileNames[i], this.Snappos_list[i + 1].Alpha);
		}
	}

	private void UpdateListItem(GameObject item, string logoDirectory, string title, string fileName, float alpha)
	{
		RawImage component = item.GetComponent<RawImage>();
		// A null title hides the item, which is how empty entries at the list ends are shown.
		if (title == null)
		{
			component.enabled = false;
			return;
		}
		component.enabled = true;
		// A text image is generated when list_TextOnly is false, when there is no logo folder, or
		// when the logo file fails to load; the logo path is the folder, a separator and the file
		// name plus .png.
		if (this.list_TextOnly == false || logoDirectory == null || !this.LoadImageFromFile(string.Format("{0}{1}{2}.png", logoDirectory, Path.DirectorySeparatorChar, fileName), (Texture2D)component.texture))
		{
			component.texture = this.GenerateTextImage(title, (Texture2D)component.texture);
			// Text images are tinted with the list text HSV, then given the slot alpha; logos are
			// drawn untinted in white with the same alpha.
			component.color = Color.HSVToRGB(listText_Hue, listText_Sat, listText_Val);
			Color color = component.color;
			color.a = alpha;
			component.color = color;
		}
		else
		{
			component.color = Color.white;
			Color color = component.color;
			color.a = alpha;
			component.color = color;
		}
		float width = 0f;
		float height = 0f;
		// The item is sized to the target height and keeps the texture's aspect, then shrunk to
		// fit the target width; for example a height of 100, width of 300 and an 800x200 texture
		// give 400 wide, clamped to 300 by 75.
		float aspect = (float)component.texture.width / component.texture.height;
		height = this.currentListSetting.textureHeight;
		width = height * aspect;
		if (width > this.currentListSetting.textureWidth)
		{
			width = this.currentListSetting.textureWidth;
			height = width / aspect;
		}
		item.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
	}

	public override GameManager.ListSettings UiElement_GetListFormat()
	{
		return new GameManager.ListSettings()
		{
			VerticalList = this.verticalOrientation,
			Margin = (this.activeListItems2.Length - 2 - 1) / 2,
			ColumnCount = this.activeListItems2.Length - 2,
			TextureHeight = this.currentListSetting.textureHeight,
			TextureWidth = this.currentListSetting.textureWidth,
			FontPath = this.currentListSetting.textFont,
			FontSize = this.currentListSetting.textSize
		};
	}
}
