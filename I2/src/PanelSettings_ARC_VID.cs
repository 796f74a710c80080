/*
 * Runs a settings panel that finds its list-text hue/saturation/value sliders, three toggles and a
 * gamma slider by scene object name, and exposes setters that push values into them through
 * UiValueSetter. It also recolors the saturation and value slider backgrounds. On each enable it
 * restores their assigned materials, then captures the rendering materials at end of frame for the
 * color setters to change. Opening and closing slide the panel horizontally with DOTween, each
 * first finishing the other's tween.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class PanelSettings_ARC_VID : PanelSettings {
    //sliders setting text list
    private Slider hueSlider;
    private Slider satSlider;
    private Slider valSlider;
    public Material ListText_Slider_OriginalMat_Sat;
    public Material ListText_Slider_OriginalMat_Val;
    private Slider gammaSlider;
    private Material satMaterial;
    private Material valMaterial;
    private Toggle textOnlyToggle;
    private Toggle animateToggle;
    private Toggle showBarToggle;
    protected override void Awake() {
        base.Awake();
        // GameObject.Find only returns active objects, so these names must be active in the scene
        // when Awake runs or GetComponent throws.
        hueSlider = GameObject.Find("Slider_Hue_ListText").GetComponent<Slider>();
        satSlider = GameObject.Find("Slider_Sat_ListText").GetComponent<Slider>();
        valSlider = GameObject.Find("Slider_Val_ListText").GetComponent<Slider>();

        textOnlyToggle = GameObject.Find("Toggle_List_UseImageOnOff").GetComponent<Toggle>();
        animateToggle = GameObject.Find("Toggle_List_ScrollAnimate").GetComponent<Toggle>();
        showBarToggle = GameObject.Find("Toggle_List_ShowBar").GetComponent<Toggle>();

        gammaSlider = GameObject.Find("Slider_Gamma").GetComponent<Slider>();
    }
    protected override void OnEnable() {
        base.OnEnable();
        // Reassigning the originals means each enable starts from the assigned materials before
        // they are captured again.
        satSlider.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Sat;
        valSlider.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Val;

        StartCoroutine(MaterialCaptureRoutine());
    }
    private IEnumerator MaterialCaptureRoutine() {
        // Until this resumes, satMaterial and valMaterial hold nothing on the first enable, so the
        // material setters must not be called before then.
        yield return new WaitForEndOfFrame();

        satMaterial = satSlider.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        valMaterial = valSlider.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
    }

    protected override void Start() {
        base.Start();
    }

    /// <summary>
    /// The vector's x, y and z go to the hue, saturation and value sliders in that order.
    /// </summary>
    public void update_SliderListText(Vector3 value) {
        UiValueSetter.SetValue(hueSlider, value.x);
        UiValueSetter.SetValue(satSlider, value.y);
        UiValueSetter.SetValue(valSlider, value.z);
    }
    public void update_ToogleTextOnly(bool value) {
        UiValueSetter.SetValue(textOnlyToggle, value);
    }
    public void update_ToogleAnimate(bool value) {
        UiValueSetter.SetValue(animateToggle, value);
    }
    public void update_ToogleShowBar(bool value) {
        UiValueSetter.SetValue(showBarToggle, value);
    }

    public void update_SliderGamma(float value) {
        UiValueSetter.SetValue(gammaSlider, value);
    }

    /// <summary>
    /// Each HSV triple is converted to RGB, for example (0, 0, 1) becomes white, and written to
    /// _Color and _Color2.
    /// </summary>
    public void update_ListText_MaterialSat(Vector3 fromHsv, Vector3 toHsv) {
        satMaterial.SetColor("_Color", Color.HSVToRGB(fromHsv.x, fromHsv.y, fromHsv.z));
        satMaterial.SetColor("_Color2", Color.HSVToRGB(toHsv.x, toHsv.y, toHsv.z));
    }
    public void update_ListText_MaterialVal(Vector3 fromHsv, Vector3 toHsv) {
        valMaterial.SetColor("_Color", Color.HSVToRGB(fromHsv.x, fromHsv.y, fromHsv.z));
        valMaterial.SetColor("_Color2", Color.HSVToRGB(toHsv.x, toHsv.y, toHsv.z));
    }
    public override void openPanel() {
        base.openPanel();
        // Finishing any running close slide first stops it from dragging the newly shown panel off
        // screen.
        DOTween.Complete("panelout");
        gameObject.SetActive(true);
        gameObject.transform.DOMoveX(25f, 0.3f).SetId("panelin").SetEase(Ease.OutQuart);
        GameManager.instance.ThemeSettings.StartCoroutine(GameManager.instance.ThemeSettings.UpdateThemeSettings());
    }
    public override void closePanel() {
        base.closePanel();
        DOTween.Complete("panelin");
        // The panel leaves to the negated offset, so an offset x of 400 moves it to -400.
        gameObject.transform.DOMoveX(PanelOffset.x * -1f, 0.3f).SetId("panelout").SetEase(Ease.InQuart).OnComplete(OnCloseComplete);
    }
    /// <summary>
    /// Deactivating only here keeps the panel visible for the whole slide out.
    /// </summary>
    private void OnCloseComplete() {
        gameObject.SetActive(false);
    }
}
