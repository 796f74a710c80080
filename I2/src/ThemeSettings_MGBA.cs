/*
 * Drives a 3D console scene's theme: sky lighting and time of day, camera view, console and
 * list-text colours, gamma and colour-grading LUT, the game list, the screen's snapshot or video,
 * and the music caption. Each setting is a private field that public setters snap to a step and
 * pass to an Update/Apply method, which changes the scene and, only while Theme_Panel is active,
 * mirrors the value into panelScript. SetThemeSettings resets to defaults, overlays the parsed
 * string dictionary and replays every update through ApplyThemeSettings. GetThemeSettings writes
 * the same keys back. The list works as a fixed ring of slots: Start records each slot's rest
 * state, LayoutList picks the text or image slots, and scrolling rotates indexList over those
 * states.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Linq;
using System;
using System.Net.Http;
using UnityEngine.EventSystems;
using CTTagLib;
using TMPro;
using DG.Tweening;
using UnityEngine.Video;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.AddressableAssets;
using System.Globalization;
using Rewired;
using static GameManager;

public class ThemeSettings_MGBA : ThemeSettings
{
	[Header("Custom panel script")]
	public PanelSettings_MGBA panelScript;
	
	[Header("Custom theme elements")]
	public Material Console_Mat;
	public GameObject TOD_rotator;
	public Light SideLight;
	public Light BackLight;
	public Material Screen_Mat_Unlit;
	public Material Screen_Mat_Emissive;
	public ReflectionProbe ReflectProbe; 
	
	private Texture2D screenTexture;
	/// <summary>
	/// Handle of the endless RefreshProbePeriodically loop started in realtime mode; both time
	/// modes stop it before changing the sky setup.
	/// </summary>
	private Coroutine probeRoutine;
	/// <summary>
	/// Handle of FadeScreenIn, stopped when a new video request begins so an earlier fade cannot
	/// keep raising _Blend.
	/// </summary>
	private Coroutine fadeRoutine;
	private float latitude;
	private float longitude;
	/// <summary>
	/// SetRealtimeTime divides this by 3600 before handing it to the sky as UTC, so 7200 becomes 2.
	/// </summary>
	private float utcOffset;
	private bool realtimeLighting;
	/// <summary>
	/// Hours with half-hour steps; the step buttons keep it between 4 and 11, but the slider and
	/// loaded settings are not bounded.
	/// </summary>
	private float timeOfDay;
	private bool sideLightOn;
	private bool backLightOn;
	private float consoleHue;
	private float consoleSat;
	private float consoleVal;
	private float listTextHue;
	private float listTextSat;
	private float listTextVal;
	/// <summary>
	/// True shows logo images instead of rendered titles; saved and loaded under the
	/// "List_TextOnly" key.
	/// </summary>
	private bool useImages;
	private bool scrollAnimate;
	/// <summary>
	/// 1 is neutral; ApplyGamma sends gamma - 1 to colour grading.
	/// </summary>
	private float gamma;
	/// <summary>
	/// Camera preset number; UpdateView only acts on 1, 2 or 3.
	/// </summary>
	private float view;
	/// <summary>
	/// "none" clears the LUT; any other name is loaded from Assets/Bitmaps/Luts/&lt;name&gt;.png.
	/// </summary>
	private string lutName;
	
	/// <summary>
	/// Must run before any LayoutList call, because the rest states it records are what LayoutList
	/// restores and what scrolling animates toward.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		// textItemStates[j] and imageItemStates[i] line up with listItems_Text[j] and
		// listItems_Image[i], so these lists are only valid while the slot arrays keep their order
		// and length.
		for (int j = 0; j < listItems_Text.Length; j++)
		{
			textItemStates.Add(new ListItemState() {Position = listItems_Text[j].transform.localPosition, Scale = listItems_Text[j].transform.localScale, Alpha = listItems_Text[j].GetComponent<RawImage>().color.a});
		}
		for (int i = 0; i < listItems_Image.Length; i++)
		{
			imageItemStates.Add(new ListItemState() {Position = listItems_Image[i].transform.localPosition, Scale = listItems_Image[i].transform.localScale, Alpha = listItems_Image[i].GetComponent<RawImage>().color.a});
		}
		// Prepare() is asynchronous; playback and the screen fade start from OnVideoPrepared, not
		// from the coroutine that calls Prepare.
		uiElement_VideoPlayer.prepareCompleted += OnVideoPrepared;
		screenTexture = new Texture2D(1, 1, TextureFormat.RGB565, false);
		// Marks the screen's emission as realtime emissive so it can feed realtime global
		// illumination.
		Screen_Mat_Emissive.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;
		// Both screen materials start with identity scale and offset on both texture slots;
		// UiElement_Snap_UpdtCoroutine later sets its own crop on _MainTex only.
		Screen_Mat_Unlit.SetTextureScale("_MainTex", new Vector2(1, 1)); 
		Screen_Mat_Unlit.SetTextureOffset("_MainTex", new Vector2(0, 0));
		Screen_Mat_Unlit.SetTextureScale("_Texture2", new Vector2(1, 1)); 
		Screen_Mat_Unlit.SetTextureOffset("_Texture2", new Vector2(0, 0));
		Screen_Mat_Emissive.SetTextureScale("_MainTex", new Vector2(1, 1)); 
		Screen_Mat_Emissive.SetTextureOffset("_MainTex", new Vector2(0, 0));
		Screen_Mat_Emissive.SetTextureScale("_Texture2", new Vector2(1, 1)); 
		Screen_Mat_Emissive.SetTextureOffset("_Texture2", new Vector2(0, 0));
	}
		
	public void Set_ScrollAnimate_OnOff(bool value)
	{
		scrollAnimate = value;
		UpdateScrollAnimate();
	}
	
	public void Set_UseImage_OnOff(bool value)
	{
		// StartCoroutine returns without waiting for SetTextOnly to finish; UpdateListFormat is
		// invoked right after.
		StartCoroutine(SetTextOnly(value));
		UpdateListFormat.Invoke();
	}

	public void Set_ListText_H(float value)
	{
		// Snaps slider input to 0.02 steps, e.g. 0.517 / 0.02 = 25.85, rounded to 26, giving 0.52.
		listTextHue = Mathf.Round(value / 0.02f) * 0.02f;
		UpdateListTextColor();
	}
	
	public void Set_ListText_H_Minus()
	{
		// Steps down only from 0.02 or more, so button presses never push hue below 0.
		// UpdateListTextColor runs even when no step was taken.
		if (listTextHue >= 0.02f)
		{
			listTextHue = GameManager.instance.RoundTo2Decimals(listTextHue - 0.02f);
		}
		UpdateListTextColor();
	}

	public void Set_ListText_H_Plus()
	{
		// Steps up only while at most 0.98, so the highest value reached by pressing is 1.00.
		if (listTextHue <= 0.98f)
		{
			listTextHue = GameManager.instance.RoundTo2Decimals(listTextHue + 0.02f);
		}
		UpdateListTextColor();
	}
	
	public void Set_ListText_S(float value)
	{
		// Saturation and value use 0.04 steps; the matching buttons stop at 0 and at 0.96 + 0.04 =
		// 1.
		listTextSat = Mathf.Round(value / 0.04f) * 0.04f;
		UpdateListTextColor();
	}
	
	public void Set_ListText_S_Minus()
	{
		if (listTextSat >= 0.04f)
		{
			listTextSat = GameManager.instance.RoundTo2Decimals(listTextSat - 0.04f);
		}
		UpdateListTextColor();
	}

	public void Set_ListText_S_Plus()
	{
		if (listTextSat <= 0.96f)
		{
			listTextSat = GameManager.instance.RoundTo2Decimals(listTextSat + 0.04f);
		}
		UpdateListTextColor();
	}
	
	public void Set_ListText_V(float value)
	{
		listTextVal = Mathf.Round(value / 0.04f) * 0.04f;
		UpdateListTextColor();
	}
	
	public void Set_ListText_V_Minus()
	{
		if (listTextVal >= 0.04f)
		{
			listTextVal = GameManager.instance.RoundTo2Decimals(listTextVal - 0.04f);
		}
		UpdateListTextColor();
	}

	public void Set_ListText_V_Plus()
	{
		if (listTextVal <= 0.96f)
		{
			listTextVal = GameManager.instance.RoundTo2Decimals(listTextVal + 0.04f);
		}
		UpdateListTextColor();
	}

	public void Set_Gamma(float value)
	{
		// Snaps slider input to tenths, e.g. 1.26 becomes 1.3.
		gamma = Mathf.Round(value / 0.1f) * 0.1f;
		ApplyGamma(gamma);
	}

	public override void Set_Gamma_Minus()
	{
		// Lowest value reachable by pressing is 0.6 - 0.1 = 0.5. Unlike the colour buttons,
		// nothing is reapplied when no step is taken.
		if (gamma >= 0.6f)
		{
			gamma = GameManager.instance.RoundTo2Decimals(gamma - 0.1f);
			ApplyGamma(gamma);
		}
	}

	public override void Set_Gamma_Plus()
	{
		// Highest value reachable by pressing is 1.4 + 0.1 = 1.5.
		if (gamma <= 1.4f)
		{
			gamma = GameManager.instance.RoundTo2Decimals(gamma + 0.1f);
			ApplyGamma(gamma);
		}
	}

	public void Set_View(float value)
	{
		view = value;
		UpdateView();
	}

	public void Set_View_Minus()
	{
		// Keeps button presses within presets 1 to 3.
		if (view > 1)
		{
			view--;
			UpdateView();
		}
	}

	public void Set_View_Plus()
	{
		if (view < 3)
		{
			view++;
			UpdateView();
		}
	}

	public void Set_Lut_Select()
	{
		PanelManager.instance.openPanel("VisualEffects");
	}

	/// <summary>
	/// Choosing any LUT, including "none", also resets gamma to neutral 1 and reapplies it.
	/// </summary>
	public override void Set_LUT(string value)
	{
		lutName = value;
		LoadLut(lutName);
		gamma = 1f;
		ApplyGamma(gamma);
	}

	public void Set_Preset_01()
	{
		// Preset 1 is exactly the defaults from GetDefaultSettings.
		GetDefaultSettings();
		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_Preset_02()
	{
		// Every preset assigns each stored field before starting UpdateThemeSettings, so no
		// earlier choice carries over between presets.
		latitude = 0f;
		longitude = 0f;
		utcOffset = 0f;
		realtimeLighting = false;
		timeOfDay = 8.5f;
		view = 1f;
		sideLightOn = false;
		backLightOn = true;
		consoleHue = 0.7f;
		consoleSat = 0f;
		consoleVal = 0.04f;
		listTextHue = 0f;
		listTextSat = 0f;
		listTextVal = 1f;
		useImages = false;
		scrollAnimate = true;
		gamma = 1f;
		lutName = "none";
		StartCoroutine(UpdateThemeSettings());
	}
	
	public void Set_Preset_03()
	{
		latitude = 0f;
		longitude = 0f;
		utcOffset = 0f;
		realtimeLighting = false;
		timeOfDay = 5.5f;
		view = 2f;
		sideLightOn = false;
		backLightOn = true;
		consoleHue = 0.7f;
		consoleSat = 0.6f;
		consoleVal = 0.52f;
		listTextHue = 0f;
		listTextSat = 0f;
		listTextVal = 1f;
		useImages = false;
		scrollAnimate = true;
		gamma = 1f;
		lutName = "none";
		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_Preset_04()
	{
		latitude = 0f;
		longitude = 0f;
		utcOffset = 0f;
		realtimeLighting = false;
		timeOfDay = 4.5f;
		view = 1f;
		sideLightOn = true;
		backLightOn = false;
		consoleHue = 0.7f;
		consoleSat = 0f;
		consoleVal = 0.04f;
		listTextHue = 0f;
		listTextSat = 0f;
		listTextVal = 1f;
		useImages = true;
		scrollAnimate = true;
		gamma = 1f;
		lutName = "none";
		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_Preset_05()
	{
		latitude = 0f;
		longitude = 0f;
		utcOffset = 0f;
		realtimeLighting = false;
		timeOfDay = 8.5f;
		view = 1f;
		sideLightOn = true;
		backLightOn = true;
		consoleHue = 0.7f;
		consoleSat = 0f;
		consoleVal = 0.04f;
		listTextHue = 0f;
		listTextSat = 0f;
		listTextVal = 1f;
		useImages = true;
		scrollAnimate = true;
		gamma = 0.9f;
		lutName = "Nashville";
		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_TOD_AutoManual(bool value)
	{
		realtimeLighting = value;
		UpdateTimeOfDayMode();
	}

	public void Set_SideLight_OnOff(bool value)
	{
		sideLightOn = value;
		UpdateSideLight();
	}

	public void Set_BackLight_OnOff(bool value)
	{
		backLightOn = value;
		UpdateBackLight();
	}

	public void Set_TimeOfDay(float value)
	{
		// Snaps to half hours, e.g. 7.3 / 0.5 = 14.6, rounded to 15, giving 7.5.
		timeOfDay = Mathf.Round(value / 0.5f) * 0.5f;
		UpdateTimeOfDay();
	}
	
	public void Set_TimeOfDay_Minus()
	{
		// Pressing stops at 4 on the low side and 11 on the high side.
		if (timeOfDay > 4)
		{
			timeOfDay -= 0.5f;
			UpdateTimeOfDay();
		}
	}

	public void Set_TimeOfDay_Plus()
	{
		if (timeOfDay < 11)
		{
			timeOfDay += 0.5f;
			UpdateTimeOfDay();
		}
	}

	/// <summary>
	/// The console colour setters use the same steps and limits as the list text setters above, but
	/// recolour Console_Mat directly.
	/// </summary>
	public void Set_ConsoleColor_H(float value)
	{
		consoleHue = Mathf.Round(value / 0.02f) * 0.02f;
		UpdateConsoleColor();
	}
	
	public void Set_ConsoleColor_H_Minus()
	{
		if (consoleHue >= 0.02f)
		{
			consoleHue = GameManager.instance.RoundTo2Decimals(consoleHue - 0.02f);
		}
		UpdateConsoleColor();
	}

	public void Set_ConsoleColor_H_Plus()
	{
		if (consoleHue <= 0.98f)
		{
			consoleHue = GameManager.instance.RoundTo2Decimals(consoleHue + 0.02f);
		}
		UpdateConsoleColor();
	}
	
	public void Set_ConsoleColor_S(float value)
	{
		consoleSat = Mathf.Round(value / 0.04f) * 0.04f;
		UpdateConsoleColor();
	}
	
	public void Set_ConsoleColor_S_Minus()
	{
		if (consoleSat >= 0.04f)
		{
			consoleSat = GameManager.instance.RoundTo2Decimals(consoleSat - 0.04f);
		}
		UpdateConsoleColor();
	}

	public void Set_ConsoleColor_S_Plus()
	{
		if (consoleSat <= 0.96f)
		{
			consoleSat = GameManager.instance.RoundTo2Decimals(consoleSat + 0.04f);
		}
		UpdateConsoleColor();
	}
	
	public void Set_ConsoleColor_V(float value)
	{
		consoleVal = Mathf.Round(value / 0.04f) * 0.04f;
		UpdateConsoleColor();
	}
	
	public void Set_ConsoleColor_V_Minus()
	{
		if (consoleVal >= 0.04f)
		{
			consoleVal = GameManager.instance.RoundTo2Decimals(consoleVal - 0.04f);
		}
		UpdateConsoleColor();
	}

	public void Set_ConsoleColor_V_Plus()
	{
		if (consoleVal <= 0.96f)
		{
			consoleVal = GameManager.instance.RoundTo2Decimals(consoleVal + 0.04f);
		}
		UpdateConsoleColor();
	}

	/// <summary>
	/// Stores the mode, rebuilds the list slots, and only then syncs the panel toggle to the value
	/// that was used.
	/// </summary>
	private IEnumerator SetTextOnly(bool value)
	{
		useImages = value;
		yield return LayoutList();
		
		if (Theme_Panel.activeSelf)
		{
			panelScript.update_ToogleTextOnly(useImages);
		}
	}
	
	private IEnumerator LayoutList()
	{
		// Returns pooled textures before each active slot takes a new one from GetPooledTexture
		// further down.
		ReleasePooledTextures();
		// Restores the chosen mode's slots to the rest states recorded in Start, undoing any
		// scroll rotation, then shows only that mode's canvas.
		if (!useImages)
		{
			for (int i = 0; i < listItems_Text.Length; i++)
			{
				listItems_Text[i].transform.localPosition = textItemStates[i].Position;
				listItems_Text[i].transform.localScale = textItemStates[i].Scale;
				// The tint is reset to white, keeping only the recorded alpha.
				Color alpha = Color.white;
				alpha.a = textItemStates[i].Alpha;
				listItems_Text[i].GetComponent<RawImage>().color = alpha;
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
				listItems_Image[i].transform.localPosition = imageItemStates[i].Position;
				listItems_Image[i].transform.localScale = imageItemStates[i].Scale;
				Color alpha = Color.white;
				alpha.a = imageItemStates[i].Alpha;
				listItems_Image[i].GetComponent<RawImage>().color = alpha;
			}
			Canvas_List_Text.enabled = false;
			Canvas_List_Image.enabled = true;
			activeListItems2 = listItems_Image;
			currentListSetting = imageModeSettings;
		}
		// Rebuilds indexList as the identity 0..n-1 and snapshots the slots' restored states, so
		// indexList, activeItemStates and activeListItems2 always share one length.
		indexList = new List<int>();
		activeItemStates = new List<ListItemState>();
		for (int i = 0; i < activeListItems2.Length; i++)
		{
			activeListItems2[i].GetComponent<RawImage>().texture = GetPooledTexture();
			indexList.Add(i);
			activeItemStates.Add(new ListItemState() {Position = activeListItems2[i].transform.localPosition, Scale = activeListItems2[i].transform.localScale, Alpha = activeListItems2[i].GetComponent<RawImage>().color.a});
		}
		yield return null;
	}
	
	private void UpdateListTextPanel()
	{
		if (Theme_Panel.activeSelf)
		{
			// Sends the current HSV plus the endpoint colours of the saturation and value slider
			// gradients, with saturation at 0 and 1, and value at 0 and 1.
			panelScript.update_SliderListText(new Vector3(listTextHue, listTextSat, listTextVal));
			panelScript.update_ListText_MaterialSat(new Vector3(listTextHue,0,listTextVal),new Vector3(listTextHue,1,listTextVal));
			panelScript.update_ListText_MaterialVal(new Vector3(listTextHue,listTextSat,0),new Vector3(listTextHue,listTextSat,1));
		}
	}
	
	/// <summary>
	/// List items are tinted inside SetListItem, not here; this method only updates the panel and
	/// invokes UpdateListFormat.
	/// </summary>
	private void UpdateListTextColor()
	{
		UpdateListTextPanel();
		UpdateListFormat.Invoke();
	}

	private void UpdateView()
	{
		// Convert.ToInt32 rounds to the nearest integer, with halves going to even, so 2.5 selects
		// view 2. A value outside 1 to 3 leaves the camera where it is, but the panel is still
		// updated.
		switch (Convert.ToInt32(view))
		{
		case 1:
			// Each preset tweens camera position and rotation together over 0.5 s.
			mainCamera.transform.DOMove(new Vector3(0.1f,2.53f,1.43f), 0.5f).SetEase(Ease.InOutQuad);
			mainCamera.transform.DORotate(new Vector3(57.695f,183.133f,0f), 0.5f).SetEase(Ease.InOutQuad);
			break;
		case 2:
			mainCamera.transform.DOMove(new Vector3(-0.1f,2.817f,1.105f), 0.5f).SetEase(Ease.InOutQuad);
			mainCamera.transform.DORotate(new Vector3(66.80801f,173.53f,-6.11f), 0.5f).SetEase(Ease.InOutQuad);
			break;
		case 3:
			mainCamera.transform.DOMove(new Vector3(-0.12f,2.547839f,1.419142f), 0.5f).SetEase(Ease.InOutQuad);
			mainCamera.transform.DORotate(new Vector3(58.281f,174.897f,0f), 0.5f).SetEase(Ease.InOutQuad);
			break;
		}
		
		if (Theme_Panel.activeSelf)
		{
			panelScript.update_SliderView(view);
		}
	}

	private void UpdateTimeOfDayMode()
	{
		if (realtimeLighting)
		{
			SetRealtimeTime();
		}
		else
		{
			SetManualTime();
		}
		if (Theme_Panel.activeSelf)
		{
			panelScript.update_ToogleRealtime(realtimeLighting);
			panelScript.update_ButtsIllum(realtimeLighting);
		}
	}

	private void UpdateSideLight()
	{
		if (sideLightOn)
		{
			// SideLight is itself a Light; GetComponent<Light>() reaches the Light on the same
			// GameObject.
			SideLight.GetComponent<Light>().enabled = true;
		}
		else
		{
			SideLight.GetComponent<Light>().enabled = false;
		}
		// Rerenders the reflection probe for about 3 s so reflections follow the light change.
		StartCoroutine(RefreshProbe());
		if (Theme_Panel.activeSelf)
		{
			panelScript.update_ToogleSideLight(sideLightOn);
		}
	}
	
	private void UpdateBackLight()
	{
		if (backLightOn)
		{
			BackLight.GetComponent<Light>().enabled = true;
		}
		else
		{
			BackLight.GetComponent<Light>().enabled = false;
		}
		StartCoroutine(RefreshProbe());
		if (Theme_Panel.activeSelf)
		{
			panelScript.update_ToogleBackLight(backLightOn);
		}
	}

	private void UpdateScrollAnimate()
	{
		if (Theme_Panel.activeSelf)
		{
			panelScript.update_ToogleAnimate(scrollAnimate);
		}
	}

	private void LoadLut(string value)
	{
		if (value == "none")
		{
			// Clears the LUT immediately. A named LUT is only applied later in OnLutLoaded, while
			// the panel label below changes at once.
			colorGrading.ldrLut.Override(null);
		}
		else
		{
			Addressables.LoadAssetAsync<Texture2D>("Assets/Bitmaps/Luts/" + value + ".png").Completed += OnLutLoaded;
		}
		if (Theme_Panel.activeSelf)
		{
			panelScript.update_TextLutSelected(value);
		}
	}
	
	private void OnLutLoaded(UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationHandle<Texture2D> handle)
	{
		// On a failed load the previously applied LUT stays in place.
		if (handle.OperationException != null)
		{
			return;
		}
		Texture2D Lut = handle.Result;
		colorGrading.ldrLut.Override(Lut);
	}

	private void ApplyGamma(float gammaValue)
	{
		// The w component of colour grading's gamma is an offset around 0, so gamma 0.9 is sent as
		// -0.1 and 1 as 0.
		colorGrading.gamma.Override(new Vector4(1f,1f,1f,gammaValue-1));
		if (Theme_Panel.activeSelf)
		{
			panelScript.update_SliderGamma(gammaValue);
		}
	}

	/// <summary>
	/// Called first by ApplyThemeSettings, so the Latitude, Longitude and Utcoffset read from saved
	/// settings are replaced by GameManager's values each time settings are applied.
	/// </summary>
	private void ReadLocation()
	{
		// Expects index 0 to be latitude, 1 longitude and 2 the UTC offset.
		float[] location = GameManager.instance.GetLatLongUTC();
		latitude = location[0];
		longitude = location[1];
		utcOffset = location[2];
	}

	private void SetManualTime()
	{
		// Manual mode freezes the sky clock, stops FaceSun, and pins location to 0/0, UTC 0, 21
		// June and a fixed rotator yaw of 235, so only the hour from timeOfDay varies.
		TOD_Sky.Instance.Components.TimeController.ProgressTime = false;
		TOD_rotator.GetComponent<FaceSun>().enabled = false;

		TOD_Sky.Instance.World.Latitude = 0f;
		TOD_Sky.Instance.World.Longitude = 0f;
		TOD_Sky.Instance.World.UTC = 0f;
		TOD_Sky.Instance.Cycle.Day = 21;
		TOD_Sky.Instance.Cycle.Month = 6;
		TOD_rotator.transform.localEulerAngles = new Vector3(0f, 235f, 0f);
			
		// Ends the per-minute probe loop left running by realtime mode.
		if (probeRoutine != null)
		{
			StopCoroutine(probeRoutine);
		}
		UpdateTimeOfDay();
	}
	
	private void UpdateTimeOfDay()
	{
		// Sets the sky hour directly, then rerenders the probe for about 3 s.
		TOD_Sky.Instance.Cycle.Hour = timeOfDay;
		StartCoroutine(RefreshProbe());
		if (Theme_Panel.activeSelf)
		{
			panelScript.update_SliderTime(timeOfDay);
		}
	}
	
	/// <summary>
	/// Renders the probe every frame until about 3 s of frame time has passed. Each call starts its
	/// own loop, so overlapping calls each keep rendering.
	/// </summary>
	private IEnumerator RefreshProbe()
	{
		float elapsed = 0f;
		while (elapsed < 3f)
		{
			elapsed += Time.deltaTime;
			ReflectProbe.RenderProbe();
			yield return null;
		}
	}
	
	/// <summary>
	/// Same 3-second burst as RefreshProbe, then one render roughly every 60 s until stopped
	/// through probeRoutine.
	/// </summary>
	private IEnumerator RefreshProbePeriodically()
	{
		float elapsed = 0f;
		while (elapsed < 3f)
		{
			elapsed += Time.deltaTime;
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

	private void SetRealtimeTime()
	{
		// Realtime mode lets the sky clock run and FaceSun follow it, starting from the local
		// clock, e.g. 14:30 gives Hour 14.5, with today's day and month.
		TOD_Sky.Instance.Components.TimeController.ProgressTime = true;
		TOD_rotator.GetComponent<FaceSun>().enabled = true;

		TOD_Sky.Instance.World.Latitude = latitude;
		TOD_Sky.Instance.World.Longitude = longitude;
		TOD_Sky.Instance.World.UTC = utcOffset/3600;
		TOD_Sky.Instance.Cycle.Hour = Convert.ToSingle(DateTime.Now.TimeOfDay.TotalHours);
		TOD_Sky.Instance.Cycle.Day = DateTime.Now.Day;
		TOD_Sky.Instance.Cycle.Month = DateTime.Now.Month;
		
		if (probeRoutine != null)
		{
			StopCoroutine(probeRoutine);
		}
		probeRoutine = StartCoroutine(RefreshProbePeriodically());
	}

	private void UpdateConsoleColor()
	{
		// HSV components are expected in 0 to 1, the range the step buttons keep.
		Console_Mat.color = Color.HSVToRGB(consoleHue,consoleSat,consoleVal);

		if (Theme_Panel.activeSelf)
		{
			panelScript.update_SliderConsole(new Vector3(consoleHue,consoleSat,consoleVal));
			panelScript.update_MaterialSat(new Vector3(consoleHue,0,consoleVal),new Vector3(consoleHue,1,consoleVal));
			panelScript.update_MaterialVal(new Vector3(consoleHue,consoleSat,0),new Vector3(consoleHue,consoleSat,1));
		}
	}

	public override IEnumerator SetThemeSettings(Dictionary<string,string> setDict)
	{
		// Defaults are set first, so any key missing from setDict falls back to its default.
		GetDefaultSettings();
				
		if (setDict.TryGetValue("Latitude", out string latitudeText))
		{
			// Invariant culture makes "0.5" parse the same in every locale. Malformed text makes
			// Convert throw, ending the coroutine before ApplyThemeSettings runs.
			latitude = Convert.ToSingle(latitudeText, CultureInfo.InvariantCulture);
		}
		if (setDict.TryGetValue("Longitude", out string longitudeText))
		{
			longitude = Convert.ToSingle(longitudeText, CultureInfo.InvariantCulture);
		}
		if (setDict.TryGetValue("Utcoffset", out string utcText))
		{
			utcOffset = Convert.ToSingle(utcText, CultureInfo.InvariantCulture);
		}
		if (setDict.TryGetValue("Lighting_Realtime", out string realtimeText))
		{
			// Convert.ToBoolean accepts "True" or "False" in any letter case, matching what
			// GetThemeSettings writes.
			realtimeLighting = Convert.ToBoolean(realtimeText);
		}
		if (setDict.TryGetValue("Timeofday", out string timeText))
		{
			timeOfDay = Convert.ToSingle(timeText, CultureInfo.InvariantCulture);
		}
		if (setDict.TryGetValue("View", out string viewText))
		{
			view = Convert.ToSingle(viewText, CultureInfo.InvariantCulture);
		}
		if (setDict.TryGetValue("Sidelight_Show", out string sideLightText))
		{
			sideLightOn = Convert.ToBoolean(sideLightText);
		}
		if (setDict.TryGetValue("Backlight_Show", out string backLightText))
		{
			backLightOn = Convert.ToBoolean(backLightText);
		}
		if (setDict.TryGetValue("Console_Color_H", out string consoleHueText))
		{
			consoleHue = Convert.ToSingle(consoleHueText, CultureInfo.InvariantCulture);
		}
		if (setDict.TryGetValue("Console_Color_S", out string consoleSatText))
		{
			consoleSat = Convert.ToSingle(consoleSatText, CultureInfo.InvariantCulture);
		}
		if (setDict.TryGetValue("Console_Color_V", out string consoleValText))
		{
			consoleVal = Convert.ToSingle(consoleValText, CultureInfo.InvariantCulture);
		}
		if (setDict.TryGetValue("ListText_Hue", out string listHueText))
		{
			listTextHue = Convert.ToSingle(listHueText, CultureInfo.InvariantCulture);
		}
		if (setDict.TryGetValue("ListText_Sat", out string listSatText))
		{
			listTextSat = Convert.ToSingle(listSatText, CultureInfo.InvariantCulture);
		}
		if (setDict.TryGetValue("ListText_Val", out string listValText))
		{
			listTextVal = Convert.ToSingle(listValText, CultureInfo.InvariantCulture);
		}
		if (setDict.TryGetValue("List_TextOnly", out string textOnlyText))
		{
			useImages = Convert.ToBoolean(textOnlyText);
		}
		if (setDict.TryGetValue("List_ScrollAnimate", out string scrollAnimateText))
		{
			scrollAnimate = Convert.ToBoolean(scrollAnimateText);
		}
		if (setDict.TryGetValue("Gamma", out string gammaText))
		{
			gamma = Convert.ToSingle(gammaText, CultureInfo.InvariantCulture);
		}
		if (setDict.TryGetValue("Lut", out string lutText))
		{
			// Taken as-is; LoadLut treats "none" specially and uses any other value as a file
			// name.
			lutName = lutText;
		}
		
		yield return StartCoroutine(ApplyThemeSettings());
	}

	public override Dictionary<string, string> GetThemeSettings()
	{
		// Writes exactly the keys SetThemeSettings reads, with floats in invariant culture and
		// booleans as "True" or "False", so the output loads back unchanged.
		Dictionary<string, string> settings = new Dictionary<string, string>();
		settings.Add("Latitude", Convert.ToString(latitude, CultureInfo.InvariantCulture));
		settings.Add("Longitude", Convert.ToString(longitude, CultureInfo.InvariantCulture));
		settings.Add("Utcoffset", Convert.ToString(utcOffset, CultureInfo.InvariantCulture));
		settings.Add("Lighting_Realtime", Convert.ToString(realtimeLighting, CultureInfo.InvariantCulture));
		settings.Add("Timeofday", Convert.ToString(timeOfDay, CultureInfo.InvariantCulture));
		settings.Add("View", Convert.ToString(view, CultureInfo.InvariantCulture));
		settings.Add("Sidelight_Show", Convert.ToString(sideLightOn, CultureInfo.InvariantCulture));
		settings.Add("Backlight_Show", Convert.ToString(backLightOn, CultureInfo.InvariantCulture));
		settings.Add("Console_Color_H", Convert.ToString(consoleHue, CultureInfo.InvariantCulture));
		settings.Add("Console_Color_S", Convert.ToString(consoleSat, CultureInfo.InvariantCulture));
		settings.Add("Console_Color_V", Convert.ToString(consoleVal, CultureInfo.InvariantCulture));
		settings.Add("ListText_Hue", Convert.ToString(listTextHue, CultureInfo.InvariantCulture));
		settings.Add("ListText_Sat", Convert.ToString(listTextSat, CultureInfo.InvariantCulture));
		settings.Add("ListText_Val", Convert.ToString(listTextVal, CultureInfo.InvariantCulture));
		settings.Add("List_TextOnly", Convert.ToString(useImages, CultureInfo.InvariantCulture));
		settings.Add("List_ScrollAnimate", Convert.ToString(scrollAnimate, CultureInfo.InvariantCulture));
		settings.Add("Gamma", Convert.ToString(gamma, CultureInfo.InvariantCulture));
		settings.Add("Lut", lutName);
		return settings;
	}

	/// <summary>
	/// Only assigns fields; nothing in the scene changes until ApplyThemeSettings or
	/// UpdateThemeSettings runs.
	/// </summary>
	public void GetDefaultSettings()
	{
		latitude = 0f;
		longitude = 0f;
		utcOffset = 0f;
		realtimeLighting = false;
		timeOfDay = 8f;
		view = 3f;
		sideLightOn = false;
		backLightOn = true;
		consoleHue = 0.08f;
		consoleSat = 0.88f;
		consoleVal = 1f;
		listTextHue = 0f;
		listTextSat = 0f;
		listTextVal = 1f;
		useImages = false;
		scrollAnimate = true;
		gamma = 1f;
		lutName = "none";
	}

	public override IEnumerator ApplyThemeSettings()
	{
		// Waits for the end of the current frame before touching the scene.
		yield return new WaitForEndOfFrame();
		// Location is read before the time mode because SetRealtimeTime uses latitude, longitude
		// and utcOffset.
		ReadLocation();
		UpdateTimeOfDayMode();
		UpdateView();
		UpdateSideLight();
		UpdateBackLight();
		// Waits for the list relayout before the colour and panel updates that follow.
		yield return StartCoroutine(SetTextOnly(useImages));
		UpdateScrollAnimate();
		UpdateConsoleColor();
		UpdateListTextPanel();
		// Gamma is applied before the LUT, and LoadLut does not reset gamma, so a loaded gamma
		// survives, unlike in Set_LUT.
		ApplyGamma(gamma);
		LoadLut(lutName);
	}

	public override void UiElement_Music_Update(MusicInfo songInfo)
	{
		if (uiElement_Music == null)
		{
			return;
		}

		if (songInfo == null)
		{
			return;
		}
		
		// Completes any music sequences still running before building a new one; DOTween.Complete
		// also fires their OnComplete callbacks.
		DOTween.Complete("Music_Update_CoverFade");
		DOTween.Complete("Music_Update_Completed");
		DOTween.Complete("Music_Update");
		// Outgoing half: the caption pivots up over 1 s while the cover drops by 15 and fades out.
		// ShowMusicInfo then fills in the new song.
		Sequence sequence = DOTween.Sequence().SetId("Music_Update");
		sequence.OnComplete(() => ShowMusicInfo(songInfo));
		sequence.Join(uiElement_Music.rectTransform.DOPivotY(1, 1).SetEase(Ease.Linear));
		sequence.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(-15f, 1).SetEase(Ease.Linear));
		sequence.Join(uiElement_AudioCover.DOColor(transparentWhite, 1).SetEase(Ease.Linear));
		sequence.Play();
	}

	private void ShowMusicInfo(MusicInfo songInfo)
	{
		// The spectrum is hidden only when the music source setting is "None".
		uiElement_AudioSpectrum.enabled = PreferencesManager.instance.mgPrefs.music_source != "None";
		uiElement_Music.text = JoinWithSeparator(songInfo.Artist, songInfo.Title);
		uiElement_AudioCover.sprite = songInfo.Cover;
		Sequence sequence = DOTween.Sequence().SetId("Music_Update_Completed");
		sequence.OnComplete(() => FadeCoverOut());
		sequence.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(0f, 1).SetEase(Ease.Linear));
		// With album art set to "Never", or no cover, the cover moves back but stays transparent.
		if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "Never" && songInfo.Cover != null)
		{
			sequence.Join(uiElement_AudioCover.DOColor(Color.white, 1).SetEase(Ease.InQuad));
		}
		sequence.Join(uiElement_Music.rectTransform.DOPivotY(0, 1).SetEase(Ease.Linear));
		// The incoming half starts 0.5 s after the outgoing half ends, and FadeCoverOut runs when
		// it finishes.
		sequence.SetDelay(0.5f);
		sequence.Play();
	}
	
	private void FadeCoverOut()
	{
		// Only the "5sec" album-art setting hides the cover again, 5 s later, over 1 s.
		if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "5sec")
		{
			return;
		}
		Sequence sequence = DOTween.Sequence().SetId("Music_Update_CoverFade");
		sequence.Join(uiElement_AudioCover.DOColor(transparentWhite, 1).SetEase(Ease.Linear));
		sequence.SetDelay(5);
		sequence.Play();
	}

	public override IEnumerator UiElement_Snap_UpdtCoroutine(string path)
	{
		// _Blend is dropped to 0 before the new image is set; FadeScreenIn raises it back to 1
		// once a video is prepared.
		yield return new WaitForSeconds(0.25f);
		bool useNoSnap = false;
		Screen_Mat_Unlit.SetFloat("_Blend", 0f);
		Screen_Mat_Emissive.SetFloat("_Blend", 0f);
		// A null path or a failed LoadImageFromFile falls back to the NoSnap texture.
		if (path == null)
		{
			useNoSnap = true;
		}
		else if (!LoadImageFromFile(path, pixelTextureA))
		{
			useNoSnap = true;
		}
		float scaleX = 1;
		float scaleY = 1;
		float offsetX = 0;
		float offsetY = 0;
		float textWidth = 1;
		float textHeight = 1;
		if (useNoSnap)
		{
			// Sizes are measured against a 640x480 frame, so a 4:3 image gives equal ratios and an
			// identity scale.
			textWidth = NoSnap.width / 640f;
			textHeight = NoSnap.height / 480f;
		}
		else
		{
			textWidth = pixelTextureA.width / 640f;
			textHeight = pixelTextureA.height / 480f;
		}
		// Scales UVs on the relatively shorter axis and centres the image. E.g. 256x224: width
		// ratio 0.4, height ratio about 0.467, so scaleX is about 1.167 and offsetX about -0.083.
		// E.g. 640x240: scaleY = 2 and offsetY = -0.5.
		if (textHeight > textWidth)
		{
			scaleX = textHeight / textWidth;
			offsetX = (1 - scaleX) / 2;
		}
		else
		{
			scaleY = textWidth / textHeight;
			offsetY = (1 - scaleY) / 2;
		}
		if (useNoSnap)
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
	}

	public override IEnumerator UiElement_Vid_UpdtCoroutine(string url)
	{
		// Stops the current video and clears its render texture before the configured delay.
		uiElement_VideoPlayer.Stop();
		uiElement_VideoPlayer.targetTexture.Release();
		// When music fading is enabled, resets the background-music faded flag until the next
		// video is prepared.
		if (PreferencesManager.instance.mgPrefs.fade_music) 
		{ 
			AudioManager.instance.backmusicIsFaded = false;
			AudioManager.instance.setMusicVolumeSmoothly(1f);
		}
		if (fadeRoutine != null)
		{
			StopCoroutine(fadeRoutine);
		}
		yield return new WaitForSeconds(PreferencesManager.instance.mgPrefs.advanced_videoplaydelay);
		// A null url or a missing file leaves no video prepared, so OnVideoPrepared and the fade
		// do not run.
		if (url != null)
		{
			if (File.Exists(url))
			{
				uiElement_VideoPlayer.url = url;
				uiElement_VideoPlayer.Prepare();
			}
		}
	}
	
	private void OnVideoPrepared(VideoPlayer player)
	{
		player.Play();
		fadeRoutine = StartCoroutine(FadeScreenIn());
		if (PreferencesManager.instance.mgPrefs.fade_music) 
		{ 
			AudioManager.instance.backmusicIsFaded = true;
			AudioManager.instance.setMusicVolumeSmoothly(1f);
		}
	}
	
	/// <summary>
	/// After 0.5 s, raises _Blend linearly from 0 to 1 over 1.5 s. Mathf.Lerp clamps any overshoot
	/// past 1, and the final lines set exactly 1.
	/// </summary>
	private IEnumerator FadeScreenIn()
	{
		yield return new WaitForSeconds(0.5f);
		float progress = 0f;
		float start = 0f;
		float end = 1f;
		float duration = 1.5f;
		while (progress < 1f)
		{
			yield return null;
			progress += Time.deltaTime / duration;
			Screen_Mat_Unlit.SetFloat("_Blend", Mathf.Lerp(start, end, progress));
			Screen_Mat_Emissive.SetFloat("_Blend", Mathf.Lerp(start, end, progress));
		}
		Screen_Mat_Unlit.SetFloat("_Blend", end);
		Screen_Mat_Emissive.SetFloat("_Blend", end);
	}

	/// <summary>
	/// indexList[p] is the slot shown at position p, and activeItemStates[p] is that position's
	/// target. Only one slot is refilled, then the mapping rotates one step.
	/// </summary>
	public override void UiElement_Scroll(bool forward, ListUpdateData listData)
	{
		int start;
		int end;
		if (forward)
		{
			start = 0;
			end = indexList.Count - 1;
		}
		else
		{
			start = indexList.Count - 1;
			end = 0;
		}
		// The incoming entry is listData index 0, written into the slot at the leading end with
		// that position's alpha.
		SetListItem(activeListItems2[indexList[start]],listData.Logos[0],listData.Titles[0],listData.FileNames[0],activeItemStates[start].Alpha);
		// With 5 slots and indexList [0,1,2,3,4], forward gives [4,0,1,2,3]: the refilled slot 0
		// moves to position 1 and slot 4 wraps to position 0. Backward refills slot 4 and gives
		// [1,2,3,4,0].
		if (forward)
		{
			int j = indexList[end];
			indexList.RemoveAt(end);
			indexList.Insert(0, j);
		}
		else
		{
			int j = indexList[end];
			indexList.RemoveAt(end);
			indexList.Add(j);
		}
		// With animation off, the duration is 0, so slots jump straight to their targets.
		float duration = scrollAnimate ? 0.175f : 0f;
		// Finishes the previous scroll first, so every slot starts this one from its last target.
		DOTween.Complete("listSequence");
		Sequence listSequence = DOTween.Sequence().SetId("listSequence");
		for (int i = 0; i < activeListItems2.Length; i++)
		{
			listSequence.Join(activeListItems2[indexList[i]].transform.DOLocalMove(activeItemStates[i].Position, duration).SetEase(Ease.Linear));
			listSequence.Join(activeListItems2[indexList[i]].transform.DOScale(activeItemStates[i].Scale, duration).SetEase(Ease.Linear));
			listSequence.Join(activeListItems2[indexList[i]].GetComponent<RawImage>().DOFade(activeItemStates[i].Alpha, duration).SetEase(Ease.Linear));
		}
		listSequence.Play();
	}

	/// <summary>
	/// Indexed by list position, not by slot, and rebuilt by each LayoutList.
	/// </summary>
	private List<ListItemState> activeItemStates = new List<ListItemState>(); 
	/// <summary>
	/// Filled once in Start with each text and image slot's rest state, in array order.
	/// </summary>
	private List<ListItemState> textItemStates = new List<ListItemState>(); 
	private List<ListItemState> imageItemStates = new List<ListItemState>(); 
	
	public override void UiElement_ListUpdate(ListUpdateData listData)
	{
		// Entry i goes to position i + 1, and position 0 is left untouched. FileNames must have
		// fewer entries than indexList, and Logos and Titles at least as many as FileNames.
		for (int i = 0; i < listData.FileNames.GetLength(0); i++)
		{
			SetListItem(activeListItems2[indexList[i+1]],listData.Logos[i],listData.Titles[i],listData.FileNames[i],activeItemStates[i+1].Alpha);
		}
	}

	private void SetListItem(GameObject item, string logoFolder, string title, string fileName, float alpha)
	{
		RawImage image = item.GetComponent<RawImage>();
		// A null title hides the slot instead of clearing its texture.
		if (title == null)
		{
			image.enabled = false;
			return;
		}
		image.enabled = true;
		// In image mode, tries to load "<logoFolder><separator><fileName>.png" into the slot's own
		// texture. A missing folder or failed load falls back to rendering the title.
		if (useImages && logoFolder != null && LoadImageFromFile(string.Format("{0}{1}{2}.png",logoFolder, Path.DirectorySeparatorChar, fileName), (Texture2D)image.texture))
		{
			image.color = Color.white;
			Color itemColor = image.color;
			itemColor.a = alpha;
			image.color = itemColor;
		}
		else
		{
			// Renders the title into the slot's texture and tints it with the list text HSV,
			// keeping the slot's alpha.
			image.texture = GenerateTextImage(title, (Texture2D)image.texture);
			image.color = Color.HSVToRGB(listTextHue,listTextSat,listTextVal);
			Color itemColor = image.color;
			itemColor.a = alpha;
			image.color = itemColor;
		}
		
		float textureWidth = 0f;
		float textureHeight = 0f;
		// Fits the texture into the current mode's box, keeping its aspect ratio: height first,
		// then width is clamped. E.g. box 200x100 and a 400x100 texture (ratio 4): width 400
		// exceeds 200, so it becomes 200x50.
		float textureRatio = ((float)image.texture.width / (float)image.texture.height);
		textureHeight = currentListSetting.textureHeight;
		textureWidth = textureHeight * textureRatio;
		if (textureWidth > currentListSetting.textureWidth)
		{
			textureWidth = currentListSetting.textureWidth;
			textureHeight = textureWidth / textureRatio;
		}
		item.GetComponent<RectTransform>().sizeDelta = new Vector2(textureWidth,textureHeight);
	}

	/// <summary>
	/// With 9 active slots this reports ColumnCount 7 and Margin (9 - 3) / 2 = 3, using integer
	/// division.
	/// </summary>
	public override ListSettings UiElement_GetListFormat()
	{
		return new ListSettings() 
		{						
			VerticalList = verticalOrientation,			//		Vertical or horizontal list orientation.	
			Margin = (activeListItems2.Length - 2 - 1) / 2,					//		Number of items on each side of list's center.	
			ColumnCount = (activeListItems2.Length - 2),											//		Number of items in list. 
			TextureHeight = currentListSetting.textureHeight,		//		Default texture height.
			TextureWidth = currentListSetting.textureWidth,			//		Default texture width.
			FontPath = currentListSetting.textFont,		//		Font resource name.
			FontSize = currentListSetting.textSize			//		Default font size.
		};
	}

	/// <summary>
	/// Rest transform and alpha of one list slot, or one list position in activeItemStates.
	/// </summary>
	private class ListItemState
	{
		public Vector3 Position;
		public Vector3 Scale;
		public float Alpha;
	}
}
