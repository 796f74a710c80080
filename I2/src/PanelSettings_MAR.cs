/*
 * Binds a settings panel to scene widgets and pushes stored values into them. Awake looks up
 * sliders, toggles and a label by object name. Setters called from elsewhere fill those widgets
 * and recolor the gradient materials behind the saturation and value sliders. Each enable
 * reapplies the Inspector materials to those slider backgrounds, then captures the materials
 * actually drawn once the frame ends; the color setters change those captured materials. Opening
 * and closing slide the panel horizontally with id-tagged DOTween tweens, and closing deactivates
 * it only after the slide ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class PanelSettings_MAR : PanelSettings
{
    /// <summary>
    /// Inspector source materials that OnEnable puts back on each matching slider's Background
    /// image: SatMatOriginal on Slider_Sat, ValMatOriginal on Slider_Val, and the other three on
    /// the light and list-text saturation and value sliders.
    /// </summary>
    public Material SatMatOriginal;
    public Material ValMatOriginal;
    public Material Light_Slider_OriginalMat_Sat;
    public Material ListText_Slider_OriginalMat_Sat;
    public Material ListText_Slider_OriginalMat_Val;
    Slider Slider_Hue;
    Slider Slider_Sat;
    Slider Slider_Val;
    Slider Slider_Volume;

    Slider Slider_Hue_Light;
    Slider Slider_Sat_Light;
    Slider Slider_Val_Light;

    Slider Slider_Hue_ListText;
    Slider Slider_Sat_ListText;
    Slider Slider_Val_ListText;
    Slider Slider_Gamma;

    /// <summary>
    /// Filled only by waitForCheat, so these stay null until the first enable has reached end of
    /// frame; the update_*Material* setters need them set before they are called.
    /// </summary>
    Material MatFront;
    Material MatRight;

    Material MatLightSat;

    Material MatListTextSat;
    Material MatListTextVal;

    Toggle Toggle_List_UseImageOnOff;
    Toggle Toggle_List_ScrollAnimate;
    Toggle Toggle_List_ShowBar;

    Text Text_LutSelected;

    protected override void Awake()
    {
        base.Awake();
        // GameObject.Find returns only active objects and null for an unknown name, so each named
        // object must exist and be active when Awake runs, or the GetComponent call throws.
        Slider_Hue = GameObject.Find("Slider_Hue").GetComponent<Slider>();
        Slider_Sat = GameObject.Find("Slider_Sat").GetComponent<Slider>();
        Slider_Val = GameObject.Find("Slider_Val").GetComponent<Slider>();
        Slider_Volume = GameObject.Find("Slider_Volume").GetComponent<Slider>();
        Slider_Hue_Light = GameObject.Find("Slider_Hue_Light").GetComponent<Slider>();
        Slider_Sat_Light = GameObject.Find("Slider_Sat_Light").GetComponent<Slider>();
        Slider_Val_Light = GameObject.Find("Slider_Val_Light").GetComponent<Slider>();
        Slider_Hue_ListText = GameObject.Find("Slider_Hue_ListText").GetComponent<Slider>();
        Slider_Sat_ListText = GameObject.Find("Slider_Sat_ListText").GetComponent<Slider>();
        Slider_Val_ListText = GameObject.Find("Slider_Val_ListText").GetComponent<Slider>();
        Toggle_List_UseImageOnOff = GameObject.Find("Toggle_List_UseImageOnOff").GetComponent<Toggle>();
        Toggle_List_ScrollAnimate = GameObject.Find("Toggle_List_ScrollAnimate").GetComponent<Toggle>();
        Toggle_List_ShowBar = GameObject.Find("Toggle_List_ShowBar").GetComponent<Toggle>();
        Slider_Gamma = GameObject.Find("Slider_Gamma").GetComponent<Slider>();
        Text_LutSelected = GameObject.Find("Text_LutSelected").GetComponent<Text>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Reassigning the originals on every enable gives each Image a known source material
        // before waitForCheat reads what is used for drawing.
        Slider_Sat.transform.Find("Background").gameObject.GetComponent<Image>().material = SatMatOriginal;
        Slider_Val.transform.Find("Background").gameObject.GetComponent<Image>().material = ValMatOriginal;
        Slider_Sat_Light.transform.Find("Background").gameObject.GetComponent<Image>().material = Light_Slider_OriginalMat_Sat;
        Slider_Sat_ListText.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Sat;
        Slider_Val_ListText.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Val;

        StartCoroutine(waitForCheat());
    }

    private IEnumerator waitForCheat()
    {
        // Waiting until end of frame lets the UI rebuild after the reassignment in OnEnable, so
        // materialForRendering reports the material the Image draws with, which can differ from
        // the assigned one when material modifiers such as masks apply.
        yield return new WaitForEndOfFrame();

        MatFront = Slider_Sat.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        MatRight = Slider_Val.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;

        MatLightSat = Slider_Sat_Light.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;

        MatListTextSat = Slider_Sat_ListText.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        MatListTextVal = Slider_Val_ListText.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;

    }

    protected override void Start()
    {
        base.Start();
    }

    // public
    public void update_SliderVolume(float x)
    {
        UiValueSetter.SetValue(Slider_Volume, x);
    }

    /// <summary>
    /// Splits the Vector3 into hue (x), saturation (y) and value (z) and passes each to the
    /// matching light slider through UiValueSetter.
    /// </summary>
    public void update_SliderLight(Vector3 x)
    {
        UiValueSetter.SetValue(Slider_Hue_Light, x.x);
        UiValueSetter.SetValue(Slider_Sat_Light, x.y);
        UiValueSetter.SetValue(Slider_Val_Light, x.z);
    }

    public void update_SliderListText(Vector3 x)
    {
        UiValueSetter.SetValue(Slider_Hue_ListText, x.x);
        UiValueSetter.SetValue(Slider_Sat_ListText, x.y);
        UiValueSetter.SetValue(Slider_Val_ListText, x.z);
    }

    /// <summary>
    /// Sets both gradient ends of the light saturation slider background. Each Vector3 holds hue,
    /// saturation and value in 0..1; for example (0, 1, 1) becomes RGB (1, 0, 0), pure red.
    /// </summary>
    public void update_Light_MaterialSat(Vector3 Color1, Vector3 Color2)
    {
        MatLightSat.SetColor("_Color", Color.HSVToRGB(Color1.x, Color1.y, Color1.z));
        MatLightSat.SetColor("_Color2", Color.HSVToRGB(Color2.x, Color2.y, Color2.z));
    }

    public void update_ListText_MaterialSat(Vector3 Color1, Vector3 Color2)
    {
        MatListTextSat.SetColor("_Color", Color.HSVToRGB(Color1.x, Color1.y, Color1.z));
        MatListTextSat.SetColor("_Color2", Color.HSVToRGB(Color2.x, Color2.y, Color2.z));
    }

    public void update_ListText_MaterialVal(Vector3 Color1, Vector3 Color2)
    {
        MatListTextVal.SetColor("_Color", Color.HSVToRGB(Color1.x, Color1.y, Color1.z));
        MatListTextVal.SetColor("_Color2", Color.HSVToRGB(Color2.x, Color2.y, Color2.z));
    }

    /// <summary>
    /// Sets Toggle_List_UseImageOnOff, whatever the method name suggests.
    /// </summary>
    public void update_ToogleTextOnly(bool x)
    {
        UiValueSetter.SetValue(Toggle_List_UseImageOnOff, x);
    }

    public void update_ToogleAnimate(bool x)
    {
        UiValueSetter.SetValue(Toggle_List_ScrollAnimate, x);
    }

    public void update_ToogleShowBar(bool x)
    {
        UiValueSetter.SetValue(Toggle_List_ShowBar, x);
    }

    public void update_SliderGamma(float x)
    {
        UiValueSetter.SetValue(Slider_Gamma, x);
    }

    public void update_SliderCabinet(Vector3 x)
    {
        UiValueSetter.SetValue(Slider_Hue, x.x);
        UiValueSetter.SetValue(Slider_Sat, x.y);
        UiValueSetter.SetValue(Slider_Val, x.z);
    }

    /// <summary>
    /// MatFront comes from Slider_Sat and MatRight from Slider_Val, so these two recolor the
    /// backgrounds of the cabinet sliders that update_SliderCabinet fills.
    /// </summary>
    public void update_MaterialSat(Vector3 Color1, Vector3 Color2)
    {
        MatFront.SetColor("_Color", Color.HSVToRGB(Color1.x, Color1.y, Color1.z));
        MatFront.SetColor("_Color2", Color.HSVToRGB(Color2.x, Color2.y, Color2.z));
    }

    public void update_MaterialVal(Vector3 Color1, Vector3 Color2)
    {
        MatRight.SetColor("_Color", Color.HSVToRGB(Color1.x, Color1.y, Color1.z));
        MatRight.SetColor("_Color2", Color.HSVToRGB(Color2.x, Color2.y, Color2.z));
    }

    public void update_TextLutSelected(string x)
    {
        Text_LutSelected.text = x;
    }

    public override void openPanel()
    {
        base.openPanel();
        // Finishing any slide-out still in progress first means it cannot go on moving the panel
        // against the slide-in; SetActive(true) comes after it, so the panel ends up active either
        // way.
        DOTween.Complete("panelout");
        gameObject.SetActive(true);
        // Slides to world x 25 over 0.3 seconds; the "panelin" id is what closePanel completes.
        gameObject.transform.DOMoveX(25, 0.3f).SetId("panelin").SetEase(Ease.OutQuart);
        // The coroutine is started on the ThemeSettings component, so deactivating this panel does
        // not stop it.
        GameManager.instance.ThemeSettings.StartCoroutine(GameManager.instance.ThemeSettings.UpdateThemeSettings());
    }

    public override void closePanel()
    {
        base.closePanel();
        DOTween.Complete("panelin");
        // Targets the negative of the inherited PanelOffset.x, e.g. 400 gives x = -400, and
        // deactivates the panel only in OnComplete, so it stays visible while sliding out.
        gameObject.transform.DOMoveX(PanelOffset.x * -1f, 0.3f).SetId("panelout").SetEase(Ease.InQuart).OnComplete(disablePanel);
    }

    private void disablePanel()
    {
        gameObject.SetActive(false);
    }
}
