/*
 * Drives one theme's look and its game-list carousel. It keeps the theme options (list text and
 * background colours as HSV, list source, scroll animation, logo and cover visibility, gamma and
 * LUT), reads them from a string dictionary and writes them back, and pushes them to the UI and to
 * the theme panel. Start records each slot's original layout. List_StoreItemProperties restores
 * that layout for the active slot set and resets the indexList ranking, which UiElement_Scroll
 * then rotates and tweens. Snap, cover, logo and video coroutines load images into shared
 * textures, and the video is blended in through the snap material. Panel callbacks only fire while
 * Theme_Panel is active.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.ProceduralImage;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.Video;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using TMPro;
using AmazingAssets.TextureAdjustments;
using DG.Tweening;

public class ThemeSettings_PRESENTER3 : ThemeSettings
{
    // Custom panel script:
    [Header("Custom panel script")]
    public PanelSettings_PRESENTER3 panelScript;

    // Materials:
    [Header("Custom theme elements")]
    public Material SnapDisplay_Mat;

    /// <summary>
    /// Shown or hidden both by the Cover_Show option and by whether the current cover file loads.
    /// </summary>
    public CanvasElementVisibility CoverCanvas;
    public RawImage CoverDisplay;
    public CanvasElementVisibility LogoCanvas;
    public RawImage LogoDisplay;
    public RawImage LogoShadowDisplay;
    public TextMeshProUGUI LogoAlternative;
    public ProceduralImage List_BackgroundImage;

    private Texture2D Logo_Tex;
    /// <summary>
    /// Black, blurred copy of the logo built by LoadPostprocessedImage and shown behind the logo on
    /// LogoShadowDisplay.
    /// </summary>
    private Texture2D LogoShadow_Tex;
    /// <summary>
    /// Render target filled by TextureAdjustments.Render, copied into LogoShadow_Tex, then released
    /// as a temporary render texture.
    /// </summary>
    private RenderTexture LogoOutput_Tex;
    /// <summary>
    /// Handle to the running video blend-in coroutine, so that a new video request can stop it
    /// before it finishes.
    /// </summary>
    private Coroutine videoStartCoroutine = null;
    
    // Vars for the theme settings:
    private float ListText_Hue;
    /// <summary>
    /// Each list text HSV component stays in 0..1; the buttons step hue by 0.02 and saturation and
    /// value by 0.04.
    /// </summary>
    private float ListText_Sat;
    private float ListText_Val;
    /// <summary>
    /// Compared against "texts", "screens", "covers" and "logos"; "texts" selects the text slot
    /// set, and any other value selects the image slot set.
    /// </summary>
    private string List_Source;
    /// <summary>
    /// When false, scroll tweens run with zero duration, so slots jump straight to their new
    /// places.
    /// </summary>
    private bool List_ScrollAnimate;
    private float ListBackground_Hue;
    private float ListBackground_Sat;
    private float ListBackground_Val;
    /// <summary>
    /// Kept apart from the HSV values because Color.HSVToRGB gives an opaque colour; it is stepped
    /// by 0.04 like saturation.
    /// </summary>
    private float ListBackground_Alpha;
    private bool Logo_Show;
    private bool Cover_Show;
    /// <summary>
    /// User-facing gamma centred on 1 and kept between 0.5 and 1.5 by the step buttons; 1 is
    /// subtracted before it reaches colour grading.
    /// </summary>
    private float Gamma;
    /// <summary>
    /// "none" clears the LUT; any other value is used as a file name under the addressable LUT
    /// folder.
    /// </summary>
    private string Lut;

    // Vars for list item zoom effects:
    private class ItemTransform
    {
        /// <summary>
        /// Snapshot of a slot's layout, used both as a restore point and as the tween target for a
        /// ranking position.
        /// </summary>
        public Vector3 LocalPosition;
        public Vector3 LocalScale;
    };
    /// <summary>
    /// Captured once in Start, one entry per text slot in the same order as listItems_Text, and
    /// used to undo any scroll movement.
    /// </summary>
    private List<ItemTransform> List_TextItemProperties = new List<ItemTransform>();
    private List<ItemTransform> List_ImageItemProperties = new List<ItemTransform>();
    /// <summary>
    /// Entry i is the layout for ranking position i; a scroll tweens slot indexList[i] to entry i.
    /// </summary>
    private List<ItemTransform> List_CurrentItemProperties = new List<ItemTransform>();

    // RUNS WHEN THE THEME LOADS:
    protected override void Start()
    {
        base.Start();

        // Save properties of the theme elements:
        for (int i = 0; i < listItems_Text.Length; i++)
        {
            // Layout is captured here, before any scroll tween moves a slot, so
            // List_StoreItemProperties can later put every slot back in place.
            List_TextItemProperties.Add(new ItemTransform { LocalPosition = listItems_Text[i].transform.localPosition, LocalScale = listItems_Text[i].transform.localScale });
        }
        for (int i = 0; i < listItems_Image.Length; i++)
        {
            List_ImageItemProperties.Add(new ItemTransform { LocalPosition = listItems_Image[i].transform.localPosition, LocalScale = listItems_Image[i].transform.localScale });
        }

        // Set the callback methods of the video player:
        uiElement_VideoPlayer.prepareCompleted += VideoPlayer_OnPrepareCompleted;

        // Initialize custom theme variables:
        Logo_Tex = new Texture2D(1, 1, TextureFormat.RGB565, false);

        // Set the global illumination flags of the snap material:
        SnapDisplay_Mat.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;

        // Reset texture transforms of input atlas:
        SnapDisplay_Mat.SetTextureScale("_MainTex", new Vector2(1f, 1f));
        // Main texture scale and offset go back to identity; UiElement_Snap_UpdtCoroutine later
        // overwrites them with aspect-corrected values.
        SnapDisplay_Mat.SetTextureOffset("_MainTex", new Vector2(0f, 0f));

        // Reset texture transforms of blend texture:
        SnapDisplay_Mat.SetTextureScale("_Texture2", new Vector2(1f, 1f));
        // The second texture keeps an identity transform because only _MainTex is cropped for
        // aspect.
        SnapDisplay_Mat.SetTextureOffset("_Texture2", new Vector2(0f, 0f));
    }

    /// <summary>
    /// Rebuilds the active slot set. It frees pooled textures and materials, puts the chosen set
    /// back to its Start layout, and selects its list settings. Each slot then gets a fresh pooled
    /// texture, indexList is reset to identity and the current layouts are recorded as ranking
    /// targets. With 5 slots, indexList becomes [0,1,2,3,4] and position i targets slot i's
    /// original place.
    /// </summary>
    private IEnumerator List_StoreItemProperties()
    {
        // Pools are released before the loop below hands out a new pooled texture to every slot.
        this.ReleasePooledTextures();
        this.ReleasePooledMaterials();

        // Select texts or images based on current list source:
        if (this.List_Source == "texts")
        {
            // Restore properties of the theme elements:
            for (int i = 0; i < listItems_Text.Length; i++)
            {
                // Reads by index, so it relies on Start having captured an entry for each text
                // slot.
                listItems_Text[i].transform.localPosition = this.List_TextItemProperties[i].LocalPosition;
                listItems_Text[i].transform.localScale = this.List_TextItemProperties[i].LocalScale;
            }

            // Cache objects in slot array:
            this.activeListItems2 = listItems_Text;
            this.currentListSetting = textModeSettings;
        }
        else
        {
            // Restore properties of the theme elements:
            for (int i = 0; i < listItems_Image.Length; i++)
            {
                listItems_Image[i].transform.localPosition = this.List_ImageItemProperties[i].LocalPosition;
                listItems_Image[i].transform.localScale = this.List_ImageItemProperties[i].LocalScale;
            }

            // Cache objects in slot array:
            this.activeListItems2 = listItems_Image;
            this.currentListSetting = imageModeSettings;
        }
        // A new identity ranking discards any rotation left by earlier scrolls; this matches the
        // layout just restored.
        this.indexList = new List<int>();
        this.List_CurrentItemProperties = new List<ItemTransform>();

        // Loop trough all list items:
        for (int i = 0; i < this.activeListItems2.Length; i++)
        {
            // Init the item with default/transition values:
            RawImage uiElement_Snap = this.activeListItems2[i].GetComponentInChildren<RawImage>();
            Texture2D InitializedAlbumArt = GetPooledTexture();
            uiElement_Snap.texture = InitializedAlbumArt;

            // Add position and scale of item to ranking:
            this.indexList.Add(i);
            this.List_CurrentItemProperties.Add(new ItemTransform { LocalPosition = this.activeListItems2[i].transform.localPosition, LocalScale = this.activeListItems2[i].transform.localScale });
        }

        // A single yield makes this an enumerator that callers can wait on with yield return.
        yield return null;
    }

    // Get the background color as an HSV value:
    private void List_UpdateBackgroundColors()
    {
        // Convert the hsv back to rgb color:
        Color hsvcolor = Color.HSVToRGB(this.ListBackground_Hue, this.ListBackground_Sat, this.ListBackground_Val);
        // Without this, the background would always be fully opaque, because HSVToRGB returns
        // alpha 1.
        hsvcolor.a = this.ListBackground_Alpha;
        this.List_BackgroundImage.color = hsvcolor;

        // Inform the panel script:
        if(Theme_Panel.activeSelf)
        {
            // Besides the slider values, the panel gets gradient endpoints. Saturation runs from 0
            // to 1 at the current hue and value, and value runs from 0 to 1 at the current hue and
            // saturation.
            panelScript.update_SliderListBackground(new Vector4(this.ListBackground_Hue, this.ListBackground_Sat, this.ListBackground_Val, this.ListBackground_Alpha));
            panelScript.update_ListBackground_MaterialSat(new Vector3(this.ListBackground_Hue, 0f, this.ListBackground_Val), new Vector3(this.ListBackground_Hue, 1f, this.ListBackground_Val));
            panelScript.update_ListBackground_MaterialVal(new Vector3(this.ListBackground_Hue, this.ListBackground_Sat, 0f), new Vector3(this.ListBackground_Hue, this.ListBackground_Sat, 1f));
        }
    }

    // Enable or disable the picture theme element visiblility:
    private void UiElement_Logo_VisibilityUpdate()
    {
        if (this.Logo_Show)
        {
            // Restore logo picture:
            if(this.focusedGameInfo != null)
            {
                // Reloads the focused game's logo, so that switching the option on shows the
                // current logo straight away.
                UiElement_Logo_Update(focusedGameInfo.LogoPath);
            }

            // The canvas is shown at once; the logo coroutine hides it again if the image cannot
            // be loaded.
            this.LogoCanvas.Visible = true;

        }
        else
        {
            this.LogoCanvas.Visible = false;
        }

        // Inform the panel script:
        if(Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleDisplayLogo(this.Logo_Show);
        }
    }

    // Enable or disable the picture theme element visiblility:
    private void UiElement_Cover_VisibilityUpdate()
    {
        if (this.Cover_Show)
        {
            // Restore cover picture:
            if(this.focusedGameInfo != null)
            {
                // Reloads the focused game's cover, so that enabling the option shows it without
                // waiting for a selection change.
                UiElement_Cover_Update(focusedGameInfo.CoverPath);
            }

            // The cover coroutine may hide this again if the cover path is empty or the file fails
            // to load.
            this.CoverCanvas.Visible = true;
        }
        else
        {
            this.CoverCanvas.Visible = false;
        }

        // Inform the panel script:
        if(Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleDisplayCover(this.Cover_Show);
        }
    }

    // Postprocessing Color grading gamma:
    private void UiElement_Gamma_Update(float g)
    {
        // Set the gamma value:
        colorGrading.gamma.Override(new Vector4(1f,1f,1f,g-1f));

        // Inform the panel script:
        if(Theme_Panel.activeSelf)
        {
            panelScript.update_SliderGamma(g);
        }
    }

    // Postprocessing Color grading lut:
    private void UiElement_Lut_Update(string l)
    {
        if(l == "none")
        {
            // A null override removes any LUT that is applied.
            colorGrading.ldrLut.Override(null);
        }
        else {
            // The load is asynchronous and the texture is applied in OnLutLoadCompleted. If
            // several selections are made quickly, each registers its own callback, and the last
            // load to complete sets the LUT.
            var handle02 = Addressables.LoadAssetAsync<Texture2D>("Assets/Bitmaps/Luts/" + l + ".png");
            handle02.Completed += OnLutLoadCompleted;
        }

        // Inform the panel script:
        if(Theme_Panel.activeSelf)
        {
            panelScript.update_TextLutSelected(l);
        }
    }

    // Update lut with addressables
    private void OnLutLoadCompleted(AsyncOperationHandle<Texture2D> obj)
    {
        // On a failed load the method returns early, so the LUT that was already applied stays in
        // place.
        if (obj.OperationException != null)
        {
            return;
        }

        // Downloaded lut:
        Texture2D result = obj.Result;

        // Set the current selected lut postprocess override:
        colorGrading.ldrLut.Override(result);
    }

    // Update vars of HSV sliders from the theme panel:
    private void List_UpdateItemColors()
    {
        // Inform the panel script:
        if(Theme_Panel.activeSelf)
        {
            // This only updates the panel. The text tint itself is read in UiElement_List_Update
            // whenever a slot falls back to rendering its title as text.
            panelScript.update_SliderListText(new Vector3(this.ListText_Hue, this.ListText_Sat, this.ListText_Val));
            panelScript.update_ListText_MaterialSat(new Vector3(this.ListText_Hue, 0f, this.ListText_Val), new Vector3(this.ListText_Hue, 1f, this.ListText_Val));
            panelScript.update_ListText_MaterialVal(new Vector3(this.ListText_Hue, this.ListText_Sat, 0f), new Vector3(this.ListText_Hue, this.ListText_Sat, 1f));
        }
    }

    // Update the list item properties in the grid:
    private void List_UpdateTexts()
    {
        // Update item text colors from HSV values:
        this.List_UpdateItemColors();

        // Inform listeners that the list format changed:
        UpdateListFormat.Invoke();
    }

    // Enable or disable zoom effect:
    private void List_UpdateAnimationEffect()
    {
        // Inform the panel script:
        if(Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleAnimate(this.List_ScrollAnimate);
        }
    }

    // Used when loading theme:
    public override IEnumerator SetThemeSettings(Dictionary<string, string> setDict)
    {
        // Get defaults:
        this.GetDefaultSettings();
        
        // Set the text list color:
        if(setDict.TryGetValue("ListText_Hue", out var value01))
        {
            // Floats are parsed with the invariant culture, matching how GetThemeSettings writes
            // them; a malformed number throws and ends the coroutine.
            this.ListText_Hue = Convert.ToSingle(value01, CultureInfo.InvariantCulture);
        }

        if(setDict.TryGetValue("ListText_Sat", out var value02))
        {
            this.ListText_Sat = Convert.ToSingle(value02, CultureInfo.InvariantCulture);
        }

        if(setDict.TryGetValue("ListText_Val", out var value03))
        {
            this.ListText_Val = Convert.ToSingle(value03, CultureInfo.InvariantCulture);
        }
        
        if(setDict.TryGetValue("List_Source", out var value05))
        {
            this.List_Source = value05;
        }
        
        if(setDict.TryGetValue("List_ScrollAnimate", out var value06))
        {
            // Convert.ToBoolean accepts the "True" and "False" strings that GetThemeSettings
            // produces.
            this.List_ScrollAnimate = Convert.ToBoolean(value06);
        }

        // Set the list background color:
        if(setDict.TryGetValue("ListBackground_Hue", out var value07))
        {
            this.ListBackground_Hue = Convert.ToSingle(value07, CultureInfo.InvariantCulture);
        }
        if(setDict.TryGetValue("ListBackground_Sat", out var value08))
        {
            this.ListBackground_Sat = Convert.ToSingle(value08, CultureInfo.InvariantCulture);
        }
        if(setDict.TryGetValue("ListBackground_Val", out var value09))
        {
            this.ListBackground_Val = Convert.ToSingle(value09, CultureInfo.InvariantCulture);
        }
        if(setDict.TryGetValue("ListBackground_Alpha", out var value10))
        {
            this.ListBackground_Alpha = Convert.ToSingle(value10, CultureInfo.InvariantCulture);
        }

        // Set visibility:
        if(setDict.TryGetValue("Logo_Show", out var value11))
        {
            this.Logo_Show = Convert.ToBoolean(value11);
        }

        if(setDict.TryGetValue("Cover_Show", out var value12))
        {
            this.Cover_Show = Convert.ToBoolean(value12);
        }
        
        // Set grading:
        if(setDict.TryGetValue("Gamma", out var value13))
        {
            this.Gamma = Convert.ToSingle(value13, CultureInfo.InvariantCulture);
        }
        if(setDict.TryGetValue("Lut", out var value14))
        {
            this.Lut = value14;
        }

        // Waits until the parsed values have been applied to the UI and the panel.
        yield return StartCoroutine(this.ApplyThemeSettings());
    }

    /// <summary>
    /// Writes the same keys that SetThemeSettings reads, so the two round-trip. For example,
    /// ListBackground_Alpha 0.68 becomes "0.68" and Logo_Show becomes "True".
    /// </summary>
    public override Dictionary<string, string> GetThemeSettings()
    {
        // Parse and return values:
        Dictionary<string, string> setDict = new Dictionary<string, string>();
        
        setDict.Add("ListText_Hue", Convert.ToString(this.ListText_Hue, CultureInfo.InvariantCulture));
        setDict.Add("ListText_Sat", Convert.ToString(this.ListText_Sat, CultureInfo.InvariantCulture));
        setDict.Add("ListText_Val", Convert.ToString(this.ListText_Val, CultureInfo.InvariantCulture));
        // List_Source and Lut are stored as they are, with no conversion.
        setDict.Add("List_Source", this.List_Source);
        setDict.Add("List_ScrollAnimate", Convert.ToString(this.List_ScrollAnimate, CultureInfo.InvariantCulture));
        setDict.Add("ListBackground_Hue", Convert.ToString(this.ListBackground_Hue, CultureInfo.InvariantCulture));
        setDict.Add("ListBackground_Sat", Convert.ToString(this.ListBackground_Sat, CultureInfo.InvariantCulture));
        setDict.Add("ListBackground_Val", Convert.ToString(this.ListBackground_Val, CultureInfo.InvariantCulture));
        setDict.Add("ListBackground_Alpha", Convert.ToString(this.ListBackground_Alpha, CultureInfo.InvariantCulture));
        setDict.Add("Logo_Show", Convert.ToString(this.Logo_Show, CultureInfo.InvariantCulture));
        setDict.Add("Cover_Show", Convert.ToString(this.Cover_Show, CultureInfo.InvariantCulture));
        setDict.Add("Gamma", Convert.ToString(this.Gamma, CultureInfo.InvariantCulture));
        setDict.Add("Lut", this.Lut);

        return setDict;
    }

    /// <summary>
    /// Toggle handler: it only stores the flag and refreshes the panel, and the next scroll uses
    /// the new tween duration.
    /// </summary>
    public void Set_ScrollAnimate_OnOff(bool CheckboxState)
    {
        this.List_ScrollAnimate = CheckboxState;
        this.List_UpdateAnimationEffect();
    }
    
    public void Set_List_Source(string value)
    {
        // UpdateListFormat is invoked right after the coroutine starts, not once it has finished.
        StartCoroutine(this.List_UpdateSource(value));
        
        UpdateListFormat.Invoke();
    }

    public void Set_ListText_H(float value)
    {
        // Snaps the slider value to the 0.02 grid. For example, 0.537 gives 26.85, which rounds to
        // 27 and stores 0.54.
        ListText_Hue = Mathf.Round(value / 0.02f) * 0.02f;
        this.List_UpdateTexts();
    }
    public void Set_ListText_H_Minus()
    {
        // The step only happens when the result stays within 0..1; otherwise the value is left
        // alone and the list is still refreshed. For example, 0.98 plus 0.02 reaches the top value
        // of 1.
        if (ListText_Hue >= 0.02f)
        {
            ListText_Hue = GameManager.instance.RoundTo2Decimals((ListText_Hue - 0.02f));
        }
        this.List_UpdateTexts();
    }
    public void Set_ListText_H_Plus()
    {
        if (ListText_Hue <= 0.98f)
        {
            ListText_Hue = GameManager.instance.RoundTo2Decimals((ListText_Hue + 0.02f));
        }
        this.List_UpdateTexts();
    }

    public void Set_ListText_S(float value)
    {
        // Snaps to the 0.04 grid. For example, 0.63 gives 15.75, which rounds to 16 and stores
        // 0.64.
        ListText_Sat = Mathf.Round(value / 0.04f) * 0.04f;
        this.List_UpdateTexts();
    }
    public void Set_ListText_S_Minus()
    {
        // Decrements only from 0.04 or above, so the stored value never drops below 0.
        if (ListText_Sat >= 0.04f)
        {
            ListText_Sat = GameManager.instance.RoundTo2Decimals((ListText_Sat - 0.04f));
        }
        this.List_UpdateTexts();
    }
    public void Set_ListText_S_Plus()
    {
        if (ListText_Sat <= 0.96f)
        {
            ListText_Sat = GameManager.instance.RoundTo2Decimals((ListText_Sat + 0.04f));
        }
        this.List_UpdateTexts();
    }

    public void Set_ListText_V(float value)
    {
        ListText_Val = Mathf.Round(value / 0.04f) * 0.04f;
        this.List_UpdateTexts();
    }
    public void Set_ListText_V_Minus()
    {
        if (ListText_Val >= 0.04f)
        {
            ListText_Val = GameManager.instance.RoundTo2Decimals((ListText_Val - 0.04f));
        }
        this.List_UpdateTexts();
    }
    public void Set_ListText_V_Plus()
    {
        // Increments only from 0.96 or below, so the maximum reachable value is 1.
        if (ListText_Val <= 0.96f)
        {
            ListText_Val = GameManager.instance.RoundTo2Decimals((ListText_Val + 0.04f));
        }
        this.List_UpdateTexts();
    }

    public void Set_ListBackground_H(float value)
    {
        // Background hue uses the same 0.02 grid as the text hue, then recolours the background
        // image and the panel.
        ListBackground_Hue = Mathf.Round(value / 0.02f) * 0.02f;
        this.List_UpdateBackgroundColors();
    }
    public void Set_ListBackground_H_Minus()
    {
        // The background steppers mirror the text ones: they guard the range, round with
        // RoundTo2Decimals, then recolour.
        if (ListBackground_Hue >= 0.02f)
        {
            ListBackground_Hue = GameManager.instance.RoundTo2Decimals((ListBackground_Hue - 0.02f));
        }
        this.List_UpdateBackgroundColors();
    }
    public void Set_ListBackground_H_Plus()
    {
        if (ListBackground_Hue <= 0.98f)
        {
            ListBackground_Hue = GameManager.instance.RoundTo2Decimals((ListBackground_Hue + 0.02f));
        }
        this.List_UpdateBackgroundColors();
    }

    public void Set_ListBackground_S(float value)
    {
        ListBackground_Sat = Mathf.Round(value / 0.04f) * 0.04f;
        this.List_UpdateBackgroundColors();
    }
    public void Set_ListBackground_S_Minus()
    {
        if (ListBackground_Sat >= 0.04f)
        {
            ListBackground_Sat = GameManager.instance.RoundTo2Decimals((ListBackground_Sat - 0.04f));
        }
        this.List_UpdateBackgroundColors();
    }
    public void Set_ListBackground_S_Plus()
    {
        if (ListBackground_Sat <= 0.96f)
        {
            ListBackground_Sat = GameManager.instance.RoundTo2Decimals((ListBackground_Sat + 0.04f));
        }
        this.List_UpdateBackgroundColors();
    }

    public void Set_ListBackground_V(float value)
    {
        ListBackground_Val = Mathf.Round(value / 0.04f) * 0.04f;
        this.List_UpdateBackgroundColors();
    }
    public void Set_ListBackground_V_Minus()
    {
        if (ListBackground_Val >= 0.04f)
        {
            ListBackground_Val = GameManager.instance.RoundTo2Decimals((ListBackground_Val - 0.04f));
        }
        this.List_UpdateBackgroundColors();
    }
    public void Set_ListBackground_V_Plus()
    {
        if (ListBackground_Val <= 0.96f)
        {
            ListBackground_Val = GameManager.instance.RoundTo2Decimals((ListBackground_Val + 0.04f));
        }
        this.List_UpdateBackgroundColors();
    }

    public void Set_ListBackground_A(float value)
    {
        // Alpha also uses the 0.04 grid, so 0.72 (the default) lies exactly on a step.
        ListBackground_Alpha = Mathf.Round(value / 0.04f) * 0.04f;
        this.List_UpdateBackgroundColors();
    }
    public void Set_ListBackground_A_Minus()
    {
        if (ListBackground_Alpha >= 0.04f)
        {
            ListBackground_Alpha = GameManager.instance.RoundTo2Decimals((ListBackground_Alpha - 0.04f));
        }
        this.List_UpdateBackgroundColors();
    }
    public void Set_ListBackground_A_Plus()
    {
        if (ListBackground_Alpha <= 0.96f)
        {
            ListBackground_Alpha = GameManager.instance.RoundTo2Decimals((ListBackground_Alpha + 0.04f));
        }
        this.List_UpdateBackgroundColors();
    }

    public void Set_Logo_OnOff(bool CheckboxState)
    {
        this.Logo_Show = CheckboxState;
        this.UiElement_Logo_VisibilityUpdate();
    }
    
    public void Set_Cover_OnOff(bool CheckboxState)
    {
        this.Cover_Show = CheckboxState;
        this.UiElement_Cover_VisibilityUpdate();
    }

    public void Set_Gamma(float v)
    {
        // Snaps to 0.1 steps. For example, 1.23 gives 12.3, which rounds to 12 and stores 1.2.
        this.Gamma = Mathf.Round(v / 0.1f) * 0.1f;
        this.UiElement_Gamma_Update(this.Gamma);
    }
    public override void Set_Gamma_Minus()
    {
        // Only values from 0.6 up step down, so the lowest result is 0.5; unlike the colour
        // steppers, nothing is refreshed when no step occurs.
        if (Gamma >= 0.6f)
        {
            this.Gamma = GameManager.instance.RoundTo2Decimals((this.Gamma - 0.1f));
            this.UiElement_Gamma_Update(this.Gamma);
        }
    }
    public override void Set_Gamma_Plus()
    {
        // Only values up to 1.4 step up, so the highest result is 1.5.
        if (Gamma <= 1.4f)
        {
            this.Gamma = GameManager.instance.RoundTo2Decimals((this.Gamma + 0.1f));
            this.UiElement_Gamma_Update(this.Gamma);
        }
    }

    public void Set_Lut_Select()
    {
        PanelManager.instance.openPanel("VisualEffects");
    }
    public override void Set_LUT(string l)
    {
        this.Lut = l;
        this.UiElement_Lut_Update(this.Lut);
        // Selecting a LUT also resets gamma to neutral, after the new LUT has been requested.
        this.Gamma = 1f;
        this.UiElement_Gamma_Update(this.Gamma);
    }

    // Preset buttons OnClick:
    public void Set_Preset_01()
    {
        // Preset 1 is simply the default settings.
        this.GetDefaultSettings();
        StartCoroutine(this.UpdateThemeSettings());
    }
    /// <summary>
    /// Each preset assigns every option before calling UpdateThemeSettings, so no value from the
    /// previous state is kept.
    /// </summary>
    public void Set_Preset_02()
    {
        // Reset variables
        ListText_Hue = 0f;
        ListText_Sat = 0f;
        ListText_Val = 1f;
        List_Source = "covers";
        List_ScrollAnimate = true;
        ListBackground_Hue = 0f;
        ListBackground_Sat = 0f;
        ListBackground_Val = 0f;
        ListBackground_Alpha = 0.68f;
        Logo_Show = true;
        Cover_Show = false;
        Gamma = 1f;
        Lut = "Hollywood";
        
        StartCoroutine(UpdateThemeSettings());
    }
    public void Set_Preset_03()
    {
        // Reset variables
        ListText_Hue = 0f;
        ListText_Sat = 0f;
        ListText_Val = 1f;
        List_Source = "logos";
        List_ScrollAnimate = true;
        ListBackground_Hue = 0f;
        ListBackground_Sat = 0f;
        ListBackground_Val = 0f;
        ListBackground_Alpha = 0.5f;
        Logo_Show = false;
        Cover_Show = true;
        Gamma = 1f;
        Lut = "Hollywood";
        
        StartCoroutine(UpdateThemeSettings());
    }
    public void Set_Preset_04()
    {
        // Reset variables
        ListText_Hue = 0f;
        ListText_Sat = 0f;
        ListText_Val = 1f;
        List_Source = "screens";
        List_ScrollAnimate = true;
        ListBackground_Hue = 0f;
        ListBackground_Sat = 0f;
        ListBackground_Val = 0f;
        ListBackground_Alpha = 0.72f;
        Logo_Show = true;
        Cover_Show = true;
        Gamma = 0.9f;
        Lut = "Joy";
        
        StartCoroutine(UpdateThemeSettings());
    }
    public void Set_Preset_05()
    {
        // Reset variables
        ListText_Hue = 0f;
        ListText_Sat = 0f;
        ListText_Val = 1f;
        List_Source = "screens";
        List_ScrollAnimate = true;
        ListBackground_Hue = 0f;
        ListBackground_Sat = 0f;
        ListBackground_Val = 0f;
        ListBackground_Alpha = 0.72f;
        Logo_Show = true;
        Cover_Show = true;
        Gamma = 1f;
        Lut = "none";
        
        StartCoroutine(UpdateThemeSettings());
    }

    /// <summary>
    /// Stores the new source, then rebuilds the slot set and ranking for it before telling the
    /// panel.
    /// </summary>
    private IEnumerator List_UpdateSource(string value)
    {
        this.List_Source = value;

        // Runs the rebuild inside this coroutine, so the panel update below comes after it.
        yield return List_StoreItemProperties();

        // Inform the panel script:
        if(Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleListSource(this.List_Source);
        }
    }

    // Used when initializing:
    public void GetDefaultSettings()
    {
        // Set the text list color by hsv values:
        ListText_Hue = 0f;
        ListText_Sat = 0f;
        ListText_Val = 1f;
        
        // Set list source:
        List_Source = "screens";
        List_ScrollAnimate = true;
        
        // Set the list background color by hsv values and alpha:
        ListBackground_Hue = 0f;
        ListBackground_Sat = 0f;
        ListBackground_Val = 0f;
        ListBackground_Alpha = 0.72f;
        
        // Set visibility:
        Logo_Show = true;
        Cover_Show = true;
        
        // Image visual effects:
        Gamma = 1f;
        Lut = "Hollywood";
    }

    // Used when initializing or updating:
    public override IEnumerator ApplyThemeSettings()
    {
        // Waits for one end of frame before any value is applied.
        yield return new WaitForEndOfFrame();

        // Set up the panel values to the current set theme variables:
        this.List_UpdateAnimationEffect();
        this.List_UpdateItemColors();

        // Restore reordered list grid:
        yield return StartCoroutine(List_UpdateSource(this.List_Source));

        List_UpdateBackgroundColors();
        this.UiElement_Logo_VisibilityUpdate();
        this.UiElement_Cover_VisibilityUpdate();
        this.UiElement_Gamma_Update(this.Gamma);
        // The LUT comes last; if it is not "none", it arrives later through the asynchronous load.
        this.UiElement_Lut_Update(this.Lut);
    }

    // Music display:
    public override void UiElement_Music_Update(GameManager.MusicInfo songInfo)
    {
        // Returns early when there is no music text element or no song info, leaving the current
        // display unchanged.
        if (uiElement_Music == null)
        {
            return;
        }

        if (songInfo == null)
        {
            return;
        }

        // Stop any running tweening sequences:
        DG.Tweening.DOTween.Complete("Music_Update_CoverFade");
        DG.Tweening.DOTween.Complete("Music_Update_Completed");
        DG.Tweening.DOTween.Complete("Music_Update");

        // First phase, over 1 second: the title pivots out, and the cover drops by 15 and fades to
        // transparent. When it completes, List_UpdateMusic swaps in the new song.
        DG.Tweening.Sequence sequence = DOTween.Sequence().SetId("Music_Update").OnComplete(()=> List_UpdateMusic(songInfo));
        sequence.Join(uiElement_Music.rectTransform.DOPivotY(1f, 1f).SetEase(Ease.Linear));
        sequence.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(-15f, 1f).SetEase(Ease.Linear));
        sequence.Join(uiElement_AudioCover.DOColor(transparentWhite, 1f).SetEase(Ease.Linear));
        sequence.Play();
    }

    // Sequence callback for music refreshing:
    private void List_UpdateMusic(GameManager.MusicInfo songInfo)
    {
        // Enable/disable spectrum based on pref:
        uiElement_AudioSpectrum.enabled = PreferencesManager.instance.mgPrefs.music_source != "None";

        // The text and cover are swapped while both are hidden by the first phase.
        uiElement_Music.text = JoinWithSeparator(songInfo.Artist, songInfo.Title);
        uiElement_AudioCover.sprite = songInfo.Cover;

        DG.Tweening.Sequence sequence = DOTween.Sequence().SetId("Music_Update_Completed").OnComplete(()=> Music_UpdateCompletedCoverFade());
        sequence.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(0f, 1f).SetEase(Ease.Linear));
        // The cover fades back in only when album art is not set to "Never" and the song has a
        // cover; otherwise it stays transparent.
        if(PreferencesManager.instance.mgPrefs.advanced_showalbumart != "Never" && songInfo.Cover != null)
        {
            sequence.Join(uiElement_AudioCover.DOColor(UnityEngine.Color.white, 1f).SetEase(Ease.InQuad));
        }
        sequence.Join(uiElement_Music.rectTransform.DOPivotY(0f, 1f).SetEase(Ease.Linear));
        // The second phase starts 0.5 seconds after being played.
        sequence.SetDelay(0.5f);
        sequence.Play();
    }

    // Sequence callback to enable fade out and change of the cover
    private void Music_UpdateCompletedCoverFade()
    {
        // Only the "5sec" setting schedules the fade-out, which starts after a 5-second delay.
        if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "5sec")
        {
            return;
        }

        DG.Tweening.Sequence sequence = DOTween.Sequence().SetId("Music_Update_CoverFade");
        sequence.Join(uiElement_AudioCover.DOColor(transparentWhite, 1f).SetEase(Ease.Linear));
        sequence.SetDelay(5f);
        sequence.Play();
    }

    // When game is favorited:
    public override void UiElement_Favorite_Update(bool state)
    {
        if (uiElement_Favorite == null)
        {
            return;
        }
        // The element's GameObject is activated to match the state, and nothing happens if the
        // element is not assigned.
        uiElement_Favorite.gameObject.SetActive(state);
    }

    // When game is tagged:
    public override void UiElement_Tagged_Update(bool state)
    {
        if (uiElement_Tagged == null)
        {
            return;
        }
        uiElement_Tagged.gameObject.SetActive(state);
    }

    // Snap display:
    public override IEnumerator UiElement_Snap_UpdtCoroutine(string s)
    {
        // The 0.25-second delay comes before anything changes.
        yield return new WaitForSeconds(0.25f);

        // Reset blend to default:
        SnapDisplay_Mat.SetFloat("_Blend", 0f);

        // If the snap path is unavailable, show the nosnap image instead:
        bool showStaticImage = false;
        if (s == null)
        {
            showStaticImage = true;
        }
        else if (!LoadImageFromFile(s, pixelTextureA))
        {
            showStaticImage = true;
        }
        
        // If the snap resolution is larger than 16:9, adjust the uv values:
        float new_Scale_X = 1f;
        float new_Scale_Y = 1f;
        float new_Offset_X = 0f;
        float new_Offset_Y = 0f;
        float new_RatioScaler_X = 1f;
        float new_RatioScaler_Y = 1f;

        if(showStaticImage)
        {
            // Width is divided by 16/9 and height by 1, so that the two are compared as if on a
            // 16:9 frame. For a 640x480 image, X is 360 and Y is 480.
            new_RatioScaler_X = NoSnap.width / 1.7777778f;
            new_RatioScaler_Y = NoSnap.height / 1f;
        }
        else
        {
            new_RatioScaler_X = pixelTextureA.width / 1.7777778f;
            new_RatioScaler_Y = pixelTextureA.height / 1f;
        }

        // Taller than 16:9 crops height. For the 640x480 case, the Y scale is 0.75 and the offset
        // 0.125, which samples the middle 75%. For 1920x800, X is 1080 and Y is 800, so the X
        // scale is about 0.741 and the offset about 0.130. An exact 16:9 image keeps a scale of 1.
        if((new_RatioScaler_Y) > (new_RatioScaler_X))
        {
            new_Scale_Y = (new_RatioScaler_X) / (new_RatioScaler_Y);
            new_Offset_Y = (1f - new_Scale_Y) / 2f;
        }
        else
        {
            new_Scale_X = (new_RatioScaler_Y) / (new_RatioScaler_X);
            new_Offset_X = (1f - new_Scale_X) / 2f;
        }
        
        // Apply texture to screens material:
        if(showStaticImage)
        {
            SnapDisplay_Mat.SetTexture("_MainTex", NoSnap);
        }
        else
        {
            SnapDisplay_Mat.SetTexture("_MainTex", pixelTextureA);
        }
        SnapDisplay_Mat.SetTextureScale("_MainTex", new Vector2(new_Scale_X, new_Scale_Y));
        SnapDisplay_Mat.SetTextureOffset("_MainTex", new Vector2(new_Offset_X, new_Offset_Y));
    }

    // Cover display:
    public override IEnumerator UiElement_Cover_UpdtCoroutine(string coverpath)
    {
        // Returns early without touching the canvas; UiElement_Cover_VisibilityUpdate handles
        // hiding when the option is off.
        if (!this.Cover_Show)
        {
            yield break;
        }

        yield return new WaitForSeconds(0.25f);

        // Set cover image:
        bool showCover = true;
        if (string.IsNullOrEmpty(coverpath))
        {
            showCover = false;
        }
        else if (!LoadImageFromFile(coverpath, placeholderTextureA))
        {
            showCover = false;
        }

        // Apply cover image:
        if (showCover)
        {
            this.CoverCanvas.Visible = true;
            CoverDisplay.texture = placeholderTextureA;
            ImageFader.ShowFitted(CoverDisplay, 640, 640, 0f);
        }
        else
        {
            this.CoverCanvas.Visible = false;
        }
    }

    // Logo display:
    public override IEnumerator UiElement_Logo_UpdtCoroutine(string logopath)
    {
        if (!this.Logo_Show)
        {
            yield break;
        }

        yield return new WaitForSeconds(0.25f);

        // Set logo image:
        bool showLogo = true;
        if (string.IsNullOrEmpty(logopath))
        {
            showLogo = false;
        }
        else if (!LoadPostprocessedImage(logopath))
        {
            showLogo = false;
        }

        // Apply logo image, or show the game name instead:
        if (showLogo)
        {
            this.LogoCanvas.Visible = true;
            LogoAlternative.enabled = false;
            LogoDisplay.texture = placeholderTextureB;
            LogoShadowDisplay.texture = this.LogoShadow_Tex;
            ImageFader.ShowAspectFitted(LogoDisplay, 0f);
            ImageFader.ShowAspectFitted(LogoShadowDisplay, 0f);
        }
        else
        {
            this.LogoCanvas.Visible = false;
            LogoAlternative.enabled = true;
            // The fallback text is taken from uiElement_Descript and cleaned up with CleanUpName
            // when the cleanup_names preference is on.
            LogoAlternative.text = PreferencesManager.instance.mgPrefs.cleanup_names ? GameManager.instance.CleanUpName(uiElement_Descript.text) : uiElement_Descript.text;
        }
    }

    // Video display:
    public override IEnumerator UiElement_Vid_UpdtCoroutine(string s)
    {
        // Stop the video player:
        uiElement_VideoPlayer.Stop();
        // The video is stopped and its target texture released before the delay, so the old video
        // frame is cleared at once.
        uiElement_VideoPlayer.targetTexture.Release();

        // Fade music when needed:
        if (PreferencesManager.instance.mgPrefs.fade_music)
        {
            // With music fading on, music is marked as no longer faded while no video plays;
            // VideoPlayer_OnPrepareCompleted sets the flag again.
            AudioManager.instance.backmusicIsFaded = false;
            AudioManager.instance.setMusicVolumeSmoothly(1.0f);
        }

        // Stop the current video start coroutine, if it happens to run:
        if (videoStartCoroutine != null)
        {
            // Stops a blend-in left over from the previous video, so it cannot keep raising
            // _Blend.
            StopCoroutine(videoStartCoroutine);
        }

        yield return new WaitForSeconds(PreferencesManager.instance.mgPrefs.advanced_videoplaydelay);

        // Prepare is called only for an existing file; playback then continues in
        // VideoPlayer_OnPrepareCompleted.
        if (s != null && File.Exists(s))
        {
            uiElement_VideoPlayer.url = s;
            uiElement_VideoPlayer.Prepare();
        }
    }

    // UI: Scrolling:
    public override void UiElement_Scroll(bool isLeft, GameManager.ListUpdateData slideworks)
    {
        // indexList maps ranking positions to slot indices. The slot at FirstIndex gets the
        // incoming item, and the slot at LastIndex is moved to the other end of the ranking.
        int FirstIndex;
        int LastIndex;

        if (isLeft)
        {
            FirstIndex = 0;
            LastIndex = indexList.Count - 1;
        }
        else
        {
            FirstIndex = indexList.Count - 1;
            LastIndex = 0;
        }

        // Chooses the image folder for the current source. "texts" and any unknown source leave it
        // empty, and the item is drawn as text.
        string liCheck_screenshot = "";
        switch (List_Source)
        {
            case "texts":
                liCheck_screenshot = "";
                break;
            case "screens":
                liCheck_screenshot = slideworks.Images[0];
                break;
            case "covers":
                liCheck_screenshot = slideworks.Covers[0];
                break;
            case "logos":
                liCheck_screenshot = slideworks.Logos[0];
                break;
        }

        // Update list item:
        UiElement_List_Update(activeListItems2[indexList[FirstIndex]], liCheck_screenshot, slideworks.Titles[0], slideworks.FileNames[0]);

        // Shift list ranking:
        if (isLeft)
        {
            // Scrolling left moves the last slot to the front: [0,1,2,3,4] becomes [4,0,1,2,3], so
            // slot 4 tweens to position 0.
            int currViewIndex = indexList[LastIndex];

            indexList.RemoveAt(LastIndex);
            indexList.Insert(0, currViewIndex);
        }
        else
        {
            // With LastIndex at 0, scrolling right moves the front slot to the end: [0,1,2,3,4]
            // becomes [1,2,3,4,0].
            int currViewIndex = indexList[LastIndex];

            indexList.RemoveAt(LastIndex);
            indexList.Add(currViewIndex);
        }

        // Animate slot position/scale:
        float listAnimSpeed = this.List_ScrollAnimate ? 0.175f : 0f;

        // Sequence:
        DOTween.Complete("listSequence");
        DG.Tweening.Sequence listSequence = DOTween.Sequence().SetId("listSequence");
        for (int i = 0; i < activeListItems2.Length; i++)
        {
            // Move:
            listSequence.Join(activeListItems2[indexList[i]].transform.DOLocalMove(this.List_CurrentItemProperties[i].LocalPosition, listAnimSpeed).SetEase(Ease.Linear));
            listSequence.Join(activeListItems2[indexList[i]].transform.DOScale(this.List_CurrentItemProperties[i].LocalScale, listAnimSpeed).SetEase(Ease.Linear));
        }
        listSequence.Play();
    }

    /// <summary>
    /// Fills from ranking position 1 onward, so item i goes to slot indexList[i + 1] and position 0
    /// is not filled here. This needs FileNames to have fewer entries than indexList.
    /// </summary>
    public override void UiElement_ListUpdate(GameManager.ListUpdateData slideworks)
    {
        // Loop trough all list items:
        for (int i = 0; i < slideworks.FileNames.GetLength(0); i++)
        {
            string liCheck_screenshot = "";
            switch (List_Source)
            {
                case "texts":
                    liCheck_screenshot = "";
                    break;
                case "screens":
                    liCheck_screenshot = slideworks.Images[i];
                    break;
                case "covers":
                    liCheck_screenshot = slideworks.Covers[i];
                    break;
                case "logos":
                    liCheck_screenshot = slideworks.Logos[i];
                    break;
            }
            
            // Update list item:
            UiElement_List_Update(activeListItems2[indexList[i + 1]], liCheck_screenshot, slideworks.Titles[i], slideworks.FileNames[i]);
        }
    }

    // Update list item grid cell:
    private void UiElement_List_Update(GameObject slot, string path_snap, string title, string fileName)
    {
        // The slot's pooled texture is loaded or redrawn in place rather than being replaced.
        RawImage uiElement_Snap = slot.GetComponentInChildren<RawImage>();
        Texture2D CurrentTexture = (Texture2D)uiElement_Snap.texture;

        // No game exists in this slot:
        if(title == null)
        {
            // A null title means the slot has no game and is hidden.
            slot.SetActive(false);
        }
        else {
            slot.SetActive(true);

            // Load image when LIST SOURCE = IMAGES, and if the file exists:
            if (this.List_Source == "texts" || path_snap == null || !LoadImageFromFile(string.Format("{0}{1}{2}.png", path_snap, Path.DirectorySeparatorChar, fileName), CurrentTexture))
            {
                // Render the title as text instead:
                CurrentTexture = GenerateTextImage(title, CurrentTexture);
                // Text fallbacks are tinted with the list text HSV colour, and loaded images are
                // drawn untinted in white.
                uiElement_Snap.color = Color.HSVToRGB(ListText_Hue, ListText_Sat, ListText_Val);
            }
            else
            {
                // Image loaded:
                uiElement_Snap.color = UnityEngine.Color.white;
            }
        }

        // The texture is reassigned even for a hidden slot.
        uiElement_Snap.texture = CurrentTexture;
        ImageFader.ShowAspectFitted(uiElement_Snap, 0f);
    }

    // UI: List format settings:
    public override GameManager.ListSettings UiElement_GetListFormat()
    {
        // Two slots are left out of the columns. For example, 9 slots give ColumnCount 7 and
        // Margin (9 - 3) / 2 = 3, using integer division.
        return new GameManager.ListSettings
        {
            VerticalList = verticalOrientation,
            Margin = ((activeListItems2.Length - 2 - 1) / 2),
            ColumnCount = activeListItems2.Length - 2,
            TextureHeight = currentListSetting.textureHeight,
            TextureWidth = currentListSetting.textureWidth,
            FontPath = currentListSetting.textFont,
            FontSize = currentListSetting.textSize
        };
    }

    // HELPERS
    private bool LoadPostprocessedImage(string path)
    {
        // Returns false if the logo cannot be loaded into placeholderTextureB, and then no shadow
        // is built.
        if (!LoadImageFromFile(path, placeholderTextureB))
        {
            return false;
        }

        // Set a resize filter to the logo texture:
        TextureAdjustments_Resize resizeFilter = new TextureAdjustments_Resize(true);
        resizeFilter.resizeBy = TextureAdjustments_Resize.Enum.ResizeBy.Without; // Adjust canvas to be a square:.

        // The longer side is resized to 640 pixels and aspect is kept, so a 1280x320 logo is
        // resized by width.
        if (placeholderTextureB.width >= placeholderTextureB.height)
        {
            resizeFilter.aspectRatio = TextureAdjustments_Resize.Enum.AspectRatio.Width; // Resize image to 640 wide.
            resizeFilter.width = 640;
        }
        else
        {
            resizeFilter.aspectRatio = TextureAdjustments_Resize.Enum.AspectRatio.Height; // Resize image to 640 high.
            resizeFilter.height = 640;
        }

        // Add a canvas size filter to fill out the image square:
        TextureAdjustments_CanvasSize borderFilter = new TextureAdjustments_CanvasSize(true);
        // Adds a 12-pixel clear margin on each axis around the resized image.
        borderFilter.horizontal = 12;
        borderFilter.vertical = 12;
        borderFilter.color = UnityEngine.Color.clear;

        // Add a grayscale filter with zero luminance values to turn the image into a black shadow texture:
        TextureAdjustments_Grayscale grayscaleFilter = new TextureAdjustments_Grayscale(true);
        // Zero weight for every channel turns all colour to black, giving the shadow its colour.
        grayscaleFilter.luminanceRed = 0;
        grayscaleFilter.luminanceGreen = 0;
        grayscaleFilter.luminanceBlue = 0;

        // Add a gaussian blur filter:
        TextureAdjustments_BlurGaussian gaussBlurFilter = new TextureAdjustments_BlurGaussian(true);
        gaussBlurFilter.iterationCount = 6;

        // Adjust logo:
        TextureAdjustments.Render(placeholderTextureB, ref LogoOutput_Tex, true, false, resizeFilter, borderFilter, grayscaleFilter, gaussBlurFilter);

        // Convert adjusted texture to a logo shadow texture:
        LogoShadow_Tex = LogoOutput_Tex.ToTexture2D(false);

        // Clear up memory:
        TextureAdjustments.ReleaseResources(resizeFilter, borderFilter, grayscaleFilter, gaussBlurFilter);
        // The render texture is released only after ToTexture2D has copied it into LogoShadow_Tex.
        RenderTexture.ReleaseTemporary(LogoOutput_Tex);
        Resources.UnloadUnusedAssets();

        return true;
    }

    private void VideoPlayer_OnPrepareCompleted(VideoPlayer source)
    {
        // Playback starts first; the blend coroutine then waits a short time before fading the
        // video in.
        source.Play();

        // Run a coroutine that blends the video in once playback has started:
        videoStartCoroutine = StartCoroutine(RunVideoPlayTransition());

        // With music fading on, this sets backmusicIsFaded to true once the video is ready and
        // calls setMusicVolumeSmoothly.
        if (PreferencesManager.instance.mgPrefs.fade_music)
        {
            AudioManager.instance.backmusicIsFaded = true;
            AudioManager.instance.setMusicVolumeSmoothly(1.0f);
        }
    }

    /// <summary>
    /// Waits one frame plus 0.5 seconds, then raises _Blend from 0 to 1 over 1.5 seconds using
    /// frame time. At 60 fps each frame adds about 0.011, so the ramp takes about 90 frames.
    /// </summary>
    private IEnumerator RunVideoPlayTransition()
    {
        yield return null;
        yield return new WaitForSeconds(0.5f);

        float from = 0.0f;
        float to = 1.0f;
        float duration = 1.5f;
        float currentTime = 0f;
        while (currentTime < 1.0f)
        {
            yield return null;
            currentTime += Time.deltaTime / duration;

            SnapDisplay_Mat.SetFloat("_Blend", Mathf.Lerp(from, to, currentTime));
        }

        // Sets exactly 1 at the end, whatever the last frame's step was.
        SnapDisplay_Mat.SetFloat("_Blend", to);
    }
}
