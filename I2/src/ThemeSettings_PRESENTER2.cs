/*
 * Drives a theme that shows a scrolling list of cover items, a quad that fits a still snapshot and
 * then blends toward video, art and logo displays, a music banner and an auto-scrolling overview
 * text, plus the ambient light colour and post-processing look. Settings live in private fields.
 * They are changed by the slider and plus/minus setters or the presets, saved and restored as a
 * string dictionary, and pushed to the scene and to panelScript by the Update_ methods. Start
 * builds the quad and records each item's initial transform; SetupList_Coroutine then builds the
 * active item set, whose indexList and slot snapshots UiElement_Scroll and UiElement_ListUpdate
 * rely on. Media updates wait 0.25 seconds, then load images into reused textures and fit them
 * through material scale and offset.
 */
using DG.Tweening;
using Rewired;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;
using UnityEngine.Video;
using static GameManager;

public class ThemeSettings_PRESENTER2 : ThemeSettings
{
   //Structure
	#region "Structure"

	class TransformSnapshot
	{
		/// <summary>
		/// Local position and scale of one list item, captured so the item can be restored or
		/// tweened back to that slot.
		/// </summary>
		public Vector3 Position;
		public Vector3 Scale;
	}

	#endregion

	//=========================================================================================================
	//Variables
	//=========================================================================================================

	//Custom scripts
	[Header("Custom panel script")]
	public PanelSettings_PRESENTER2 panelScript;

	//Customs theme elements
	[Header("Custom theme elements")]
    public Light panelLight;
    public GameObject SnapDisplayPivot;
    /// <summary>
    /// Receives the quad mesh built in Start.
    /// </summary>
    public MeshFilter SnapDisplayMeshFilter;
    /// <summary>
    /// Material on the snap quad: _MainTex is fitted to still images, _Texture2 is fitted to the
    /// prepared video's size, and _Blend is reset to 0 per snapshot and animated to 1 after a video
    /// starts.
    /// </summary>
    public Material SnapDisplay_Mat;
    public ScrollRect Overview_ScrollRect;
	public RectTransform Overview_RectTransform;
    /// <summary>
    /// The art material and its reflection always receive the same texture, scale and offset, so
    /// the two stay matched.
    /// </summary>
    public Material ArtDisplay_Mat;
    public Material ArtDisplayReflect_Mat;
    /// <summary>
    /// Only one of these is enabled at a time: the logo image when it loads, the alternative text
    /// otherwise.
    /// </summary>
    public RawImage LogoDisplay;
    public TextMeshProUGUI LogoAlternative;

    //Variables
    List<TransformSnapshot> activeItemPositions = new List<TransformSnapshot>();
    /// <summary>
    /// Transforms captured in Start for each item set, indexed like listItems_Text and
    /// listItems_Image, and restored by SetupList_Coroutine before it snapshots the slot targets.
    /// </summary>
    List<TransformSnapshot> initialTextPositions = new List<TransformSnapshot>();
    List<TransformSnapshot> initialImagePositions_Cache = new List<TransformSnapshot>();
    Texture2D ResultAlbumArt;
    /// <summary>
    /// Held so a newer overview update can stop the pending one.
    /// </summary>
    Coroutine musicTextUpdate_Coroutine;
	/// <summary>
	/// Blend-in coroutine, stopped when a new video is requested.
	/// </summary>
	Coroutine snapDisplayMat_Coroutine;
	/// <summary>
	/// Current overview scroll loop; each cycle stores its replacement here, so this holds the
	/// running instance.
	/// </summary>
	Coroutine restartScroll_Coroutine;

	//Settings
	float Ambience_Hue = 0f;
    /// <summary>
    /// Ambient colour in HSV, each part 0 to 1; hue moves in 0.02 steps, saturation and value in
    /// 0.04 steps.
    /// </summary>
    float Ambience_Sat = 0f;
    float Ambience_Val = 0f;
    bool Ambience_HueCycle = false;
    /// <summary>
    /// Index into hueCycle_Speed, kept between 0 and 10 by the plus/minus setters.
    /// </summary>
    int Ambience_HueCycle_SpeedIndex = 0;

    /// <summary>
    /// HSV tint applied to list items that show a generated text image.
    /// </summary>
    float ListText_Hue = 0f;
    float ListText_Sat = 0f;
    float ListText_Val = 0f;

	/// <summary>
	/// False selects listItems_Text with textModeSettings, true selects listItems_Image with
	/// imageModeSettings; UpdateListItem only tries real cover files when it is true.
	/// </summary>
	bool ListParam_TextOnly = false;
	bool ListParam_ScrollAnimate = false;
    /// <summary>
    /// Gamma sits near 1, which Update_Gamma maps to a neutral offset; FXParam_Lut is a LUT file
    /// name or "none".
    /// </summary>
    float FXParam_Gamma = 0f;
    string FXParam_Lut = null;

	//Scroll animation
	float scrollSpeed = 12f;
	/// <summary>
	/// Seconds for one full hue cycle at each speed index: index 0 takes 600 seconds, index 5 takes
	/// 77, index 10 takes 12. scrollSpeed above is passed to ResetAnimation, where it is the pause
	/// in seconds at the top and bottom of each overview scroll.
	/// </summary>
	int[] hueCycle_Speed = new int[] { 600, 338, 232, 163, 113, 77, 51, 33, 20, 15, 12 };
	//=========================================================================================================
	//Start
	//=========================================================================================================

	protected override void Start()
    {
        base.Start();

		//=========================================================================================================
		//Snap
		//=========================================================================================================

		//Create plane mesh
		Mesh mesh = new Mesh();
		// The quad spans 1.55 by 1 local units; the same 1.55 ratio is used later to fit snapshots
		// and video onto it.
		SnapDisplayMeshFilter.mesh = mesh;

		float width = 1.55f;
		float height = 1f;

		// Define the vertices
		Vector3[] vertices = new Vector3[]
		{
            new Vector3(0,0,0),
            new Vector3(width,0,0),
            new Vector3(0,height,0),
            new Vector3(width,height,0)
        };
		mesh.vertices = vertices;

		// Define the triangles (two per square)
		int[] triangles = new int[]
		{
			0, 2, 1, //Triangle 1
			2, 3, 1 //Triangle 2
		};
		// Both triangles wind clockwise as seen from the negative Z side, which Unity renders as
		// the front, matching the -forward normals below.
		mesh.triangles = triangles;

		// Define normals (optional)
		Vector3[] normals = new Vector3[]
		{
			-Vector3.forward,
			-Vector3.forward,
			-Vector3.forward,
			-Vector3.forward
		};
		mesh.normals = normals;

		// Define UV coordinates (optional)
		Vector2[] uv = new Vector2[]
		{
            new Vector2(0,0),
            new Vector2(1,0),
            new Vector2(0,1),
            new Vector2(1,1)
        };
		// UVs cover the whole texture once; fitting to the image's aspect is done later through
		// material scale and offset.
		mesh.uv = uv;


		//=========================================================================================================
		//Text and image items
		//=========================================================================================================

		//Get the items initial position (make it work if the button is on/off)
		for (int i = 0; i < listItems_Text.Length; i++)
		{
            // Captured before any set switch moves the items, so SetupList_Coroutine can restore
            // them whichever set was active.
            initialTextPositions.Add(new TransformSnapshot { 
                Position = listItems_Text[i].transform.localPosition, 
                Scale = listItems_Text[i].transform.localScale 
            });
        }

		for (int i = 0; i < listItems_Image.Length; i++)
		{
            initialImagePositions_Cache.Add(new TransformSnapshot { 
                Position = listItems_Image[i].transform.localPosition, 
                Scale = listItems_Image[i].transform.localScale 
            });
        }

		//Subscribe events
		uiElement_VideoPlayer.prepareCompleted += VideoPlayer_PrepareCompleted;

		//=========================================================================================================
		//Album art render texture
		//=========================================================================================================
		ResultAlbumArt = new Texture2D(1, 1, TextureFormat.RGB565, false);
        // Scale 1 and offset 0 on both textures give a known starting fit on the shared material;
        // the snap and video handlers overwrite these later.
        SnapDisplay_Mat.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;
        SnapDisplay_Mat.SetTextureScale("_MainTex", new Vector2(1f, 1f));
        SnapDisplay_Mat.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
        SnapDisplay_Mat.SetTextureScale("_Texture2", new Vector2(1f, 1f));
        SnapDisplay_Mat.SetTextureOffset("_Texture2", new Vector2(0f, 0f));
    }

    /// <summary>
    /// Rebuilds the active item set: releases pooled resources, restores the chosen set's initial
    /// transforms, gives each item pooled materials and one pooled texture, and resets indexList
    /// and the slot targets. UiElement_Scroll, UiElement_ListUpdate and UiElement_GetListFormat
    /// read what this builds.
    /// </summary>
    IEnumerator SetupList_Coroutine()
    {
        //Release pooled resources
        ReleasePooledTextures();
        ReleasePooledMaterials();

        //Restore the initial positions of the selected set of items
        if (!ListParam_TextOnly)
        {
            for (int i = 0; i < listItems_Text.Length; i++)
            {
                listItems_Text[i].transform.localPosition = initialTextPositions[i].Position;
                listItems_Text[i].transform.localScale = initialTextPositions[i].Scale;
            }
            activeListItems2 = listItems_Text;
            currentListSetting = textModeSettings;
        }
        else
        {
            for (int i = 0; i < listItems_Image.Length; i++)
            {
                listItems_Image[i].transform.localPosition = initialImagePositions_Cache[i].Position;
                listItems_Image[i].transform.localScale = initialImagePositions_Cache[i].Scale;
            }
            activeListItems2 = listItems_Image;
            currentListSetting = imageModeSettings;
        }

        //Prepare materials, textures and positions of the active items
        indexList = new List<int>();
        activeItemPositions = new List<TransformSnapshot>();
        for (int i = 0; i < activeListItems2.Length; i++)
        {
            // Each item must have children named Cover and Cover_Reflected.
            GameObject coverart_go = activeListItems2[i].transform.Find("Cover").gameObject;
            GameObject coverartReflection_go = activeListItems2[i].transform.Find("Cover_Reflected").gameObject;

            // The RawImage materials are swapped for pooled ones before use, since UpdateListItem
            // later changes texture and colour on them.
            Material coverartMaterial = GetPooledMaterial(coverart_go.GetComponent<RawImage>().material);
            Material coverartReflectionMaterial = GetPooledMaterial(coverartReflection_go.GetComponent<RawImage>().material);
            coverart_go.GetComponent<RawImage>().material = coverartMaterial;
            coverartReflection_go.GetComponent<RawImage>().material = coverartReflectionMaterial;

            // One texture is set on both the cover and its reflection, so loading into it in
            // UpdateListItem updates both.
            Texture2D coverTexture = GetPooledTexture();
            coverart_go.GetComponent<RawImage>().material.SetTexture("_MainTex", coverTexture);
            coverartReflection_go.GetComponent<RawImage>().material.SetTexture("_MainTex", coverTexture);

            indexList.Add(i);
            // Snapshots are taken after restoring, so slot i's target is item i's initial
            // transform.
            activeItemPositions.Add(new TransformSnapshot {
                Position = activeListItems2[i].transform.localPosition,
                Scale = activeListItems2[i].transform.localScale
            });
        }

        // Completes after one frame; callers yield on it to wait for the rebuild.
        yield return null;
    }

    //=========================================================================================================
    //Settings update
    //=========================================================================================================

    public void Set_Ambient_H(float value)
    {
        // Snaps to the 0.02 grid, e.g. 0.333 gives round(16.65) = 17 steps = 0.34.
        Ambience_Hue = Mathf.Round(value / 0.02f) * 0.02f; //Use the round because of the way the remapping of values works
        Update_Ambient();
    }

    public void Set_Ambient_H_Minus()
    {
        // The guard keeps hue at or above 0 and the plus setter keeps it at or below 1;
        // Update_Ambient runs even when the value is unchanged.
        if (Ambience_Hue >= 0.02f) Ambience_Hue = GameManager.instance.RoundTo2Decimals(Ambience_Hue - 0.02f);
        Update_Ambient();
    }

    public void Set_Ambient_H_Plus()
    {
        if (Ambience_Hue <= 0.98f) Ambience_Hue = GameManager.instance.RoundTo2Decimals(Ambience_Hue + 0.02f);
        Update_Ambient();
    }

    public void Set_Ambient_S(float value)
    {
        // Saturation and value use a 0.04 grid, 25 steps from 0 to 1; e.g. 0.65 gives round(16.25)
        // = 16 steps = 0.64.
        Ambience_Sat = Mathf.Round(value / 0.04f) * 0.04f; //Use the round because of the way the remapping of values works
        Update_Ambient();
    }

    public void Set_Ambient_S_Minus()
    {
        if (Ambience_Sat >= 0.04f) Ambience_Sat = GameManager.instance.RoundTo2Decimals(Ambience_Sat - 0.04f);
        Update_Ambient();
    }

    public void Set_Ambient_S_Plus()
    {
        // From 0.96 a press reaches 1; above 0.96 the step is skipped.
        if (Ambience_Sat <= 0.96f) Ambience_Sat = GameManager.instance.RoundTo2Decimals(Ambience_Sat + 0.04f);
        Update_Ambient();
    }

    public void Set_Ambient_V(float value)
    {
        Ambience_Val = Mathf.Round(value / 0.04f) * 0.04f; //Use the round because of the way the remapping of values works
        Update_Ambient();
    }

    public void Set_Ambient_V_Minus()
    {
        if (Ambience_Val >= 0.04f) Ambience_Val = GameManager.instance.RoundTo2Decimals(Ambience_Val - 0.04f);
        Update_Ambient();
    }

    public void Set_Ambient_V_Plus()
    {
        if (Ambience_Val <= 0.96f) Ambience_Val = GameManager.instance.RoundTo2Decimals(Ambience_Val + 0.04f);
        Update_Ambient();
    }

    public void Set_HueCycle_OnOff(bool isOn)
    {
        Ambience_HueCycle = isOn;
        Update_HueCycle_OnOff();
    }

    public void Set_CycleSpeed(float value)
    {
        // The slider value is floored to an index, e.g. 5.7 selects index 5, 77 seconds per cycle.
        Ambience_HueCycle_SpeedIndex = Mathf.FloorToInt(value);
        Update_CycleSpeed();
    }

    public void Set_CycleSpeed_Minus()
    {
        // Never steps below index 0.
        if (Ambience_HueCycle_SpeedIndex >= 1) Ambience_HueCycle_SpeedIndex--;
        Update_CycleSpeed();
    }

    public void Set_CycleSpeed_Plus()
    {
        // Only steps up while the index is below the last entry, so it tops out at 10 with the
        // current 11 speeds.
        if (Ambience_HueCycle_SpeedIndex <= (hueCycle_Speed.Length - 1) - 1) Ambience_HueCycle_SpeedIndex++;
        Update_CycleSpeed();
    }

    public void Set_ScrollAnimate_OnOff(bool isOn)
    {
        ListParam_ScrollAnimate = isOn;
        Update_ScrollAnimate_OnOff();
    }

    /// <summary>
    /// isOn becomes ListParam_TextOnly inside the coroutine, which rebuilds the item set;
    /// UpdateListFormat is raised in the same call, without waiting for that coroutine to finish.
    /// </summary>
    public void Set_UseImage_OnOff(bool isOn)
    {
		//Disable / Enable texture 
		StartCoroutine(Set_TextOnly_OnOffCoroutine(isOn));

		//Update list project
		UpdateListFormat?.Invoke();
    }

    public void Set_ListText_H(float value)
    {
        // List tint follows the same 0.02 and 0.04 grids as the ambient colour; each change also
        // raises UpdateListFormat through OnSlider_ValueChanged.
        ListText_Hue = Mathf.Round(value / 0.02f) * 0.02f; //Use the round because of the way the remapping of values works
        OnSlider_ValueChanged();
    }

    public void Set_ListText_H_Minus()
    {
        if (ListText_Hue >= 0.02f) ListText_Hue = GameManager.instance.RoundTo2Decimals(ListText_Hue - 0.02f);
        OnSlider_ValueChanged();
    }

    public void Set_ListText_H_Plus()
    {
        if (ListText_Hue <= 0.98f) ListText_Hue = GameManager.instance.RoundTo2Decimals(ListText_Hue + 0.02f);
        OnSlider_ValueChanged();
    }

    public void Set_ListText_S(float value)
    {
        ListText_Sat = Mathf.Round(value / 0.04f) * 0.04f; //Use the round because of the way the remapping of values works
        OnSlider_ValueChanged();
    }

    public void Set_ListText_S_Minus()
    {
        if (ListText_Sat >= 0.04f) ListText_Sat = GameManager.instance.RoundTo2Decimals(ListText_Sat - 0.04f);
        OnSlider_ValueChanged();
    }

    public void Set_ListText_S_Plus()
    {
        if (ListText_Sat <= 0.96f) ListText_Sat = GameManager.instance.RoundTo2Decimals(ListText_Sat + 0.04f);
        OnSlider_ValueChanged();
    }

    public void Set_ListText_V(float value)
    {
        ListText_Val = Mathf.Round(value / 0.04f) * 0.04f; //Use the round because of the way the remapping of values works
        OnSlider_ValueChanged();
    }

    public void Set_ListText_V_Minus()
    {
        if (ListText_Val >= 0.04f) ListText_Val = GameManager.instance.RoundTo2Decimals(ListText_Val - 0.04f);
        OnSlider_ValueChanged();
    }

    public void Set_ListText_V_Plus()
    {
        if (ListText_Val <= 0.96f) ListText_Val = GameManager.instance.RoundTo2Decimals(ListText_Val + 0.04f);
        OnSlider_ValueChanged();
    }

    public void Set_Gamma(float value)
    {
        // Snaps to 0.1 steps, e.g. 0.93 becomes 0.9.
        FXParam_Gamma = Mathf.Round(value / 0.1f) * 0.1f; //Use the round because of the way the remapping of values works
        Update_Gamma(FXParam_Gamma);
    }

    public override void Set_Gamma_Minus()
    {
        // Only steps down from 0.6 or more, so the lowest value the buttons reach is 0.5; when the
        // guard fails nothing is refreshed, unlike the colour setters.
        if (FXParam_Gamma >= 0.6f)
        {
            FXParam_Gamma = GameManager.instance.RoundTo2Decimals(FXParam_Gamma - 0.1f);
            Update_Gamma(FXParam_Gamma);
        }
    }

    public override void Set_Gamma_Plus()
    {
        // The highest value the buttons reach is 1.5.
        if (FXParam_Gamma <= 1.4f)
        {
            FXParam_Gamma = GameManager.instance.RoundTo2Decimals(FXParam_Gamma + 0.1f);
            Update_Gamma(FXParam_Gamma);
        }
    }

    public void Set_Lut_Select()
    {
		// Only opens the panel; the chosen LUT comes back through Set_LUT.
		PanelManager.instance.openPanel("VisualEffects");
	}

	public override void Set_LUT(string value)
    {
        FXParam_Lut = value;
        Update_LUT(FXParam_Lut);
        //Reset the gamma to 1 whenever the LUT changes
        FXParam_Gamma = 1f;
        Update_Gamma(FXParam_Gamma); 
    }

    public void Set_Preset_01()
    {
        // Preset 1 is the defaults; the other presets assign fields directly, and each then
        // re-applies through UpdateThemeSettings.
        GetDefaultSettings();
        StartCoroutine(UpdateThemeSettings());
    }

    public void Set_Preset_02()
    {
        Ambience_Hue = 0.54f;
        Ambience_Sat = 1f;
        Ambience_Val = 0f;
        Ambience_HueCycle = false;
        Ambience_HueCycle_SpeedIndex = 5;
        ListText_Hue = 0f;
        ListText_Sat = 0f;
        ListText_Val = 1f;
        ListParam_TextOnly = false;
        ListParam_ScrollAnimate = true;
        FXParam_Gamma = 1f;
        FXParam_Lut = "none";
        StartCoroutine(UpdateThemeSettings());
    }
    public void Set_Preset_03()
    {
        Ambience_Hue = 0.54f;
        Ambience_Sat = 0.36f;
        Ambience_Val = 0.72f;
        Ambience_HueCycle = true;
        Ambience_HueCycle_SpeedIndex = 5;
        ListText_Hue = 0f;
        ListText_Sat = 0f;
        ListText_Val = 1f;
        ListParam_TextOnly = false;
        ListParam_ScrollAnimate = true;
        FXParam_Gamma = 1f;
        FXParam_Lut = "none";
        StartCoroutine(UpdateThemeSettings());
    }

    public void Set_Preset_04()
    {
        // Same as the defaults except gamma 0.9 and the Joy LUT; preset 5 differs from this one
        // only by using Cine.
        Ambience_Hue = 0.56f;
        Ambience_Sat = 0.64f;
        Ambience_Val = 0.68f;
        Ambience_HueCycle = false;
        Ambience_HueCycle_SpeedIndex = 5;
        ListText_Hue = 0f;
        ListText_Sat = 0f;
        ListText_Val = 1f;
        ListParam_TextOnly = true;
        ListParam_ScrollAnimate = true;
        FXParam_Gamma = 0.9f;
        FXParam_Lut = "Joy";
        StartCoroutine(UpdateThemeSettings());
    }

    public void Set_Preset_05()
    {
        Ambience_Hue = 0.56f;
        Ambience_Sat = 0.64f;
        Ambience_Val = 0.68f;
        Ambience_HueCycle = false;
        Ambience_HueCycle_SpeedIndex = 5;
        ListText_Hue = 0f;
        ListText_Sat = 0f;
        ListText_Val = 1f;
        ListParam_TextOnly = true;
        ListParam_ScrollAnimate = true;
        FXParam_Gamma = 0.9f;
        FXParam_Lut = "Cine";
        StartCoroutine(UpdateThemeSettings());
    }

    //=========================================================================================================
    //Settings
    //=========================================================================================================

    #region "Theme Settings"

    private void Update_Ambient()
    {
        //Update panel
        panelLight.color = Color.HSVToRGB(Ambience_Hue, Ambience_Sat, Ambience_Val);

        //Update theme panel
        if (Theme_Panel.activeSelf)
        {
            // panelScript only receives updates while Theme_Panel is open; the last two calls pass
            // the colour with saturation at 0 and at 1, then with value at 0 and at 1, as pairs of
            // HSV endpoints.
            panelScript.update_SliderAmbient(new Vector3(Ambience_Hue, Ambience_Sat, Ambience_Val));
            panelScript.update_Ambient_MaterialSat(new Vector3(Ambience_Hue, 0f, Ambience_Val), new Vector3(Ambience_Hue, 1f, Ambience_Val));
            panelScript.update_Ambient_MaterialVal(new Vector3(Ambience_Hue, Ambience_Sat, 0f), new Vector3(Ambience_Hue, Ambience_Sat, 1f));
        }
    }

    private void Update_HueCycle_OnOff()
    {
        if (Ambience_HueCycle)
        {
            // Stopping first keeps a single cycle running if this is called while one is active;
            // the string form is used for start and stop so they refer to the same coroutine.
            StopCoroutine("HueCycle_Coroutine");
            StartCoroutine("HueCycle_Coroutine");
        }
        else StopCoroutine("HueCycle_Coroutine");

		if (Theme_Panel.activeSelf) panelScript.update_ToogleHueCycle(Ambience_HueCycle);
    }

    private void Update_CycleSpeed()
    {
        if (Theme_Panel.activeSelf) panelScript.update_SliderSpeed(Ambience_HueCycle_SpeedIndex);
    }

    IEnumerator HueCycle_Coroutine()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();

            // Adds deltaTime over the cycle length and wraps with % 1; e.g. at index 5 a 0.016
            // second frame adds about 0.0002. The hue is not snapped to the 0.02 grid here, so
            // saved values can be off-grid.
            Ambience_Hue = (Ambience_Hue + (Time.deltaTime / hueCycle_Speed[Ambience_HueCycle_SpeedIndex])) % 1f;
            Update_Ambient();
        }
    }

	private IEnumerator Set_TextOnly_OnOffCoroutine(bool value)
	{
		ListParam_TextOnly = value;
        // Waits for the rebuild before telling the panel.
        yield return SetupList_Coroutine();
		if (Theme_Panel.activeSelf) panelScript.update_ToogleTextOnly(ListParam_TextOnly);
	}

    private void Update_Gamma(float value)
    {
        // The w component of the gamma vector is an offset, so a setting of 1 gives 0 and the 0.5
        // to 1.5 button range gives -0.5 to 0.5; the RGB parts stay 1.
        colorGrading.gamma.Override(new Vector4(1f, 1f, 1f, value - 1f));
        if (Theme_Panel.activeSelf) panelScript.update_SliderGamma(value);
    }

    private void Update_LUT(string value)
    {
        // "none" clears the LUT; any other name loads Assets/Bitmaps/Luts/<name>.png, e.g. "Joy"
        // gives Assets/Bitmaps/Luts/Joy.png. The load is asynchronous, so the panel text changes
        // before the texture is applied.
        if (value == "none") colorGrading.ldrLut.Override(null);
        else Addressables.LoadAssetAsync<Texture2D>("Assets/Bitmaps/Luts/" + value + ".png").Completed += OnLut_Loaded;

        if (Theme_Panel.activeSelf) panelScript.update_TextLutSelected(value);
    }

    private void OnLut_Loaded(AsyncOperationHandle<Texture2D> handle)
    {
        // A failed load leaves the current LUT in place.
        if (handle.OperationException != null) return;

        Texture2D lutTexture = handle.Result;
        colorGrading.ldrLut.Override(lutTexture);
    }

	private void Update_ListText()
    {
        // Only refreshes the panel; the tint itself is read by UpdateListItem when items are next
        // filled.
        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderListText(new Vector3(ListText_Hue, ListText_Sat, ListText_Val));
            panelScript.update_ListText_MaterialSat(new Vector3(ListText_Hue, 0f, ListText_Val), new Vector3(ListText_Hue, 1f, ListText_Val));
            panelScript.update_ListText_MaterialVal(new Vector3(ListText_Hue, ListText_Sat, 0f), new Vector3(ListText_Hue, ListText_Sat, 1f));
        }
    }
    private void OnSlider_ValueChanged()
    {
        Update_ListText();
        // Panel first, then subscribers of UpdateListFormat; the null-conditional call skips the
        // event when nothing is subscribed.
        UpdateListFormat?.Invoke();
    }

    private void Update_ScrollAnimate_OnOff()
    {
		if (Theme_Panel.activeSelf) panelScript.update_ToogleAnimate(ListParam_ScrollAnimate);
	}

	#endregion

	//=========================================================================================================
	//Apply theme settings
	//=========================================================================================================

	#region "Theme Settings"
	public override IEnumerator SetThemeSettings(Dictionary<string, string> setDict)
    {
        // Defaults first, so any key missing from the dictionary gets its default rather than the
        // previous theme's value.
        GetDefaultSettings();

        string val;
        // Floats parse with the invariant culture to match GetThemeSettings, so "0.56" reads the
        // same under any locale; an unparsable string makes Convert throw.
        if (setDict.TryGetValue("Ambience_Hue", out val)) Ambience_Hue = Convert.ToSingle(val, CultureInfo.InvariantCulture);
        if (setDict.TryGetValue("Ambience_Sat", out val)) Ambience_Sat = Convert.ToSingle(val, CultureInfo.InvariantCulture);
        if (setDict.TryGetValue("Ambience_Val", out val)) Ambience_Val = Convert.ToSingle(val, CultureInfo.InvariantCulture);
        // Convert.ToBoolean accepts the "True" and "False" text written by GetThemeSettings,
        // ignoring case.
        if (setDict.TryGetValue("Ambience_HueCycle", out val)) Ambience_HueCycle = Convert.ToBoolean(val);
        if (setDict.TryGetValue("Ambience_HueCycle_SpeedIndex", out val)) Ambience_HueCycle_SpeedIndex = Convert.ToInt32(val);

        if (setDict.TryGetValue("ListText_Hue", out val)) ListText_Hue = Convert.ToSingle(val, CultureInfo.InvariantCulture);
        if (setDict.TryGetValue("ListText_Sat", out val)) ListText_Sat = Convert.ToSingle(val, CultureInfo.InvariantCulture);
        if (setDict.TryGetValue("ListText_Val", out val)) ListText_Val = Convert.ToSingle(val, CultureInfo.InvariantCulture);

		// These four keys are List_TextOnly, List_ScrollAnimate, Gamma and Lut rather than the
		// field names; they must stay in step with GetThemeSettings.
		if (setDict.TryGetValue("List_TextOnly", out val)) ListParam_TextOnly = Convert.ToBoolean(val);
        if (setDict.TryGetValue("List_ScrollAnimate", out val)) ListParam_ScrollAnimate = Convert.ToBoolean(val);
        if (setDict.TryGetValue("Gamma", out val)) FXParam_Gamma = Convert.ToSingle(val, CultureInfo.InvariantCulture);
        if (setDict.TryGetValue("Lut", out val)) FXParam_Lut = val;

		// Returns only after the loaded values have been applied.
		yield return StartCoroutine(ApplyThemeSettings());
    }

    public override Dictionary<string, string> GetThemeSettings()
    {
        Dictionary<string, string> themeSettings = new Dictionary<string, string>();
        themeSettings.Add("Ambience_Hue", Convert.ToString(Ambience_Hue, System.Globalization.CultureInfo.InvariantCulture));
        themeSettings.Add("Ambience_Sat", Convert.ToString(Ambience_Sat, System.Globalization.CultureInfo.InvariantCulture));
        themeSettings.Add("Ambience_Val", Convert.ToString(Ambience_Val, System.Globalization.CultureInfo.InvariantCulture));
        themeSettings.Add("Ambience_HueCycle", Convert.ToString(Ambience_HueCycle, System.Globalization.CultureInfo.InvariantCulture));
        themeSettings.Add("Ambience_HueCycle_SpeedIndex", Convert.ToString(Ambience_HueCycle_SpeedIndex, System.Globalization.CultureInfo.InvariantCulture));
        themeSettings.Add("ListText_Hue", Convert.ToString(ListText_Hue, System.Globalization.CultureInfo.InvariantCulture));
        themeSettings.Add("ListText_Sat", Convert.ToString(ListText_Sat, System.Globalization.CultureInfo.InvariantCulture));
        themeSettings.Add("ListText_Val", Convert.ToString(ListText_Val, System.Globalization.CultureInfo.InvariantCulture));
        themeSettings.Add("List_TextOnly", Convert.ToString(ListParam_TextOnly, System.Globalization.CultureInfo.InvariantCulture));
        themeSettings.Add("List_ScrollAnimate", Convert.ToString(ListParam_ScrollAnimate, System.Globalization.CultureInfo.InvariantCulture));
        themeSettings.Add("Gamma", Convert.ToString(FXParam_Gamma, System.Globalization.CultureInfo.InvariantCulture));
        // The LUT name is stored as is, so "none" round-trips as text.
        themeSettings.Add("Lut", FXParam_Lut);
        return themeSettings;
    }

    /// <summary>
    /// Also the starting point for SetThemeSettings and preset 1.
    /// </summary>
    public void GetDefaultSettings()
    {
        //Ambience
        Ambience_Hue = 0.56f;
        Ambience_Sat = 0.64f;
        Ambience_Val = 0.68f;
        Ambience_HueCycle = false;
        Ambience_HueCycle_SpeedIndex = 5;
        //List
        ListText_Hue = 0f;
        ListText_Sat = 0f;
        ListText_Val = 1f;
        ListParam_TextOnly = true;
        ListParam_ScrollAnimate = true;
        //FX
        FXParam_Gamma = 1f;
        FXParam_Lut = "none";
    }

    public override IEnumerator ApplyThemeSettings()
    {
        yield return new WaitForEndOfFrame();

        //Call all particular custom methods from here
        Update_Ambient();
        // Each Update_ call refreshes the scene and, when open, the panel.
        Update_HueCycle_OnOff();
        Update_CycleSpeed();
        Update_ScrollAnimate_OnOff();
        Update_ListText();
        // The item set is rebuilt for the loaded ListParam_TextOnly value even when it hasn't
        // changed, and gamma and LUT are applied only after that finishes.
        yield return StartCoroutine(Set_TextOnly_OnOffCoroutine(ListParam_TextOnly));
        Update_Gamma(FXParam_Gamma);
        Update_LUT(FXParam_Lut);
    }

    #endregion

    //=========================================================================================================
    //UI elements state (overall)
    //=========================================================================================================

    #region "UI Elements"
    //-------------------------------------------------------------------------------
    // Music
    //-------------------------------------------------------------------------------

    public override void UiElement_Music_Update(MusicInfo songInfo)
    {
        //Exit is music in an inactive theme
        if (uiElement_Music == null) return;
        // A null song leaves the current banner as is.
        if (songInfo == null) return;

        //Kill any animation
        DOTween.Complete("Music_Update_CoverFade");
        // Completing the banner tweens puts any running animation at its end state, so the new one
        // starts from known positions.
        DOTween.Complete("Music_Update_Completed");
        DOTween.Complete("Music_Update");

        //Title
        Sequence sequence = DOTween.Sequence().SetId("Music_Update"); ;
        // The content swap happens only after the out animation: text pivot to 1, cover down 15
        // units and to transparentWhite, all over one second.
        sequence.OnComplete(() => Prepare_Music_Update(songInfo));

        //Text animation
        sequence.Join(uiElement_Music.rectTransform.DOPivotY(1f, 1f).SetEase(Ease.Linear));

        //Cover animation
        sequence.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(-15f, 1f).SetEase(Ease.Linear));
        sequence.Join(uiElement_AudioCover.DOColor(transparentWhite, 1f).SetEase(Ease.Linear));

        sequence.Play();
    }

	/// <summary>
	/// Swaps in the new song and animates it back in; the spectrum is off only when the music
	/// source preference is "None".
	/// </summary>
	private void Prepare_Music_Update(MusicInfo songInfo)
	{
        //Enable audio spectrum
        uiElement_AudioSpectrum.enabled = (PreferencesManager.instance.mgPrefs.music_source == "None" ? false : true);

        //Ensure horizontal and vertical center 
        uiElement_Music.text = JoinWithSeparator(songInfo.Artist, songInfo.Title);
        // Cover may be null; the fade-in below is skipped then, so the cover stays transparent.
        uiElement_AudioCover.sprite = songInfo.Cover;

        //Text animation
        Sequence seqMusic = DOTween.Sequence().SetId("Music_Update_Completed");
        seqMusic.OnComplete(() => Update_Music_Completed());
        seqMusic.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(0f, 1f).SetEase(Ease.Linear));
        // The cover fades back to white unless album art is set to "Never"; the move and the text
        // pivot back to 0 run either way, after a 0.5 second delay.
        if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "Never" &&
            songInfo.Cover != null)
        {
            seqMusic.Join(uiElement_AudioCover.DOColor(Color.white, 1f).SetEase(Ease.InQuad));
        }
        seqMusic.Join(uiElement_Music.rectTransform.DOPivotY(0f, 1f).SetEase(Ease.Linear));
        seqMusic.SetDelay(0.5f);
        seqMusic.Play();
    }

    private void Update_Music_Completed()
    {
        // Only the "5sec" album art setting fades the cover out again, five seconds after it has
        // appeared.
        if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "5sec") return;

        Sequence seqCover = DOTween.Sequence().SetId("Music_Update_CoverFade");
        seqCover.Join(uiElement_AudioCover.DOColor(transparentWhite, 1f).SetEase(Ease.Linear));
        seqCover.SetDelay(5f);
        seqCover.Play();
    }

    //-------------------------------------------------------------------------------
    // Overview
    //-------------------------------------------------------------------------------
    public override void UiElement_Overview_Update(string overview)
    {
        //Kill any effect, in case of a early remove focus (probably because during debugging)
        if (musicTextUpdate_Coroutine != null) StopCoroutine(musicTextUpdate_Coroutine);
        // Replacing the pending update means only the most recent overview text lands after the
        // 0.25 second delay.
        musicTextUpdate_Coroutine = StartCoroutine(UiElement_Overview_UpdtCoroutine(overview));
    }

    IEnumerator UiElement_Overview_UpdtCoroutine(string overview)
    {
        //Kill auto scroll
        if(restartScroll_Coroutine != null) StopCoroutine(restartScroll_Coroutine);

        //Delay, to prevent to much processing, and make the transition between different cases look better
        yield return new WaitForSeconds(0.25f);

        //Update text                
        if (overview != null)
        {
            // A new text restarts the scroll from the top; null shows "--" with no scroll, since
            // the old loop was already stopped.
            uiElement_Overview.text = overview;

            //Auto scroll
            restartScroll_Coroutine = StartCoroutine(ResetAnimation(scrollSpeed));
        }
        else uiElement_Overview.text = "--";
    }

    //-------------------------------------------------------------------------------
    // Listed Items
    //-------------------------------------------------------------------------------
    public override IEnumerator UiElement_Snap_UpdtCoroutine(string path)
    {
        //Delay, to prevent to much processing, and make the transition between different cases look better
        yield return new WaitForSeconds(0.25f);

        bool isNull = false;

        //Reset blend mode
        SnapDisplay_Mat.SetFloat("_Blend", 0f);

        // pixelTextureA is reused for every snapshot; a null path or failed load falls back to
        // NoSnap.
        if (path == null) isNull = true;
        else if (!LoadImageFromFile(path, pixelTextureA)) isNull = true;

        float scaleX = 1f;
        float scaleY = 1f;
        float posOffsetX = 0f;
        float posOffsetY = 0f;
        float textWidth = 1f;
        float textHeight = 1f;

        if (isNull)
        {
            // Dividing by 1.55 compares the image against the 1.55 by 1 display plane. For
            // example, 640x480 gives 412.9 against 480, so scaleY is about 0.86.
            textWidth = NoSnap.width / 1.55f;
            textHeight = NoSnap.height / 1f;
        }
        else
        {
            textWidth = pixelTextureA.width / 1.55f;
            textHeight = pixelTextureA.height / 1f;
        }

        // The longer side relative to the plane is scaled below 1 and centred, so the image crops
        // to fill the display.
        if (textHeight > textWidth)
        {
            scaleY = (textWidth / textHeight);
            posOffsetY = (1f - scaleY) / 2f;
        }
        else
        {
            // E.g. 1920x1080 gives 1238.7 against 1080, so scaleX is about 0.87 and posOffsetX
            // about 0.064.
            scaleX = (textHeight / textWidth);
            posOffsetX = (1f - scaleX) / 2f;
        }

        //Apply texture
        if (isNull)
        { 
            SnapDisplay_Mat.SetTexture("_MainTex", NoSnap);
        }
        else
        {
            SnapDisplay_Mat.SetTexture("_MainTex", pixelTextureA); 
        }
        // Scale and offset apply to whichever texture was chosen, so NoSnap is fitted the same
        // way.
        SnapDisplay_Mat.SetTextureScale("_MainTex", new Vector2(scaleX, scaleY));
        SnapDisplay_Mat.SetTextureOffset("_MainTex", new Vector2(posOffsetX, posOffsetY));
    }

    IEnumerator UiElement_Snap_UpdatingCoroutine()
    {
        // One frame, then half a second, before the blend starts.
        yield return null;
        yield return new WaitForSeconds(0.5f);

        //Blend in mat
        float blend_Prev = 0f;
        float blend_Target = 1f;
        float blend_Duration = 1.5f;
        float blend_Post = 0f;
        while (blend_Post < 1f)
        {
            yield return null;

            // The blend moves from 0 to 1 over 1.5 seconds, e.g. about 0.011 per frame at 60 fps;
            // the final SetFloat pins it at the target.
            blend_Post += Time.deltaTime / blend_Duration;
            SnapDisplay_Mat.SetFloat("_Blend", Mathf.Lerp(blend_Prev, blend_Target, blend_Post));
        }
        SnapDisplay_Mat.SetFloat("_Blend", blend_Target);
    }

    public override IEnumerator UiElement_Logo_UpdtCoroutine(string logopath)
    {
        //Delay, to prevent to much processing, and make the transition between different cases look better
        yield return new WaitForSeconds(0.25f);

        //Apply resulting image
        bool isNull = false;
        if (string.IsNullOrEmpty(logopath)) isNull = true; //Ensure there's a path
        else if (!LoadImageFromFile(logopath, placeholderTextureB)) isNull = true; //Ensure it's loaded and valid

        //Fallback only
        if (isNull)
        {
            // The fallback shows the text of uiElement_Descript, passed through CleanUpName when
            // cleanup_names is set.
            LogoDisplay.enabled = false;
            LogoAlternative.enabled = true;
            LogoAlternative.text = (PreferencesManager.instance.mgPrefs.cleanup_names ? GameManager.instance.CleanUpName(uiElement_Descript.text) : uiElement_Descript.text);
            yield break;
        }
        else
        {
            LogoDisplay.enabled = true;
            LogoAlternative.enabled = false;
            LogoDisplay.texture = placeholderTextureB;
            // The loaded image goes in with its opacity set to 0 through ImageFader.
            ImageFader.SetUiElementOpacity(LogoDisplay, 0f);
        }
    }

    public override IEnumerator UiElement_Art_UpdtCoroutine(string path)
    {
        //Delay, to prevent to much processing, and make the transition between different cases look better
        yield return new WaitForSeconds(0.25f);

        //Apply resulting image
        bool isNull = false;
        // pixelTextureB is reused for every art image; a null path or failed load falls back to
        // NoArt.
        if (path == null) isNull = true;
        else if (!LoadImageFromFile(path, pixelTextureB)) isNull = true;

        float scaleX = 1f;
        float scaleY = 1f;
        float posOffsetX = 0f;
        float posOffsetY = 0f;
        float textWidth = 1f;
        float textHeight = 1f;

        if (isNull)
        {
            // Size is measured against a 1920 by 890 frame; e.g. 1920x1080 gives 1 against 1.213,
            // so scaleY is about 0.82 and posOffsetY about 0.088.
            textWidth = NoArt.width / 1920f;
            textHeight = NoArt.height / 890f;
        }
        else
        {
            textWidth = pixelTextureB.width / 1920f;
            textHeight = pixelTextureB.height / 890f;
        }

        if (textHeight > textWidth)
        {
            scaleY = (textWidth / textHeight);
            posOffsetY = (1f - scaleY) / 2f;
        }
        else
        {
            scaleX = (textHeight / textWidth);
            posOffsetX = (1f - scaleX) / 2f;
        }

        //Apply texture
        if (isNull)
        {
            // Both materials get the same texture and fit, so the reflection matches the art.
            ArtDisplay_Mat.SetTexture("_Texture", NoArt);
            ArtDisplayReflect_Mat.SetTexture("_Texture", NoArt);
        }
        else
        {
            ArtDisplay_Mat.SetTexture("_Texture", pixelTextureB); 
            ArtDisplayReflect_Mat.SetTexture("_Texture", pixelTextureB); 
        }
        ArtDisplay_Mat.SetTextureScale("_Texture", new Vector2(scaleX, scaleY));
        ArtDisplay_Mat.SetTextureOffset("_Texture", new Vector2(posOffsetX, posOffsetY));

        ArtDisplayReflect_Mat.SetTextureScale("_Texture", new Vector2(scaleX, scaleY));
        ArtDisplayReflect_Mat.SetTextureOffset("_Texture", new Vector2(posOffsetX, posOffsetY));
    }

    public override IEnumerator UiElement_Vid_UpdtCoroutine(string path)
    {
        //Stop currently playling video
        uiElement_VideoPlayer.Stop();
        // Stopping and releasing the target texture drops the previous video before the delay
        // below.
        uiElement_VideoPlayer.targetTexture.Release();

        //Stop and release resulting video, if not already...
        if (PreferencesManager.instance.mgPrefs.fade_music)
        {
            // With fade_music set, the faded flag is cleared and the music volume set to 1 while
            // no video plays.
            AudioManager.instance.backmusicIsFaded = false;
            AudioManager.instance.setMusicVolumeSmoothly(1f);
        }
        // Stops a blend-in still running for the previous video.
        if (snapDisplayMat_Coroutine != null) StopCoroutine(snapDisplayMat_Coroutine);

        //Delay before playing
        yield return new WaitForSeconds(PreferencesManager.instance.mgPrefs.advanced_videoplaydelay);

        //Apply resulting video 
        if (path != null && File.Exists(path))
        {
            // Playback starts in VideoPlayer_PrepareCompleted once the player is ready; a null
            // path or missing file leaves the player stopped.
            uiElement_VideoPlayer.url = path;
            uiElement_VideoPlayer.Prepare();
        }
    }

    //-------------------------------------------------------------------------------
    // General Apparition
    //-------------------------------------------------------------------------------

    public override void UiElement_Scroll(bool fromNext, ListUpdateData pl)
    {
        //Calculate the start and end virtual position of this cycling
        int virtFirst;
        int virtEnd;
        // Forward, the item in slot 0 is refilled with the first entry and the last slot's item
        // wraps to slot 0; backward, the last slot's item is refilled and slot 0's item wraps to
        // the end.
        if (fromNext)
        {
            virtFirst = 0;
            virtEnd = indexList.Count - 1;
        }
        else
        {
            virtFirst = indexList.Count - 1;
            virtEnd = 0;
        }

        //Update the item that must be the pivot state when the rotation will take effect
        UpdateListItem(activeListItems2[indexList[virtFirst]], pl.Covers[0], pl.Titles[0], pl.FileNames[0]);

        //Calculate new virtual indexes
        if (fromNext)
        {
            // E.g. indexList [0,1,2,3,4] forward becomes [4,0,1,2,3]: item 0, just refilled, moves
            // to slot 1 and item 4 jumps to slot 0. Backward gives [1,2,3,4,0]: refilled item 4
            // moves to slot 3 and item 0 jumps to the last slot.
            int backup = indexList[virtEnd];
            indexList.RemoveAt(virtEnd);
            indexList.Insert(0, backup);
        }
        else
        {
            int backup = indexList[virtEnd];
            indexList.RemoveAt(virtEnd);
            indexList.Add(backup);
        }

        //Apply global shift movement
        float delay = (ListParam_ScrollAnimate ? 0.175f : 0f);
        // With scroll animation off the duration is 0 and items jump straight to their slots.
        // Completing the previous scroll first puts every item at its target before new tweens
        // start, so fast input doesn't leave items between slots.
        DOTween.Complete("listSequence");
        Sequence listSequence = DOTween.Sequence().SetId("listSequence");
        for (int i = 0; i < activeListItems2.Length; i++)
        {
            // The item indexList[i] tweens to slot i's snapshot position and scale.
            listSequence.Join(activeListItems2[indexList[i]].transform.DOLocalMove(activeItemPositions[i].Position, delay).SetEase(Ease.Linear));
            listSequence.Join(activeListItems2[indexList[i]].transform.DOScale(activeItemPositions[i].Scale, delay).SetEase(Ease.Linear));
        }

        listSequence.Play();

    }
    public override void UiElement_ListUpdate(ListUpdateData pl)
    {
        //Update the list, excluding the first one, or there will be a glitch
        for (int i = 0; i < pl.FileNames.GetLength(0); i++)
        {
            // Entry i fills the item in slot i + 1, leaving slot 0 to UiElement_Scroll, so pl must
            // hold at least one entry fewer than indexList.
            UpdateListItem(activeListItems2[indexList[i + 1]], pl.Covers[i], pl.Titles[i], pl.FileNames[i]);
        }
    }

    /// <summary>
    /// Fills one item from a list entry and sizes its cover, reflection and shadow; it expects
    /// children named Cover, Cover_Reflected and Shadow, and the pooled material and texture set by
    /// SetupList_Coroutine.
    /// </summary>
    private void UpdateListItem(GameObject listGO, string entryCoverFolder, string entryTitle, string entryFileName)
    {
        //Get elements
        GameObject coverart_go = listGO.transform.Find("Cover").gameObject; //Front object
        GameObject coverartReflection_go = listGO.transform.Find("Cover_Reflected").gameObject; //Reflection
        GameObject shadow_go = listGO.transform.Find("Shadow").gameObject; //Shadow

        // The current texture of this material becomes the load target, so covers and text images
        // are written into the texture shared with the reflection.
        Material coverartMaterial = coverart_go.GetComponent<RawImage>().material;
      
        Texture2D albumTexture = (Texture2D)coverartMaterial.GetTexture("_MainTex");
        if (entryTitle == null)
        {
            // A null title hides the item; the sizing below still runs on its current texture.
            listGO.SetActive(false);
        }
        else
        {
            // A text image is used when ListParam_TextOnly is false, when there is no cover
            // folder, or when <folder><separator><fileName>.png fails to load; only a loaded cover
            // gets a white tint.
            listGO.SetActive(true);

            //Apply different color effects
            // Check if this item has its own cover image
            if (!ListParam_TextOnly ||
                entryCoverFolder == null || !LoadImageFromFile(string.Format("{0}{1}{2}.png", entryCoverFolder, Path.DirectorySeparatorChar, entryFileName), albumTexture))
            { 
                //Otherwise use a text image
                albumTexture = GenerateTextImage(entryTitle, albumTexture);

                //Colorize based on the theme setting
                coverartMaterial.color = Color.HSVToRGB(ListText_Hue, ListText_Sat, ListText_Val);
            }
            else coverartMaterial.color = Color.white;
        }

        // Reassigned because albumTexture may now be the texture returned by GenerateTextImage.
        coverartMaterial.SetTexture("_MainTex", albumTexture);

        //Resize mesh
        float sizeX = 0;
        float sizeY = 0;
        // E.g. with textureHeight 300 and textureWidth 350, a 400x300 image (ratio 1.33) first
        // gets 400x300, then the width cap gives 350x262.5; a 300x400 image stays 225x300.
        float ratio = (float)albumTexture.width / (float)albumTexture.height;

        //Always constrains the height first
        sizeY = currentListSetting.textureHeight;
        sizeX = sizeY * ratio;

        //When the kept width is bigger than the set value, then we limit the width and scale down the height
        if (sizeX > currentListSetting.textureWidth)
        {
            sizeX = currentListSetting.textureWidth;
            sizeY = (sizeX / ratio);
        }

        coverart_go.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeX, sizeY);
        coverartReflection_go.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeX, sizeY);
        // The shadow is 30 units larger than the cover on each axis.
        shadow_go.GetComponent<SpriteRenderer>().size = new Vector2(sizeX + 30, sizeY + 30);
    }

    public override ListSettings UiElement_GetListFormat()
    {
        // ColumnCount leaves out two items and Margin is (items minus 3) divided by 2 with integer
        // division; e.g. 7 items give 5 columns and a margin of 2.
        return new ListSettings
        {
            VerticalList = verticalOrientation,
            Margin = (((activeListItems2.Length - 2 - 1) / 2)),
            ColumnCount = activeListItems2.Length - 2,
            TextureHeight = currentListSetting.textureHeight,
            TextureWidth = currentListSetting.textureWidth,
            FontPath = currentListSetting.textFont,
            FontSize = currentListSetting.textSize
        };
    }

    //-------------------------------------------------------------------------------
    // General Events
    //-------------------------------------------------------------------------------

    IEnumerator ResetAnimation(float delay)
    {
        // Speed is in normalized units per second so the content moves 8 rect units per second;
        // e.g. 500 tall content in a 300 tall viewport gives 8 / 200 = 0.04, so 25 seconds to
        // reach the bottom.
        yield return new WaitForEndOfFrame();

        //Scroll animation 
        float animationSpeed = 8f / (Overview_RectTransform.rect.height - Overview_ScrollRect.GetComponent<RectTransform>().rect.height); 
        // Starts from the top; x is always held at 0.
        float currentPosition = 1f;

        //Clamp to Y = 1, as it's our current position (and ensures reset to start when there's no missmatch between positions due to back and forth highlight)
        Overview_ScrollRect.normalizedPosition = new Vector2(Mathf.Clamp01(0f), Mathf.Clamp01(currentPosition));

        //Wait before animation
        yield return new WaitForSeconds(delay);

        //Move downward
        while (currentPosition > 0f)
        {
            yield return null;

            currentPosition -= Time.deltaTime * animationSpeed;
            Overview_ScrollRect.normalizedPosition = new Vector2(Mathf.Clamp01(0f), Mathf.Clamp01(currentPosition));
        }

        //Wait before going back
        yield return new WaitForSeconds(delay);

        //Jump back to top
        while (currentPosition < 1f)
        {
            yield return null;

            // Returns to the top 80 times faster, about 0.3 seconds in the example above.
            // Afterwards a fresh instance is started and stored, so
            // UiElement_Overview_UpdtCoroutine can stop the running loop.
            currentPosition += Time.deltaTime * (animationSpeed * 80);
            Overview_ScrollRect.normalizedPosition = new Vector2(Mathf.Clamp01(0f), Mathf.Clamp01(currentPosition));
        }

        //Loop
        restartScroll_Coroutine = StartCoroutine(ResetAnimation(delay));
    }

    private void VideoPlayer_PrepareCompleted(VideoPlayer source)
    {
        float scaleX = 1f;
        float scaleY = 1f;
        float posOffsetX = 0f;
        float posOffsetY = 0f;
        // Fits the video against the 1.55 by 1 quad on _Texture2; here a source taller than the
        // plane gets scaleX below 1 and a wider one gets scaleY, e.g. 1920x1080 gives scaleY about
        // 0.87 and posOffsetY about 0.064.
        float textWidth = source.texture.width / 1.55f;
        float textHeight = source.texture.height / 1f;

        if (textHeight > textWidth)
        {
            scaleX = (textWidth / textHeight);
            posOffsetX = (1f - scaleX) / 2f;
        }
        else
        {
            scaleY = (textHeight / textWidth);
            posOffsetY = (1f - scaleY) / 2f;
        }
        SnapDisplay_Mat.SetTextureScale("_Texture2", new Vector2(scaleX, scaleY));
        SnapDisplay_Mat.SetTextureOffset("_Texture2", new Vector2(posOffsetX, posOffsetY));

        //Play and blend in the video
        source.Play();
        // The blend toward the video starts only after playback begins;
        // UiElement_Vid_UpdtCoroutine stops it on the next request.
        snapDisplayMat_Coroutine = StartCoroutine(UiElement_Snap_UpdatingCoroutine());

        if (PreferencesManager.instance.mgPrefs.fade_music)
        {
            // With fade_music set, the faded flag is raised while the video plays, and the volume
            // call here also passes 1.
            AudioManager.instance.backmusicIsFaded = true;
            AudioManager.instance.setMusicVolumeSmoothly(1f);
        }
    }
    #endregion
}
