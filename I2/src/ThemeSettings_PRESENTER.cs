/*
 * Turns stored theme values (panel light colour in HSV, hue cycling and its speed, list text
 * colour, list mode, scroll animation, gamma and a colour-grading LUT) into scene state, and
 * mirrors each value to the settings panel while that panel is open. Values arrive through
 * SetThemeSettings, the presets or the panel's setters, which change private fields and then call
 * the matching refresh method; GetThemeSettings writes the same fields back out under the same
 * keys. Update coroutines put snap, cover, art, video and overview content onto shared materials
 * and UI after a short delay, fitting each image to its display. The scrolling list keeps an index
 * list that maps slot positions to list items. Start must cache the scene's original item poses
 * before OnSettingsReceived rebuilds the list, and scrolling animates items between those cached
 * slot poses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.Video;

using DG.Tweening;

using UnityEngine.Rendering.PostProcessing;

using static GameManager;


public class ThemeSettings_PRESENTER : ThemeSettings{

    [Header("Custom panel script")]
    public PanelSettings_PRESENTER panelScript;

    [Header("Custom theme elements")]
    public Light panelLight;
    /// <summary>
    /// Scaled by UiElement_Cover_UpdtCoroutine so the box matches the cover's aspect.
    /// BoxDisplay_Mat and BoxDisplayReflect_Mat both receive the same cover texture.
    /// </summary>
    public GameObject BoxDisplayPivot;
    public Material BoxDisplay_Mat;
    public Material BoxDisplayReflect_Mat;
    /// <summary>
    /// Both snap materials are always given the same texture, scale, offset and _Blend value, so
    /// the reflection stays in step with the main display. Their _Texture2 UVs are fitted to the
    /// video in the prepareCompleted handler, and _MainTex UVs are fitted to the still snap.
    /// </summary>
    public GameObject SnapDisplayPivot;
    public Material SnapDisplay_Mat;
    public Material SnapDisplayReflect_Mat;
    /// <summary>
    /// Overview_ScrollRect is the viewport and Overview_RectTransform its content. The difference
    /// in their heights sets how fast Overview_ShortVerticalReveal scrolls.
    /// </summary>
    public ScrollRect Overview_ScrollRect;
    public RectTransform Overview_RectTransform;
    public Material ArtDisplay_Mat;
    public Material ArtDisplayReflect_Mat;

    /// <summary>
    /// Seconds for one full hue cycle at each speed step. HueCycle_Animate adds deltaTime / entry
    /// to the hue each frame, so index 0 takes 600 s to go round once and index 10 takes 12 s.
    /// speedIndex must stay within 0 to 10.
    /// </summary>
    private int[] Index_To_Speed = { 600, 338, 232, 163, 113, 77, 51, 33, 20, 15, 12 };

    /// <summary>
    /// Hold time in seconds passed to Overview_ShortVerticalReveal. The overview text rests this
    /// long at the top and again at the bottom of each scroll pass.
    /// </summary>
    private float CF_BUBBLE = 12f;

    /// <summary>
    /// Poses of the active list, indexed by slot position rather than by item. UiElement_Scroll
    /// tweens whichever item sits in slot i to cashedItems[i].
    /// </summary>
    private List<ItemPose> cashedItems = new List<ItemPose>();
    /// <summary>
    /// Snapshots of the scene's original poses for each list, taken once in Start.
    /// OnSettingsReceived restores from them so that a mode switch does not keep positions left by
    /// earlier scrolls.
    /// </summary>
    private List<ItemPose> cashedTextItems = new List<ItemPose>();
    private List<ItemPose> cashedImageItems = new List<ItemPose>();

    private Texture2D defaultTex;
    /// <summary>
    /// Handle for the video blend, kept so UiElement_Vid_UpdtCoroutine can stop it when the video
    /// changes.
    /// </summary>
    private Coroutine SnapCoroutine;
    private Coroutine OverviewCoroutine;
    /// <summary>
    /// Handle for the looping overview scroll. The reveal restarts itself and overwrites this
    /// field, so stopping it always stops the current pass.
    /// </summary>
    private Coroutine OverviewRevealCoroutine;

    /// <summary>
    /// Panel light hue, saturation and value, each 0 to 1. Hue moves in 0.02 steps, and saturation
    /// and value in 0.04 steps.
    /// </summary>
    private float ambient_H;
    private float ambient_S;
    private float ambient_V;
    private bool HueCycle;
    /// <summary>
    /// Index into Index_To_Speed. The plus and minus buttons keep it between 0 and 10.
    /// </summary>
    private int speedIndex;
    private float listItem_H;
    private float listItem_S;
    private float listItem_V;
    /// <summary>
    /// When true, the image list canvas is used and items try to load logo files. When false, the
    /// text list canvas is used and items are rendered from text.
    /// </summary>
    private bool isTextOnly;
    private bool isAnimated;
    /// <summary>
    /// Gamma slider value. The buttons step it by 0.1 between 0.5 and 1.5, and 1 means no change.
    /// </summary>
    private float gamma;
    /// <summary>
    /// Name of the LUT asset to load. "none" clears the LUT.
    /// </summary>
    private string currentLut;

    /// <summary>
    /// Local position, scale and RawImage alpha of one list slot, used as a tween target.
    /// </summary>
    private class ItemPose{
        
        public Vector3 LocalPosition;
        public Vector3 LocalScale;
        public float Alpha;
        
    }

    /// <summary>
    /// Caches both lists' starting poses, hooks the video-ready handler and resets the snap and box
    /// material UVs. The UVs are reset to a scale of 1 and an offset of 0, so each run starts
    /// unscaled and unshifted rather than with whatever values the materials carry.
    /// </summary>
    protected override void Start(){
        
        base.Start();

        // This runs after base.Start and before any list rebuild or scroll, so the cached poses
        // are the layout as authored in the scene.
        for(int i=0; i < listItems_Text.Length; i++){

            cashedTextItems.Add( new ItemPose {

                LocalPosition = listItems_Text[i].transform.localPosition,
                LocalScale = listItems_Text[i].transform.localScale,
                Alpha = listItems_Text[i].GetComponent<RawImage>().color.a,

            });

        }

        for(int i=0; i < listItems_Image.Length; i++){

            cashedImageItems.Add( new ItemPose {

                LocalPosition = listItems_Image[i].transform.localPosition,
                LocalScale = listItems_Image[i].transform.localScale,
                Alpha = listItems_Image[i].GetComponent<RawImage>().color.a,

            });

        }

        // Runs once the video player has prepared a clip. It fits the clip into the snap display,
        // starts playback and then starts the blend from the still snap to the video.
        uiElement_VideoPlayer.prepareCompleted += (VideoPlayer source) => {

            // Adjust the display material input ratio

            var screenratio = 1f;
            var vidScreenRatio = 1f;

            var offsetX = 0f;
            var offsetY = 0f;

            // Both sides are divided by the same constant, so it cancels out in every ratio below.
            var source_w = source.texture.width / 4.45f;
            var source_h = source.texture.height / 4.45f;

            // A 1080x1920 portrait clip gives vidScreenRatio 0.5625 and offsetX 0.21875, so the UV
            // scale is (0.5625, 1). A 1920x1080 clip gives scale (1, 0.5625) with offsetY 0.21875.
            if(source_h > source_w){

                vidScreenRatio = source_w / source_h;
                offsetX = (1f-vidScreenRatio) / 2f;

            }else{

                screenratio = source_h / source_w;
                offsetY = (1f-screenratio) / 2f;
                
            }

            SnapDisplay_Mat.SetTextureScale("_Texture2", new Vector2(vidScreenRatio, screenratio));
            SnapDisplayReflect_Mat.SetTextureScale("_Texture2", new Vector2(vidScreenRatio, screenratio));
            SnapDisplay_Mat.SetTextureOffset("_Texture2", new Vector2(offsetX, offsetY));
            SnapDisplayReflect_Mat.SetTextureOffset("_Texture2", new Vector2(offsetX, offsetY));

            // The blend coroutine starts only after playback begins. Its handle is stored so a new
            // video request can cancel it.
            source.Play();
            SnapCoroutine = StartCoroutine(UiElement_Snap_ShowCoroutine());

            // Fade the music.

            if(PreferencesManager.instance.mgPrefs.fade_music){
                
                // Only when the fade_music preference is on: the faded flag is set and the music
                // volume call is made.
                AudioManager.instance.backmusicIsFaded = true;
                AudioManager.instance.setMusicVolumeSmoothly(1f);

            }

        };

        defaultTex = new Texture2D(1, 1, TextureFormat.RGB565, false);

        // Sets the snap material's global illumination flags to RealtimeEmissive.
        SnapDisplay_Mat.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;

        SnapDisplay_Mat.SetTextureScale("_MainTex", new Vector2(1, 1));
        SnapDisplay_Mat.SetTextureOffset("_MainTex", new Vector2(0, 0));
        SnapDisplay_Mat.SetTextureScale("_Texture2", new Vector2(1, 1));
        SnapDisplay_Mat.SetTextureOffset("_Texture2", new Vector2(0, 0));

        SnapDisplayReflect_Mat.SetTextureScale("_MainTex", new Vector2(1, 1));
        SnapDisplayReflect_Mat.SetTextureOffset("_MainTex", new Vector2(0, 0));
        SnapDisplayReflect_Mat.SetTextureScale("_Texture2", new Vector2(1, 1));
        SnapDisplayReflect_Mat.SetTextureOffset("_Texture2", new Vector2(0, 0));

        BoxDisplay_Mat.SetTextureScale("_MainTex", new Vector2(1, 1));
        BoxDisplay_Mat.SetTextureOffset("_MainTex", new Vector2(0, 0));

    }

    // Restores the list layout for the current list mode (text or image)

    IEnumerator OnSettingsReceived(){

        // Waits until the end of the frame before rebuilding, so changes made earlier in the frame
        // have settled.
        yield return new WaitForEndOfFrame();

        // Pooled textures are released here and handed out again below, one per active item.
        ReleasePooledTextures();

        // For showing & hiding list items

        if(!isTextOnly){

            // isTextOnly false selects the text list. Every item is put back to its authored pose,
            // with white colour and the cached alpha.
            for(int i = 0; i < listItems_Text.Length; i++){

                listItems_Text[i].transform.localPosition = cashedTextItems[i].LocalPosition;
                listItems_Text[i].transform.localScale = cashedTextItems[i].LocalScale;
                var tempColor = Color.white;
                tempColor.a = cashedTextItems[i].Alpha;
                listItems_Text[i].GetComponent<RawImage>().color = tempColor;

            }

            Canvas_List_Text.enabled = true;
            Canvas_List_Image.enabled = false;

            // From here on, scrolling, list updates and UiElement_GetListFormat work on this array
            // and these settings.
            activeListItems2 = listItems_Text;
            currentListSetting = textModeSettings;

        }else{

            for(int i = 0; i < listItems_Image.Length; i++){

                listItems_Image[i].transform.localPosition = cashedImageItems[i].LocalPosition;
                listItems_Image[i].transform.localScale = cashedImageItems[i].LocalScale;
                var tempColor = Color.white;
                tempColor.a = cashedImageItems[i].Alpha;
                listItems_Image[i].GetComponent<RawImage>().color = tempColor;

            }

            Canvas_List_Text.enabled = false;
            Canvas_List_Image.enabled = true;

            activeListItems2 = listItems_Image;
            currentListSetting = imageModeSettings;
            
        }

        // The index list starts as the identity mapping (slot i holds item i). The slot poses are
        // re-captured from the freshly restored layout.
        indexList = new List<int>();
        cashedItems = new List<ItemPose>();

        for(int i = 0; i < activeListItems2.Length; i++){

            activeListItems2[i].GetComponent<RawImage>().texture = GetPooledTexture();
            indexList.Add(i);
            cashedItems.Add( new ItemPose {

                LocalPosition = activeListItems2[i].transform.localPosition,
                LocalScale = activeListItems2[i].transform.localScale,
                Alpha = activeListItems2[i].GetComponent<RawImage>().color.a,

            });

        }

    }

    // When user updates ambient light values, the scene's ambient light color is updated, + the panel's slider visuals.
    // Certain visual elements are updated in the settings panel prefab, based on the incoming values.

    public void Set_Ambient_H(float value) {
        // Snaps slider input to the 0.02 grid. For example, 0.555 / 0.02 = 27.75, which rounds to
        // 28, giving 0.56.
        ambient_H = Mathf.Round(value / (float)0.02 ) * (float)0.02;
        ambientLight();
    }

    public void Set_Ambient_H_Minus() {
        // The minus button stops at 0 and the plus button stops at 1. Stepping up from 0.98 gives
        // exactly 1.0.
        if(ambient_H >= 0.02f){

            ambient_H = GameManager.instance.RoundTo2Decimals(ambient_H - 0.02f);

        }

        ambientLight();
    }
    public void Set_Ambient_H_Plus() {
        if(ambient_H <= 0.98f){

            ambient_H = GameManager.instance.RoundTo2Decimals(ambient_H + 0.02f);

        }

        ambientLight();
    }



    public void Set_Ambient_S(float value) {
        // Saturation snaps to a 0.04 grid. 0.5 gives 12.5, which Mathf.Round takes to the even 12,
        // so the result is 0.48.
        ambient_S = Mathf.Round(value / (float)0.04 ) * (float)0.04;
        ambientLight();
    }

    public void Set_Ambient_S_Minus() {
        // The 0.04 step keeps saturation within 0 to 1. The plus button allows a last step from
        // 0.96 to 1.0.
        if(ambient_S >= 0.04f){

            ambient_S = GameManager.instance.RoundTo2Decimals(ambient_S - 0.04f);

        }

        ambientLight();
    }
    public void Set_Ambient_S_Plus() {
        if(ambient_S <= 0.96f){

            ambient_S = GameManager.instance.RoundTo2Decimals(ambient_S + 0.04f);

        }

        ambientLight();
    }



    public void Set_Ambient_V(float value) {
        // Value uses the same 0.04 grid and 0 to 1 bounds as saturation.
        ambient_V = Mathf.Round(value / (float)0.04 ) * (float)0.04;
        ambientLight();
    }

    public void Set_Ambient_V_Minus() {
        if(ambient_V >= 0.04f){

            ambient_V = GameManager.instance.RoundTo2Decimals(ambient_V - 0.04f);

        }

        ambientLight();
    }
    public void Set_Ambient_V_Plus() {
        if(ambient_V <= 0.96f){

            ambient_V = GameManager.instance.RoundTo2Decimals(ambient_V + 0.04f);

        }

        ambientLight();
    }



    public void Set_HueCycle_OnOff(bool value) {
        HueCycle = value;
        HueCycle_update();
    }

    public void Set_CycleSpeed(float value) {
        // Slider values are floored, so 5.9 selects index 5.
        speedIndex = Mathf.FloorToInt(value);
        CycleSpeed_update();
    }

    public void Set_CycleSpeed_Minus() {
        // Together with the plus button, this keeps speedIndex within the 11 entries of
        // Index_To_Speed.
        if(speedIndex >= 1){

            speedIndex--;

        }

        CycleSpeed_update();
    }

    public void Set_CycleSpeed_Plus() {
        if(speedIndex <= 9){

            speedIndex++;

        }

        CycleSpeed_update();
    }

    public void Set_ScrollAnimate_OnOff(bool value) {
        isAnimated = value;
        ScrollAnimate_update();
    }

    public void Set_UseImage_OnOff(bool value) {
        // UseImage_OnOff waits for end of frame before rebuilding the list, so this invoke runs
        // before the rebuild has happened.
        StartCoroutine(UseImage_OnOff(value));

        UpdateListFormat.Invoke();
    }



    public void Set_ListText_H(float value) {
        // List text colour uses the same steps and bounds as the ambient HSV. Each change also
        // invokes UpdateListFormat through ListText_Changed.
        listItem_H = Mathf.Round(value / (float)0.02 ) * (float)0.02;
        ListText_Changed();
    }

    public void Set_ListText_H_Minus() {
        if(listItem_H >= 0.02f){

            listItem_H = GameManager.instance.RoundTo2Decimals(listItem_H - 0.02f);

        }

        ListText_Changed();
    }
    public void Set_ListText_H_Plus() {
        if(listItem_H <= 0.98f){

            listItem_H = GameManager.instance.RoundTo2Decimals(listItem_H + 0.02f);

        }

        ListText_Changed();
    }



    public void Set_ListText_S(float value) {
        listItem_S = Mathf.Round(value / (float)0.04 ) * (float)0.04;
        ListText_Changed();
    }

    public void Set_ListText_S_Minus() {
        if(listItem_S >= 0.04f){

            listItem_S = GameManager.instance.RoundTo2Decimals(listItem_S - 0.04f);

        }

        ListText_Changed();
    }
    public void Set_ListText_S_Plus() {
        if(listItem_S <= 0.96f){

            listItem_S = GameManager.instance.RoundTo2Decimals(listItem_S + 0.04f);

        }

        ListText_Changed();
    }



    public void Set_ListText_V(float value) {
        listItem_V = Mathf.Round(value / (float)0.04 ) * (float)0.04;
        ListText_Changed();
    }

    public void Set_ListText_V_Minus() {
        if(listItem_V >= 0.04f){

            listItem_V = GameManager.instance.RoundTo2Decimals(listItem_V - 0.04f);

        }

        ListText_Changed();
    }
    public void Set_ListText_V_Plus() {
        if(listItem_V <= 0.96f){

            listItem_V = GameManager.instance.RoundTo2Decimals(listItem_V + 0.04f);

        }

        ListText_Changed();
    }



    public void Set_Gamma(float value) {
        // Snaps to 0.1 steps, so 0.96 becomes 1.0.
        gamma = Mathf.Round(value / (float)0.1 ) * (float)0.1;

        Gamma_update(gamma);
    }

    public override void Set_Gamma_Minus() {
        
        // The minus button works only from 0.6 upward, so the lowest gamma it reaches is 0.5.
        // Unlike the ambient buttons, nothing is refreshed when the bound stops the step.
        if(gamma >= 0.6f){

            gamma = GameManager.instance.RoundTo2Decimals(gamma - 0.1f);

            Gamma_update(gamma);

        }

    }
    public override void Set_Gamma_Plus() {

        // The plus button works only up to 1.4, so the highest gamma it reaches is 1.5.
        if(gamma <= 1.4f){

            gamma = GameManager.instance.RoundTo2Decimals(gamma + 0.1f);

            Gamma_update(gamma);

        }

    }



    public void Set_Lut_Select() {
        // Opens the panel registered as "VisualEffects" for choosing a LUT. That panel is expected
        // to call Set_LUT back with the chosen name.
        PanelManager.instance.openPanel("VisualEffects");
    }

    public override void Set_LUT(string value) {
        
        currentLut = value;

        LUT_Update(currentLut);

        // Choosing a LUT always resets gamma to 1, which is neutral.
        gamma = 1f;
        Gamma_update(gamma);
        
    }



    public void Set_Preset_01() {
        // Preset 1 is the default settings.
        GetDefaultSettings();

        StartCoroutine(UpdateThemeSettings());
    }
    public void Set_Preset_02() {
        // Each preset overwrites every theme field before applying, so no value from the previous
        // theme carries over.
        ambient_H = 0.54f;
        ambient_S = 1f;
        ambient_V = 0f;
        HueCycle = false;
        speedIndex = 5;
        listItem_H = 0f;
        listItem_S = 0f;
        listItem_V = 1f;
        isTextOnly = false;
        isAnimated = true;
        gamma = 1f;
        currentLut = "none";

        StartCoroutine(UpdateThemeSettings());
    }
    public void Set_Preset_03() {
        ambient_H = 0.54f;
        ambient_S = 0.36f;
        ambient_V = 0.72f;
        HueCycle = true;
        speedIndex = 5;
        listItem_H = 0f;
        listItem_S = 0f;
        listItem_V = 1f;
        isTextOnly = false;
        isAnimated = true;
        gamma = 1f;
        currentLut = "none";

        StartCoroutine(UpdateThemeSettings());
    }
    public void Set_Preset_04() {
        ambient_H = 0.54f;
        ambient_S = 1f;
        ambient_V = 0.92f;
        HueCycle = false;
        speedIndex = 5;
        listItem_H = 0f;
        listItem_S = 0f;
        listItem_V = 1f;
        isTextOnly = true;
        isAnimated = true;
        gamma = 0.7f;
        currentLut = "Sierra";

        StartCoroutine(UpdateThemeSettings());
    }

    void ambientLight(){

        // The light colour is always updated. The panel's sliders and gradient materials are
        // updated only while the theme panel is visible.
        panelLight.color = Color.HSVToRGB(ambient_H, ambient_S, ambient_V);

        if(Theme_Panel.activeSelf){

            panelScript.update_SliderAmbient(new Vector3(ambient_H, ambient_S, ambient_V));
            // The gradient ends are the current colour with saturation at 0 and at 1, and then
            // with value at 0 and at 1.
            panelScript.update_Ambient_MaterialSat(new Vector3(ambient_H, 0, ambient_V), new Vector3(ambient_H, 1, ambient_V));
            panelScript.update_Ambient_MaterialVal(new Vector3(ambient_H, ambient_S, 0), new Vector3(ambient_H, ambient_S, 1));

        }

    }

    void HueCycle_update(){
        
        if(HueCycle){

            // The coroutine is started and stopped by name, because StopCoroutine with a string
            // stops coroutines started with that same string.
            StartCoroutine("HueCycle_Animate");

        }else{

            StopCoroutine("HueCycle_Animate");

        }

        if(Theme_Panel.activeSelf){

            panelScript.update_ToogleHueCycle(HueCycle);

        }

    }

    void CycleSpeed_update(){

        if(Theme_Panel.activeSelf){

            panelScript.update_SliderSpeed(speedIndex);

        }

    }

    IEnumerator HueCycle_Animate(){
        // Runs until stopped by name in HueCycle_update. Each frame it advances the hue and
        // refreshes the light.
        while(true){
            
            yield return new WaitForEndOfFrame();
            // The hue wraps at 1. At speedIndex 5 (77 s per cycle) and 60 fps, each frame adds
            // about 0.000216.
            ambient_H = (ambient_H + (Time.deltaTime / Index_To_Speed[speedIndex]) ) % (1);
            ambientLight();

        }
    }

    IEnumerator UseImage_OnOff(bool value){

        // The flag is set before the rebuild runs, because OnSettingsReceived chooses the list
        // from it. The panel toggle is refreshed only after the rebuild finishes.
        isTextOnly = value;
        yield return OnSettingsReceived();

        if(Theme_Panel.activeSelf){

            panelScript.update_ToogleTextOnly(isTextOnly);

        }

    }

    void Gamma_update(float variableValue){
        
        // Only the w component of the gamma vector changes. Gamma 1 maps to 0, so there is no
        // shift, and 0.7 maps to -0.3.
        colorGrading.gamma.Override(new Vector4(1f, 1f, 1f, variableValue - 1));

        if(Theme_Panel.activeSelf){

            panelScript.update_SliderGamma(variableValue);

        }

    }

    void LUT_Update(string value){

        // "none" removes any LUT override at once, without loading anything.
        if(value == "none"){

            colorGrading.ldrLut.Override(null);

        }else{

            // Loads the LUT asynchronously from a path built from the name. The override is
            // applied when the load completes. If it fails, the callback returns early and the
            // previous LUT stays in place.
            Addressables.LoadAssetAsync<Texture2D>("Assets/Bitmaps/Luts/" + value + ".png").Completed += LUT_Downloaded => {

                if (LUT_Downloaded.OperationException != null){
                    
                    return;

                }

                var LUT = LUT_Downloaded.Result;

                colorGrading.ldrLut.Override(LUT);

            };

        }

        // The panel shows the chosen name right away, even while the load is still pending or if
        // it later fails.
        if(Theme_Panel.activeSelf){

            panelScript.update_TextLutSelected(value);

        }

    }

    /// <summary>
    /// Mirrors the list text colour to the panel only. The list items themselves take the colour in
    /// UiElement_Apply.
    /// </summary>
    void ListText_update(){

        if(Theme_Panel.activeSelf){

            panelScript.update_SliderListText(new Vector3(listItem_H, listItem_S, listItem_V));
            panelScript.update_ListText_MaterialSat(new Vector3(listItem_H, 0, listItem_V), new Vector3(listItem_H, 1, listItem_V));
            panelScript.update_ListText_MaterialVal(new Vector3(listItem_H, listItem_S, 0), new Vector3(listItem_H, listItem_S, 1));

        }

    }

    /// <summary>
    /// After the panel refresh, UpdateListFormat is invoked so that listeners can redraw the list
    /// with the new colour.
    /// </summary>
    void ListText_Changed(){

        ListText_update();
        UpdateListFormat.Invoke();

    }

    void ScrollAnimate_update(){

        if(Theme_Panel.activeSelf){

            panelScript.update_ToogleAnimate(isAnimated);

        }

    }

    public override IEnumerator SetThemeSettings(Dictionary<string, string> data){

        // Defaults are applied first. Missing keys or null data leave default values, so a partial
        // dictionary still gives a complete theme.
        GetDefaultSettings();

        // if data is valid, proceed, other wise keep the defaults
        
        if(data != null){

            // Only the keys present here replace the default settings
            
            if(data.ContainsKey("Ambience_Hue")){

                // Parsing with the invariant culture reads "0.54" the same way on any system
                // locale. This matches how GetThemeSettings writes the values.
                ambient_H = Convert.ToSingle(data["Ambience_Hue"], System.Globalization.CultureInfo.InvariantCulture);
            
            }

            if(data.ContainsKey("Ambience_Sat")){

                ambient_S = Convert.ToSingle(data["Ambience_Sat"], System.Globalization.CultureInfo.InvariantCulture);

            }

            if(data.ContainsKey("Ambience_Val")){

                ambient_V = Convert.ToSingle(data["Ambience_Val"], System.Globalization.CultureInfo.InvariantCulture);
            
            }

            if(data.ContainsKey("Ambience_HueCycle")){
                
                // Convert.ToBoolean accepts the "True" and "False" strings that GetThemeSettings
                // writes.
                HueCycle = Convert.ToBoolean(data["Ambience_HueCycle"]);

            }
            
            if(data.ContainsKey("Ambience_HueCycle_SpeedIndex")){
                
                // The index is stored as read. The buttons and Index_To_Speed assume a range of 0
                // to 10.
                speedIndex = Convert.ToInt32(data["Ambience_HueCycle_SpeedIndex"]);

            }

            if(data.ContainsKey("ListText_Hue")){

                listItem_H = Convert.ToSingle(data["ListText_Hue"], System.Globalization.CultureInfo.InvariantCulture);
            
            }

            if(data.ContainsKey("ListText_Sat")){

                listItem_S = Convert.ToSingle(data["ListText_Sat"], System.Globalization.CultureInfo.InvariantCulture);

            }

            if(data.ContainsKey("ListText_Val")){

                listItem_V = Convert.ToSingle(data["ListText_Val"], System.Globalization.CultureInfo.InvariantCulture);
            
            }

            if(data.ContainsKey("List_TextOnly")){
                
                isTextOnly = Convert.ToBoolean(data["List_TextOnly"]);

            }

            if(data.ContainsKey("List_ScrollAnimate")){
                
                isAnimated = Convert.ToBoolean(data["List_ScrollAnimate"]);

            }

            if(data.ContainsKey("Gamma")){

                gamma = Convert.ToSingle(data["Gamma"], System.Globalization.CultureInfo.InvariantCulture);
            
            }

            if(data.ContainsKey("Lut")){
                
                // The LUT name is kept as given and resolved to an asset path only in LUT_Update.
                currentLut = data["Lut"];
            
            }

        }

        // The caller's coroutine finishes only after ApplyThemeSettings has run.
        yield return StartCoroutine(ApplyThemeSettings());

    }
    
    public override Dictionary<string, string> GetThemeSettings()
    {
        // The keys match those read by SetThemeSettings, so the output can be fed straight back
        // in.
        var themedata = new Dictionary<string, string>();
        
        themedata.Add("Ambience_Hue", Convert.ToString(ambient_H, System.Globalization.CultureInfo.InvariantCulture));
        themedata.Add("Ambience_Sat", Convert.ToString(ambient_S, System.Globalization.CultureInfo.InvariantCulture));
        themedata.Add("Ambience_Val", Convert.ToString(ambient_V, System.Globalization.CultureInfo.InvariantCulture));

        themedata.Add("Ambience_HueCycle", Convert.ToString(HueCycle, System.Globalization.CultureInfo.InvariantCulture));
        themedata.Add("Ambience_HueCycle_SpeedIndex", Convert.ToString(speedIndex, System.Globalization.CultureInfo.InvariantCulture));

        themedata.Add("ListText_Hue", Convert.ToString(listItem_H, System.Globalization.CultureInfo.InvariantCulture));
        themedata.Add("ListText_Sat", Convert.ToString(listItem_S, System.Globalization.CultureInfo.InvariantCulture));
        themedata.Add("ListText_Val", Convert.ToString(listItem_V, System.Globalization.CultureInfo.InvariantCulture));

        themedata.Add("List_TextOnly", Convert.ToString(isTextOnly, System.Globalization.CultureInfo.InvariantCulture));
        themedata.Add("List_ScrollAnimate", Convert.ToString(isAnimated, System.Globalization.CultureInfo.InvariantCulture));

        themedata.Add("Gamma", Convert.ToString(gamma, System.Globalization.CultureInfo.InvariantCulture));
        // The LUT name is stored as a raw string. The defaults use "none" rather than null.
        themedata.Add("Lut", currentLut);

        return themedata;
    }

    public void GetDefaultSettings(){

        // These are the defaults used by SetThemeSettings and by Preset 1.
        ambient_H = 0.54f;
        ambient_S = 1f;
        ambient_V = 0.72f;
        HueCycle = false;
        speedIndex = 5;
        listItem_H = 0f;
        listItem_S = 0f;
        listItem_V = 1f;
        isTextOnly = true;
        isAnimated = true;
        gamma = 1f;
        currentLut = "none";

    }
    
    public override IEnumerator ApplyThemeSettings()
    {
        
        // Waiting for end of frame lets scene objects finish their own setup before the theme is
        // pushed to them.
        yield return new WaitForEndOfFrame();

        ambientLight();

        // Starts or stops the hue cycle to match the loaded flag.
        HueCycle_update();

        CycleSpeed_update();

        ScrollAnimate_update();

        ListText_update();

        // The list rebuild is started but not waited for. It completes at a later end of frame,
        // after the gamma and LUT below have been applied.
        StartCoroutine(UseImage_OnOff(isTextOnly));

        Gamma_update(gamma);

        LUT_Update(currentLut);

    }



    public override void UiElement_Music_Update(MusicInfo songInfo){

        // Nothing is animated if the text element or the song info is missing.
        if (uiElement_Music == null)
        {

            return;

        }

        if (songInfo == null)
        {

            return;

        }

        // Completes any running music tweens without firing their callbacks. An interrupted
        // "Music_Update" therefore never calls UiElement_Music_Update_Completed for the older
        // song, and a pending cover fade is cut short.
        DOTween.Complete("Music_Update_CoverFade", false);
        DOTween.Complete("Music_Update_Completed", false);
        DOTween.Complete("Music_Update", false);

        // The three tweens run together over 1 s. The text pivot moves to 1, the cover drops 15
        // units and fades to transparent. The new info is shown only when the sequence completes.
        Sequence sequence = DOTween.Sequence().SetId("Music_Update");

        sequence.OnComplete( () => {

            // After the quick out, show the new song info and cover art

            UiElement_Music_Update_Completed(songInfo);

        });

        // 'get truncated' animation for music
        sequence.Join(uiElement_Music.rectTransform.DOPivotY(1, 1f).SetEase(Ease.Linear));
        sequence.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(-15, 1, false).SetEase(Ease.Linear));

        // Fade out existing cover art
        sequence.Join(uiElement_AudioCover.DOColor(transparentWhite, 1).SetEase(Ease.Linear));

        sequence.Play();

    }

    void UiElement_Music_Update_Completed(MusicInfo songInfo){
        
        // The spectrum is hidden only when the music source preference is exactly "None".
        if(PreferencesManager.instance.mgPrefs.music_source == "None"){

            uiElement_AudioSpectrum.enabled = false;
            
        }else{
            
            uiElement_AudioSpectrum.enabled = true;

        }

        // Update the text element to show the new song info

        uiElement_Music.text = JoinWithSeparator(songInfo.Artist, songInfo.Title);

        // Update the cover art

        uiElement_AudioCover.sprite = songInfo.Cover;

        // Once the cover is back in place, CrossSync_ProcessMusicCover may schedule a later
        // fade-out.
        Sequence sequence = DOTween.Sequence().SetId("Music_Update_Completed");
        sequence.OnComplete( () => CrossSync_ProcessMusicCover());

        // Move artcover to default position
        sequence.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(0, 1, false).SetEase(Ease.Linear));

        // The cover fades back in unless the album art preference is "Never" or the song has no
        // cover. Otherwise it stays transparent from the previous fade-out.
        if(PreferencesManager.instance.mgPrefs.advanced_showalbumart != "Never" && songInfo.Cover != null){

            sequence.Join(uiElement_AudioCover.DOColor(Color.white, 1).SetEase(Ease.InQuad));
            
        }

        sequence.Join(uiElement_Music.rectTransform.DOPivotY(0, 1f).SetEase(Ease.Linear));

        // The return animation starts 0.5 s after the new text and cover are set.
        sequence.SetDelay(.5f);

        sequence.Play();

    }

    void CrossSync_ProcessMusicCover(){

        // Only the "5sec" album art mode hides the cover again. It fades out over 1 s after a 5 s
        // delay.
        if(PreferencesManager.instance.mgPrefs.advanced_showalbumart != "5sec"){
            
            return;
            
        }

        Sequence sequence = DOTween.Sequence().SetId("Music_Update_CoverFade");

        sequence.Join(uiElement_AudioCover.DOColor(transparentWhite, 1).SetEase(Ease.Linear));

        sequence.SetDelay(5);

        sequence.Play();

    }

    // Update the visible truncated overview text

    public override void UiElement_Overview_Update(string newtext){

        // attempt to end any running coroutines before starting a new one

        if(OverviewCoroutine != null){

            // Stopping the pending coroutine means only the most recent text within the 0.25 s
            // wait is applied.
            StopCoroutine(OverviewCoroutine);

        }

        OverviewCoroutine = StartCoroutine(UiElement_Overview_UpdateCoroutine(newtext));

    }

    IEnumerator UiElement_Overview_UpdateCoroutine(string tempinfo){

        // Acts as a debounce: rapid successive calls restart this wait.
        yield return new WaitForSeconds(0.25f);

        // The old reveal is stopped so that two scroll loops never drive the same ScrollRect.
        if(OverviewRevealCoroutine != null){
            
            StopCoroutine(OverviewRevealCoroutine);

        }

        // Null text shows "--" without a reveal. Any other text restarts the scrolling reveal from
        // the top.
        if(tempinfo != null){

            // Replace the text

            uiElement_Overview.text = tempinfo;
            OverviewRevealCoroutine = StartCoroutine(Overview_ShortVerticalReveal(CF_BUBBLE));

        }else{

            uiElement_Overview.text = "--";

        }

    }
    
    public override IEnumerator UiElement_Snap_UpdtCoroutine(string pathtosnap){

        // This delay gives the same debounce window as the other update coroutines.
        yield return new WaitForSeconds(0.25f);

        // Reset the blend in case it's mid-transition

        SnapDisplay_Mat.SetFloat("_Blend", 0);
        SnapDisplayReflect_Mat.SetFloat("_Blend", 0);

        // A null path or a failed load falls back to the NoSnap texture. The fitting below then
        // uses NoSnap's size.
        bool usedefault = false;

        if(pathtosnap == null){

            usedefault = true;

        }else if(!LoadImageFromFile(pathtosnap, pixelTextureA)){

            usedefault = true;

        }

        float xScaleSide = 1;
        float yScaleSide = 1;

        float xOffset = 0;
        float yOffset = 0;

        // Work out the ratio of each texture and scale it so it to make it appear 'cover'.

        float ratioWidth = 1;
        float ratioHeight = 1;

        // Both sides are divided by the same constant, so only the width-to-height ratio of the
        // chosen texture matters.
        if(usedefault){

            ratioWidth = NoSnap.width / 4.45f;
            ratioHeight = NoSnap.height / 4.45f;

        }else{

            ratioWidth = pixelTextureA.width / 4.45f;
            ratioHeight = pixelTextureA.height / 4.45f;

        }

        // The longer side is scaled below 1 and centred so that the image crops to fill the display.
        // Example: a 100x200 snap gives a y scale of 0.5 and a y offset of 0.25.
        if(ratioHeight > ratioWidth){

            yScaleSide = ratioWidth / ratioHeight;
            yOffset = (1f - yScaleSide) / 2f;

        }else{

            xScaleSide = ratioHeight / ratioWidth;
            xOffset = (1f - xScaleSide) / 2f;

        }

        // Feed the texture into the display

        if(usedefault){

            // The main and reflection materials always receive the same texture, scale and offset.
            SnapDisplay_Mat.SetTexture("_MainTex", NoSnap);
            SnapDisplayReflect_Mat.SetTexture("_MainTex", NoSnap);

        }else{

            SnapDisplay_Mat.SetTexture("_MainTex", pixelTextureA);
            SnapDisplayReflect_Mat.SetTexture("_MainTex", pixelTextureA);

        }

        SnapDisplay_Mat.SetTextureScale("_MainTex", new Vector2(xScaleSide, yScaleSide));
        SnapDisplayReflect_Mat.SetTextureScale("_MainTex", new Vector2(xScaleSide, yScaleSide));

        SnapDisplay_Mat.SetTextureOffset("_MainTex", new Vector2(xOffset, yOffset));
        SnapDisplayReflect_Mat.SetTextureOffset("_MainTex", new Vector2(xOffset, yOffset));

    }

    // Blends the snap display over to the playing video

    IEnumerator UiElement_Snap_ShowCoroutine(){

        // Yields one frame first, then waits 0.5 s before blending.
        yield return null;

        yield return new WaitForSeconds(0.5f);

        float startBlend = 0f;
        float endBlend = 1f;
        float duration = 1.5f;
        float time = 0f;

        // time goes from 0 to 1 over 1.5 s, so the blend rises linearly from still snap to video.
        while(time < 1f){

            yield return null;
            time += Time.deltaTime / duration;

            SnapDisplay_Mat.SetFloat("_Blend", Mathf.Lerp(startBlend, endBlend, time));
            SnapDisplayReflect_Mat.SetFloat("_Blend", Mathf.Lerp(startBlend, endBlend, time));

        }

        // The last frame may leave time just past 1, so the end value is set exactly.
        SnapDisplay_Mat.SetFloat("_Blend", endBlend);
        SnapDisplayReflect_Mat.SetFloat("_Blend", endBlend);

    }

    public override IEnumerator UiElement_Cover_UpdtCoroutine(string coverpath){
        
        yield return new WaitForSeconds(0.25f);

        bool usedefault = false;

        // Unlike the snap and art paths, an empty string also falls back to the default cover.
        if(string.IsNullOrEmpty(coverpath)){

            usedefault = true;

        }else if(!LoadImageFromFile(coverpath, placeholderTextureA)){

             usedefault = true;

        }

        // Feed the texture into the display

        if(usedefault){

            BoxDisplay_Mat.SetTexture("_MainTex", NoCover);
            BoxDisplayReflect_Mat.SetTexture("_MainTex", NoCover);

        }else{

            BoxDisplay_Mat.SetTexture("_MainTex", placeholderTextureA);
            BoxDisplayReflect_Mat.SetTexture("_MainTex", placeholderTextureA);

        }

        // Resize the box to match the cover's shape

        if(usedefault){

            // The longer side of the box is scaled to 1. A 300x600 cover gives a scale of (0.5, 1,
            // 1), and a square cover gives (1, 1, 1).
            if(NoCover.width >= NoCover.height){
                
                BoxDisplayPivot.transform.localScale = new Vector3(1, (float)NoCover.height / (float)NoCover.width, 1);

            }else{
                
                BoxDisplayPivot.transform.localScale = new Vector3((float)NoCover.width / (float)NoCover.height, 1, 1);

            }

        }else{

            if(placeholderTextureA.width >= placeholderTextureA.height){
                
                BoxDisplayPivot.transform.localScale = new Vector3(1, (float)placeholderTextureA.height / (float)placeholderTextureA.width, 1);

            }else{
                
                BoxDisplayPivot.transform.localScale = new Vector3((float)placeholderTextureA.width / (float)placeholderTextureA.height, 1, 1);

            }

        }

    }

    public override IEnumerator UiElement_Art_UpdtCoroutine(string pathtoart){
        
        yield return new WaitForSeconds(0.25f);

        // Work out the ratio of each texture and scale it so it to make it appear 'cover'.

        // Display area width 1440 height 890

        float xScaleSide = 1;
        float yScaleSide = 1;

        float xOffset = 0;
        float yOffset = 0;

        bool usedefault = false;
        float ratioWidth = 1;
        float ratioHeight = 1;

        // Only null falls back here. A failed load from a path also selects NoArt.
        if(pathtoart == null){

            usedefault = true;

        }else if(!LoadImageFromFile(pathtoart, pixelTextureB)){

            usedefault = true;

        }

        if(usedefault){

            ratioWidth = NoArt.width / 1440f;
            ratioHeight = NoArt.height / 890f;

        }else{

            ratioWidth = pixelTextureB.width / 1440f;
            ratioHeight = pixelTextureB.height / 890f;

        }

        // A 1920x1080 image gives ratioWidth 1.333 and ratioHeight 1.213. The x branch then gives
        // an x scale of about 0.910 and an x offset of about 0.045, which crops the sides.
        if(ratioHeight > ratioWidth){

            yScaleSide = ratioWidth / ratioHeight;
            yOffset = (1f - yScaleSide) / 2f;

        }else{

            xScaleSide = ratioHeight / ratioWidth;
            xOffset = (1f - xScaleSide) / 2f;

        }

        if(usedefault){

            // The art materials use the "_Texture" property, not "_MainTex".
            ArtDisplay_Mat.SetTexture("_Texture", NoArt);
            ArtDisplayReflect_Mat.SetTexture("_Texture", NoArt);

        }else{

            ArtDisplay_Mat.SetTexture("_Texture", pixelTextureB);
            ArtDisplayReflect_Mat.SetTexture("_Texture", pixelTextureB);

        }

        ArtDisplay_Mat.SetTextureScale("_Texture", new Vector2(xScaleSide, yScaleSide));
        ArtDisplay_Mat.SetTextureOffset("_Texture", new Vector2(xOffset, yOffset));

        ArtDisplayReflect_Mat.SetTextureScale("_Texture", new Vector2(xScaleSide, yScaleSide));
        ArtDisplayReflect_Mat.SetTextureOffset("_Texture", new Vector2(xOffset, yOffset));

    }

    public override IEnumerator UiElement_Vid_UpdtCoroutine(string pathtovid){

        yield return new WaitForSeconds(0.25f);

        // Stop the existing video render loop, and release the video return texture resources to stop leaking.
        uiElement_VideoPlayer.Stop();
        uiElement_VideoPlayer.targetTexture.Release();

        // Return backmusic to standard
        if(PreferencesManager.instance.mgPrefs.fade_music){

            // When fade_music is on, the faded flag is cleared while no new video is playing.
            AudioManager.instance.backmusicIsFaded = false;
            AudioManager.instance.setMusicVolumeSmoothly(1f);
            
        }

        // Kill the snap blend coroutine as it's no longer relevant

        if(SnapCoroutine != null){

            // The blend coroutine is stopped so that an old blend does not keep writing _Blend
            // while the next clip prepares.
            StopCoroutine(SnapCoroutine);

        }

        // Pause before starting the next video
         yield return new WaitForSeconds(PreferencesManager.instance.mgPrefs.advanced_videoplaydelay);

        // Only an existing file is prepared. With a null or missing path, the player stays stopped
        // and the prepareCompleted handler never runs.
        if(pathtovid != null){

            if(System.IO.File.Exists(pathtovid)){

                uiElement_VideoPlayer.url = pathtovid;
                uiElement_VideoPlayer.Prepare();

            }

        }

    }

    /// <summary>
    /// Scrolls the overview text from top to bottom at a slow fixed pixel rate, holding `time`
    /// seconds at each end. It then returns quickly to the top and starts itself again, storing the
    /// new handle in OverviewRevealCoroutine.
    /// </summary>
    IEnumerator Overview_ShortVerticalReveal(float time){

        // Jump to the position immediately.
        // setting the rectTransform position data doesn't stick, so I need to use the ScrollRect element
        // https://forum.unity.com/threads/move-scrollrect-content-over-time.601561/

        // content.rect.height is the pixels size of the ordinal content for this slider
        // Viewport.rect.height is the pixel height of the frame the content is showing through.
        // normalizePixels is a kind of float value, so we're converting the pixel distance between them into a kind of float number.

        var normalizePixels = 8 / (Overview_RectTransform.rect.height - Overview_ScrollRect.GetComponent<RectTransform>().rect.height);

        // normalizePixels turns 8 pixels into normalized units. With content 400 px tall in a 200
        // px viewport, it is 0.04 per second, so the scroll down takes 25 s.
        var alterVar_Pos = 1f;

        // A vertical normalized position of 1 is the top of the content in a ScrollRect.
        Overview_ScrollRect.normalizedPosition = new Vector2(Mathf.Clamp01(0), Mathf.Clamp01(alterVar_Pos));

        // Holds at the top for `time` seconds before scrolling down.
        yield return new WaitForSeconds(time);

        // Wait a bit, then scroll down to zero.

        while(alterVar_Pos > 0){

            yield return null;
            // Moves down at 8 pixels per second, clamped so the position never goes below 0.
            alterVar_Pos -= Time.deltaTime * normalizePixels;
            Overview_ScrollRect.normalizedPosition = new Vector2(Mathf.Clamp01(0), Mathf.Clamp01(alterVar_Pos));

        }

        yield return new WaitForSeconds(time);

        // Quickly return to the start

        while(alterVar_Pos < 1f){

            yield return null;
            // The return to the top runs 80 times faster, at 640 pixels per second.
            alterVar_Pos += Time.deltaTime * (normalizePixels * 80f); 
            
            Overview_ScrollRect.normalizedPosition = new Vector2(Mathf.Clamp01(0), Mathf.Clamp01(alterVar_Pos));

        }

        // Start the reveal again once it's finished
        OverviewRevealCoroutine = StartCoroutine(Overview_ShortVerticalReveal(time));

    }

    // The UI elements only update as demanded
    // They're updated only when called by external scripts for changing informational/graphical displays
    // Or from external code for scrolling actions.

    public override void UiElement_Scroll(bool scrollDir, ListUpdateData selectedInfo){

        // ctr is the slot whose item receives the incoming entry. anchorIndex is the slot whose
        // item is moved to the opposite end of the index list.
        int ctr, anchorIndex;

        // With 5 items, indexList [0,1,2,3,4] and scrollDir true, item 0 gets the new entry and
        // the list becomes [4,0,1,2,3]. With false, item 4 gets the entry and the list becomes
        // [1,2,3,4,0].
        if(scrollDir){

            ctr = 0;
            anchorIndex = indexList.Count - 1;

        }else{

            ctr = indexList.Count - 1;
            anchorIndex = 0;

        }

        // Apply the first incoming entry to the item at the scroll edge.

        UiElement_Apply(activeListItems2[indexList[ctr]], selectedInfo.Logos[0], selectedInfo.Titles[0], selectedInfo.FileNames[0], cashedItems[ctr].Alpha);

        // Scroll direction will effect the order the layers are built up.
        // true moves the last item to the front
        // false moves the first item to the end

        if(scrollDir){

            // Moving an index to the front shifts every other item one slot toward the end.
            int temp = indexList[anchorIndex];
            indexList.RemoveAt(anchorIndex);
            indexList.Insert(0, temp);

        }else{

            int temp = indexList[anchorIndex];
            indexList.RemoveAt(anchorIndex);
            indexList.Add(temp);

        }

        // With no animation vs With Animation

        var scrollTime = isAnimated ? 0.175f : 0f;

        // Completing the previous list tween first makes every item start from its exact slot
        // pose.
        DOTween.Complete("listSequence", false);

        Sequence sequence = DOTween.Sequence().SetId("listSequence");

        // Each item tweens to the position, scale and alpha of the slot it now occupies. A
        // scrollTime of 0 makes the change immediate.
        for(int i = 0; i < activeListItems2.Length; i++){

            sequence.Join(activeListItems2[indexList[i]].transform.DOLocalMove(cashedItems[i].LocalPosition, scrollTime).SetEase(Ease.Linear));
            sequence.Join(activeListItems2[indexList[i]].transform.DOScale(cashedItems[i].LocalScale, scrollTime).SetEase(Ease.Linear));
            sequence.Join(activeListItems2[indexList[i]].GetComponent<RawImage>().DOFade(cashedItems[i].Alpha, scrollTime).SetEase(Ease.Linear));

        }

        sequence.Play();

    }

    public override void UiElement_ListUpdate(ListUpdateData selectedInfo){

        // Entry i goes to the item in slot i + 1, so slot 0 is not written here. The active list
        // must have at least one more item than there are entries.
        for(int i = 0; i < selectedInfo.FileNames.GetLength(0); i++){

            UiElement_Apply(activeListItems2[indexList[i + 1]], selectedInfo.Logos[i], selectedInfo.Titles[i], selectedInfo.FileNames[i], cashedItems[i+1].Alpha);

        }

    }

    /// <summary>
    /// The parameters receive a logo folder, a title and a file name in that order. A null title
    /// hides the item. Otherwise the item shows either a loaded logo or rendered title text, sized
    /// to the list's texture bounds.
    /// </summary>
    void UiElement_Apply(GameObject item, string TemplateText, string picFolder, string picName, float alphaValue){

        RawImage imageElement = item.GetComponent<RawImage>();

        if(picFolder == null){

            imageElement.enabled = false;
            return;

        }
        
        imageElement.enabled = true;

        // A logo is used only in image mode, when a folder is given and the file at folder +
        // separator + name + ".png" loads into the item's texture. Loaded logos keep their own
        // colours, tinted white.
        if(isTextOnly && TemplateText != null && LoadImageFromFile(TemplateText + Path.DirectorySeparatorChar + picName + ".png", imageElement.texture as Texture2D)){
            
            imageElement.color = Color.white;
            Color tempColor = imageElement.color;
            tempColor.a = alphaValue;
            imageElement.color = tempColor;

        }else{

            // Otherwise the title is rendered into a texture and tinted with the list text HSV
            // colour. In both branches the alpha is set to the slot's alpha.
            imageElement.texture = GenerateTextImage(picFolder, imageElement.texture as Texture2D);
            imageElement.color = Color.HSVToRGB(listItem_H, listItem_S, listItem_V);
            Color tempColor = imageElement.color;
            tempColor.a = alphaValue;
            imageElement.color = tempColor;

        }

        // Size the image to fit the list's texture bounds

        float desiredW = 0;
        float desiredH = 0;

        // The aspect ratio of whichever texture the item ended up with drives its size.
        float ratioImage = (float)(imageElement.texture.width) / (float)(imageElement.texture.height);

        // Height is taken as absolute

        desiredH = (currentListSetting.textureHeight);
        // With a 200x100 texture (ratio 2) and textureHeight 50, the width is 100. If textureWidth
        // is 80, the width is capped at 80 and the height becomes 40.
        desiredW = (currentListSetting.textureHeight) * ratioImage;

        // set width to absolute if it can't fit the new dimensions

        if(desiredW > currentListSetting.textureWidth){

            desiredW = currentListSetting.textureWidth;
            desiredH = desiredW / ratioImage;

        }

        item.GetComponent<RectTransform>().sizeDelta = new Vector2(desiredW, desiredH);

    }

    public override ListSettings UiElement_GetListFormat(){

        // ColumnCount is the item count minus 2, and Margin is (ColumnCount - 1) / 2 in integer
        // division. With 9 items, that gives ColumnCount 7 and Margin 3.
        return new ListSettings {

            VerticalList = verticalOrientation,
            Margin = ((activeListItems2.Length - 2) - 1) / 2,
            ColumnCount = activeListItems2.Length - 2,
            TextureHeight = currentListSetting.textureHeight,
            TextureWidth = currentListSetting.textureWidth,
            FontPath = currentListSetting.textFont,
            FontSize = currentListSetting.textSize

        };

    }
    
}
