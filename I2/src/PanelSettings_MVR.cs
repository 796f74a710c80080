/*
 * Drives a settings panel whose controls are found by scene object name in Awake. The public
 * update_ methods push values into those controls through UiValueSetter, set a label's text,
 * toggle the illumination controls, or recolor the saturation and value slider backgrounds.
 * OnEnable restores the original background materials and starts a coroutine that, at end of
 * frame, caches the materials the backgrounds actually render with. The update_Material methods
 * write into those cached materials, so they only work once that coroutine has run. openPanel and
 * closePanel slide the panel along X with DOTween tweens tagged by id, and each completes the
 * other's tween before starting its own.
 */
using System.Collections;
using DG.Tweening;
using Newtonsoft.Json;
using Rewired;
using UnityEngine;
using UnityEngine.UI; 

public class PanelSettings_MVR : PanelSettings {

	/// <summary>
	/// Set in the inspector; OnEnable puts these back on the slider backgrounds every time the
	/// panel is enabled.
	/// </summary>
	public Material SatMatOriginal;
	public Material ValMatOriginal;
	public Material ListText_Slider_OriginalMat_Sat;
	public Material ListText_Slider_OriginalMat_Val;

	Button buttonIllumPlus;
	Button buttonIllumMinus;
	Toggle toggleRealtime;
	Toggle toggleDisplayBox;
	Toggle toggleClockFormat;
	Toggle toggleSideLight;
	Slider sliderHue;
	Slider sliderSat;
	Slider sliderVal;
	Slider sliderIllumination;
	Slider sliderHueListText;
	Slider sliderSatListText;
	Slider sliderValListText;
	Slider sliderGamma;
	/// <summary>
	/// Filled by CacheRenderMaterials and null until the first end of frame after OnEnable.
	/// </summary>
	Material satMaterial;
	Material valMaterial;
	Material listTextSatMaterial;
	Material listTextValMaterial;
	Toggle toggleListUseImage;
	Toggle toggleListScrollAnimate;
	Text textLutSelected;

	protected override void Awake() {
		base.Awake();
		// GameObject.Find only matches active objects, so each named control must exist and be
		// active when Awake runs, otherwise GetComponent is called on null and throws.
		buttonIllumMinus = GameObject.Find("Button_Illum_Minus").GetComponent<Button>();
		buttonIllumPlus = GameObject.Find("Button_Illum_Plus").GetComponent<Button>();
		toggleRealtime = GameObject.Find("Toggle_Realtime").GetComponent<Toggle>();
		toggleClockFormat = GameObject.Find("Toggle_ClockFormat").GetComponent<Toggle>();
		toggleDisplayBox = GameObject.Find("Toggle_DisplayBox").GetComponent<Toggle>();
		toggleSideLight = GameObject.Find("Toggle_SideLight").GetComponent<Toggle>();
		sliderHue = GameObject.Find("Slider_Hue").GetComponent<Slider>();
		sliderSat = GameObject.Find("Slider_Sat").GetComponent<Slider>();
		sliderVal = GameObject.Find("Slider_Val").GetComponent<Slider>();
		sliderIllumination = GameObject.Find("Slider_Illumination").GetComponent<Slider>();
		sliderHueListText = GameObject.Find("Slider_Hue_ListText").GetComponent<Slider>();
		sliderSatListText = GameObject.Find("Slider_Sat_ListText").GetComponent<Slider>();
		sliderValListText = GameObject.Find("Slider_Val_ListText").GetComponent<Slider>();
		toggleListUseImage = GameObject.Find("Toggle_List_UseImageOnOff").GetComponent<Toggle>();
		toggleListScrollAnimate = GameObject.Find("Toggle_List_ScrollAnimate").GetComponent<Toggle>();
		sliderGamma = GameObject.Find("Slider_Gamma").GetComponent<Slider>();
		textLutSelected = GameObject.Find("Text_LutSelected").GetComponent<Text>();

	}

	protected override void OnEnable() {
		base.OnEnable();
		// Restoring the original material first means the render materials cached below come from
		// these originals on each enable.
		sliderSat.transform.Find("Background").gameObject.GetComponent<Image>().material = SatMatOriginal;
		sliderVal.transform.Find("Background").gameObject.GetComponent<Image>().material = ValMatOriginal;
		sliderSatListText.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Sat;
		sliderValListText.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Val;

		StartCoroutine(CacheRenderMaterials());
	}

	IEnumerator CacheRenderMaterials() {
		// Waiting until end of frame lets the UI apply its material modifiers before
		// materialForRendering is read.
		yield return new WaitForEndOfFrame();
		satMaterial = sliderSat.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
		valMaterial = sliderVal.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
		listTextSatMaterial = sliderSatListText.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
		listTextValMaterial = sliderValListText.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
	}

	// Start is called before the first frame update
	protected override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// Passing true disables both illumination buttons and the illumination slider; passing false
	/// re-enables all three.
	/// </summary>
	public void update_ButtsIllum(bool value) {
		if (value) {
			buttonIllumMinus.interactable = false;
			buttonIllumPlus.interactable = false;
			sliderIllumination.interactable = false;
		} else {
			buttonIllumMinus.interactable = true;
			buttonIllumPlus.interactable = true;
			sliderIllumination.interactable = true;
		}
	}

	/// <summary>
	/// The vector is read as hue in x, saturation in y and value in z.
	/// </summary>
	public void update_SliderListText(Vector3 value) {
		UiValueSetter.SetValue(sliderHueListText, value.x);
		UiValueSetter.SetValue(sliderSatListText, value.y);
		UiValueSetter.SetValue(sliderValListText, value.z);
	}

	/// <summary>
	/// Color.HSVToRGB takes components in 0..1; for example startHsv (0.5, 0, 1) gives white and
	/// endHsv (0.5, 1, 1) gives cyan for _Color and _Color2. This throws if called before
	/// listTextSatMaterial is cached.
	/// </summary>
	public void update_ListText_MaterialSat(Vector3 startHsv, Vector3 endHsv) {
		listTextSatMaterial.SetColor("_Color", Color.HSVToRGB(startHsv.x, startHsv.y, startHsv.z));
		listTextSatMaterial.SetColor("_Color2", Color.HSVToRGB(endHsv.x, endHsv.y, endHsv.z));
	}

	public void update_ListText_MaterialVal(Vector3 startHsv, Vector3 endHsv) {
		listTextValMaterial.SetColor("_Color", Color.HSVToRGB(startHsv.x, startHsv.y, startHsv.z));
		listTextValMaterial.SetColor("_Color2", Color.HSVToRGB(endHsv.x, endHsv.y, endHsv.z));
	}

	public void update_ToogleTextOnly(bool value) {
		UiValueSetter.SetValue(toggleListUseImage, value);
	}

	public void update_ToogleAnimate(bool value) {
		UiValueSetter.SetValue(toggleListScrollAnimate, value);
	}

	public void update_SliderGamma(float value) {
		UiValueSetter.SetValue(sliderGamma, value);
	}

	public void update_ToogleRealtime(bool value) {
		UiValueSetter.SetValue(toggleRealtime, value);
	}

	public void update_ToogleDisplayBox(bool value) {
		UiValueSetter.SetValue(toggleDisplayBox, value);
	}

	public void update_ToogleClockFormat(bool value) {
		UiValueSetter.SetValue(toggleClockFormat, value);
	}

	public void update_ToogleSideLight(bool value) {
		UiValueSetter.SetValue(toggleSideLight, value);
	}

	/// <summary>
	/// Despite its name, this sets the illumination slider.
	/// </summary>
	public void update_SliderTime(float value) {
		UiValueSetter.SetValue(sliderIllumination, value);
	}

	/// <summary>
	/// Uses the same hue, saturation and value mapping as update_SliderListText, but targets the
	/// main sliders.
	/// </summary>
	public void update_SliderTelevision(Vector3 value) {
		UiValueSetter.SetValue(sliderHue, value.x);
		UiValueSetter.SetValue(sliderSat, value.y);
		UiValueSetter.SetValue(sliderVal, value.z);
	}

	/// <summary>
	/// Same as the list-text version, but for the main saturation background, and it needs
	/// satMaterial to be cached first.
	/// </summary>
	public void update_MaterialSat(Vector3 startHsv, Vector3 endHsv) {
		satMaterial.SetColor("_Color", Color.HSVToRGB(startHsv.x, startHsv.y, startHsv.z));
		satMaterial.SetColor("_Color2", Color.HSVToRGB(endHsv.x, endHsv.y, endHsv.z));
	}

	public void update_MaterialVal(Vector3 startHsv, Vector3 endHsv) {
		valMaterial.SetColor("_Color", Color.HSVToRGB(startHsv.x, startHsv.y, startHsv.z));
		valMaterial.SetColor("_Color2", Color.HSVToRGB(endHsv.x, endHsv.y, endHsv.z));
	}

	public void update_TextLutSelected(string value) {
		textLutSelected.text = value;
	}

	public override void openPanel() {
		base.openPanel();
		// Completing a running close tween also fires its OnComplete, which deactivates the panel.
		// That is why SetActive(true) has to come after this call.
		DG.Tweening.DOTween.Complete("panelout");
		gameObject.SetActive(true);
		gameObject.transform.DOMoveX(25f, 0.3f)
			.SetEase(Ease.OutQuart)
			.SetId("panelin");
		// The coroutine runs on the ThemeSettings component, not on this panel, so this panel's
		// state does not control it.
		GameManager.instance.ThemeSettings.StartCoroutine(GameManager.instance.ThemeSettings.UpdateThemeSettings());
	}

	public override void closePanel() {
		base.closePanel();
		DG.Tweening.DOTween.Complete("panelin");
		// Slides to the negative of PanelOffset.x; for example, an offset of 400 moves the panel
		// to x = -400 over 0.3 seconds.
		gameObject.transform.DOMoveX(PanelOffset.x * -1f, 0.3f)
			.SetEase(Ease.InQuart)
			.SetId("panelout")
			.OnComplete(delegate {
				// Deactivating only on completion keeps the panel visible while it slides out.
				gameObject.SetActive(false);
			});
	}

}
