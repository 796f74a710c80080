/*
 * Mirrors theme settings into the settings panel's UI controls. Awake looks up sliders, toggles
 * and a label by scene object name, and the update_ methods push values into them through
 * UiValueSetter. Each time the panel is enabled, four slider backgrounds get their inspector
 * materials back. A coroutine then captures their rendering materials so the saturation and value
 * gradients can be recolored from HSV inputs. openPanel and closePanel slide the panel along X
 * with DOTween, and each first completes the other's tween so the two never run together.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Slider = UnityEngine.UI.Slider;

public class PanelSettings_PRESENTER3 : PanelSettings
{
    /// <summary>
    /// Inspector-assigned materials that OnEnable puts back on the saturation and value slider
    /// Background images every time the panel is enabled.
    /// </summary>
    public Material ListText_Slider_OriginalMat_Sat;
    public Material ListText_Slider_OriginalMat_Val;
    public Material ListBackground_Slider_OriginalMat_Sat;
    public Material ListBackground_Slider_OriginalMat_Val;
    
    private Slider Slider_Hue_ListText;
    private Slider Slider_Sat_ListText;
    private Slider Slider_Val_ListText;
    private Slider Slider_Gamma;
    /// <summary>
    /// Filled only by COROUTINE_InitPropertyListBlock; until it has run these are null and the
    /// update_*_Material methods throw.
    /// </summary>
    private Material Slider_Sat_ListText_Material;
    private Material Slider_Val_ListText_Material;
    private Material Slider_Sat_ListBackground_Material;
    private Material Slider_Val_ListBackground_Material;
    private Slider Slider_Hue_ListBackground;
    private Slider Slider_Sat_ListBackground;
    private Slider Slider_Val_ListBackground;
    private Slider Slider_Alpha_ListBackground;
    private Toggle Toggle_List_ScrollAnimate;
    private Toggle Toggle_List_Texts;
    private Toggle Toggle_List_Screens;
    private Toggle Toggle_List_Covers;
    private Toggle Toggle_List_Logos;
    /// <summary>
    /// Kept so update_ToogleListSource can switch all four source toggles off before turning one
    /// on.
    /// </summary>
    private Toggle[] Toggle_Listsource_Group;
    private Toggle Toggle_Display_Logo;

    private Toggle Toggle_Display_Cover;
    private Text Text_LutSelected;
    
    
    protected override void Awake()
    {
        base.Awake();
        // GameObject.Find only returns active objects, so every named object must exist and be
        // active at Awake or GetComponent is called on null.
        Slider_Hue_ListText = GameObject.Find("Slider_Hue_ListText").GetComponent<Slider>();
        Slider_Sat_ListText = GameObject.Find("Slider_Sat_ListText").GetComponent<Slider>();
        Slider_Val_ListText = GameObject.Find("Slider_Val_ListText").GetComponent<Slider>();
	
        Toggle_List_Texts = GameObject.Find("Toggle_List_Source_Texts").GetComponent<Toggle>();
        Toggle_List_Screens = GameObject.Find("Toggle_List_Source_Screens").GetComponent<Toggle>();
        Toggle_List_Covers = GameObject.Find("Toggle_List_Source_Covers").GetComponent<Toggle>();
        Toggle_List_Logos = GameObject.Find("Toggle_List_Source_Logos").GetComponent<Toggle>();
        Toggle_Listsource_Group = new Toggle[4] { Toggle_List_Texts, Toggle_List_Screens, Toggle_List_Covers, Toggle_List_Logos };

        Toggle_List_ScrollAnimate = GameObject.Find("Toggle_List_ScrollAnimate").GetComponent<Toggle>();

        Slider_Hue_ListBackground = GameObject.Find("Slider_Hue_ListBackground").GetComponent<Slider>();
        Slider_Sat_ListBackground = GameObject.Find("Slider_Sat_ListBackground").GetComponent<Slider>();
        Slider_Val_ListBackground = GameObject.Find("Slider_Val_ListBackground").GetComponent<Slider>();
        Slider_Alpha_ListBackground = GameObject.Find("Slider_Alpha_ListBackground").GetComponent<Slider>();
        
        Toggle_Display_Logo = GameObject.Find("Toggle_Display_Logo").GetComponent<Toggle>();
        Toggle_Display_Cover = GameObject.Find("Toggle_Display_Cover").GetComponent<Toggle>();
	
        Slider_Gamma = GameObject.Find("Slider_Gamma").GetComponent<Slider>();
        
        Text_LutSelected = GameObject.Find("Text_LutSelected").GetComponent<Text>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
	
        // Assigned before the coroutine starts, so the materials captured a frame later come from
        // these originals.
        Slider_Sat_ListText.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Sat;
        Slider_Val_ListText.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Val;
	
        Slider_Sat_ListBackground.transform.Find("Background").gameObject.GetComponent<Image>().material = ListBackground_Slider_OriginalMat_Sat;
        Slider_Val_ListBackground.transform.Find("Background").gameObject.GetComponent<Image>().material = ListBackground_Slider_OriginalMat_Val;

        StartCoroutine(COROUTINE_InitPropertyListBlock());
	
    }    
    
    
    
    private IEnumerator COROUTINE_InitPropertyListBlock()
    {
        // Delays the capture to the end of the current frame, after that frame's UI update, rather
        // than reading materialForRendering right after the assignment.
        yield return new WaitForEndOfFrame();
	
	
        // materialForRendering is the material the Image actually draws with, so colors set on it
        // show up on the slider background.
        Slider_Sat_ListText_Material = Slider_Sat_ListText.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        Slider_Val_ListText_Material = Slider_Val_ListText.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
	
        Slider_Sat_ListBackground_Material = Slider_Sat_ListBackground.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        Slider_Val_ListBackground_Material = Slider_Val_ListBackground.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        
	
    }


    protected override void Start()
    {
        base.Start();
    }



    /// <summary>
    /// Components map in order: x to hue, y to saturation, z to value.
    /// </summary>
    public void update_SliderListText(Vector3 VAR_input)
    {
        UiValueSetter.SetValue(Slider_Hue_ListText, VAR_input.x);
        UiValueSetter.SetValue(Slider_Sat_ListText, VAR_input.y);
        UiValueSetter.SetValue(Slider_Val_ListText, VAR_input.z);
    }

    public void update_ToogleListSource(string VAR_input)
    {
        // Clearing first leaves at most one source on; an unmatched string such as "Texts" (the
        // match is case-sensitive) leaves all four off.
        foreach (Toggle Toggle_item in Toggle_Listsource_Group)
        {
            UiValueSetter.SetValue(Toggle_item, false);
        }

        switch (VAR_input)
        {
            case "texts":
                UiValueSetter.SetValue(Toggle_List_Texts, true);
                break;
            case "screens":
                UiValueSetter.SetValue(Toggle_List_Screens, true);
                break;
            case "covers":
                UiValueSetter.SetValue(Toggle_List_Covers, true);
                break;
            case "logos":
                UiValueSetter.SetValue(Toggle_List_Logos, true);
                break;
            default:
                break;
        }
    }
    
    
    
    public void update_ToogleAnimate(bool VAR_input)
    {
        UiValueSetter.SetValue(Toggle_List_ScrollAnimate, VAR_input);
    }
    
    /// <summary>
    /// Same mapping as the list text sliders, plus w driving the alpha slider.
    /// </summary>
    public void update_SliderListBackground(Vector4 VAR_input)
    {
        UiValueSetter.SetValue(Slider_Hue_ListBackground, VAR_input.x);
        UiValueSetter.SetValue(Slider_Sat_ListBackground, VAR_input.y);
        UiValueSetter.SetValue(Slider_Val_ListBackground, VAR_input.z);
        UiValueSetter.SetValue(Slider_Alpha_ListBackground, VAR_input.w);
    }
    
    public void update_ListBackground_MaterialSat(Vector3 VAR_color1, Vector3 VAR_color2)
    {
        // Each vector is read as hue, saturation, value for Color.HSVToRGB, e.g. (0, 1, 1) gives
        // pure red; the two results go to the shader's _Color and _Color2 properties.
        Slider_Sat_ListBackground_Material.SetColor("_Color", Color.HSVToRGB(VAR_color1.x, VAR_color1.y, VAR_color1.z));
        Slider_Sat_ListBackground_Material.SetColor("_Color2", Color.HSVToRGB(VAR_color2.x, VAR_color2.y, VAR_color2.z));
        
    }
    
    /// <summary>
    /// Same conversion as the saturation method, applied to the value slider's background material.
    /// </summary>
    public void update_ListBackground_MaterialVal(Vector3 VAR_color1, Vector3 VAR_color2)
    {
        Slider_Val_ListBackground_Material.SetColor("_Color", Color.HSVToRGB(VAR_color1.x, VAR_color1.y, VAR_color1.z));
        Slider_Val_ListBackground_Material.SetColor("_Color2", Color.HSVToRGB(VAR_color2.x, VAR_color2.y, VAR_color2.z));
    }
    
    public void update_ToogleDisplayLogo(bool VAR_input)
    {
        UiValueSetter.SetValue(Toggle_Display_Logo, VAR_input);
    }
    
    public void update_ToogleDisplayCover(bool VAR_input)
    {
        UiValueSetter.SetValue(Toggle_Display_Cover, VAR_input);
    }
    
    public void update_SliderGamma(float VAR_input)
    {
        UiValueSetter.SetValue(Slider_Gamma, VAR_input);
    }
    
    /// <summary>
    /// List text counterpart of update_ListBackground_MaterialSat; it also needs the end-of-frame
    /// capture to have happened.
    /// </summary>
    public void update_ListText_MaterialSat(Vector3 VAR_color1, Vector3 VAR_color2)
    {
        Slider_Sat_ListText_Material.SetColor("_Color", Color.HSVToRGB(VAR_color1.x, VAR_color1.y, VAR_color1.z));
        Slider_Sat_ListText_Material.SetColor("_Color2", Color.HSVToRGB(VAR_color2.x, VAR_color2.y, VAR_color2.z));
        
    }
    
    public void update_ListText_MaterialVal(Vector3 VAR_color1, Vector3 VAR_color2)
    {
        Slider_Val_ListText_Material.SetColor("_Color", Color.HSVToRGB(VAR_color1.x, VAR_color1.y, VAR_color1.z));
        Slider_Val_ListText_Material.SetColor("_Color2", Color.HSVToRGB(VAR_color2.x, VAR_color2.y, VAR_color2.z));
    }

    /// <summary>
    /// The label shows the string exactly as passed.
    /// </summary>
    public void update_TextLutSelected(string VAR_input)
    {
        Text_LutSelected.text = VAR_input;
    }



    public override void openPanel()
    {
        base.openPanel();
        // Completing a running close tween jumps it to its end and fires its OnComplete, which
        // deactivates the panel; SetActive(true) must come after this or the panel would be hidden
        // again.
        DOTween.Complete("panelout");
        gameObject.SetActive(true);
	
        // Slides to world X 25 over 0.3 s; the "panelin" id lets closePanel complete it.
        gameObject.transform.DOMoveX(25f, 0.3f).SetId("panelin").SetEase(Ease.OutQuart);
        
        // The coroutine runs on ThemeSettings, so its lifetime follows that object rather than
        // this panel.
        GameManager.instance.ThemeSettings.StartCoroutine(GameManager.instance.ThemeSettings.UpdateThemeSettings());
    }
    
    public override void closePanel()
    {
        base.closePanel();
        // Snaps an unfinished open tween to X 25 so the close slide starts from the fully open
        // position.
        DOTween.Complete("panelin");
	
        // Target is the negated X offset, e.g. PanelOffset.x 400 slides to -400; the panel is
        // deactivated only when the slide finishes, so the exit stays visible.
        transform.DOMoveX(PanelOffset.x * -1.0f, 0.3f).SetId("panelout").SetEase(Ease.InQuart).OnComplete(
            () =>
            {
                gameObject.SetActive(false);
            });
    }
}
