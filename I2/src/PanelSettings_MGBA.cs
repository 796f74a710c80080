/*
 * Binds a console settings panel to scene widgets and pushes stored values into them. Awake looks
 * up illumination buttons, lighting toggles, color, gamma and view sliders and a label by object
 * name. Setters called from elsewhere fill those widgets, switch the manual illumination controls
 * on or off, and recolor the gradient materials behind the saturation and value sliders. Each
 * enable reapplies the Inspector materials to those slider backgrounds and captures the drawn
 * materials once the frame ends. Opening and closing slide the panel with id-tagged DOTween
 * tweens, and closing deactivates it after the slide.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class PanelSettings_MGBA : PanelSettings
{
    /// <summary>
    /// Inspector source materials that OnEnable puts back on the Background image of slider_sat,
    /// slider_val and the two list-text saturation and value sliders, in that order.
    /// </summary>
    public Material SatMatOriginal;
    public Material ValMatOriginal;
    public Material ListText_Slider_OriginalMat_Sat;
    public Material ListText_Slider_OriginalMat_Val;
    /// <summary>
    /// The manual illumination controls: these two buttons and slider_illumination, which
    /// update_ButtsIllum switches on and off together.
    /// </summary>
    Button but_illum_min;
    Button but_illum_plus;
    Toggle Toggle_Realtime;
    Toggle Toggle_SideLight;
    Toggle Toggle_BackLight;
    Slider slider_hue;
    Slider slider_sat;
    Slider slider_val;
    Slider slider_illumination;
    Slider Slider_Hue_ListText;
    Slider Slider_Sat_ListText;
    Slider Slider_Val_ListText;
    Slider Slider_Gamma;
    Slider Slider_View;
    /// <summary>
    /// Filled only by waitForCheat, so they stay null until the first enable has reached end of
    /// frame; the update_*Material* setters need them set first.
    /// </summary>
    Material MatFront;
    Material MatRight;

    Material MatListTextSat;
    Material MatListTextVal;

    Toggle Toggle_List_UseImageOnOff;
    Toggle Toggle_List_ScrollAnimate;

    Text Text_LutSelected;

    protected override void Awake()
    {
        base.Awake();
        // GameObject.Find returns only active objects and null for an unknown name, so each named
        // object must be present and active at Awake, or GetComponent throws.
        but_illum_min = GameObject.Find("Button_Illum_Minus").GetComponent<Button>();
        but_illum_plus = GameObject.Find("Button_Illum_Plus").GetComponent<Button>();
        Toggle_Realtime = GameObject.Find("Toggle_Realtime").GetComponent<Toggle>();
        Toggle_SideLight = GameObject.Find("Toggle_SideLight").GetComponent<Toggle>();
        Toggle_BackLight = GameObject.Find("Toggle_BackLight").GetComponent<Toggle>();
        slider_hue = GameObject.Find("Slider_Hue").GetComponent<Slider>();
        slider_sat = GameObject.Find("Slider_Sat").GetComponent<Slider>();
        slider_val = GameObject.Find("Slider_Val").GetComponent<Slider>();
        slider_illumination = GameObject.Find("Slider_Illumination").GetComponent<Slider>();
        Slider_Hue_ListText = GameObject.Find("Slider_Hue_ListText").GetComponent<Slider>();
        Slider_Sat_ListText = GameObject.Find("Slider_Sat_ListText").GetComponent<Slider>();
        Slider_Val_ListText = GameObject.Find("Slider_Val_ListText").GetComponent<Slider>();
        Toggle_List_UseImageOnOff = GameObject.Find("Toggle_List_UseImageOnOff").GetComponent<Toggle>();
        Toggle_List_ScrollAnimate = GameObject.Find("Toggle_List_ScrollAnimate").GetComponent<Toggle>();
        Slider_Gamma = GameObject.Find("Slider_Gamma").GetComponent<Slider>();
        Slider_View = GameObject.Find("Slider_View").GetComponent<Slider>();
        Text_LutSelected = GameObject.Find("Text_LutSelected").GetComponent<Text>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Putting the originals back on every enable gives each Image a known source material
        // before waitForCheat reads what is drawn.
        slider_sat.transform.Find("Background").gameObject.GetComponent<Image>().material = SatMatOriginal;
        slider_val.transform.Find("Background").gameObject.GetComponent<Image>().material = ValMatOriginal;
        Slider_Sat_ListText.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Sat;
        Slider_Val_ListText.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Val;

        StartCoroutine(waitForCheat());
    }

    private IEnumerator waitForCheat()
    {
        // After the end-of-frame wait, materialForRendering reflects the UI rebuild and returns
        // the material actually drawn, which can differ from the assigned one when material
        // modifiers apply.
        yield return new WaitForEndOfFrame();

        MatFront = slider_sat.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        MatRight = slider_val.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;

        MatListTextSat = Slider_Sat_ListText.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        MatListTextVal = Slider_Val_ListText.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
    }

    protected override void Start()
    {
        base.Start();
    }

    // public
    public void update_ButtsIllum(bool x)
    {
        // A true argument locks the minus and plus buttons and the illumination slider; false
        // unlocks all three, so the three always share one interactable state.
        if (x)
        {
            but_illum_min.interactable = false;
            but_illum_plus.interactable = false;
            slider_illumination.interactable = false;
        }
        else
        {
            but_illum_min.interactable = true;
            but_illum_plus.interactable = true;
            slider_illumination.interactable = true;
        }
    }

    public void update_SliderListText(Vector3 x)
    {
        UiValueSetter.SetValue(Slider_Hue_ListText, x.x);
        UiValueSetter.SetValue(Slider_Sat_ListText, x.y);
        UiValueSetter.SetValue(Slider_Val_ListText, x.z);
    }

    /// <summary>
    /// Both gradient ends are given as hue, saturation, value in 0..1; for example (0.5, 1, 1)
    /// becomes RGB (0, 1, 1), cyan.
    /// </summary>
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

    public void update_SliderGamma(float x)
    {
        UiValueSetter.SetValue(Slider_Gamma, x);
    }

    public void update_SliderView(float x)
    {
        UiValueSetter.SetValue(Slider_View, x);
    }

    public void update_ToogleRealtime(bool x)
    {
        UiValueSetter.SetValue(Toggle_Realtime, x);
    }

    public void update_ToogleSideLight(bool x)
    {
        UiValueSetter.SetValue(Toggle_SideLight, x);
    }

    public void update_ToogleBackLight(bool x)
    {
        UiValueSetter.SetValue(Toggle_BackLight, x);
    }

    /// <summary>
    /// Fills slider_illumination, the same slider update_ButtsIllum locks.
    /// </summary>
    public void update_SliderTime(float x)
    {
        UiValueSetter.SetValue(slider_illumination, x);
    }

    /// <summary>
    /// Hue goes from x, saturation from y and value from z, to the three console color sliders.
    /// </summary>
    public void update_SliderConsole(Vector3 x)
    {
        UiValueSetter.SetValue(slider_hue, x.x);
        UiValueSetter.SetValue(slider_sat, x.y);
        UiValueSetter.SetValue(slider_val, x.z);
    }

    /// <summary>
    /// MatFront comes from slider_sat and MatRight from slider_val, so these recolor the
    /// backgrounds of the console sliders filled by update_SliderConsole.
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
        // Finishing any slide-out still running keeps it from moving the panel against the
        // slide-in; SetActive(true) follows, so the panel ends up active either way.
        DOTween.Complete("panelout");
        gameObject.SetActive(true);
        // Slides to world x 25 in 0.3 seconds; closePanel completes this tween by its "panelin"
        // id.
        gameObject.transform.DOMoveX(25, 0.3f).SetId("panelin").SetEase(Ease.OutQuart);
        // Started on the ThemeSettings component, so the coroutine keeps running even if this
        // panel is deactivated.
        GameManager.instance.ThemeSettings.StartCoroutine(GameManager.instance.ThemeSettings.UpdateThemeSettings());
    }

    public override void closePanel()
    {
        base.closePanel();
        DOTween.Complete("panelin");
        // Targets minus the inherited PanelOffset.x, e.g. 250 gives x = -250, and deactivates the
        // panel only in OnComplete, once the slide ends.
        gameObject.transform.DOMoveX(PanelOffset.x * -1f, 0.3f).SetId("panelout").SetEase(Ease.InQuart).OnComplete(disablePanel);
    }

    private void disablePanel()
    {
        gameObject.SetActive(false);
    }
}
