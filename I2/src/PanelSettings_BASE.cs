/*
 * Settings panel that finds its HSV color sliders, its toggles, and its gamma and speed sliders in
 * the scene by object name. Other code pushes values into those controls, and recolors the
 * materials drawn behind each saturation and value slider. Awake binds the controls. OnEnable puts
 * the inspector materials back on each Sat/Val slider's "Background" Image and starts a coroutine.
 * At the end of that frame, the coroutine stores the materials those Images actually render with.
 * The update_*_Material* methods write colors only into those stored materials, so they need that
 * coroutine to have run first. openPanel and closePanel slide the panel along x with DOTween, and
 * each finishes the other's tween before starting its own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelSettings_BASE : PanelSettings
{
    //Controls
    Slider SliderHueBackground = null;
    Slider SliderSatBackground = null;
    Slider SliderValBackground = null;

    Slider SliderHueForeground = null;
    Slider SliderSatForeground = null;
    Slider SliderValForeground = null;

    Slider SliderHueAmbientBackground = null;
    Slider SliderSatAmbientBackground = null;
    Slider SliderValAmbientBackground = null;

    /// <summary>
    /// Not initialized here like the others, but as a field it is still null until Awake runs.
    /// </summary>
    Slider SliderHueCycleSpeed;
    Slider SliderGammaBrightness;

    Slider SliderHueSpectrumScreen = null;
    Slider SliderSatSpectrumScreen = null;
    Slider SliderValSpectrumScreen = null;

    Slider SliderHueSpectrumGroupA = null;
    Slider SliderSatSpectrumGroupA = null;
    Slider SliderValSpectrumGroupA = null;

    Slider SliderHueSpectrumGroupB = null;
    Slider SliderSatSpectrumGroupB = null;
    Slider SliderValSpectrumGroupB = null;

    Slider SliderHueListText = null;
    Slider SliderSatListText = null;
    Slider SliderValListText = null;


    /// <summary>
    /// Toggles bound in Awake. They are only ever written through the update_Toogle* methods below.
    /// </summary>
    Toggle ToggleAmbienceCycle;
    Toggle ToggleListImageMode;
    Toggle ToggleListAnimateMode;

    /// <summary>
    /// Materials the Sat/Val slider backgrounds really render with, read from materialForRendering
    /// in waitforEndOfFrame. Hue sliders have no entry. They stay null until that coroutine
    /// completes, and every update_*_Material* call dereferences one of them.
    /// </summary>
    Material Background_MaterialSat = null;
    Material Background_MaterialVal = null;
    Material Foreground_MaterialSat = null;
    Material Foreground_MaterialVal = null;
    Material Ambient_MaterialSat = null;
    Material Ambient_MaterialVal = null;
    Material Screen_MaterialSat = null;
    Material Screen_MaterialVal = null;
    Material GroupA_MaterialSat = null;
    Material GroupA_MaterialVal = null;
    Material GroupB_MaterialSat = null;
    Material GroupB_MaterialVal = null;
    Material ListText_MaterialSat = null;
    Material ListText_MaterialVal = null;

    //Materials
    public Material Background_Slider_OriginalMat_Sat = null;
    public Material Background_Slider_OriginalMat_Val = null;

    public Material Foreground_Slider_OriginalMat_Sat = null;
    public Material Foreground_Slider_OriginalMat_Val = null;

    public Material Ambience_Slider_OriginalMat_Sat = null;
    public Material Ambience_Slider_OriginalMat_Val = null;

    public Material Screen_Slider_OriginalMat_Sat = null;
    public Material Screen_Slider_OriginalMat_Val = null;

    public Material GroupA_Slider_OriginalMat_Sat = null;
    public Material GroupA_Slider_OriginalMat_Val = null;

    public Material GroupB_Slider_OriginalMat_Sat = null;
    public Material GroupB_Slider_OriginalMat_Val = null;

    public Material ListText_Slider_OriginalMat_Sat = null;
    public Material ListText_Slider_OriginalMat_Val = null;

    /// <summary>
    /// base.Awake runs first so the base panel is set up before the lookups. Each string must match
    /// a scene object name exactly, or that lookup throws.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        SliderHueBackground = GameObject.Find("Slider_Hue_Back").GetComponent<Slider>();
        SliderSatBackground = GameObject.Find("Slider_Sat_Back").GetComponent<Slider>();
        SliderValBackground = GameObject.Find("Slider_Val_Back").GetComponent<Slider>();

        SliderHueForeground = GameObject.Find("Slider_Hue_Front").GetComponent<Slider>();
        SliderSatForeground = GameObject.Find("Slider_Sat_Front").GetComponent<Slider>();
        SliderValForeground = GameObject.Find("Slider_Val_Front").GetComponent<Slider>();

        SliderHueAmbientBackground = GameObject.Find("Slider_Hue_Amb").GetComponent<Slider>();
        SliderSatAmbientBackground = GameObject.Find("Slider_Sat_Amb").GetComponent<Slider>();
        SliderValAmbientBackground = GameObject.Find("Slider_Val_Amb").GetComponent<Slider>();

        SliderHueCycleSpeed = GameObject.Find("Slider_HueCycleSpeed").GetComponent<Slider>();

        SliderHueSpectrumScreen = GameObject.Find("Slider_Hue_Scr").GetComponent<Slider>();
        SliderSatSpectrumScreen = GameObject.Find("Slider_Sat_Scr").GetComponent<Slider>();
        SliderValSpectrumScreen = GameObject.Find("Slider_Val_Scr").GetComponent<Slider>();

        SliderHueSpectrumGroupA = GameObject.Find("Slider_Hue_GroupA").GetComponent<Slider>();
        SliderSatSpectrumGroupA = GameObject.Find("Slider_Sat_GroupA").GetComponent<Slider>();
        SliderValSpectrumGroupA = GameObject.Find("Slider_Val_GroupA").GetComponent<Slider>();

        SliderHueSpectrumGroupB = GameObject.Find("Slider_Hue_GroupB").GetComponent<Slider>();
        SliderSatSpectrumGroupB = GameObject.Find("Slider_Sat_GroupB").GetComponent<Slider>();
        SliderValSpectrumGroupB = GameObject.Find("Slider_Val_GroupB").GetComponent<Slider>();

        SliderHueListText = GameObject.Find("Slider_Hue_ListText").GetComponent<Slider>();
        SliderSatListText = GameObject.Find("Slider_Sat_ListText").GetComponent<Slider>();
        SliderValListText = GameObject.Find("Slider_Val_ListText").GetComponent<Slider>();

        ToggleAmbienceCycle = GameObject.Find("Toggle_Amb_Hue_CycleOnOff").GetComponent<Toggle>();
        ToggleListImageMode = GameObject.Find("Toggle_List_UseImageOnOff").GetComponent<Toggle>();
        ToggleListAnimateMode = GameObject.Find("Toggle_List_ScrollAnimate").GetComponent<Toggle>();

        SliderGammaBrightness = GameObject.Find("Slider_Gamma").GetComponent<Slider>();
    }

    /// <summary>
    /// Runs on every activation, including each openPanel after a closePanel has deactivated the
    /// object. The material reset and the re-capture therefore repeat on every open.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        SliderSatBackground.transform.Find("Background").gameObject.GetComponent<Image>().material = Background_Slider_OriginalMat_Sat;
        SliderValBackground.transform.Find("Background").gameObject.GetComponent<Image>().material = Background_Slider_OriginalMat_Val;
        SliderSatForeground.transform.Find("Background").gameObject.GetComponent<Image>().material = Foreground_Slider_OriginalMat_Sat;
        SliderValForeground.transform.Find("Background").gameObject.GetComponent<Image>().material = Foreground_Slider_OriginalMat_Val;
        SliderSatAmbientBackground.transform.Find("Background").gameObject.GetComponent<Image>().material = Ambience_Slider_OriginalMat_Sat;
        SliderValAmbientBackground.transform.Find("Background").gameObject.GetComponent<Image>().material = Ambience_Slider_OriginalMat_Val;
        SliderSatSpectrumScreen.transform.Find("Background").gameObject.GetComponent<Image>().material = Screen_Slider_OriginalMat_Sat;
        SliderValSpectrumScreen.transform.Find("Background").gameObject.GetComponent<Image>().material = Screen_Slider_OriginalMat_Val;
        SliderSatSpectrumGroupA.transform.Find("Background").gameObject.GetComponent<Image>().material = GroupA_Slider_OriginalMat_Sat;
        SliderValSpectrumGroupA.transform.Find("Background").gameObject.GetComponent<Image>().material = GroupA_Slider_OriginalMat_Val;
        SliderSatSpectrumGroupB.transform.Find("Background").gameObject.GetComponent<Image>().material = GroupB_Slider_OriginalMat_Sat;
        SliderValSpectrumGroupB.transform.Find("Background").gameObject.GetComponent<Image>().material = GroupB_Slider_OriginalMat_Val;
        SliderSatListText.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Sat;
        SliderValListText.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Val;
        // If the object is disabled before the frame ends, Unity stops this coroutine and the
        // material fields keep their earlier values, which are null on the first enable.
        StartCoroutine(waitforEndOfFrame());
    }

    /// <summary>
    /// Waits until the end of the frame so the Images have been through a canvas update after the
    /// material reassignment in OnEnable. It then reads materialForRendering, the material the
    /// Graphic draws with after any material modifiers, rather than the assigned asset.
    /// </summary>
    IEnumerator waitforEndOfFrame()
    {
        yield return new WaitForEndOfFrame();
        // Every slider is read through its child named "Background", the same child whose material
        // OnEnable just set.
        Background_MaterialSat = SliderSatBackground.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        Background_MaterialVal = SliderValBackground.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        Foreground_MaterialSat = SliderSatForeground.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        Foreground_MaterialVal = SliderValForeground.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        Ambient_MaterialSat = SliderSatAmbientBackground.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        Ambient_MaterialVal = SliderValAmbientBackground.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        Screen_MaterialSat = SliderSatSpectrumScreen.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        Screen_MaterialVal = SliderValSpectrumScreen.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        GroupA_MaterialSat = SliderSatSpectrumGroupA.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        GroupA_MaterialVal = SliderValSpectrumGroupA.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        GroupB_MaterialSat = SliderSatSpectrumGroupB.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        GroupB_MaterialVal = SliderValSpectrumGroupB.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        ListText_MaterialSat = SliderSatListText.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        ListText_MaterialVal = SliderValListText.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
    }

    /// <summary>
    /// Adds nothing to the base Start.
    /// </summary>
    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Writes go through UiValueSetter rather than assigning Slider.value directly, so whatever
    /// that helper does around the write applies to every control here.
    /// </summary>
    public void update_SliderGamma(float value)
    {
        UiValueSetter.SetValue(SliderGammaBrightness, value);
    }

    /// <summary>
    /// Same single-value write for the hue cycle speed slider.
    /// </summary>
    public void update_SliderSpeed(float value)
    {
        UiValueSetter.SetValue(SliderHueCycleSpeed, value);
    }

    /// <summary>
    /// Passes the flag unchanged to the ambience cycle toggle.
    /// </summary>
    public void update_ToogleHueCycle(bool value)
    {
        UiValueSetter.SetValue(ToggleAmbienceCycle, value);
    }

    /// <summary>
    /// Despite its name, this sets ToggleListImageMode. The value is passed through without
    /// inversion.
    /// </summary>
    public void update_ToogleTextOnly(bool value)
    {
        UiValueSetter.SetValue(ToggleListImageMode, value);
    }

    /// <summary>
    /// Passes the flag to the list scroll-animate toggle.
    /// </summary>
    public void update_ToogleAnimate(bool value)
    {
        UiValueSetter.SetValue(ToggleListAnimateMode, value);
    }

    /// <summary>
    /// The Vector3 packs one color as x = hue, y = saturation, z = value. For example, (0.5, 1,
    /// 0.8) sets the hue slider to 0.5, saturation to 1 and value to 0.8, written in that order.
    /// </summary>
    public void update_SliderBackground(Vector3 value)
    {
        UiValueSetter.SetValue(SliderHueBackground, value.x);
        UiValueSetter.SetValue(SliderSatBackground, value.y);
        UiValueSetter.SetValue(SliderValBackground, value.z);
    }

    /// <summary>
    /// Same x/y/z to hue/sat/val mapping for the foreground triplet.
    /// </summary>
    public void update_SliderForeground(Vector3 value)
    {
        UiValueSetter.SetValue(SliderHueForeground, value.x);
        UiValueSetter.SetValue(SliderSatForeground, value.y);
        UiValueSetter.SetValue(SliderValForeground, value.z);
    }

    /// <summary>
    /// Same mapping for the ambient background triplet.
    /// </summary>
    public void update_SliderAmbient(Vector3 value)
    {
        UiValueSetter.SetValue(SliderHueAmbientBackground, value.x);
        UiValueSetter.SetValue(SliderSatAmbientBackground, value.y);
        UiValueSetter.SetValue(SliderValAmbientBackground, value.z);
    }

    /// <summary>
    /// Same mapping for the screen spectrum triplet.
    /// </summary>
    public void update_SliderScreen(Vector3 value)
    {
        UiValueSetter.SetValue(SliderHueSpectrumScreen, value.x);
        UiValueSetter.SetValue(SliderSatSpectrumScreen, value.y);
        UiValueSetter.SetValue(SliderValSpectrumScreen, value.z);
    }

    /// <summary>
    /// Same mapping for group A.
    /// </summary>
    public void update_SliderGroupA(Vector3 value)
    {
        UiValueSetter.SetValue(SliderHueSpectrumGroupA, value.x);
        UiValueSetter.SetValue(SliderSatSpectrumGroupA, value.y);
        UiValueSetter.SetValue(SliderValSpectrumGroupA, value.z);
    }

    /// <summary>
    /// Same mapping for group B.
    /// </summary>
    public void update_SliderGroupB(Vector3 value)
    {
        UiValueSetter.SetValue(SliderHueSpectrumGroupB, value.x);
        UiValueSetter.SetValue(SliderSatSpectrumGroupB, value.y);
        UiValueSetter.SetValue(SliderValSpectrumGroupB, value.z);
    }

    /// <summary>
    /// Same mapping for the list text triplet.
    /// </summary>
    public void update_SliderListText(Vector3 value)
    {
        UiValueSetter.SetValue(SliderHueListText, value.x);
        UiValueSetter.SetValue(SliderSatListText, value.y);
        UiValueSetter.SetValue(SliderValListText, value.z);
    }

    /// <summary>
    /// Converts two HSV vectors with Color.HSVToRGB and stores them in the shader properties _Color
    /// and _Color2 of the captured material. For example, (0, 1, 1) becomes red (1, 0, 0) and (0,
    /// 0, 1) becomes white. Called before waitforEndOfFrame has run, Background_MaterialSat is null
    /// and this throws.
    /// </summary>
    public void update_Background_MaterialSat(Vector3 HSVValues, Vector3 HSVValues2)
    {
        Background_MaterialSat.SetColor("_Color", Color.HSVToRGB(HSVValues.x, HSVValues.y, HSVValues.z));
        Background_MaterialSat.SetColor("_Color2", Color.HSVToRGB(HSVValues2.x, HSVValues2.y, HSVValues2.z));
    }

    /// <summary>
    /// Same two-color write, into the value slider's captured background material.
    /// </summary>
    public void update_Background_MaterialVal(Vector3 HSVValues, Vector3 HSVValues2)
    {
        Background_MaterialVal.SetColor("_Color", Color.HSVToRGB(HSVValues.x, HSVValues.y, HSVValues.z));
        Background_MaterialVal.SetColor("_Color2", Color.HSVToRGB(HSVValues2.x, HSVValues2.y, HSVValues2.z));
    }

    /// <summary>
    /// Foreground saturation slider. Same HSV-to-RGB pair into _Color and _Color2.
    /// </summary>
    public void update_Foreground_MaterialSat(Vector3 HSVValues, Vector3 HSVValues2)
    {
        Foreground_MaterialSat.SetColor("_Color", Color.HSVToRGB(HSVValues.x, HSVValues.y, HSVValues.z));
        Foreground_MaterialSat.SetColor("_Color2", Color.HSVToRGB(HSVValues2.x, HSVValues2.y, HSVValues2.z));
    }

    /// <summary>
    /// Foreground value slider. Same two-color write.
    /// </summary>
    public void update_Foreground_MaterialVal(Vector3 HSVValues, Vector3 HSVValues2)
    {
        Foreground_MaterialVal.SetColor("_Color", Color.HSVToRGB(HSVValues.x, HSVValues.y, HSVValues.z));
        Foreground_MaterialVal.SetColor("_Color2", Color.HSVToRGB(HSVValues2.x, HSVValues2.y, HSVValues2.z));
    }

    /// <summary>
    /// Ambient saturation slider. Changing these colors changes only how the slider is drawn, not
    /// the slider's value.
    /// </summary>
    public void update_Ambient_MaterialSat(Vector3 HSVValues, Vector3 HSVValues2)
    {
        Ambient_MaterialSat.SetColor("_Color", Color.HSVToRGB(HSVValues.x, HSVValues.y, HSVValues.z));
        Ambient_MaterialSat.SetColor("_Color2", Color.HSVToRGB(HSVValues2.x, HSVValues2.y, HSVValues2.z));
    }

    /// <summary>
    /// Ambient value slider. Same two-color write.
    /// </summary>
    public void update_Ambient_MaterialVal(Vector3 HSVValues, Vector3 HSVValues2)
    {
        Ambient_MaterialVal.SetColor("_Color", Color.HSVToRGB(HSVValues.x, HSVValues.y, HSVValues.z));
        Ambient_MaterialVal.SetColor("_Color2", Color.HSVToRGB(HSVValues2.x, HSVValues2.y, HSVValues2.z));
    }

    /// <summary>
    /// Screen saturation slider. Same conversion: each vector's x, y and z are hue, saturation and
    /// value in the 0 to 1 range HSVToRGB takes.
    /// </summary>
    public void update_Screen_MaterialSat(Vector3 HSVValues, Vector3 HSVValues2)
    {
        Screen_MaterialSat.SetColor("_Color", Color.HSVToRGB(HSVValues.x, HSVValues.y, HSVValues.z));
        Screen_MaterialSat.SetColor("_Color2", Color.HSVToRGB(HSVValues2.x, HSVValues2.y, HSVValues2.z));
    }

    /// <summary>
    /// Screen value slider. Same two-color write.
    /// </summary>
    public void update_Screen_MaterialVal(Vector3 HSVValues, Vector3 HSVValues2)
    {
        Screen_MaterialVal.SetColor("_Color", Color.HSVToRGB(HSVValues.x, HSVValues.y, HSVValues.z));
        Screen_MaterialVal.SetColor("_Color2", Color.HSVToRGB(HSVValues2.x, HSVValues2.y, HSVValues2.z));
    }

    /// <summary>
    /// Group A saturation slider. Same pair of colors.
    /// </summary>
    public void update_GroupA_MaterialSat(Vector3 HSVValues, Vector3 HSVValues2)
    {
        GroupA_MaterialSat.SetColor("_Color", Color.HSVToRGB(HSVValues.x, HSVValues.y, HSVValues.z));
        GroupA_MaterialSat.SetColor("_Color2", Color.HSVToRGB(HSVValues2.x, HSVValues2.y, HSVValues2.z));
    }

    /// <summary>
    /// Group A value slider. Same pair of colors.
    /// </summary>
    public void update_GroupA_MaterialVal(Vector3 HSVValues, Vector3 HSVValues2)
    {
        GroupA_MaterialVal.SetColor("_Color", Color.HSVToRGB(HSVValues.x, HSVValues.y, HSVValues.z));
        GroupA_MaterialVal.SetColor("_Color2", Color.HSVToRGB(HSVValues2.x, HSVValues2.y, HSVValues2.z));
    }

    /// <summary>
    /// Group B saturation slider. Same pair of colors.
    /// </summary>
    public void update_GroupB_MaterialSat(Vector3 HSVValues, Vector3 HSVValues2)
    {
        GroupB_MaterialSat.SetColor("_Color", Color.HSVToRGB(HSVValues.x, HSVValues.y, HSVValues.z));
        GroupB_MaterialSat.SetColor("_Color2", Color.HSVToRGB(HSVValues2.x, HSVValues2.y, HSVValues2.z));
    }

    /// <summary>
    /// Group B value slider. Same pair of colors.
    /// </summary>
    public void update_GroupB_MaterialVal(Vector3 HSVValues, Vector3 HSVValues2)
    {
        GroupB_MaterialVal.SetColor("_Color", Color.HSVToRGB(HSVValues.x, HSVValues.y, HSVValues.z));
        GroupB_MaterialVal.SetColor("_Color2", Color.HSVToRGB(HSVValues2.x, HSVValues2.y, HSVValues2.z));
    }

    /// <summary>
    /// List text saturation slider. Same pair, into the material captured from its Background
    /// child.
    /// </summary>
    public void update_ListText_MaterialSat(Vector3 HSVValues, Vector3 HSVValues2)
    {
        ListText_MaterialSat.SetColor("_Color", Color.HSVToRGB(HSVValues.x, HSVValues.y, HSVValues.z));
        ListText_MaterialSat.SetColor("_Color2", Color.HSVToRGB(HSVValues2.x, HSVValues2.y, HSVValues2.z));
    }

    /// <summary>
    /// List text value slider. Same pair; like every method in this group, it depends on the
    /// coroutine having filled its field.
    /// </summary>
    public void update_ListText_MaterialVal(Vector3 HSVValues, Vector3 HSVValues2)
    {
        ListText_MaterialVal.SetColor("_Color", Color.HSVToRGB(HSVValues.x, HSVValues.y, HSVValues.z));
        ListText_MaterialVal.SetColor("_Color2", Color.HSVToRGB(HSVValues2.x, HSVValues2.y, HSVValues2.z));
    }

    /// <summary>
    /// Completing "panelout" first jumps any closing slide to its end, and its OnComplete
    /// deactivates the object. SetActive(true) must therefore come after that call, or the panel
    /// would be hidden again right away. DOTween.Complete by id affects every tween carrying that
    /// id, not just this panel's.
    /// </summary>
    public override void openPanel()
    {
        base.openPanel();
        DOTween.Complete("panelout");
        gameObject.SetActive(true);
        // Slides to x = 25 over 0.3 seconds, easing out. The "panelin" id lets closePanel finish
        // this tween early.
        transform.DOMoveX(25.0f, 0.3f).SetId("panelin").SetEase(Ease.OutQuart);
        // The coroutine is started on the ThemeSettings component, not on this panel, so
        // deactivating this panel does not stop it.
        GameManager.instance.ThemeSettings.StartCoroutine(GameManager.instance.ThemeSettings.UpdateThemeSettings());
    }

    /// <summary>
    /// Completing "panelin" first snaps a still-running slide-in to x = 25 before the slide-out
    /// starts.
    /// </summary>
    public override void closePanel()
    {
        base.closePanel();
        DOTween.Complete("panelin");
        // Slides to the negative of PanelOffset.x; for example, an offset of 400 gives a target x
        // of -400. The object is deactivated only when the tween completes, so the next
        // openPanel's SetActive(true) triggers OnEnable and the material reset again.
        transform.DOMoveX(PanelOffset.x * -1.0f, 0.3f).SetId("panelout").SetEase(Ease.InQuart).OnComplete(() => gameObject.SetActive(false));
    }
}
