/*
 * Pushes settings values into a panel's sliders, toggles and LUT label, which Awake finds by name
 * across the scene. Each time the panel is enabled, the four Sat/Val slider backgrounds are reset
 * to inspector materials. One frame later their rendered materials are stored, so later calls can
 * set the gradient colours _Color and _Color2 on them from HSV triples. openPanel and closePanel
 * tween the panel's X position in and out, each first completing the opposite tween by its id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MudBun;

    public class PanelSettings_PRESENTER2 : PanelSettings 
    {

        /// <summary>
        /// Materials set in the inspector; OnEnable assigns them to the ambience Sat and Val slider
        /// backgrounds, giving every enable the same starting material.
        /// </summary>
        public Material Ambience_Slider_OriginalMat_Sat;
        public Material Ambience_Slider_OriginalMat_Val;

        public Material ListText_Slider_OriginalMat_Sat;
        public Material ListText_Slider_OriginalMat_Val;
        
        // Sliders
        private Slider slider_Hue;
        private Slider slider_Sat;
        private Slider slider_Val;
        private Slider slider_Amb_Hue_CycleSpeed;

        private Slider slider_Hue_ListText;
        private Slider slider_Sat_ListText;
        private Slider slider_Val_ListText;
        private Slider slider_Gamma;

        // Slider Material Sat/Val
        private Material Ambience_Slider_MaterialSat;
        /// <summary>
        /// Filled only by sliderRoutine, from each Background image's materialForRendering; null
        /// until that has happened at least once. The update_*_Material methods recolour these, not
        /// the inspector materials.
        /// </summary>
        private Material Ambience_Slider_MaterialVal;
        private Material ListText_Slider_MaterialSat;
        private Material ListText_Slider_MaterialVal;

        // Toggles
        private Toggle toggle_Amb_Hue_CycleOnOff;
        private Toggle toggle_List_UseImageOnOff;
        private Toggle toggle_List_ScrollAnimate;
        
        /// <summary>
        /// Label showing the chosen LUT name, written only by update_TextLutSelected.
        /// </summary>
        private Text text_LutSelected;
        
        protected override void Awake()
        {
            base.Awake();

            // Lookup by name finds active objects only, so every control named here must be active
            // in the scene during Awake; a missing one leaves GetComponent called on null, which
            // throws.
            slider_Hue = GameObject.Find("Slider_Hue_Amb").GetComponent<Slider>();
            slider_Sat = GameObject.Find("Slider_Sat_Amb").GetComponent<Slider>();
            slider_Val = GameObject.Find("Slider_Val_Amb").GetComponent<Slider>();
            slider_Amb_Hue_CycleSpeed = GameObject.Find("Slider_HueCycleSpeed").GetComponent<Slider>();

            slider_Hue_ListText = GameObject.Find("Slider_Hue_ListText").GetComponent<Slider>();
            slider_Sat_ListText = GameObject.Find("Slider_Sat_ListText").GetComponent<Slider>();
            slider_Val_ListText = GameObject.Find("Slider_Val_ListText").GetComponent<Slider>();

            toggle_Amb_Hue_CycleOnOff = GameObject.Find("Toggle_Amb_Hue_CycleOnOff").GetComponent<Toggle>();
            toggle_List_UseImageOnOff = GameObject.Find("Toggle_List_UseImageOnOff").GetComponent<Toggle>();
            toggle_List_ScrollAnimate = GameObject.Find("Toggle_List_ScrollAnimate").GetComponent<Toggle>();

            slider_Gamma = GameObject.Find("Slider_Gamma").GetComponent<Slider>();

            text_LutSelected = GameObject.Find("Text_LutSelected").GetComponent<Text>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // Finds the "Background" child of each slider and gives its Image the original
            // material. This has to precede sliderRoutine, which reads the material back.
            slider_Sat.transform.Find("Background").gameObject.GetComponent<Image>().material = Ambience_Slider_OriginalMat_Sat;
            slider_Val.transform.Find("Background").gameObject.GetComponent<Image>().material = Ambience_Slider_OriginalMat_Val;

            slider_Sat_ListText.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Sat;
            slider_Val_ListText.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Val;

            StartCoroutine(sliderRoutine());
        }

        IEnumerator sliderRoutine()
        {
            // After one end of frame, the UI has rendered with the assigned materials, so
            // materialForRendering yields the material really used for drawing, which may not be
            // the assigned one. Colouring that one changes the visible gradient.
            yield return new WaitForEndOfFrame();
            Ambience_Slider_MaterialSat = slider_Sat.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
            Ambience_Slider_MaterialVal = slider_Val.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;

            ListText_Slider_MaterialSat = slider_Sat_ListText.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
            ListText_Slider_MaterialVal = slider_Val_ListText.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        }

        protected override void Start() 
        {
            base.Start();
        }



        /// <summary>
        /// The x, y and z of the vector go to the hue, saturation and value sliders; UiValueSetter
        /// decides how each is set.
        /// </summary>
        public void update_SliderAmbient(Vector3 HSV) 
        {
            UiValueSetter.SetValue(slider_Hue, HSV.x);
            UiValueSetter.SetValue(slider_Sat, HSV.y);
            UiValueSetter.SetValue(slider_Val, HSV.z);
        }

        public void update_Ambient_MaterialSat(Vector3 c1, Vector3 c2)
        {
            // Components are hue, saturation and value in 0..1. For example, c1 = (0.5, 1, 1)
            // converts to cyan (0, 1, 1) for _Color, and c2 = (0, 0, 0) gives black for _Color2.
            // The field is null until sliderRoutine has run, so an earlier call throws.
            Ambience_Slider_MaterialSat.SetColor("_Color", UnityEngine.Color.HSVToRGB(c1.x, c1.y, c1.z));
            Ambience_Slider_MaterialSat.SetColor("_Color2", UnityEngine.Color.HSVToRGB(c2.x, c2.y, c2.z));
        }

        public void update_Ambient_MaterialVal(Vector3 c1, Vector3 c2)
        {
            Ambience_Slider_MaterialVal.SetColor("_Color", UnityEngine.Color.HSVToRGB(c1.x, c1.y, c1.z));
            Ambience_Slider_MaterialVal.SetColor("_Color2", UnityEngine.Color.HSVToRGB(c2.x, c2.y, c2.z));
        }

        public void update_ToogleHueCycle(bool v) 
        {
            UiValueSetter.SetValue(toggle_Amb_Hue_CycleOnOff, v);
        }

        public void update_SliderSpeed(float v) 
        {
            UiValueSetter.SetValue(slider_Amb_Hue_CycleSpeed, v);
        }

        public void update_SliderListText(Vector3 HSV) 
        {
            UiValueSetter.SetValue(slider_Hue_ListText, HSV.x);
            UiValueSetter.SetValue(slider_Sat_ListText, HSV.y);
            UiValueSetter.SetValue(slider_Val_ListText, HSV.z);
        }

        public void update_ToogleTextOnly(bool v) 
        {
            UiValueSetter.SetValue(toggle_List_UseImageOnOff, v);
        }

        public void update_ToogleAnimate(bool v) 
        {
            UiValueSetter.SetValue(toggle_List_ScrollAnimate, v);
        }

        public void update_SliderGamma(float v) 
        {
            UiValueSetter.SetValue(slider_Gamma, v);
        }

        public void update_ListText_MaterialSat(Vector3 c1, Vector3 c2)
        {
            ListText_Slider_MaterialSat.SetColor("_Color", UnityEngine.Color.HSVToRGB(c1.x, c1.y, c1.z));
            ListText_Slider_MaterialSat.SetColor("_Color2", UnityEngine.Color.HSVToRGB(c2.x, c2.y, c2.z));
        }

        public void update_ListText_MaterialVal(Vector3 c1, Vector3 c2)
        {
            ListText_Slider_MaterialVal.SetColor("_Color", UnityEngine.Color.HSVToRGB(c1.x, c1.y, c1.z));
            ListText_Slider_MaterialVal.SetColor("_Color2", UnityEngine.Color.HSVToRGB(c2.x, c2.y, c2.z));
        }

        public void update_TextLutSelected(string v) 
        {
            text_LutSelected.text = v;
        }

        override public void openPanel()
        {
            base.openPanel();

            // Completing "panelout" fires its OnComplete and deactivates the panel, so
            // SetActive(true) has to come after it to leave the panel shown.
            DOTween.Complete("panelout");
            gameObject.SetActive(true);
            // Tweens to world X 25 in 0.3 seconds, with fast start and slow finish.
            gameObject.transform.DOMoveX(25, 0.3f)
                .SetEase(Ease.OutQuart)
                .SetId("panelin");

            // Started on ThemeSettings rather than on this panel, so the coroutine is owned by
            // that component and keeps running if this panel is deactivated.
            GameManager.instance.ThemeSettings.StartCoroutine(GameManager.instance.ThemeSettings.UpdateThemeSettings());

        }

        override public void closePanel()
        {
            base.closePanel();

            // Finishes any opening slide immediately, so only one tween moves the transform.
            DOTween.Complete("panelin");
            // Slides to minus PanelOffset X over 0.3 seconds, then deactivates the panel. The next
            // activation reruns OnEnable, which resets and recaptures the slider materials.
            gameObject.transform.DOMoveX(PanelOffset.x * -1.0f, 0.3f)
                .SetEase(Ease.InQuart)
                .SetId("panelout")
                .OnComplete(()=>{
                    gameObject.SetActive(false);
                });
        }
    }
