/*
 * Runs a themed scene that sets list text colour, text or image list mode, scroll animation, a
 * focus bar and post-processing gamma, and mirrors each setting to a panel only while Theme_Panel
 * is active. It also fits snapshot and cover images onto the screen and marquee materials, and
 * plays video previews with a shader blend fade-in. SetThemeSettings resets to defaults, overlays
 * the saved dictionary, then ApplyThemeSettings pushes every value to the scene. GetThemeSettings
 * writes the same keys back. Start must run before any list mode switch, because
 * UpdateListComponents restores items from the layout snapshots Start records. Scrolling shares
 * indexList (slot to item) and listItemStates (slot targets), which UpdateListComponents rebuilds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using DG.Tweening;
using UnityEngine.UI;
using System.IO;
using System.Globalization;

/// <summary>
/// Works with the base ThemeSettings fields (item arrays, canvases, pooled textures, image loaders)
/// and keeps its own settings as private fields.
/// </summary>
public class ThemeSettings_ARC_VID : ThemeSettings
{
    //Custom script for the panel
    [Header("Custom panel script")]
    public PanelSettings_ARC_VID panelScript;

    //Elements custom for this theme
    [Header("Custom theme elements")]
    public Material Screen_Mat;
    public Material Marquee_Mat;
    public Material Video_Mat;
    /// <summary>
    /// Holds the fade-in coroutine started when a video finishes preparing; the next video update
    /// stops it so an old fade cannot keep raising the blend of a new clip.
    /// </summary>
    private Coroutine endVideoPreview;

    public GameObject List_FocusBar;

    //Custom settings
    private List<ListItemState> listItemStates = new List<ListItemState>();
    /// <summary>
    /// Layout snapshots taken in Start, matched by index to listItems_Text and listItems_Image;
    /// scroll tweens move the items, so these restore them when the list mode is switched.
    /// </summary>
    private List<ListItemState> listItemTagElements_Text = new List<ListItemState>();
    private List<ListItemState> listItemTagElements_Image = new List<ListItemState>();

    /// <summary>
    /// Hue, saturation and value in 0..1. Hue moves in 0.02 steps, saturation and value in 0.04
    /// steps.
    /// </summary>
    private float ListText_Hue;
    private float ListText_Sat;
    private float ListText_Val;
    /// <summary>
    /// When true, the image canvas and items are active, the focus bar is hidden, and List_Update
    /// tries to load a png per entry.
    /// </summary>
    private bool List_TextOnly;
    private bool List_ScrollAnimate;
    private bool List_ShowBar;
    private float Gamma;

    /// <summary>
    /// Position, scale and alpha of one list item, used both as a saved snapshot and as a scroll
    /// slot target.
    /// </summary>
    private class ListItemState
    {
        public Vector3 LocalPosition;
        public Vector3 LocalScale;
        public float Alpha;
    }

    /// <summary>
    /// Records both item sets before anything tweens them. A list item without a RawImage makes
    /// GetComponent return null and the colour read throws.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        //For change list mode
        for (int listEle = 0; listEle < listItems_Text.Length; listEle++)
        {
            listItemTagElements_Text.Add(new ListItemState
            {
                LocalPosition = listItems_Text[listEle].transform.localPosition,
                LocalScale = listItems_Text[listEle].transform.localScale,
                Alpha = listItems_Text[listEle].GetComponent<RawImage>().color.a
            });
        }

        for (int listEle = 0; listEle < listItems_Image.Length; listEle++)
        {
            listItemTagElements_Image.Add(new ListItemState
            {
                LocalPosition = listItems_Image[listEle].transform.localPosition,
                LocalScale = listItems_Image[listEle].transform.localScale,
                Alpha = listItems_Image[listEle].GetComponent<RawImage>().color.a
            });
        }
        
        //Register VideoPlayer preparation event
        uiElement_VideoPlayer.prepareCompleted += OnVideoPreparationDone;

        // Flags the emission of both materials as realtime, so their texture changes take part in
        // realtime global illumination.
        Marquee_Mat.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;
        Screen_Mat.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;
    }

    #region Settings functions

    /// <summary>
    /// Returns pooled textures, restores the chosen item set to its Start layout and makes its
    /// canvas the only one enabled. It then gives every active item a fresh pooled texture and
    /// rebuilds the slot tables from the restored layout. UiElement_Scroll and UiElement_ListUpdate
    /// index indexList and listItemStates by slot, so both must match activeListItems2 in length.
    /// </summary>
    private IEnumerator UpdateListComponents()
    {
        ReleasePooledTextures();

        if (!List_TextOnly)
        {
            for (int p = 0; p < listItems_Text.Length; p++)
            {
                listItems_Text[p].transform.localPosition = listItemTagElements_Text[p].LocalPosition;
                listItems_Text[p].transform.localScale = listItemTagElements_Text[p].LocalScale;
                Color itemColor = Color.white;
                itemColor.a = listItemTagElements_Text[p].Alpha;
                listItems_Text[p].GetComponent<RawImage>().color = itemColor;
            }

            Canvas_List_Text.enabled = true;
            Canvas_List_Image.enabled = false;
            activeListItems2 = listItems_Text;
            currentListSetting = textModeSettings;
        }
        else
        {
            for (int p = 0; p < listItems_Image.Length; p++)
            {
                listItems_Image[p].transform.localPosition = listItemTagElements_Image[p].LocalPosition;
                listItems_Image[p].transform.localScale = listItemTagElements_Image[p].LocalScale;
                Color itemColor = Color.white;
                itemColor.a = listItemTagElements_Image[p].Alpha;
                listItems_Image[p].GetComponent<RawImage>().color = itemColor;
            }

            Canvas_List_Text.enabled = false;
            Canvas_List_Image.enabled = true;
            activeListItems2 = listItems_Image;
            currentListSetting = imageModeSettings;
        }

        // Starts as an identity mapping, so slot p shows item p; with five items this is
        // [0,1,2,3,4].
        indexList = new List<int>();
        listItemStates = new List<ListItemState>();
        for (int p = 0; p < activeListItems2.Length; p++)
        {
            activeListItems2[p].GetComponent<RawImage>().texture = GetPooledTexture();
            indexList.Add(p);
            listItemStates.Add(new ListItemState
            {
                LocalPosition = activeListItems2[p].transform.localPosition,
                LocalScale = activeListItems2[p].transform.localScale,
                Alpha = activeListItems2[p].GetComponent<RawImage>().color.a
            });
        }

        // Hands back control for one frame after the switch.
        yield return null;
    }

    public void Set_ScrollAnimate_OnOff(bool e)
    {
        List_ScrollAnimate = e;
        Update_ScrollAnimate_OnOff();
    }

    private void Update_ScrollAnimate_OnOff()
    {
        if (Theme_Panel.activeSelf)
        {
            // The panel only reflects this flag while it is visible. ApplyThemeSettings calls this
            // again to sync it.
            panelScript.update_ToogleAnimate(List_ScrollAnimate);
        }
    }

    public void Set_UseImage_OnOff(bool e)
    {
        // UpdateListFormat is invoked right after the coroutine starts, not after it has finished.
        StartCoroutine(Set_TextOnly(e));
        UpdateListFormat.Invoke();
    }

    public void Set_ShowBar_OnOff(bool e)
    {
        Update_ShowBar_OnOff(e);
    }

    public void Update_ShowBar_OnOff(bool e)
    {
        this.List_ShowBar = e;
        // The bar is shown only when e is true and List_TextOnly is false; in image mode it stays
        // hidden whatever e is.
        if(!e || List_TextOnly){
            List_FocusBar.SetActive(false);
        }else{
            List_FocusBar.SetActive(true);
        }

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleShowBar(List_ShowBar);
        }
    }

    /// <summary>
    /// Snaps to the nearest 0.02, e.g. 0.513 / 0.02 = 25.65, which rounds to 26 and gives 0.52.
    /// </summary>
    public void Set_ListText_H(float e) { this.ListText_Hue = (float)Math.Round(e / 0.02f) * 0.02f; ListText_Set(); }
    /// <summary>
    /// The step only happens at 0.02 or more, so hue never goes below 0; plus stops above 0.98,
    /// capping it at 1. ListText_Set runs even when no step was taken.
    /// </summary>
    public void Set_ListText_H_Minus() { if (ListText_Hue >= 0.02f) { ListText_Hue = GameManager.instance.RoundTo2Decimals(ListText_Hue -= 0.02f); } ListText_Set(); }
    public void Set_ListText_H_Plus() { if (ListText_Hue <= 0.98f) { ListText_Hue = GameManager.instance.RoundTo2Decimals(ListText_Hue += 0.02f); } ListText_Set(); }
    
    /// <summary>
    /// Snaps to the nearest 0.04, e.g. 0.45 / 0.04 = 11.25, which rounds to 11 and gives 0.44. The
    /// Minus and Plus limits keep the value within 0..1.
    /// </summary>
    public void Set_ListText_S(float e) { this.ListText_Sat = (float)Math.Round(e / 0.04f) * 0.04f; ListText_Set(); }
    public void Set_ListText_S_Minus() { if (ListText_Sat >= 0.04f) { ListText_Sat = GameManager.instance.RoundTo2Decimals(ListText_Sat -= 0.04f); } ListText_Set(); }
    public void Set_ListText_S_Plus() { if (ListText_Sat <= 0.96f) { ListText_Sat = GameManager.instance.RoundTo2Decimals(ListText_Sat += 0.04f); } ListText_Set(); }
    
    public void Set_ListText_V(float e) { this.ListText_Val = (float)Math.Round(e / 0.04f) * 0.04f; ListText_Set(); }
    public void Set_ListText_V_Minus() { if (ListText_Val >= 0.04f) { ListText_Val = GameManager.instance.RoundTo2Decimals(ListText_Val -= 0.04f); } ListText_Set(); }
    public void Set_ListText_V_Plus() { if (ListText_Val <= 0.96f) { ListText_Val = GameManager.instance.RoundTo2Decimals(ListText_Val += 0.04f); } ListText_Set(); }

    /// <summary>
    /// List_Update reads the HSV fields when it tints text items, so listeners of UpdateListFormat
    /// are signalled after every colour change.
    /// </summary>
    private void ListText_Set()
    {
        Update_ListText_Color();
        UpdateListFormat.Invoke();
    }

    private void Update_ListText_Color()
    {
        if (Theme_Panel.activeSelf)
        {
            // The slider gets the current HSV. The two gradients get endpoints where saturation,
            // then value, runs from 0 to 1 while the other channels keep their current values.
            panelScript.update_SliderListText(new Vector3(ListText_Hue, ListText_Sat, ListText_Val));
            panelScript.update_ListText_MaterialSat(new Vector3(ListText_Hue, 0, ListText_Val), new Vector3(ListText_Hue, 1, ListText_Val));
            panelScript.update_ListText_MaterialVal(new Vector3(ListText_Hue, ListText_Sat, 0), new Vector3(ListText_Hue, ListText_Sat, 1));
        }
    }
    
    /// <summary>
    /// Steps of 0.1. Minus only acts at 0.6 or more and Plus at 1.4 or less, so stepping stays
    /// between about 0.5 and 1.5. Unlike the text setters, nothing is applied when no step is
    /// taken.
    /// </summary>
    public void Set_Gamma(float e) { this.Gamma = (float)Math.Round(e / 0.1f) * 0.1f; Update_Gamma(Gamma); }
    public override void Set_Gamma_Minus() { if (Gamma >= 0.6f) { Gamma = GameManager.instance.RoundTo2Decimals(Gamma -= 0.1f); Update_Gamma(Gamma); } }
    public override void Set_Gamma_Plus() { if (Gamma <= 1.4f) { Gamma = GameManager.instance.RoundTo2Decimals(Gamma += 0.1f); Update_Gamma(Gamma); } }

    public void Update_Gamma(float GammaVal)
    {
        // The w component is an offset from neutral: Gamma 1 gives w 0 (no change), and Gamma 1.3
        // gives w 0.3.
        colorGrading.gamma.Override(new Vector4(1, 1, 1, GammaVal-1));

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderGamma(GammaVal);
        }
    }

    public void Set_Preset_01()
    {
        // Resets the fields, then leaves applying them to the base UpdateThemeSettings coroutine.
        GetDefaultSettings();
        StartCoroutine(UpdateThemeSettings());
    }

    public override IEnumerator SetThemeSettings(Dictionary<string, string> setDict)
    {
        // Defaults come first, so any key missing from setDict keeps its default value.
        GetDefaultSettings();

        if (setDict.TryGetValue("ListText_Hue", out string Set_Hue))
            this.ListText_Hue = Convert.ToSingle(Set_Hue, CultureInfo.InvariantCulture);
    
        if (setDict.TryGetValue("ListText_Sat", out string Set_Sat))
            this.ListText_Sat = Convert.ToSingle(Set_Sat, CultureInfo.InvariantCulture);
    
        if (setDict.TryGetValue("ListText_Val", out string Set_Val))
            this.ListText_Val = Convert.ToSingle(Set_Val, CultureInfo.InvariantCulture);
    
        if (setDict.TryGetValue("List_TextOnly", out string Set_TextOnly))
            this.List_TextOnly = Convert.ToBoolean(Set_TextOnly);
    
        if (setDict.TryGetValue("List_ScrollAnimate", out string Set_ScrollAnimate))
            this.List_ScrollAnimate = Convert.ToBoolean(Set_ScrollAnimate);

        if (setDict.TryGetValue("List_ShowBar", out string Set_ShowBar))
            this.List_ShowBar = Convert.ToBoolean(Set_ShowBar);

        if (setDict.TryGetValue("Gamma", out string Set_Gamma))
            Gamma = Convert.ToSingle(Set_Gamma, CultureInfo.InvariantCulture);

        yield return StartCoroutine(ApplyThemeSettings());
    }

    public override Dictionary<string, string> GetThemeSettings()
    {
        // Uses the same seven keys SetThemeSettings reads, so saved settings round-trip.
        Dictionary<string, string> outList = new Dictionary<string, string>();

        outList.Add("ListText_Hue", Convert.ToString(this.ListText_Hue, CultureInfo.InvariantCulture));
        outList.Add("ListText_Sat", Convert.ToString(this.ListText_Sat, CultureInfo.InvariantCulture));
        outList.Add("ListText_Val", Convert.ToString(this.ListText_Val, CultureInfo.InvariantCulture));
        outList.Add("List_TextOnly", Convert.ToString(this.List_TextOnly, CultureInfo.InvariantCulture));
        outList.Add("List_ScrollAnimate", Convert.ToString(this.List_ScrollAnimate, CultureInfo.InvariantCulture));
        outList.Add("List_ShowBar", Convert.ToString(this.List_ShowBar, CultureInfo.InvariantCulture));
        outList.Add("Gamma", Convert.ToString(this.Gamma, CultureInfo.InvariantCulture));

        return outList;
    }

    public void GetDefaultSettings()
    {
        // Sat 0 and Val 1 give white list text. The other defaults are image mode off, scroll
        // animation on, the bar on and neutral gamma.
        ListText_Hue = 0;
        ListText_Sat = 0;
        ListText_Val = 1;
        List_TextOnly = false;
        List_ScrollAnimate = true;
        List_ShowBar = true;
        Gamma = 1;
    }

    public override IEnumerator ApplyThemeSettings()
    {
    	// Waits until the end of the frame before touching the scene.
    	yield return new WaitForEndOfFrame();
    	
        //Colors
        Update_ListText_Color();

        //Update list
        yield return StartCoroutine(Set_TextOnly(List_TextOnly));

        Update_ScrollAnimate_OnOff();
        // Run after the mode switch so the bar state agrees with the List_TextOnly just applied.
        Update_ShowBar_OnOff(List_ShowBar);
        Update_Gamma(Gamma);
    }

    //Change list in text mode
    IEnumerator Set_TextOnly(bool e)
    {
        // The flag is set before UpdateListComponents runs, because that method reads it to pick
        // which item set to restore.
        List_TextOnly = e;
        if (!List_TextOnly && List_ShowBar){
            List_FocusBar.SetActive(true);
        }else{
            List_FocusBar.SetActive(false);
        }

        // The yielded enumerator is what restores the layout and rebuilds the slot tables.
        yield return UpdateListComponents();
        
        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleTextOnly(List_TextOnly);
        }
    }
    
    #endregion

    #region Element functions

    public override void UiElement_Music_Update(GameManager.MusicInfo songInfo)
    {
        if (uiElement_Music == null){
            return;
        }
        
        if (songInfo == null){
            return;
        }

        // Ends any running song tweens first. DOTween's Complete jumps a tween to its end and
        // fires its OnComplete, so an earlier change finishes before this one starts.
        DOTween.Complete("Music_Update_CoverFade");
        DOTween.Complete("Music_Update_Completed");
        DOTween.Complete("Music_Update");

        // Over one second the song text pivot moves to 1 and the cover drops 15 units while fading
        // to transparentWhite; the hidden handler then swaps in the new content.
        Sequence music_Update = DOTween.Sequence().SetId("Music_Update")
        .OnComplete(() => UiElement_Music_Update_hidden(songInfo));

        music_Update.Join(uiElement_Music.rectTransform.DOPivotY(1f, 1f).SetEase(Ease.Linear));
        music_Update.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(-15f, 1f).SetEase(Ease.Linear));
        music_Update.Join(uiElement_AudioCover.DOColor(transparentWhite, 1f).SetEase(Ease.Linear));
        
        music_Update.Play();
    }

    void UiElement_Music_Update_hidden(GameManager.MusicInfo e)
    {
    	// The spectrum shows unless music_source is "None".
    	uiElement_AudioSpectrum.enabled = (PreferencesManager.instance.mgPrefs.music_source != "None");
        uiElement_Music.text = JoinWithSeparator(e.Artist, e.Title);
        uiElement_AudioCover.sprite = e.Cover;

        Sequence tagElementSongInfo = DOTween.Sequence().SetId("Music_Update_Completed")
        .OnComplete(() => UiElement_Music_Update_Completed());

        tagElementSongInfo.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(0f, 1f).SetEase(Ease.Linear));

        // The cover fades back in only when album art is not set to "Never" and the song has a
        // cover; otherwise it stays transparent from the previous sequence.
        if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "Never" && e.Cover != null)
        {
            tagElementSongInfo.Join(uiElement_AudioCover.DOColor(Color.white, 1f).SetEase(Ease.InQuad));
        }

        tagElementSongInfo.Join(uiElement_Music.rectTransform.DOPivotY(0f, 1f).SetEase(Ease.Linear));
        // The 0.5 s delay holds the swapped content hidden briefly before it slides back.
        tagElementSongInfo.SetDelay(0.5f);
        tagElementSongInfo.Play();
    }

    //Hide uiElement_AudioCover
    void UiElement_Music_Update_Completed()
    {
        // Only the "5sec" album art setting fades the cover out again, five seconds after it has
        // shown.
        if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "5sec")
            return;

        Sequence tagElementSongInfo = DOTween.Sequence().SetId("Music_Update_CoverFade");
        tagElementSongInfo.Join(uiElement_AudioCover.DOColor(transparentWhite, 1f).SetEase(Ease.Linear));
        
        tagElementSongInfo.SetDelay(5);
        tagElementSongInfo.Play();
    }

    //Snap image update
    public override IEnumerator UiElement_Snap_UpdtCoroutine(string s)
    {
        // The 0.25 s wait happens before any loading. On a null path or a failed load, NoSnap is
        // used instead of pixelTextureA.
        yield return new WaitForSeconds(0.25f);

        bool fallback = false;
        if (s == null){
            fallback = true;
        }else if (LoadImageFromFile(s, pixelTextureA) == false){
            fallback = true;
        }

        float imgsize_x = 1f, imgsize_y = 1f, imgpos_x = 0f, imgpos_y = 0f;
        float w, h;

        //Set offsets and scale according to image size and aspect ratio
        if (fallback){
            // Each side is divided by a fixed factor for the screen material; the loaded image and
            // NoSnap use different factors.
            w = (float)NoSnap.width / 0.625f;
            h = (float)NoSnap.height / 0.516f;
        }else{
            w = (float)pixelTextureA.width / 4.45f;
            h = (float)pixelTextureA.height / 4.45f;
        }

        // The larger side keeps scale 1. The other side's scale is the ratio, and it is offset by
        // half the excess so the image stays centred. E.g. a loaded 890x445 image gives w 200 and
        // h 100, so scale y is 2 and offset y is -0.5.
        if (h > w){
            imgsize_x = h / w;
            imgpos_x = (1f - imgsize_x) / 2f;
        }else{
            imgsize_y = w / h;
            imgpos_y = (1f - imgsize_y) / 2f;
        }

        if (fallback){
            Screen_Mat.SetTexture("_MainTex", NoSnap);
        }else{
            Screen_Mat.SetTexture("_MainTex", pixelTextureA);
        }

        Screen_Mat.SetTextureScale("_MainTex", new Vector2(imgsize_x, imgsize_y));
        Screen_Mat.SetTextureOffset("_MainTex", new Vector2(imgpos_x, imgpos_y));
    }

    //Song image update
    public override IEnumerator UiElement_Cover_UpdtCoroutine(string coverpath)
    {
        // On an empty path or a failed load, NoCover replaces placeholderTextureA.
        yield return new WaitForSeconds(0.25f);

        bool fallback = false;
        if (string.IsNullOrEmpty(coverpath)){
            fallback = true;
        }else if (LoadImageFromFile(coverpath, placeholderTextureA) == false){
            fallback = true;
        }

        float imgsize_x = 1f, imgsize_y = 1f, imgpos_x = 0f, imgpos_y = 0f;
        float w, h;

        //Set offsets and scale according to image size and aspect ratio
        if (fallback){
            w = (float)NoCover.width / 4.08f;
            h = (float)NoCover.height / 1.12f;
        }else{
            w = (float)placeholderTextureA.width / 4.08f;
            h = (float)placeholderTextureA.height / 1.12f;
        }

        // Unlike the snapshot, the shorter relative side is scaled down. E.g. a 408x224 image
        // gives w 100 and h 200, so scale y is 0.5 and offset y is 0.25, centring the image.
        if (h > w){
            imgsize_y = w / h;
            imgpos_y = (1f - imgsize_y) / 2f;
        }else{
            imgsize_x = h / w;
            imgpos_x = (1f - imgsize_x) / 2f;
        }

        if (fallback){
            Marquee_Mat.SetTexture("_MainTex", NoCover);
        }else{
            Marquee_Mat.SetTexture("_MainTex", placeholderTextureA);
        }

        Marquee_Mat.SetTextureScale("_MainTex", new Vector2(imgsize_x, imgsize_y));
        Marquee_Mat.SetTextureOffset("_MainTex", new Vector2(imgpos_x, imgpos_y));
    }

    //Preview video update
    public override IEnumerator UiElement_Vid_UpdtCoroutine(string s)
    {
        // Stops playback, clears the render target and sets blend 0 so no old frame shows while
        // the next clip loads.
        uiElement_VideoPlayer.Stop();
        uiElement_VideoPlayer.targetTexture.Release();
        Video_Mat.SetFloat("_Blend", 0);
        
        // With music fading enabled, clears the faded state and sets music volume 1 again while no
        // preview plays.
        if (PreferencesManager.instance.mgPrefs.fade_music) {
            AudioManager.instance.backmusicIsFaded = false;
            AudioManager.instance.setMusicVolumeSmoothly(1);
        }
        
        if (endVideoPreview != null){
            StopCoroutine(endVideoPreview);
        }
        
        yield return new WaitForSeconds(0.25f);

        // Nothing is prepared for a null or missing file, so the preview stays hidden. Otherwise
        // OnVideoPreparationDone starts playback once preparation completes.
        if (s != null && File.Exists(s)) {
            uiElement_VideoPlayer.url = s;
            uiElement_VideoPlayer.Prepare();
        }
    }

    //Play preview 
    void OnVideoPreparationDone(VideoPlayer source)
    {
        // Called through the prepareCompleted event registered in Start. Its coroutine handle is
        // stored so the next update can stop the fade.
        source.Play();
        endVideoPreview = StartCoroutine(FadeInVideoMaterial());
        if (PreferencesManager.instance.mgPrefs.fade_music) {
            AudioManager.instance.backmusicIsFaded = true;
            AudioManager.instance.setMusicVolumeSmoothly(1);
        }
    }

    //Fade in video
    IEnumerator FadeInVideoMaterial()
    {
        yield return new WaitForSeconds(0.5f);

        // After a 0.5 s pause, t grows by deltaTime / 1.5 each frame; at 60 fps that is about
        // 0.011 per frame, about 90 frames. t can overshoot 1, so the blend is set to exactly 1 at
        // the end.
        float SourceBlend = 0, TargetBlend = 1, TimeToFade = 1.5f, t = 0;
        while (t < 1)
        {
            yield return null;
            t += Time.deltaTime / TimeToFade;
            Video_Mat.SetFloat("_Blend",  Mathf.Lerp(SourceBlend, TargetBlend, t));
        }
        Video_Mat.SetFloat("_Blend",  TargetBlend);
    }

    //List scroll update
    public override void UiElement_Scroll(bool direction, GameManager.ListUpdateData e)
    {
        // Fills the item in the first slot (true) or the last slot (false) with entry 0 of e, then
        // rotates the slot mapping and tweens each item to its new slot's target. E.g. [0,1,2,3,4]
        // with true: item 0 gets the data, then the list becomes [4,0,1,2,3], so item 4 tweens to
        // slot 0 and item 0 to slot 1. With false: item 4 gets the data and the list becomes
        // [1,2,3,4,0].
        int ScrollFirst,ScrollLast;

        if (direction == true)
        {
            ScrollFirst = 0;
            ScrollLast = indexList.Count - 1;
        }
        else
        {
            ScrollFirst = indexList.Count - 1;
            ScrollLast = 0;
        }

        List_Update(activeListItems2[indexList[ScrollFirst]], e.Logos[0], e.Titles[0], e.FileNames[0], listItemStates[ScrollFirst].Alpha);

        //List swap items
        if (direction == true)
        {
            int temp = indexList[ScrollLast];
            indexList.RemoveAt(ScrollLast);
            indexList.Insert(0, temp);
        }
        else
        {
            int temp = indexList[ScrollLast];
            indexList.RemoveAt(ScrollLast);
            indexList.Add(temp);
        }

        // A zero duration makes the tweens snap straight to their targets.
        float ScrollTime = List_ScrollAnimate ? 0.175f : 0;

        // Completes the previous scroll so each item starts from its final target rather than
        // partway through a move.
        DOTween.Complete("listSequence");
        Sequence listSequence = DOTween.Sequence().SetId("listSequence");

        //For animating list scroll to specific transforms
        for (int i = 0; i < activeListItems2.Length; i++) {
            listSequence.Join(activeListItems2[indexList[i]].transform.DOLocalMove(listItemStates[i].LocalPosition, ScrollTime).SetEase(Ease.Linear));
            listSequence.Join(activeListItems2[indexList[i]].transform.DOScale(listItemStates[i].LocalScale, ScrollTime).SetEase(Ease.Linear));
            listSequence.Join(activeListItems2[indexList[i]].GetComponent<RawImage>().DOFade(listItemStates[i].Alpha, ScrollTime).SetEase(Ease.Linear));
        }

        listSequence.Play();
    }

    //List update
    public override void UiElement_ListUpdate(GameManager.ListUpdateData e)
    {
        // Entry i goes to slot i+1, so slot 0 is never filled here. FileNames may hold at most one
        // fewer entry than there are items, or the slot index runs past indexList.
        for (int i = 0; i < e.FileNames.GetLength(0); i++)
        {
            List_Update(activeListItems2[indexList[i+1]], e.Logos[i], e.Titles[i], e.FileNames[i], listItemStates[i+1].Alpha);
        }
    }

    /// <summary>
    /// A null coverpath hides the item. Text entries are rendered from coverpath and tinted with
    /// the list HSV; image entries show a png untinted. Both keep the slot alpha passed in.
    /// </summary>
    void List_Update(GameObject t, string n, string coverpath, string a, float Alpha)
    {
        RawImage listItem_RawImage = t.GetComponent<RawImage>();

        if(coverpath == null){
            listItem_RawImage.enabled = false;
            return;
        }
        listItem_RawImage.enabled = true;

        // Short-circuiting means the png {n}/{a}.png is tried only when List_TextOnly is true and
        // n is non-null; any other case falls back to text.
        if (List_TextOnly == false || n == null || LoadImageFromFile($"{n}{Path.DirectorySeparatorChar}{a}.png", (Texture2D)listItem_RawImage.texture) == false)
        {
            listItem_RawImage.texture = GenerateTextImage(coverpath, (Texture2D)listItem_RawImage.texture);
            listItem_RawImage.color = Color.HSVToRGB(ListText_Hue, ListText_Sat, ListText_Val);
            
            Color alpha = listItem_RawImage.color;
            alpha.a = Alpha;
            listItem_RawImage.color = alpha;
        }
        else
        {
            listItem_RawImage.color = Color.white;

            Color alpha = listItem_RawImage.color;
            alpha.a = Alpha;
            listItem_RawImage.color = alpha;
        }

        float sizeWidth = 0f;
        float sizeHeight = 0f;
        // Height is set to the setting height and width follows the aspect, capped at the setting
        // width. E.g. 800x200 (aspect 4) with height 100 and width 300: width 400 is capped to
        // 300, and height becomes 75.
        float aspect = (float)listItem_RawImage.texture.width / (float)listItem_RawImage.texture.height;
        sizeHeight = currentListSetting.textureHeight;
        sizeWidth = sizeHeight * aspect;
        if (sizeWidth > currentListSetting.textureWidth)
        {
            sizeWidth = currentListSetting.textureWidth;
            sizeHeight = sizeWidth / aspect;
        }

        t.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeWidth, sizeHeight);
    }

    public override GameManager.ListSettings UiElement_GetListFormat()
    {
        // With nine active items, ColumnCount is 7 and Margin is (9 - 3) / 2 = 3 by integer
        // division.
        return new GameManager.ListSettings
        {
            VerticalList = verticalOrientation,
            Margin = (activeListItems2.Length - 2 - 1) / 2,
            ColumnCount = activeListItems2.Length - 2,
            TextureHeight = currentListSetting.textureHeight,
            TextureWidth = currentListSetting.textureWidth,
            FontPath = currentListSetting.textFont,
            FontSize = currentListSetting.textSize
        };
    }

    #endregion
}
