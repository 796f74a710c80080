/*
 * Drives a themed arcade cabinet scene from one set of settings. It holds HSV values for the
 * cabinet material, the emissive light and the list text, plus the ambient volume, list-mode
 * flags, gamma and LUT name. Every change is pushed to materials, AudioManager or the
 * post-processing colorGrading, and mirrored to panelScript while Theme_Panel is active. Settings
 * come in through SetThemeSettings (defaults first) or the presets, and ApplyThemeSettings pushes
 * them all at once; GetThemeSettings writes them back under the same keys. The same state also
 * drives list scrolling, which rotates indexList over per-slot snapshots, and the snap, marquee,
 * video-blend and music-info animations.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Events;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Start must run before any list-mode switch, because SetupListMode restores items from the prefab
/// snapshots that Start records.
/// </summary>
public class ThemeSettings_MAR : ThemeSettings
{
    [Header("Custom panel script")]
    public PanelSettings_MAR panelScript;

    [Header("Custom theme elements")]
    public AudioClip Ambient_Sound;
    public Material Arcade_Mat;
	public Material Screen_Mat_Unlit;
	public Material Screen_Mat_Emissive;
    public Material Marquee_Mat;
    public Material Light_Mat;
    public Material Screen_Arabian;
    public Material Screen_Kangaroo;
    public Material Screen_Centipede;
    public Material Screen_Bubbles;
    public GameObject List_FocusBar;

    private Texture2D blankTexture;
    /// <summary>
    /// Handle of the ScreenBlendFade run started in OnVideoPrepared, so that the next video update
    /// can stop a fade still in progress.
    /// </summary>
    private Coroutine fadeCoroutine;
    /// <summary>
    /// Cabinet HSV components. Each is kept between 0 and 1 by the step guards: hue moves in steps
    /// of 0.02, saturation and value in steps of 0.04.
    /// </summary>
    private float cabinetHue;
    private float cabinetSat;
    private float cabinetVal;
    /// <summary>
    /// Ambient volume from 0 to 1 in steps of 0.1.
    /// </summary>
    private float ambientVolume;
    private float lightHue;
    private float lightSat;
    /// <summary>
    /// Light value is the one component allowed above 1 (from 0 to 3 in steps of 0.3), since
    /// Update_Light converts it with HDR enabled.
    /// </summary>
    private float lightVal;
    private float listTextHue;
    private float listTextSat;
    private float listTextVal;
    private bool useImageList;
    private bool scrollAnimate;
    private bool showBar;
    private float gamma;
    private string lutName;

    /// <summary>
    /// Target position, scale and alpha for each slot of the active list, indexed by slot and not
    /// by item. indexList maps each slot to the item currently in it.
    /// </summary>
    private List<ListItemState> currentItemStates = new List<ListItemState>();
    /// <summary>
    /// Layout snapshots taken from the prefabs in Start, one per item for each list mode.
    /// SetupListMode uses them to put items back when the mode changes.
    /// </summary>
    private List<ListItemState> textItemStates = new List<ListItemState>();
    private List<ListItemState> imageItemStates = new List<ListItemState>();

    /// <summary>
    /// base.Start runs first, and the snapshots are taken before any scroll tween has moved an
    /// item, so they hold the authored layout.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        // Fill initial item settings from prefabs
        for (int i = 0; i < listItems_Text.Length; i++)
        {
            textItemStates.Add(new ListItemState { Position = listItems_Text[i].transform.localPosition, LocalScale = listItems_Text[i].transform.localScale, Alpha = listItems_Text[i].GetComponent<RawImage>().color.a });
        }

        for (int i = 0; i < listItems_Image.Length; i++)
        {
            imageItemStates.Add(new ListItemState { Position = listItems_Image[i].transform.localPosition, LocalScale = listItems_Image[i].transform.localScale, Alpha = listItems_Image[i].GetComponent<RawImage>().color.a });
        }

        // Subscribed once here, so every Prepare call made by the video coroutine ends in
        // OnVideoPrepared.
        uiElement_VideoPlayer.prepareCompleted += OnVideoPrepared;
        blankTexture = new Texture2D(1, 1, TextureFormat.RGB565, false);
        AudioManager.instance.setAmbientVolume(0f);
        UiElement_AmbientSoundStart();
        // Marks the emissive materials for realtime emissive global illumination, so colour
        // changes at runtime can affect realtime GI.
        Screen_Mat_Emissive.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;
		Screen_Arabian.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;
		Screen_Kangaroo.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;
		Screen_Centipede.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;
		Screen_Bubbles.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;
		Light_Mat.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;
        // Resets tiling and offset on both texture slots of both screen materials, so the snap
        // coroutine starts from an identity mapping.
        Screen_Mat_Unlit.SetTextureScale("_MainTex", new Vector2(1f, 1f));
        Screen_Mat_Unlit.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
		Screen_Mat_Unlit.SetTextureScale("_Texture2", new Vector2(1f, 1f));
		Screen_Mat_Unlit.SetTextureOffset("_Texture2", new Vector2(0f, 0f));
        Screen_Mat_Emissive.SetTextureScale("_MainTex", new Vector2(1f, 1f));
        Screen_Mat_Emissive.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
		Screen_Mat_Emissive.SetTextureScale("_Texture2", new Vector2(1f, 1f));
		Screen_Mat_Emissive.SetTextureOffset("_Texture2", new Vector2(0f, 0f));
    }

    /// <summary>
    /// Frees the pooled textures first, because every active item is given a fresh pooled texture
    /// further down.
    /// </summary>
    private IEnumerator SetupListMode()
    {
        ReleasePooledTextures();

        // Setup list settings based on mode
        if (!useImageList)
        {
            // Puts each item back at its prefab position, scale and alpha, undoing any scroll
            // rotation from the previous mode. The tint is reset to white with the stored alpha.
            for (int i = 0; i < listItems_Text.Length; i++)
            {
                listItems_Text[i].transform.localPosition = textItemStates[i].Position;
                listItems_Text[i].transform.localScale = textItemStates[i].LocalScale;
                Color color = Color.white;
                color.a = textItemStates[i].Alpha;
                listItems_Text[i].GetComponent<RawImage>().color = color;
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
                listItems_Image[i].transform.localScale = imageItemStates[i].LocalScale;
                Color color = Color.white;
                color.a = imageItemStates[i].Alpha;
                listItems_Image[i].GetComponent<RawImage>().color = color;
            }
            Canvas_List_Text.enabled = false;
            Canvas_List_Image.enabled = true;

            activeListItems2 = listItems_Image;
            currentListSetting = imageModeSettings;
        }

        // indexList is rebuilt as an identity map (slot i holds item i). currentItemStates is
        // re-read from the positions just restored, so it equals the chosen mode's prefab
        // snapshot.
        indexList = new List<int>();
        currentItemStates = new List<ListItemState>();

        for (int i = 0; i < activeListItems2.Length; i++)
        {
            activeListItems2[i].GetComponent<RawImage>().texture = GetPooledTexture();
            indexList.Add(i);
            currentItemStates.Add(new ListItemState { Position = activeListItems2[i].transform.localPosition, LocalScale = activeListItems2[i].transform.localScale, Alpha = activeListItems2[i].GetComponent<RawImage>().color.a });
        }

        // Waits one frame before the coroutine ends.
        yield return null;
    }

    public void Set_Cabinet_H(float value)
	{
        // Snaps the incoming value to the nearest multiple of 0.02. Example: 0.333 / 0.02 = 16.65,
        // which rounds to 17, giving 0.34.
        cabinetHue = Mathf.Round(value / 0.02f) * 0.02f;
        UpdateCabinet();
	}

	public void Set_Cabinet_H_Minus()
	{
		// Only steps down from 0.02 or more, so the hue never goes below 0. UpdateCabinet still
		// runs when no step is taken, which refreshes the panel anyway.
		if (cabinetHue >= 0.02f)
		{
			cabinetHue = GameManager.instance.RoundTo2Decimals(cabinetHue - 0.02f);
		}
        UpdateCabinet();
	}

	public void Set_Cabinet_H_Plus()
	{
		// Only steps up from 0.98 or less, so the largest value reached is 1.0.
		if (cabinetHue <= 0.98f)
		{
			cabinetHue = GameManager.instance.RoundTo2Decimals(cabinetHue + 0.02f);
		}
        UpdateCabinet();
	}

	public void Set_Cabinet_S(float value)
	{
        // Snaps to multiples of 0.04. Example: 0.5 / 0.04 = 12.5, which Mathf.Round takes to 12
        // (it rounds to even), giving 0.48.
        cabinetSat = Mathf.Round(value / 0.04f) * 0.04f;
        UpdateCabinet();
	}

	public void Set_Cabinet_S_Minus()
	{
		if (cabinetSat >= 0.04f)
		{
			cabinetSat = GameManager.instance.RoundTo2Decimals(cabinetSat - 0.04f);
		}
        UpdateCabinet();
    }

	public void Set_Cabinet_S_Plus()
	{
		if (cabinetSat <= 0.96f)
		{
			cabinetSat = GameManager.instance.RoundTo2Decimals(cabinetSat + 0.04f);
		}
        UpdateCabinet();
	}

	public void Set_Cabinet_V(float value)
	{
        cabinetVal = Mathf.Round(value / 0.04f) * 0.04f;
        UpdateCabinet();
	}

	public void Set_Cabinet_V_Minus()
	{
		if (cabinetVal >= 0.04f)
		{
			cabinetVal = GameManager.instance.RoundTo2Decimals(cabinetVal - 0.04f);
		}
        UpdateCabinet();
	}

	public void Set_Cabinet_V_Plus()
	{
		if (cabinetVal <= 0.96f)
		{
			cabinetVal = GameManager.instance.RoundTo2Decimals(cabinetVal + 0.04f);
		}
        UpdateCabinet();
	}

	public void Set_Volume(float value)
	{
		// Snaps to multiples of 0.1. Example: 0.46 becomes 0.5.
		ambientVolume = Mathf.Round(value / 0.1f) * 0.1f;
        Update_Volume(ambientVolume);
	}

	public void Set_Volume_Minus()
	{
		// Unlike the colour steppers, nothing is pushed when the guard fails, so the audio and the
		// panel are left untouched at 0.
		if (ambientVolume >= 0.1f)
		{
			ambientVolume = GameManager.instance.RoundTo2Decimals(ambientVolume - 0.1f);
            Update_Volume(ambientVolume);
        }
	}

	public void Set_Volume_Plus()
	{
		if (ambientVolume <= 0.9f)
		{
			ambientVolume = GameManager.instance.RoundTo2Decimals(ambientVolume + 0.1f);
            Update_Volume(ambientVolume);
        }
	}

	public void Set_Light_H(float value)
	{
        lightHue = Mathf.Round(value / 0.02f) * 0.02f;
        Update_Light();
	}

	public void Set_Light_H_Minus()
	{
		if (lightHue >= 0.02f)
		{
			lightHue = GameManager.instance.RoundTo2Decimals(lightHue - 0.02f);
		}
        Update_Light();
	}

	public void Set_Light_H_Plus()
	{
		if (lightHue <= 0.98f)
		{
			lightHue = GameManager.instance.RoundTo2Decimals(lightHue + 0.02f);
		}
        Update_Light();
	}

	public void Set_Light_S(float value)
	{
        lightSat = Mathf.Round(value / 0.04f) * 0.04f;
        Update_Light();
	}

	public void Set_Light_S_Minus()
	{
		if (lightSat >= 0.04f)
		{
			lightSat = GameManager.instance.RoundTo2Decimals(lightSat - 0.04f);
		}
        Update_Light();
	}

	public void Set_Light_S_Plus()
	{
		if (lightSat <= 0.96f)
		{
			lightSat = GameManager.instance.RoundTo2Decimals(lightSat + 0.04f);
		}
        Update_Light();
	}

	public void Set_Light_V(float value)
	{
        // Snaps to multiples of 0.3. Example: 1.0 / 0.3 = 3.33, which rounds to 3, giving 0.9.
        lightVal = Mathf.Round(value / 0.3f) * 0.3f;
        Update_Light();
	}

	public void Set_Light_V_Minus()
	{
		if (lightVal >= 0.3f)
		{
			lightVal = GameManager.instance.RoundTo2Decimals(lightVal - 0.3f);
            Update_Light();
        }
	}

	public void Set_Light_V_Plus()
	{
		// Upper guard 2.7 allows one last step to 3.0.
		if (lightVal <= 2.7f)
		{
			lightVal = GameManager.instance.RoundTo2Decimals(lightVal + 0.3f);
			Update_Light();
        }
	}

	public void Set_ScrollAnimate_OnOff(bool value)
	{
		scrollAnimate = value;
		UpdateScrollAnimatePanel();
    }

	public void Set_UseImage_OnOff(bool value)
	{
        // The listener is invoked straight away, without waiting for the list-mode coroutine to
        // finish.
        StartCoroutine(UpdateUseImage(value));
        UpdateListFormat.Invoke();
    }

	public void Set_ShowBar_OnOff(bool value)
	{
		Update_ShowBar_OnOff(value);
    }

	public void Set_ListText_H(float value)
	{
        listTextHue = Mathf.Round(value / 0.02f) * 0.02f;
        UpdateListText();
	}

	public void Set_ListText_H_Minus()
	{
		if (listTextHue >= 0.02f)
		{
			listTextHue = GameManager.instance.RoundTo2Decimals(listTextHue - 0.02f);
		}
        UpdateListText();
	}

	public void Set_ListText_H_Plus()
	{
		if (listTextHue <= 0.98f)
		{
			listTextHue = GameManager.instance.RoundTo2Decimals(listTextHue + 0.02f);
		}
        UpdateListText();
	}

	public void Set_ListText_S(float value)
	{
        listTextSat = Mathf.Round(value / 0.04f) * 0.04f;
        UpdateListText();
	}

	public void Set_ListText_S_Minus()
	{
		if (listTextSat >= 0.04f)
		{
			listTextSat = GameManager.instance.RoundTo2Decimals(listTextSat - 0.04f);
		}
        UpdateListText();
	}

	public void Set_ListText_S_Plus()
	{
		if (listTextSat <= 0.96f)
		{
			listTextSat = GameManager.instance.RoundTo2Decimals(listTextSat + 0.04f);
		}
        UpdateListText();
	}

	public void Set_ListText_V(float value)
	{
        listTextVal = Mathf.Round(value / 0.04f) * 0.04f;
        UpdateListText();
	}

	public void Set_ListText_V_Minus()
	{
		if (listTextVal >= 0.04f)
		{
			listTextVal = GameManager.instance.RoundTo2Decimals(listTextVal - 0.04f);
		}
        UpdateListText();
	}

	public void Set_ListText_V_Plus()
	{
		if (listTextVal <= 0.96f)
		{
			listTextVal = GameManager.instance.RoundTo2Decimals(listTextVal + 0.04f);
		}
        UpdateListText();
	}

	public void Set_Gamma(float value)
	{
        // Snaps to multiples of 0.1.
        gamma = Mathf.Round(value / 0.1f) * 0.1f;
        Update_Gamma(gamma);
	}

	public override void Set_Gamma_Minus()
	{
		// With a 0.1 step, this guard keeps gamma at 0.5 or above. The plus guard keeps it at 1.5
		// or below.
		if (gamma >= 0.6f)
		{
			gamma = GameManager.instance.RoundTo2Decimals(gamma - 0.1f);
            Update_Gamma(gamma);
        }
	}

	public override void Set_Gamma_Plus()
	{
		if (gamma <= 1.4f)
		{
			gamma = GameManager.instance.RoundTo2Decimals(gamma + 0.1f);
            Update_Gamma(gamma);
        }
	}

	public void Set_Lut_Select()
	{
		PanelManager.instance.openPanel("VisualEffects");
	}

	public override void Set_LUT(string value)
	{
		// Choosing a LUT also resets gamma to the neutral 1, and shows that on the panel.
		lutName = value;
		UpdateLut(lutName);
		gamma = 1f;
        Update_Gamma(gamma);
	}

	public void Set_Preset_01()
	{
        // This preset is the default set from GetDefaultSettings.
        GetDefaultSettings();
		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_Preset_02()
	{
		// Every field is set explicitly, so nothing from the previous state leaks into the preset.
		cabinetHue = 0f;
		cabinetSat = 0f;
		cabinetVal = 0.2f;

		ambientVolume = 0.5f;
		lightHue = 0.08f;
		lightSat = 1f;
		lightVal = 2.4f;

		listTextHue = 0f;
		listTextSat = 0f;
		listTextVal = 1f;

		useImageList = true;
		scrollAnimate = true;
		showBar = false;

		gamma = 1f;
		lutName = "none";

		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_Preset_03()
	{
		cabinetHue = 0f;
		cabinetSat = 0f;
		cabinetVal = 0.2f;

		ambientVolume = 0.5f;
		lightHue = 0f;
		lightSat = 1f;
		lightVal = 1.2f;

		listTextHue = 0f;
		listTextSat = 0f;
		listTextVal = 1f;

		useImageList = false;
		scrollAnimate = true;
		showBar = false;

		gamma = 1f;
		lutName = "none";

		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_Preset_04()
	{
		cabinetHue = 0f;
		cabinetSat = 0f;
		cabinetVal = 0.2f;

		ambientVolume = 0.5f;
		lightHue = 0.12f;
		lightSat = 0.96f;
		lightVal = 1.5f;

		listTextHue = 0f;
		listTextSat = 0f;
		listTextVal = 1f;

		useImageList = true;
		scrollAnimate = true;
		showBar = false;

		gamma = 0.6f;
		lutName = "Sandy";

		StartCoroutine(UpdateThemeSettings());
	}

	public void Set_Preset_05()
	{
		cabinetHue = 0f;
		cabinetSat = 0f;
		cabinetVal = 0.2f;

		ambientVolume = 0f;
		lightHue = 0.76f;
		lightSat = 1f;
		lightVal = 1.2f;

		listTextHue = 0f;
		listTextSat = 0f;
		listTextVal = 1f;

		useImageList = true;
		scrollAnimate = true;
		showBar = false;

		gamma = 1f;
		lutName = "Lomo";

		StartCoroutine(UpdateThemeSettings());
	}

	public void Update_Volume(float volume)
	{
		// The audio is updated unconditionally. The panel slider is touched only while the theme
		// panel is shown.
		AudioManager.instance.setAmbientVolume(volume);

		if (Theme_Panel.activeSelf)
		{
			panelScript.update_SliderVolume(volume);
		}
	}

	public void Update_Light()
	{
        // HSVToRGB with hdr true, so lightVal above 1 gives emission components above 1. Example:
        // (0.08, 1, 2.4) gives a red of 2.4.
        Light_Mat.SetColor("_EmissionColor", Color.HSVToRGB(lightHue, lightSat, lightVal, true));

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderLight(new Vector3(lightHue, lightSat, lightVal));
            // Sends the saturation-gradient end colours for the current hue and value (saturation
            // 0 and 1) to the panel.
            panelScript.update_Light_MaterialSat(new Vector3(lightHue, 0f, lightVal), new Vector3(lightHue, 1f, lightVal));
        }
	}

	private IEnumerator UpdateUseImage(bool value)
	{
		useImageList = value;

		// The focus bar is shown only in text mode with showBar on. Update_ShowBar_OnOff applies
		// the same rule, so neither can leave it visible in image mode.
		if (!useImageList && showBar)
		{
			List_FocusBar.SetActive(true);
		}
		else
		{
			List_FocusBar.SetActive(false);
		}

		// Waits for the list to be rebuilt before the panel toggle is updated.
		yield return SetupListMode();

		if (Theme_Panel.activeSelf)
		{
			panelScript.update_ToogleTextOnly(useImageList);
        }
	}

	public void Update_ShowBar_OnOff(bool value)
	{
		showBar = value;
		if (value && !useImageList)
		{
			List_FocusBar.SetActive(true);
		}
		else
		{
			List_FocusBar.SetActive(false);
		}

		if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleShowBar(showBar);
        }
	}

    private void UpdateListTextPanel()
    {
        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderListText(new Vector3(listTextHue, listTextSat, listTextVal));
            // Gradient end points for the saturation and value sliders, each spanning 0 to 1 for
            // its own component while the other two stay fixed.
            panelScript.update_ListText_MaterialSat(new Vector3(listTextHue, 0f, listTextVal), new Vector3(listTextHue, 1f, listTextVal));
            panelScript.update_ListText_MaterialVal(new Vector3(listTextHue, listTextSat, 0f), new Vector3(listTextHue, listTextSat, 1f));
        }
    }

    private void UpdateListText()
    {
        UpdateListTextPanel();
        // The new colour is applied only when SetListItem next draws a text item, so listeners of
        // UpdateListFormat are notified here.
        UpdateListFormat.Invoke();
    }

    private void UpdateScrollAnimatePanel()
    {
        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleAnimate(scrollAnimate);
        }
    }

    private void UpdateLut(string value)
	{
		// The string "none" clears the LUT override at once. Any other name loads asynchronously,
		// and the override changes only later in OnLutLoaded.
		if (value == "none")
		{
			colorGrading.ldrLut.Override(null);
		}
		else
		{
			// The asset key is built from the name, e.g. "Sandy" becomes
			// "Assets/Bitmaps/Luts/Sandy.png".
			Addressables.LoadAssetAsync<Texture2D>("Assets/Bitmaps/Luts/" + value + ".png").Completed += OnLutLoaded;
		}

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_TextLutSelected(value);
        }
	}

    private void OnLutLoaded(UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationHandle<Texture2D> handle)
    {
        // When the load fails, the LUT already in place stays active.
        if (handle.OperationException != null)
        {
            return;
        }

        Texture2D lutTexture = handle.Result;
        colorGrading.ldrLut.Override(lutTexture);
    }

	public void Update_Gamma(float gammaValue)
	{
		// The fourth component carries gamma minus 1, so the neutral gamma of 1 gives 0. Example:
		// 0.6 gives -0.4.
		colorGrading.gamma.Override(new Vector4(1f, 1f, 1f, gammaValue - 1f));

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderGamma(gammaValue);
        }
    }

    private void UpdateCabinet()
    {
        // Converted without HDR, so the colour stays within 0 to 1.
        Arcade_Mat.color = Color.HSVToRGB(cabinetHue, cabinetSat, cabinetVal);

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderCabinet(new Vector3(cabinetHue, cabinetSat, cabinetVal));
            panelScript.update_MaterialSat(new Vector3(cabinetHue, 0f, cabinetVal), new Vector3(cabinetHue, 1f, cabinetVal));
            panelScript.update_MaterialVal(new Vector3(cabinetHue, cabinetSat, 0f), new Vector3(cabinetHue, cabinetSat, 1f));
        }
    }

	public override IEnumerator SetThemeSettings(Dictionary<string, string> settings)
	{
		// Defaults are loaded first, so any key missing from the dictionary keeps its default
		// value rather than a previous theme's value.
		GetDefaultSettings();

		string value;
		if (settings.TryGetValue("Arcade_Color_H", out value))
		{
			// Parsed with the invariant culture, so "0.5" reads the same under any system locale.
			// A malformed number throws a FormatException and ends the coroutine before
			// ApplyThemeSettings runs. Loaded values are neither clamped nor snapped to the slider
			// steps.
			cabinetHue = System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
		if (settings.TryGetValue("Arcade_Color_S", out value))
		{
			cabinetSat = System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
		if (settings.TryGetValue("Arcade_Color_V", out value))
		{
			cabinetVal = System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
		if (settings.TryGetValue("Ambient_Sound_Volume", out value))
		{
			ambientVolume = System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
		if (settings.TryGetValue("Ambient_Light_Hue", out value))
		{
			lightHue = System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
		if (settings.TryGetValue("Ambient_Light_Sat", out value))
		{
			lightSat = System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
		if (settings.TryGetValue("Ambient_Light_Amount", out value))
		{
			lightVal = System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
		if (settings.TryGetValue("ListText_Hue", out value))
		{
			listTextHue = System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
		if (settings.TryGetValue("ListText_Sat", out value))
		{
			listTextSat = System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
		if (settings.TryGetValue("ListText_Val", out value))
		{
			listTextVal = System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
		if (settings.TryGetValue("List_TextOnly", out value))
		{
			// Convert.ToBoolean accepts "True" or "False" in any letter case, which matches what
			// GetThemeSettings writes.
			useImageList = System.Convert.ToBoolean(value);
		}
		if (settings.TryGetValue("List_ScrollAnimate", out value))
		{
			scrollAnimate = System.Convert.ToBoolean(value);
		}
		if (settings.TryGetValue("List_ShowBar", out value))
		{
			showBar = System.Convert.ToBoolean(value);
		}
		if (settings.TryGetValue("Gamma", out value))
		{
			gamma = System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
		if (settings.TryGetValue("Lut", out value))
		{
			lutName = value;
		}

		yield return StartCoroutine(ApplyThemeSettings());
	}

	public override Dictionary<string, string> GetThemeSettings()
	{
		// Uses the same keys that SetThemeSettings reads, with numbers in invariant-culture form,
		// so a saved dictionary loads back to the same values.
		Dictionary<string, string> settings = new Dictionary<string, string>();
		settings.Add("Arcade_Color_H", System.Convert.ToString(cabinetHue, CultureInfo.InvariantCulture));
		settings.Add("Arcade_Color_S", System.Convert.ToString(cabinetSat, CultureInfo.InvariantCulture));
		settings.Add("Arcade_Color_V", System.Convert.ToString(cabinetVal, CultureInfo.InvariantCulture));
		settings.Add("Ambient_Sound_Volume", System.Convert.ToString(ambientVolume, CultureInfo.InvariantCulture));
		settings.Add("Ambient_Light_Hue", System.Convert.ToString(lightHue, CultureInfo.InvariantCulture));
		settings.Add("Ambient_Light_Sat", System.Convert.ToString(lightSat, CultureInfo.InvariantCulture));
		settings.Add("Ambient_Light_Amount", System.Convert.ToString(lightVal, CultureInfo.InvariantCulture));

		settings.Add("ListText_Hue", System.Convert.ToString(listTextHue, CultureInfo.InvariantCulture));
		settings.Add("ListText_Sat", System.Convert.ToString(listTextSat, CultureInfo.InvariantCulture));
		settings.Add("ListText_Val", System.Convert.ToString(listTextVal, CultureInfo.InvariantCulture));

		settings.Add("List_TextOnly", System.Convert.ToString(useImageList, CultureInfo.InvariantCulture));
		settings.Add("List_ScrollAnimate", System.Convert.ToString(scrollAnimate, CultureInfo.InvariantCulture));
		settings.Add("List_ShowBar", System.Convert.ToString(showBar, CultureInfo.InvariantCulture));

		settings.Add("Gamma", System.Convert.ToString(gamma, CultureInfo.InvariantCulture));
		settings.Add("Lut", lutName);
		return settings;
	}

	/// <summary>
	/// Fills every field in one go. Both SetThemeSettings and preset 1 depend on this to start from
	/// a full, known state.
	/// </summary>
	public void GetDefaultSettings()
    {
        // Material colours
        cabinetHue = 0f;
        cabinetSat = 0f;
        cabinetVal = 0.2f;

        // VisulaEffects settings
        ambientVolume = 0.5f;
        lightHue = 0.12f;
        lightSat = 0.36f;
        lightVal = 0.3f;

        // ListText colours
        listTextHue = 0f;
        listTextSat = 0f;
        listTextVal = 1f;

        // List settings
        useImageList = false;
        scrollAnimate = true;
        showBar = true;

        // Display settings
        gamma = 1f;
        lutName = "none";
    }

    public override IEnumerator ApplyThemeSettings()
	{
		// Waits until the end of the current frame before pushing anything.
		yield return new WaitForEndOfFrame();

		UpdateCabinet();
		Update_Volume(ambientVolume);
		Update_Light();
		// The list rebuild is awaited so that later steps act on the new activeListItems2.
		yield return StartCoroutine(UpdateUseImage(useImageList));
		UpdateScrollAnimatePanel();
		Update_ShowBar_OnOff(showBar);
		UpdateListTextPanel();
		Update_Gamma(gamma);
		// Calls UpdateLut rather than Set_LUT, so a loaded gamma is not reset to 1.
		UpdateLut(lutName);
	}

	public override void UiElement_Music_Update(GameManager.MusicInfo songInfo)
    {
        // Returns quietly when there is no music text element or no song info.
        if (uiElement_Music == null)
        {
            return;
        }

        if (songInfo == null)
        {
            return;
        }

        // Running tweens from the previous song are completed by id, so the new animation starts
        // from their end states rather than mid-tween.
        DOTween.Complete("Music_Update_CoverFade");
        DOTween.Complete("Music_Update_Completed");
        DOTween.Complete("Music_Update");

        // First phase, lasting 1 second: the text pivot slides to 1, and the cover drops 15 units
        // while fading to transparentWhite. ShowMusicInfo then swaps in the new content.
        Sequence Sequence_Music_Update = DOTween.Sequence().SetId("Music_Update");
        Sequence_Music_Update.OnComplete(delegate { ShowMusicInfo(songInfo); });
        Sequence_Music_Update.Join(uiElement_Music.rectTransform.DOPivotY(1f, 1f).SetEase(Ease.Linear));
        Sequence_Music_Update.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(-15f, 1f).SetEase(Ease.Linear));
        Sequence_Music_Update.Join(uiElement_AudioCover.DOColor(transparentWhite, 1f).SetEase(Ease.Linear));
        Sequence_Music_Update.Play();
    }

    private void ShowMusicInfo(GameManager.MusicInfo songInfo)
    {
        // The spectrum is enabled unless the music source preference is the string "None".
        uiElement_AudioSpectrum.enabled = PreferencesManager.instance.mgPrefs.music_source != "None";

        uiElement_Music.text = JoinWithSeparator(songInfo.Artist, songInfo.Title);
        uiElement_AudioCover.sprite = songInfo.Cover;

        Sequence Sequence_MusicUpdate_Completed = DOTween.Sequence().SetId("Music_Update_Completed");
        Sequence_MusicUpdate_Completed.OnComplete(delegate { OnMusicInfoShown(); });
        Sequence_MusicUpdate_Completed.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(0f, 1f).SetEase(Ease.Linear));
        // The cover fades back in only when album art is not set to "Never" and the song has a
        // cover. Otherwise it slides back in while still transparent.
        if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "Never" && songInfo.Cover != null)
        {
            Sequence_MusicUpdate_Completed.Join(uiElement_AudioCover.DOColor(Color.white, 1f).SetEase(Ease.InQuad));
        }
        Sequence_MusicUpdate_Completed.Join(uiElement_Music.rectTransform.DOPivotY(0f, 1f).SetEase(Ease.Linear));
        // Second phase, starting 0.5 seconds after the content swap. When it completes,
        // OnMusicInfoShown may start the timed fade-out.
        Sequence_MusicUpdate_Completed.SetDelay(0.5f);
        Sequence_MusicUpdate_Completed.Play();
    }

    private void FadeCoverOut()
    {
        // Fades the cover only under the "5sec" preference: a 1-second fade that begins after a
        // 5-second delay.
        if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "5sec")
        {
            return;
        }

        Sequence Sequence_Music_Update = DOTween.Sequence().SetId("Music_Update_CoverFade");
        Sequence_Music_Update.Join(uiElement_AudioCover.DOColor(transparentWhite, 1f).SetEase(Ease.Linear));
        Sequence_Music_Update.SetDelay(5f);
        Sequence_Music_Update.Play();
    }

	public override IEnumerator UiElement_Snap_UpdtCoroutine(string snapPath)
	{
		yield return new WaitForSeconds(0.25f);

		bool coverLoadFailed = false;

		// Blend is forced to 0 so the still image shows. ScreenBlendFade raises it to 1 once a
		// video is ready.
		Screen_Mat_Unlit.SetFloat("_Blend", 0f);
		Screen_Mat_Emissive.SetFloat("_Blend", 0f);

		if (snapPath == null)
		{
			coverLoadFailed = true;
		}
		else if (!LoadImageFromFile(snapPath, pixelTextureA))
		{
			coverLoadFailed = true;
		}

		float texScaleX = 1f;
		float texScaleY = 1f;
		float texOffsetX = 0;
		float texOffsetY = 0;

		float texRatio = 1;
		float matRatio = 1;

		if (coverLoadFailed)
		{
			// Compares the image with a 640x480 (4:3) screen. Each ratio is the image size over
			// the screen size on one axis.
			texRatio = NoSnap.width / 640f;
			matRatio = NoSnap.height / 480f;
		}
		else
		{
			texRatio = pixelTextureA.width / 640f;
			matRatio = pixelTextureA.height / 480f;
		}

		// Fits the whole image inside the screen. Example: a 480x480 image gives 0.75 and 1, so X
		// tiling is 1.333 and the offset is -0.167, which narrows and centres it. A 1280x480 image
		// gives Y tiling 2 and offset -0.5.
		if (matRatio > texRatio)
		{
			texScaleX = matRatio / texRatio;
			texOffsetX = (1f - texScaleX) / 2f;
		}
		else
		{
			texScaleY = texRatio / matRatio;
			texOffsetY = (1f - texScaleY) / 2f;
		}

		if (coverLoadFailed)
		{
			Screen_Mat_Unlit.SetTexture("_MainTex", NoSnap);
			Screen_Mat_Emissive.SetTexture("_MainTex", NoSnap);
		}
		else
		{
			Screen_Mat_Unlit.SetTexture("_MainTex", pixelTextureA);
			Screen_Mat_Emissive.SetTexture("_MainTex", pixelTextureA);
		}

		Screen_Mat_Unlit.SetTextureScale("_MainTex", new Vector2(texScaleX, texScaleY));
		Screen_Mat_Unlit.SetTextureOffset("_MainTex", new Vector2(texOffsetX, texOffsetY));
		Screen_Mat_Emissive.SetTextureScale("_MainTex", new Vector2(texScaleX, texScaleY));
		Screen_Mat_Emissive.SetTextureOffset("_MainTex", new Vector2(texOffsetX, texOffsetY));
	}

	public override IEnumerator UiElement_Cover_UpdtCoroutine(string coverPath)
	{
		yield return new WaitForSeconds(0.25f);

		bool coverLoadFailed = false;

		// Unlike the snap coroutine, an empty path also counts as a failure here.
		if (string.IsNullOrEmpty(coverPath))
		{
			coverLoadFailed = true;
		}
		else if (!LoadImageFromFile(coverPath, placeholderTextureA))
		{
			coverLoadFailed = true;
		}

		float texScaleX = 1f;
		float texScaleY = 1f;
		float texOffsetX = 0;
		float texOffsetY = 0;

		float texRatio = 1;
		float matRatio = 1;
		if (coverLoadFailed)
		{
			// Compares the image with a 584x150 marquee.
			texRatio = NoCover.width / (584f);
			matRatio = NoCover.height / (150f);
		}
		else
		{
			texRatio = placeholderTextureA.width / (584f);
			matRatio = placeholderTextureA.height / (150f);
		}

		// Crops to fill the marquee instead of fitting the whole image: tiling is below 1 on the
		// longer axis. Example: a 584x300 image gives 1 and 2, so Y tiling is 0.5 and the offset
		// is 0.25, showing the middle half.
		if (matRatio > texRatio)
		{
			texScaleY = texRatio / matRatio;
			texOffsetY = (1f - texScaleY) / 2f;
		}
		else
		{
			texScaleX = matRatio / texRatio;
			texOffsetX = (1f - texScaleX) / 2f;
		}
		if (coverLoadFailed)
		{
			Marquee_Mat.SetTexture("_MainTex", NoCover);
		}
		else
		{
			Marquee_Mat.SetTexture("_MainTex", placeholderTextureA);
		}
		Marquee_Mat.SetTextureScale("_MainTex", new Vector2(texScaleX, texScaleY));
		Marquee_Mat.SetTextureOffset("_MainTex", new Vector2(texOffsetX, texOffsetY));
	}

	public override IEnumerator UiElement_Vid_UpdtCoroutine(string videoPath)
	{
		// The current video is stopped and its render texture released before the delay, so the
		// previous clip does not stay on screen.
		uiElement_VideoPlayer.Stop();
		uiElement_VideoPlayer.targetTexture.Release();

		// The same volume target is requested as in OnVideoPrepared; only backmusicIsFaded
		// differs.
		if (PreferencesManager.instance.mgPrefs.fade_music)
		{
			AudioManager.instance.backmusicIsFaded = false;
			AudioManager.instance.setMusicVolumeSmoothly(1f);
		}

		// Stops a blend fade still running from the previous video, so it cannot raise the blend
		// over the new snap.
		if (fadeCoroutine != null)
        {
            StopCoroutine(fadeCoroutine);
        }
		yield return new WaitForSeconds(PreferencesManager.instance.mgPrefs.advanced_videoplaydelay);
		// Nothing is prepared for a null or missing file. Otherwise, preparation completing
		// triggers OnVideoPrepared through the handler added in Start.
		if (videoPath != null && File.Exists(videoPath))
		{
			uiElement_VideoPlayer.url = videoPath;
			uiElement_VideoPlayer.Prepare();
		}
	}

	/// <summary>
	/// Rotates the slot order by one and tweens every item to the stored state of its new slot.
	/// Scrolling up, the first slot's item is refilled with Titles[0] and the last slot's item
	/// moves to the front; scrolling down, the last slot's item is refilled and the first moves
	/// to the end.
	/// </summary>
	public override void UiElement_Scroll(bool scrollUp, GameManager.ListUpdateData listData)
    {
        int updatedSlot;
        int movedSlot;

        // Example with five slots and indexList [0,1,2,3,4]: scrolling up refills item 0. The
        // rotation then gives [4,0,1,2,3], so item 4 jumps from the last slot to the first and
        // item 0 moves to slot 1.
        if (scrollUp)
        {
            updatedSlot = 0;
            movedSlot = indexList.Count - 1;
        }
        else
        {
            updatedSlot = indexList.Count - 1;
            movedSlot = 0;
        }

        // The item refilled sits in a hidden end slot, so its new content is set before the
        // rotation moves it into the visible slot beside it. It keeps the alpha of the slot it
        // currently holds, and the fade tween then takes it to its new slot's alpha.
        SetListItem(activeListItems2[indexList[updatedSlot]], listData.Logos[0], listData.Titles[0], listData.FileNames[0], currentItemStates[updatedSlot].Alpha);

        if (scrollUp)
        {
            int temp = indexList[movedSlot];
            indexList.RemoveAt(movedSlot);
            indexList.Insert(0, temp);
        }
        else
        {
            int temp = indexList[movedSlot];
            indexList.RemoveAt(movedSlot);
            indexList.Add(temp);
        }

        // Without scroll animation the tweens take no time, so items snap straight to their new
        // slots.
        float delay = scrollAnimate ? 0.175f : 0f;

        // Any unfinished scroll tween is forced to its end first, so rapid scrolling never leaves
        // items between slots.
        DOTween.Complete("listSequence");

        Sequence listSequence = DOTween.Sequence().SetId("listSequence");
        for (int i = 0; i < activeListItems2.Length; i++)
        {
            // Slot i is filled by item indexList[i], which tweens to that slot's stored position,
            // scale and alpha.
            listSequence.Join(activeListItems2[indexList[i]].transform.DOLocalMove(currentItemStates[i].Position, delay).SetEase(Ease.Linear));
            listSequence.Join(activeListItems2[indexList[i]].transform.DOScale(currentItemStates[i].LocalScale, delay).SetEase(Ease.Linear));
            listSequence.Join(activeListItems2[indexList[i]].GetComponent<RawImage>().DOFade(currentItemStates[i].Alpha, delay).SetEase(Ease.Linear));
        }
        listSequence.Play();
    }

    public override void UiElement_ListUpdate(GameManager.ListUpdateData listData)
    {
        // Entry i goes into slot i+1, so slot 0 is never written here. If listData carries
        // ColumnCount entries, slots 1 through n-2 are filled and both end slots keep their
        // content.
        for (int i = 0; i < listData.FileNames.GetLength(0); i++)
        {
            SetListItem(activeListItems2[indexList[i + 1]], listData.Logos[i], listData.Titles[i], listData.FileNames[i], currentItemStates[i + 1].Alpha);
        }
    }

    private void SetListItem(GameObject item, string logoFolder, string title, string fileName, float alpha)
	{
		RawImage image = item.GetComponent<RawImage>();

		// A null title hides the item and returns before resizing, so its previous size stays.
		if (title == null)
		{
			image.enabled = false;
			return;
		}
		else
		{
			image.enabled = true;
		}

		// Falls back to rendered text in text mode, when there is no logo folder, or when the logo
		// fails to load. The logo is loaded into the item's existing pooled texture.
		if (!useImageList || logoFolder == null || !LoadImageFromFile(logoFolder + Path.DirectorySeparatorChar + fileName + ".png", (Texture2D)image.texture))
		{
			image.texture = GenerateTextImage(title, (Texture2D)image.texture);
            // Text items take the list-text HSV colour. The alpha always comes from the caller's
            // slot, so the fade state is kept.
            image.color = Color.HSVToRGB(listTextHue, listTextSat, listTextVal);
            Color tint = image.color;
            tint.a = alpha;
            image.color = tint;
        }
		else
		{	
			// Item image is valid, revert tint to original color
			image.color = Color.white;
			Color col = image.color;
			col.a = alpha;
			image.color = col;
		}

		float width = 0f;
		float height = 0f;
		// Keeps the aspect ratio inside a textureWidth by textureHeight box. Example: with a box
		// of 300x100 and a 400x100 texture (ratio 4), the width of 400 is too wide, so the size
		// becomes 300x75.
		float ratio = (float)image.texture.width / (float)image.texture.height;
		height = currentListSetting.textureHeight;
		width = height * ratio;

		if (width > currentListSetting.textureWidth)
		{
			width = currentListSetting.textureWidth;
			height = width / ratio;
		}
		item.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
    }

    public override void UiElement_AmbientSoundStart()
    {
        // Starts the theme ambient clip with the current ambientVolume.
        AudioManager.instance.playThemeAmbient(Ambient_Sound, ambientVolume, true);
    }

    public override void UiElement_AmbientSoundStop()
    {
        AudioManager.instance.stopThemeAmbient();
    }

    public override GameManager.ListSettings UiElement_GetListFormat()
    {
        // The two end slots are excluded from ColumnCount, and Margin is the index of the middle
        // visible column. Example: 9 items give ColumnCount 7 and Margin 3.
        return new GameManager.ListSettings { VerticalList = verticalOrientation, Margin = (activeListItems2.Length - 2 - 1) / 2, ColumnCount = activeListItems2.Length - 2, TextureHeight = currentListSetting.textureHeight, TextureWidth = currentListSetting.textureWidth, FontPath = currentListSetting.textFont, FontSize = currentListSetting.textSize };
    }

    private IEnumerator PrepareVideo(string videoPath)
    {
        yield return new WaitForSeconds(PreferencesManager.instance.mgPrefs.advanced_videoplaydelay);

        uiElement_VideoPlayer.url = videoPath;
        uiElement_VideoPlayer.Prepare();
    }

    private void OnVideoPrepared(VideoPlayer player)
    {
        // The handle is stored so the next video update can stop this fade.
        player.Play();

        fadeCoroutine = StartCoroutine(ScreenBlendFade());

        if (PreferencesManager.instance.mgPrefs.fade_music)
        {
            AudioManager.instance.backmusicIsFaded = true;
            AudioManager.instance.setMusicVolumeSmoothly(1f);
        }
    }

    private IEnumerator ScreenBlendFade()
    {
        // Waits 0.5 seconds, then ramps _Blend on both screen materials from 0 to 1 over 1.5
        // seconds. At 60 fps that takes about 90 frames.
        yield return new WaitForSeconds(0.5f);

        float startVal = 0f;
        float endVal = 1f;
        float fadeOutDuration = 1.5f;
        float lerpTimeElapsed = 0f;

        // The yield comes first, so each step uses a full frame's deltaTime.
        while (lerpTimeElapsed < 1f)
        {
            yield return null;
            lerpTimeElapsed += Time.deltaTime / fadeOutDuration;
            Screen_Mat_Unlit.SetFloat("_Blend", Mathf.Lerp(startVal, endVal, lerpTimeElapsed));
			Screen_Mat_Emissive.SetFloat("_Blend", Mathf.Lerp(startVal, endVal, lerpTimeElapsed));
        }

		// Pins the blend to exactly 1 once the loop exits.
		Screen_Mat_Unlit.SetFloat("_Blend", endVal);
		Screen_Mat_Emissive.SetFloat("_Blend", endVal);
	}

    private void OnMusicInfoShown()
    {
        FadeCoverOut();
    }

    /// <summary>
    /// Snapshot of one slot's position, scale and alpha, used as a tween target.
    /// </summary>
    private class ListItemState
    {
        public Vector3 Position;
        public Vector3 LocalScale;
        public float Alpha;
    }
}
