/*
 * Drives a theme settings panel. Awake finds its sliders, toggles and label by scene object name,
 * and OnEnable gives the Sat and Val slider backgrounds their serialized materials. One frame
 * later, a coroutine caches the materials those backgrounds actually render with. The public
 * update_ methods push stored values into the controls through UiValueSetter and recolor the
 * cached materials from HSV pairs, so the material methods rely on that coroutine having finished
 * after the panel was enabled. openPanel and closePanel slide the panel with tagged DOTween moves,
 * toggle InterfaceCanvas the opposite way, and on open ask the theme settings object to refresh
 * itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class PanelSettings_STRIPE : PanelSettings
{
    /// <summary>
    /// Source materials for the Sat and Val slider backgrounds, assigned to those Images each time
    /// the panel is enabled; the hue sliders get no material from here.
    /// </summary>
    [SerializeField] public Material Background_Slider_OriginalMat_Sat;
    [SerializeField] public Material Background_Slider_OriginalMat_Val;

    [SerializeField] public Material ListText_Slider_OriginalMat_Sat;
    [SerializeField] public Material ListText_Slider_OriginalMat_Val;

    [SerializeField] public Material ListStripe_Slider_OriginalMat_Sat;
    [SerializeField] public Material ListStripe_Slider_OriginalMat_Val;

    [SerializeField] public Material ListMask_Slider_OriginalMat_Sat;
    [SerializeField] public Material ListMask_Slider_OriginalMat_Val;

    /// <summary>
    /// Hidden while this panel is open and shown again as it starts closing.
    /// </summary>
    [SerializeField]
    public GameObject InterfaceCanvas;
    
    /// <summary>
    /// One hue, saturation and value slider per themed region, all looked up by name in Awake; the
    /// list mask group adds an alpha slider.
    /// </summary>
    private Slider backgroundHueSlider;
    private Slider backgroundSatSlider;
    private Slider backgroundValSlider;

    private Slider listTextHueSlider;
    private Slider listTextSatSlider;
    private Slider listTextValSlider;

    private Slider listStripeHueSlider;
    private Slider listStripeSatSlider;
    private Slider listStripeValSlider;

    private Slider listMaskHueSlider;
    private Slider listMaskSatSlider;
    private Slider listMaskValSlider;
    private Slider listMaskAlphaSlider;

    private Slider infoViewDelaySlider;

    //Text
    private Text lutSelectedText;
    
    //Materials
    private Material backgroundSatMaterial;
    /// <summary>
    /// Each of these Sat/Val materials holds an Image's materialForRendering, captured by the
    /// end-of-frame coroutine; until it first runs they are null and the matching
    /// update_..._Material method cannot be used.
    /// </summary>
    private Material backgroundValMaterial;
    
    private Material listTextSatMaterial;
    private Material listTextValMaterial;
    private Material listMaskValMaterial;
    
    private Material listStripeSatMaterial;
    private Material listStripeValMaterial;
    private Material listMaskSatMaterial;

    //===============================================
    private Toggle useImageToggle; // Toggle_List_UseImageOnOff
    private Toggle fillSpaceToggle; // Toggle_List_FillSpaceOnOff
    private Toggle smartBackgroundToggle; // Toggle_List_SmartBackgroundOnOff
    private Toggle scrollAnimateToggle; // Toggle_List_ScrollAnimate
    //===============================================
    
    //Gamma
    private Slider gammaSlider;
    
    
           
    //Awake
         
    protected override void Awake()
    {
        // The base Awake runs before the lookups, so anything it sets up exists before these
        // fields are filled.
        base.Awake();
        
        //Background
        backgroundHueSlider = GameObject.Find("Slider_Hue_Back").GetComponent<Slider>();
        // GameObject.Find only returns active objects, so every named slider, toggle and label
        // must exist and be active when Awake runs, or GetComponent is called on null and throws.
        backgroundSatSlider = GameObject.Find("Slider_Sat_Back").GetComponent<Slider>();
        backgroundValSlider = GameObject.Find("Slider_Val_Back").GetComponent<Slider>();

        //ListText
        listTextHueSlider = GameObject.Find("Slider_Hue_ListText").GetComponent<Slider>();
        listTextSatSlider = GameObject.Find("Slider_Sat_ListText").GetComponent<Slider>();
        listTextValSlider = GameObject.Find("Slider_Val_ListText").GetComponent<Slider>();

        //ListStripe
        listStripeHueSlider = GameObject.Find("Slider_Hue_ListStripe").GetComponent<Slider>();
        listStripeSatSlider = GameObject.Find("Slider_Sat_ListStripe").GetComponent<Slider>();
        listStripeValSlider = GameObject.Find("Slider_Val_ListStripe").GetComponent<Slider>();

        //ListMask
        listMaskHueSlider = GameObject.Find("Slider_Hue_ListMask").GetComponent<Slider>();
        listMaskSatSlider = GameObject.Find("Slider_Sat_ListMask").GetComponent<Slider>();
        listMaskValSlider = GameObject.Find("Slider_Val_ListMask").GetComponent<Slider>();
        listMaskAlphaSlider = GameObject.Find("Slider_Alpha_ListMask").GetComponent<Slider>();

        //================================
        useImageToggle  = GameObject.Find("Toggle_List_UseImageOnOff").GetComponent<Toggle>();
        fillSpaceToggle  = GameObject.Find("Toggle_List_FillSpaceOnOff").GetComponent<Toggle>();
        smartBackgroundToggle  = GameObject.Find("Toggle_List_SmartBackgroundOnOff").GetComponent<Toggle>();
        scrollAnimateToggle  = GameObject.Find("Toggle_List_ScrollAnimate").GetComponent<Toggle>();
        //================================

        infoViewDelaySlider = GameObject.Find("Slider_InfoView_Delay").GetComponent<Slider>();
        
        gammaSlider = GameObject.Find("Slider_Gamma").GetComponent<Slider>();
        
        // Label whose text is replaced wholesale by update_TextLutSelected.
        lutSelectedText = GameObject.Find("Text_LutSelected").GetComponent<Text>();

    }

    /// <summary>
    /// Runs on every enable, so the materials are reassigned and the cache below is rebuilt each
    /// time the panel is shown.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        
        //set atlas ui backgrounds
        backgroundSatSlider.transform.Find("Background").gameObject.GetComponent<Image>().material = Background_Slider_OriginalMat_Sat;
        // Only Sat and Val sliders get materials, matching the paired update_..._MaterialSat and
        // ..._MaterialVal methods.
        backgroundValSlider.transform.Find("Background").gameObject.GetComponent<Image>().material = Background_Slider_OriginalMat_Val;

        listTextSatSlider.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Sat;
        listTextValSlider.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Val;

        listStripeSatSlider.transform.Find("Background").gameObject.GetComponent<Image>().material = ListStripe_Slider_OriginalMat_Sat;
        listStripeValSlider.transform.Find("Background").gameObject.GetComponent<Image>().material = ListStripe_Slider_OriginalMat_Val;

        listMaskSatSlider.transform.Find("Background").gameObject.GetComponent<Image>().material = ListMask_Slider_OriginalMat_Sat;
        listMaskValSlider.transform.Find("Background").gameObject.GetComponent<Image>().material = ListMask_Slider_OriginalMat_Val;

        //need to wait a frame for material to update over, otherwise normal material will be sent
        StartCoroutine(waitEndofFrameForOriginalMaterialTypesSet());
    }

    /// <summary>
    /// materialForRendering is the material after any modifiers such as masking are applied, so
    /// colors set on it change what is drawn; reading it right after assignment in OnEnable would
    /// capture the plain material instead.
    /// </summary>
    IEnumerator waitEndofFrameForOriginalMaterialTypesSet()
    {
        yield return new WaitForEndOfFrame();
        
        //Materials Backgrounds
        backgroundSatMaterial = backgroundSatSlider.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        backgroundValMaterial = backgroundValSlider.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        
        //Material ListTexts
        listTextSatMaterial = listTextSatSlider.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        listTextValMaterial = listTextValSlider.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        
        //Material ListStripe
        listStripeSatMaterial = listStripeSatSlider.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        listStripeValMaterial = listStripeValSlider.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        
        //Material ListMask
        listMaskSatMaterial = listMaskSatSlider.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        listMaskValMaterial = listMaskValSlider.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
    }


    /// <summary>
    /// Adds nothing beyond the base Start.
    /// </summary>
    protected override void Start()
    {
        base.Start();
    }
    
    /// <summary>
    /// Vector components map to sliders in order: x to hue, y to saturation, z to value.
    /// </summary>
    public void update_SliderBackground(Vector3 value)
    {
        UiValueSetter.SetValue(backgroundHueSlider, value.x);
        UiValueSetter.SetValue(backgroundSatSlider, value.y);
        UiValueSetter.SetValue(backgroundValSlider, value.z);
    }
    
    /// <summary>
    /// Each HSV vector goes through Color.HSVToRGB (components expected in 0..1) and is written to
    /// _Color and _Color2; for example (0, 1, 1) becomes pure red (1, 0, 0).
    /// </summary>
    public void update_Background_MaterialSat(Vector3 colorHsv, Vector3 color2Hsv)
    {
        backgroundSatMaterial.SetColor("_Color", Color.HSVToRGB(colorHsv.x,colorHsv.y,colorHsv.z));
        backgroundSatMaterial.SetColor("_Color2", Color.HSVToRGB(color2Hsv.x,color2Hsv.y,color2Hsv.z));
    }
    
    public void update_Background_MaterialVal(Vector3 colorHsv, Vector3 color2Hsv)
    {
        backgroundValMaterial.SetColor("_Color", Color.HSVToRGB(colorHsv.x,colorHsv.y,colorHsv.z));
        backgroundValMaterial.SetColor("_Color2", Color.HSVToRGB(color2Hsv.x,color2Hsv.y,color2Hsv.z));
    }
    
    public void update_SliderListText(Vector3 value)
    {
        UiValueSetter.SetValue(listTextHueSlider, value.x);
        UiValueSetter.SetValue(listTextSatSlider, value.y);
        UiValueSetter.SetValue(listTextValSlider, value.z);
    }
    
    public void update_SliderListStripe(Vector3 value)
    {
        UiValueSetter.SetValue(listStripeHueSlider, value.x);
        UiValueSetter.SetValue(listStripeSatSlider, value.y);
        UiValueSetter.SetValue(listStripeValSlider, value.z);
    }
    
    /// <summary>
    /// Same mapping as the three-slider setters, with w driving the alpha slider.
    /// </summary>
    public void update_SliderListMask(Vector4 value)
    {
        UiValueSetter.SetValue(listMaskHueSlider, value.x);
        UiValueSetter.SetValue(listMaskSatSlider, value.y);
        UiValueSetter.SetValue(listMaskValSlider, value.z);
        UiValueSetter.SetValue(listMaskAlphaSlider, value.w);
    }
    
    /// <summary>
    /// Despite the method name, this sets the Toggle_List_UseImageOnOff toggle.
    /// </summary>
    public void update_ToogleTextOnly(bool value)
    {
        UiValueSetter.SetValue(useImageToggle, value);
    }
    
    /// <summary>
    /// Sets the Toggle_List_FillSpaceOnOff toggle.
    /// </summary>
    public void update_ToogleFillSpace(bool value)
    {
        UiValueSetter.SetValue(fillSpaceToggle, value);
    }
    
    /// <summary>
    /// Sets the Toggle_List_SmartBackgroundOnOff toggle.
    /// </summary>
    public void update_ToogleSmartBackground(bool value)
    {
        UiValueSetter.SetValue(smartBackgroundToggle, value);
    }
    
    /// <summary>
    /// Sets the Toggle_List_ScrollAnimate toggle.
    /// </summary>
    public void update_ToogleAnimate(bool value)
    {
        UiValueSetter.SetValue(scrollAnimateToggle, value);
    }
    
    /// <summary>
    /// Takes a single float for the info view delay slider.
    /// </summary>
    public void update_SliderInfoViewDelay(float value)
    {
        UiValueSetter.SetValue(infoViewDelaySlider, value);
    }
    
    /// <summary>
    /// Takes a single float for the gamma slider.
    /// </summary>
    public void update_SliderGamma(float value)
    {
        UiValueSetter.SetValue(gammaSlider, value);
    }
    
    /// <summary>
    /// Same HSV to RGB pair conversion as the background material methods, applied to the list text
    /// Sat material.
    /// </summary>
    public void update_ListText_MaterialSat(Vector3 colorHsv, Vector3 color2Hsv)
    {
        listTextSatMaterial.SetColor("_Color", Color.HSVToRGB(colorHsv.x,colorHsv.y,colorHsv.z));
        listTextSatMaterial.SetColor("_Color2", Color.HSVToRGB(color2Hsv.x,color2Hsv.y,color2Hsv.z));
    }
    
    public void update_ListText_MaterialVal(Vector3 colorHsv, Vector3 color2Hsv)
    {
        listTextValMaterial.SetColor("_Color", Color.HSVToRGB(colorHsv.x,colorHsv.y,colorHsv.z));
        listTextValMaterial.SetColor("_Color2", Color.HSVToRGB(color2Hsv.x,color2Hsv.y,color2Hsv.z));
    }
    
    /// <summary>
    /// List stripe counterparts of the background material methods, writing _Color and _Color2 the
    /// same way.
    /// </summary>
    public void update_ListStripe_MaterialSat(Vector3 colorHsv, Vector3 color2Hsv)
    {
        listStripeSatMaterial.SetColor("_Color", Color.HSVToRGB(colorHsv.x,colorHsv.y,colorHsv.z));
        listStripeSatMaterial.SetColor("_Color2", Color.HSVToRGB(color2Hsv.x,color2Hsv.y,color2Hsv.z));
    }
    
    public void update_ListStripe_MaterialVal(Vector3 colorHsv, Vector3 color2Hsv)
    {
        listStripeValMaterial.SetColor("_Color", Color.HSVToRGB(colorHsv.x,colorHsv.y,colorHsv.z));
        listStripeValMaterial.SetColor("_Color2", Color.HSVToRGB(color2Hsv.x,color2Hsv.y,color2Hsv.z));
    }
    
    /// <summary>
    /// List mask Sat and Val materials take only HSV pairs; mask alpha is handled solely by its
    /// slider.
    /// </summary>
    public void update_ListMask_MaterialSat(Vector3 colorHsv, Vector3 color2Hsv)
    {
        listMaskSatMaterial.SetColor("_Color", Color.HSVToRGB(colorHsv.x,colorHsv.y,colorHsv.z));
        listMaskSatMaterial.SetColor("_Color2", Color.HSVToRGB(color2Hsv.x,color2Hsv.y,color2Hsv.z));
    }

    public void update_ListMask_MaterialVal(Vector3 colorHsv, Vector3 color2Hsv)
    {
        listMaskValMaterial.SetColor("_Color", Color.HSVToRGB(colorHsv.x,colorHsv.y,colorHsv.z));
        listMaskValMaterial.SetColor("_Color2", Color.HSVToRGB(color2Hsv.x,color2Hsv.y,color2Hsv.z));
    }
    
    /// <summary>
    /// Accepts any string, including empty, and shows it as is.
    /// </summary>
    public void update_TextLutSelected(String value)
    {
        lutSelectedText.text = value;
    }
    
    /// <summary>
    /// Opening moves the panel to world x 25 over 0.3 seconds with an out-quart ease.
    /// </summary>
    public override void openPanel()
    {
        base.openPanel();
        
        
        // Completing the close tween first runs its OnComplete, which deactivates this object;
        // SetActive(true) must come after it or a pending close would hide the panel that was just
        // reopened.
        DOTween.Complete("panelout");
        gameObject.SetActive(true);
        
        gameObject.transform.DOMoveX(25f, 0.3f).SetId("panelin").SetEase(Ease.OutQuart);
        
        // The coroutine is started on ThemeSettings' own component, so it keeps running on that
        // object regardless of this panel's active state.
        GameManager.instance.ThemeSettings.StartCoroutine(GameManager.instance.ThemeSettings.UpdateThemeSettings());

        // InterfaceCanvas stays hidden for as long as this panel is open.
        InterfaceCanvas.SetActive(false);
    }

    /// <summary>
    /// Closing snaps any running open tween to its end, then slides the panel to the negated
    /// PanelOffset.x; with PanelOffset.x of 400, it moves to world x -400.
    /// </summary>
    public override void closePanel()
    {
        base.closePanel();
        
        
        // Without this, the open and close moves would drive the same position at once.
        DOTween.Complete("panelin");
        gameObject.transform.DOMoveX(PanelOffset.x * -1f, 0.3f).SetId("panelout").SetEase(Ease.InQuart).OnComplete(() => 
        {
            // The panel is deactivated only once the slide-out finishes, so it stays visible while
            // moving off screen.
            gameObject.SetActive(false);
        });

        // The interface canvas returns immediately as the slide-out begins, not after it ends.
        InterfaceCanvas.SetActive(true);
    }
}
