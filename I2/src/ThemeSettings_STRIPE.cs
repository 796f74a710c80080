/*
 * Drives a theme whose game list is a strip of reusable item objects. Start records each item's
 * authored layout, and InitListItems restores those layouts for the current text or image mode.
 * Scrolling rotates indexList and tweens the items into the recorded slot layouts, while
 * SetListItem fills each slot with a cover, a logo or generated title text. Colour, toggle, delay,
 * gamma and LUT choices live in private fields: each Set_ handler changes one field, pushes it to
 * the scene and, while Theme_Panel is active, mirrors it to panelScript. GetThemeSettings and
 * SetThemeSettings turn these fields into string pairs and back, and ApplyThemeSettings replays
 * every update step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Linq;
using System.Globalization;
using TMPro;
using UnityEngine.Video;
using DG.Tweening;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using AmazingAssets.TextureAdjustments;
using System;

/// <summary>
/// Reads inherited members such as listItems_Text, listItems_Image, activeListItems2, indexList,
/// colorGrading and Theme_Panel, which this class uses but does not declare.
/// </summary>
public class ThemeSettings_STRIPE : ThemeSettings
{

    #region - INSPECTOR -

    [Header("Custom panel script")]
    public PanelSettings_STRIPE panelScript;

    [Header("Custom theme elements")]
    public RawImage screenshotImage;
    public RawImage movieImage;
    /// <summary>
    /// The height of the content rect minus the height of this viewport sets the scroll speed in
    /// OverviewScroll.
    /// </summary>
    public ScrollRect Overview_ScrollRect;
    public RectTransform Overview_RectTransform;
    public GameObject Background;
    /// <summary>
    /// MaskLeft and MaskRight always receive the same colour from UpdateListMask.
    /// </summary>
    public GameObject MaskLeft;
    public GameObject MaskRight;
    /// <summary>
    /// Faded out on every list change and faded back in by InterfaceFade after infoViewDelay.
    /// </summary>
    public CanvasGroup InterfaceCanvasGroup;


    #endregion

    #region - PRIVATE VARIABLES -

    /// <summary>
    /// Target layouts per display slot: entry i is where the item named by indexList[i] animates to
    /// after a scroll.
    /// </summary>
    private List<ListItemSnapshot> activeSnapshots = new List<ListItemSnapshot>();
    /// <summary>
    /// Captured once in Start and restored by InitListItems, so a mode switch undoes wherever
    /// earlier scroll tweens left the items.
    /// </summary>
    private List<ListItemSnapshot> textItemSnapshots = new List<ListItemSnapshot>();
    private List<ListItemSnapshot> imageItemSnapshots = new List<ListItemSnapshot>();
    private Texture2D placeholderTexture;

    /// <summary>
    /// Handles are kept so a new request can stop the pending coroutine before starting another.
    /// </summary>
    private Coroutine movieCrossfadeCoroutine;
    private Coroutine overviewTextCoroutine;
    private Coroutine interfaceFadeCoroutine;
    private Coroutine overviewScrollCoroutine;

    /// <summary>
    /// HSV components in the 0..1 range used by Color.HSVToRGB; hue moves in 0.02 steps,
    /// saturation, value and alpha in 0.04 steps.
    /// </summary>
    private float backgroundHue;
    private float backgroundSat;
    private float backgroundVal;
    private float listTextHue;
    private float listTextSat;
    private float listTextVal;
    private float listStripeHue;
    private float listStripeSat;
    private float listStripeVal;
    private float listMaskHue;
    private float listMaskSat;
    private float listMaskVal;
    private float listMaskAlpha;
    /// <summary>
    /// When false, every item shows generated title text instead of loaded images; saved under the
    /// key List_TextOnly.
    /// </summary>
    private bool useImage;
    private bool fillSpace;
    private bool smartBackground;
    private bool scrollAnimate;
    /// <summary>
    /// Seconds before the interface fades in and the screenshot loads; the movie crossfade waits
    /// this plus 0.5.
    /// </summary>
    private float infoViewDelay;
    /// <summary>
    /// Sent to colour grading as value - 1, so 1 means no gamma offset.
    /// </summary>
    private float gammaValue;
    /// <summary>
    /// LUT file name under Assets/Bitmaps/Luts without its extension, or the literal none to clear
    /// the LUT.
    /// </summary>
    private string lutName;

    /// <summary>
    /// Seconds the overview text rests at the top and at the bottom of each scroll pass.
    /// </summary>
    private float overviewScrollPause = 12f;

    /// <summary>
    /// The three values the scroll tweens animate per item: position, cover alpha and background
    /// rect size.
    /// </summary>
    private class ListItemSnapshot
    {
        public Vector3 LocalPosition;
        public float CoverAlpha;
        public Vector2 BackgroundSize;
    }

    #endregion


    #region - MONOBEHAVIOUR -

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();

        // Captures each text-mode item's layout before any tween moves it; InitListItems indexes
        // textItemSnapshots in step with listItems_Text.
        for (int i = 0; i < listItems_Text.Length; i++)
        {
            GameObject get = listItems_Text[i];

            textItemSnapshots.Add(new ListItemSnapshot
            {
                LocalPosition = get.transform.localPosition,
                CoverAlpha = get.GetComponent<ListItem_Stripe_Object>().GetCoverAlpha(),
                BackgroundSize = get.GetComponent<ListItem_Stripe_Object>().GetBackgroundSize()
            });
        }

        for (int i = 0; i < listItems_Image.Length; i++)
        {
            GameObject get = listItems_Image[i];

            imageItemSnapshots.Add(new ListItemSnapshot
            {
                LocalPosition = get.transform.localPosition,
                CoverAlpha = get.GetComponent<ListItem_Stripe_Object>().GetCoverAlpha(),
                BackgroundSize = get.GetComponent<ListItem_Stripe_Object>().GetBackgroundSize()
            });
        }

        // Playback starts only from OnVideoPrepared, after UiElement_Vid_UpdtCoroutine calls
        // Prepare.
        uiElement_VideoPlayer.prepareCompleted += OnVideoPrepared;

        placeholderTexture = new Texture2D(1, 1, TextureFormat.RGB565, false);
    }

    #endregion


    #region - COROUTINES -

    /// <summary>
    /// Rebuilds the slot set for the current mode. It restores the authored layouts, gives every
    /// cover and logo a pooled texture, resets indexList to the identity order and records the
    /// restored layouts as scroll targets.
    /// </summary>
    private IEnumerator InitListItems()
    {
        // The releases run before the loop below takes new pooled textures for each cover and
        // logo.
        ReleasePooledTextures();
        ReleasePooledMaterials();

        if (!useImage)
        {
            for (int i = 0; i < listItems_Text.Length; i++)
            {
                // Restoring here means activeSnapshots below records the authored layout, not the
                // position of the last scroll.
                listItems_Text[i].transform.localPosition = textItemSnapshots[i].LocalPosition;
                listItems_Text[i].GetComponent<ListItem_Stripe_Object>().SetCoverAlpha(textItemSnapshots[i].CoverAlpha);
                listItems_Text[i].GetComponent<ListItem_Stripe_Object>().SetBackgroundSize(textItemSnapshots[i].BackgroundSize);
            }

            // Scrolling and UiElement_GetListFormat both read activeListItems2 and
            // currentListSetting, so the two switch together.
            activeListItems2 = listItems_Text;
            currentListSetting = textModeSettings;
        }
        else
        {
            for (int i = 0; i < listItems_Image.Length; i++)
            {
                listItems_Image[i].transform.localPosition = imageItemSnapshots[i].LocalPosition;
                listItems_Image[i].GetComponent<ListItem_Stripe_Object>().SetCoverAlpha(imageItemSnapshots[i].CoverAlpha);
                listItems_Image[i].GetComponent<ListItem_Stripe_Object>().SetBackgroundSize(imageItemSnapshots[i].BackgroundSize);
            }

            activeListItems2 = listItems_Image;
            currentListSetting = imageModeSettings;
        }

        // indexList maps display slot to item index and starts as the identity, for example
        // 0,1,2,3,4 for five items.
        indexList = new List<int>();
        activeSnapshots = new List<ListItemSnapshot>();

        for (int i = 0; i < activeListItems2.Length; i++)
        {
            GameObject cover = activeListItems2[i].GetComponent<ListItem_Stripe_Object>().GetCover();
            GameObject logo = activeListItems2[i].GetComponent<ListItem_Stripe_Object>().GetLogo();

            // Each item gets two separate textures, so SetListItem can load covers and logos into
            // them in place.
            Texture2D coverBlank = GetPooledTexture();
            Texture2D logoBlank = GetPooledTexture();

            cover.GetComponent<RawImage>().texture = coverBlank;
            logo.GetComponent<RawImage>().texture = logoBlank;

            indexList.Add(i);
            activeSnapshots.Add(new ListItemSnapshot
            {
                LocalPosition = activeListItems2[i].transform.localPosition,
                CoverAlpha = activeListItems2[i].GetComponent<ListItem_Stripe_Object>().GetCoverAlpha(),
                BackgroundSize = activeListItems2[i].GetComponent<ListItem_Stripe_Object>().GetBackgroundSize()
            });
        }

        // Yields once so SetUseImage can wait on this method with yield return.
        yield return null;
    }

    /// <summary>
    /// Stops the running scroll, waits a quarter second, then shows the text and starts a new
    /// scroll loop; null shows -- and leaves scrolling stopped.
    /// </summary>
    private IEnumerator OverviewText(string s)
    {
        if (overviewScrollCoroutine != null)
        {
            StopCoroutine(overviewScrollCoroutine);
        }

        yield return new WaitForSeconds(.25f);

        if (s != null)
        {
            uiElement_Overview.text = s;
            overviewScrollCoroutine = StartCoroutine(OverviewScroll(overviewScrollPause));
        }
        else uiElement_Overview.text = "--";

    }

    /// <summary>
    /// The tween id interfaceFade lets RestartInterfaceFade kill this fade-in if the list changes
    /// again.
    /// </summary>
    private IEnumerator InterfaceFade()
    {

        yield return new WaitForSeconds(infoViewDelay);

        InterfaceCanvasGroup.DOFade(1f, 1.5f).SetId("interfaceFade");
    }

    /// <summary>
    /// Starts half a second after the info delay so the screenshot has appeared first.
    /// </summary>
    private IEnumerator MovieCrossfade()
    {
        yield return new WaitForSeconds(infoViewDelay + 0.5f);

        // Killing the previous sequence keeps two crossfades from driving the same images at once.
        DOTween.Kill("SnapMovieSequence");
        Sequence fadeSequence = DOTween.Sequence();
        fadeSequence.SetId("SnapMovieSequence");

        fadeSequence.Join(screenshotImage.DOFade(0f, 1.5f).SetEase(Ease.Linear));
        fadeSequence.Join(movieImage.DOFade(1f, 1.5f).SetEase(Ease.Linear));
        fadeSequence.Play();
    }

    #endregion


    #region - BackgroundRGB -

    public void Set_Background_H(float value)
    {
        // Snaps slider input to the nearest 0.02 step; 0.513 / 0.02 = 25.65 rounds to 26, giving
        // 0.52.
        backgroundHue = Mathf.Round(value / 0.02f) * 0.02f;
        UpdateBackground();
    }

    public void Set_Background_H_Minus()
    {
        // The guard keeps the value at or above 0; at 0.01 no step is taken.
        if (backgroundHue >= 0.02f)
        {
            backgroundHue = GameManager.instance.RoundTo2Decimals(backgroundHue - 0.02f);
        }
        UpdateBackground();
    }

    public void Set_Background_H_Plus()
    {
        // Steps only while at or below 0.98, so the largest result is 1.0.
        if (backgroundHue <= 0.98f)
        {
            backgroundHue = GameManager.instance.RoundTo2Decimals(backgroundHue + 0.02f);
        }

        UpdateBackground();
    }


    public void Set_Background_S(float value)
    {
        // Saturation and value use 0.04 steps; 0.61 / 0.04 = 15.25 rounds to 15, giving 0.6.
        backgroundSat = Mathf.Round(value / 0.04f) * 0.04f;
        UpdateBackground();
    }

    public void Set_Background_S_Minus()
    {
        if (backgroundSat >= 0.04f)
        {
            backgroundSat = GameManager.instance.RoundTo2Decimals(backgroundSat - 0.04f);
        }
        UpdateBackground();
    }

    public void Set_Background_S_Plus()
    {
        if (backgroundSat <= 0.96f)
        {
            backgroundSat = GameManager.instance.RoundTo2Decimals(backgroundSat + 0.04f);
        }
        UpdateBackground();
    }


    public void Set_Background_V(float value)
    {
        backgroundVal = Mathf.Round(value / 0.04f) * 0.04f;
        UpdateBackground();
    }

    public void Set_Background_V_Minus()
    {
        if (backgroundVal >= 0.04f)
        {
            backgroundVal = GameManager.instance.RoundTo2Decimals(backgroundVal - 0.04f);
        }
        UpdateBackground();
    }

    public void Set_Background_V_Plus()
    {
        if (backgroundVal <= 0.96f)
        {
            backgroundVal = GameManager.instance.RoundTo2Decimals(backgroundVal + 0.04f);
        }
        UpdateBackground();
    }

    #endregion


    #region - Panel -

    /// <summary>
    /// UpdateListFormat is invoked right after the coroutine starts, not after it finishes.
    /// </summary>
    public void Set_UseImage_OnOff(bool value)
    {
        StartCoroutine(SetUseImage(value));

        //CALL FOR LIST FORMAT UPDATE
        UpdateListFormat.Invoke();
    }

    public void Set_FillSpace_OnOff(bool value)
    {
        fillSpace = value;
        // fillSpace is read only inside SetListItem, so covers change once the list is refilled
        // after the format update.
        UpdateFillSpace();

        //CALL FOR LIST FORMAT UPDATE
        UpdateListFormat.Invoke();
    }

    public void Set_SmartBackground_OnOff(bool value)
    {
        smartBackground = value;
        // smartBackground is also read only in SetListItem, when each item's background colour is
        // chosen.
        UpdateSmartBackground();

        //CALL FOR LIST FORMAT UPDATE
        UpdateListFormat.Invoke();
    }

    public void Set_ScrollAnimate_OnOff(bool value)
    {
        // Read on the next scroll to pick the tween duration, so no list refresh is requested.
        scrollAnimate = value;
        UpdateScrollAnimate();
    }


    public void Set_ListText_H(float value)
    {
        listTextHue = Mathf.Round(value / 0.02f) * 0.02f;
        // The text colour is applied in SetListItem, so ApplyListText also requests a list format
        // update.
        ApplyListText();
    }

    public void Set_ListText_H_Minus()
    {
        if (listTextHue >= 0.02f)
        {
            listTextHue = GameManager.instance.RoundTo2Decimals(listTextHue - 0.02f);
        }
        ApplyListText();
    }

    public void Set_ListText_H_Plus()
    {
        if (listTextHue <= 0.98f)
        {
            listTextHue = GameManager.instance.RoundTo2Decimals(listTextHue + 0.02f);
        }
        ApplyListText();
    }


    public void Set_ListText_S(float value)
    {
        listTextSat = Mathf.Round(value / 0.04f) * 0.04f;
        ApplyListText();
    }

    public void Set_ListText_S_Minus()
    {
        if (listTextSat >= 0.04f)
        {
            listTextSat = GameManager.instance.RoundTo2Decimals(listTextSat - 0.04f);
        }
        ApplyListText();
    }

    public void Set_ListText_S_Plus()
    {
        if (listTextSat <= 0.96f)
        {
            listTextSat = GameManager.instance.RoundTo2Decimals(listTextSat + 0.04f);
        }
        ApplyListText();
    }


    public void Set_ListText_V(float value)
    {
        listTextVal = Mathf.Round(value / 0.04f) * 0.04f;
        ApplyListText();
    }

    public void Set_ListText_V_Minus()
    {
        if (listTextVal >= 0.04f)
        {
            listTextVal = GameManager.instance.RoundTo2Decimals(listTextVal - 0.04f);
        }
        ApplyListText();
    }

    public void Set_ListText_V_Plus()
    {
        if (listTextVal <= 0.96f)
        {
            listTextVal = GameManager.instance.RoundTo2Decimals(listTextVal + 0.04f);
        }
        ApplyListText();
    }


    public void Set_ListStripe_H(float value)
    {
        listStripeHue = Mathf.Round(value / 0.02f) * 0.02f;
        // The stripe colour is used in SetListItem when smartBackground is off, hence the list
        // update in ApplyListStripe.
        ApplyListStripe();
    }

    public void Set_ListStripe_H_Minus()
    {
        if (listStripeHue >= 0.02f)
        {
            listStripeHue = GameManager.instance.RoundTo2Decimals(listStripeHue - 0.02f);
        }
        ApplyListStripe();
    }

    public void Set_ListStripe_H_Plus()
    {
        if (listStripeHue <= 0.98f)
        {
            listStripeHue = GameManager.instance.RoundTo2Decimals(listStripeHue + 0.02f);
        }
        ApplyListStripe();
    }


    public void Set_ListStripe_S(float value)
    {
        listStripeSat = Mathf.Round(value / 0.04f) * 0.04f;
        ApplyListStripe();
    }

    public void Set_ListStripe_S_Minus()
    {
        if (listStripeSat >= 0.04f)
        {
            listStripeSat = GameManager.instance.RoundTo2Decimals(listStripeSat - 0.04f);
        }
        ApplyListStripe();
    }

    public void Set_ListStripe_S_Plus()
    {
        if (listStripeSat <= 0.96f)
        {
            listStripeSat = GameManager.instance.RoundTo2Decimals(listStripeSat + 0.04f);
        }
        ApplyListStripe();
    }


    public void Set_ListStripe_V(float value)
    {
        listStripeVal = Mathf.Round(value / 0.04f) * 0.04f;
        ApplyListStripe();
    }

    public void Set_ListStripe_V_Minus()
    {
        if (listStripeVal >= 0.04f)
        {
            listStripeVal = GameManager.instance.RoundTo2Decimals(listStripeVal - 0.04f);
        }
        ApplyListStripe();
    }

    public void Set_ListStripe_V_Plus()
    {
        if (listStripeVal <= 0.96f)
        {
            listStripeVal = GameManager.instance.RoundTo2Decimals(listStripeVal + 0.04f);
        }
        ApplyListStripe();
    }


    public void Set_ListMask_H(float value)
    {
        listMaskHue = Mathf.Round(value / 0.02f) * 0.02f;
        // The mask colour goes straight onto the mask images, so no list update is needed.
        UpdateListMask();
    }

    public void Set_ListMask_H_Minus()
    {
        if (listMaskHue >= 0.02f)
        {
            listMaskHue = GameManager.instance.RoundTo2Decimals(listMaskHue - 0.02f);
        }
        UpdateListMask();
    }

    public void Set_ListMask_H_Plus()
    {
        if (listMaskHue <= 0.98f)
        {
            listMaskHue = GameManager.instance.RoundTo2Decimals(listMaskHue + 0.02f);
        }
        UpdateListMask();
    }


    public void Set_ListMask_S(float value)
    {
        listMaskSat = Mathf.Round(value / 0.04f) * 0.04f;
        UpdateListMask();
    }

    public void Set_ListMask_S_Minus()
    {
        if (listMaskSat >= 0.04f)
        {
            listMaskSat = GameManager.instance.RoundTo2Decimals(listMaskSat - 0.04f);
        }
        UpdateListMask();
    }

    public void Set_ListMask_S_Plus()
    {
        if (listMaskSat <= 0.96f)
        {
            listMaskSat = GameManager.instance.RoundTo2Decimals(listMaskSat + 0.04f);
        }
        UpdateListMask();
    }


    public void Set_ListMask_V(float value)
    {
        listMaskVal = Mathf.Round(value / 0.04f) * 0.04f;
        UpdateListMask();
    }

    public void Set_ListMask_V_Minus()
    {
        if (listMaskVal >= 0.04f)
        {
            listMaskVal = GameManager.instance.RoundTo2Decimals(listMaskVal - 0.04f);
        }
        UpdateListMask();
    }

    public void Set_ListMask_V_Plus()
    {
        if (listMaskVal <= 0.96f)
        {
            listMaskVal = GameManager.instance.RoundTo2Decimals(listMaskVal + 0.04f);
        }
        UpdateListMask();
    }


    public void Set_ListMask_A(float value)
    {
        listMaskAlpha = Mathf.Round(value / 0.04f) * 0.04f;
        // Alpha uses the same 0.04 grid, so 0.7 / 0.04 = 17.5 rounds to the even 18, giving 0.72.
        UpdateListMask();
    }

    public void Set_ListMask_A_Minus()
    {
        if (listMaskAlpha >= 0.04f)
        {
            listMaskAlpha = GameManager.instance.RoundTo2Decimals(listMaskAlpha - 0.04f);
        }
        UpdateListMask();
    }

    public void Set_ListMask_A_Plus()
    {
        if (listMaskAlpha <= 0.96f)
        {
            listMaskAlpha = GameManager.instance.RoundTo2Decimals(listMaskAlpha + 0.04f);
        }
        UpdateListMask();

    }


    public void Set_InfoviewDelay(float value)
    {
        // Snaps to 0.25 s steps; 1.1 / 0.25 = 4.4 rounds to 4, giving 1.0.
        infoViewDelay = Mathf.Round(value / 0.25f) * 0.25f;
        UpdateInfoViewDelay(infoViewDelay);

    }

    public void Set_InfoviewDelay_Minus()
    {
        // Adds 0.25 while the delay is at most 2.5, so the largest result is 2.75.
        if (infoViewDelay <= 2.5f)
        {
            infoViewDelay = GameManager.instance.RoundTo2Decimals(infoViewDelay + 0.25f);
            UpdateInfoViewDelay(infoViewDelay);
        }
    }

    public void Set_InfoviewDelay_Plus()
    {
        // Subtracts 0.25 while the delay is at least 0.5, so the smallest result is 0.25.
        if (infoViewDelay >= 0.5f)
        {
            infoViewDelay = GameManager.instance.RoundTo2Decimals(infoViewDelay - 0.25f);
            UpdateInfoViewDelay(infoViewDelay);
        }
    }

    public void Set_Gamma(float value)
    {
        // Snaps to 0.1 steps; 0.83 becomes 0.8.
        gammaValue = Mathf.Round(value / 0.1f) * 0.1f;
        UpdateGamma(gammaValue);
    }

    public override void Set_Gamma_Minus()
    {
        // Steps down while the value is at least 0.6, so the lowest result is 0.5.
        if (gammaValue >= 0.6f)
        {
            gammaValue = GameManager.instance.RoundTo2Decimals(gammaValue - 0.1f);
            UpdateGamma(gammaValue);
        }
    }

    public override void Set_Gamma_Plus()
    {
        // Steps up while the value is at most 1.4, so the highest result is 1.5.
        if (gammaValue <= 1.4f)
        {
            gammaValue = GameManager.instance.RoundTo2Decimals(gammaValue + 0.1f);
            UpdateGamma(gammaValue);
        }
    }

    public void Set_Lut_Select()
    {
        PanelManager.instance.openPanel("VisualEffects");
    }

    public override void Set_LUT(string s)
    {
        // Choosing a LUT also resets gamma to the neutral 1.
        lutName = s;
        UpdateLut(lutName);
        gammaValue = 1f;
        UpdateGamma(gammaValue);
    }

    public void Set_Preset_01()
    {
        // Uses the same values as the defaults.
        GetDefaultSettings();

        StartCoroutine(UpdateThemeSettings());
    }

    public void Set_Preset_02()
    {
        // Each preset writes every settings field, so nothing from the previous theme carries
        // over.
        backgroundHue = 1;
        backgroundSat = 0;
        backgroundVal = 1;
        listTextHue = 0.08f;
        listTextSat = 1;
        listTextVal = 1;
        listStripeHue = 0.62f;
        listStripeSat = 0.52f;
        listStripeVal = 0.44f;
        listMaskHue = 0.58f;
        listMaskSat = 0.6f;
        listMaskVal = 0.4f;
        listMaskAlpha = 0.68f;

        useImage = true;
        fillSpace = true;
        smartBackground = true;
        scrollAnimate = true;
        infoViewDelay = 1;
        gammaValue = 1;
        lutName = "none";

        StartCoroutine(UpdateThemeSettings());
    }

    public void Set_Preset_03()
    {
        backgroundHue = 1;
        backgroundSat = 1;
        backgroundVal = 0;
        listTextHue = 0.14f;
        listTextSat = 0;
        listTextVal = 1;
        listStripeHue = 1;
        listStripeSat = 0;
        listStripeVal = 0;
        listMaskHue = 0.86f;
        listMaskSat = 0.76f;
        listMaskVal = 0.32f;
        listMaskAlpha = 0.64f;

        useImage = true;
        fillSpace = true;
        smartBackground = true;
        scrollAnimate = true;
        infoViewDelay = 1;
        gammaValue = 1;
        lutName = "none";

        StartCoroutine(UpdateThemeSettings());
    }

    public void Set_Preset_04()
    {
        backgroundHue = 1;
        backgroundSat = 1;
        backgroundVal = 0;
        listTextHue = 0;
        listTextSat = 0;
        listTextVal = 1;
        listStripeHue = 0.64f;
        listStripeSat = 0.36f;
        listStripeVal = 0.24f;
        listMaskHue = 0.62f;
        listMaskSat = 0;
        listMaskVal = 0;
        listMaskAlpha = 0;

        useImage = true;
        fillSpace = true;
        smartBackground = true;
        scrollAnimate = true;
        infoViewDelay = 1;
        gammaValue = 0.8f;
        lutName = "Sandywestern";

        StartCoroutine(UpdateThemeSettings());
    }

    #endregion


    #region - UPDATE METHOD -

    private void UpdateBackground()
    {
        // HSVToRGB turns the stored components into the opaque RGB colour for the background
        // image.
        Background.GetComponent<RawImage>().color = Color.HSVToRGB(backgroundHue, backgroundSat, backgroundVal);

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderBackground(new Vector3(backgroundHue, backgroundSat, backgroundVal));
            // The panel gradients span the current colour from S=0 to S=1 and from V=0 to V=1.
            panelScript.update_Background_MaterialSat(new Vector3(backgroundHue, 0, backgroundVal), new Vector3(backgroundHue, 1, backgroundVal));
            panelScript.update_Background_MaterialVal(new Vector3(backgroundHue, backgroundSat, 0), new Vector3(backgroundHue, backgroundSat, 1));
        }
    }

    private void UpdateListMask()
    {
        Color rgb = Color.HSVToRGB(listMaskHue, listMaskSat, listMaskVal);
        // Alpha is set after conversion, because HSVToRGB returns an opaque colour.
        rgb.a = listMaskAlpha;
        MaskLeft.GetComponent<RawImage>().color = rgb;
        MaskRight.GetComponent<RawImage>().color = rgb;

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderListMask(new Vector4(listMaskHue, listMaskSat, listMaskVal, listMaskAlpha));
            panelScript.update_ListMask_MaterialSat(new Vector3(listMaskHue, 0, listMaskVal), new Vector3(listMaskHue, 1, listMaskVal));
            panelScript.update_ListMask_MaterialVal(new Vector3(listMaskHue, listMaskSat, 0), new Vector3(listMaskHue, listMaskSat, 1));
        }
    }

    private IEnumerator SetUseImage(bool value)
    {
        // Set before InitListItems, which reads useImage to choose the item set.
        useImage = value;

        yield return InitListItems();


        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleTextOnly(useImage);
        }
    }

    private void UpdateInfoViewDelay(float value)
    {
        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderInfoViewDelay(value);
        }
    }

    private void UpdateGamma(float value)
    {
        // Only the w component carries the offset; gamma 0.8 writes -0.2 and gamma 1 writes 0.
        colorGrading.gamma.Override(new Vector4(1f, 1f, 1f, value - 1));

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderGamma(value);
        }
    }

    private void UpdateLut(string value)
    {
        if (value != "none")
        {
            // Loads asynchronously and applies the texture in OnLutLoaded, so the panel text below
            // updates before the texture arrives.
            AsyncOperationHandle<Texture2D> tryLoadAsync = Addressables.LoadAssetAsync<Texture2D>("Assets/Bitmaps/Luts/" + value + ".png");
            tryLoadAsync.Completed += OnLutLoaded;
        }
        else
        {
            // The value none clears the LUT at once.
            colorGrading.ldrLut.Override(null);
        }

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_TextLutSelected(value);
        }
    }

    void OnLutLoaded(AsyncOperationHandle<Texture2D> obj)
    {
        // A failed load returns early and leaves the current LUT in place.
        if (obj.OperationException != null)
        {
            return;
        }

        Texture2D lutTexture = obj.Result as Texture2D;

        colorGrading.ldrLut.Override(lutTexture);
    }

    /// <summary>
    /// Only mirrors the values to the panel; the list text colour itself is applied in SetListItem.
    /// </summary>
    private void UpdateListTextPanel()
    {
        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderListText(new Vector3(listTextHue, listTextSat, listTextVal));
            panelScript.update_ListText_MaterialSat(new Vector3(listTextHue, 0, listTextVal), new Vector3(listTextHue, 1, listTextVal));
            panelScript.update_ListText_MaterialVal(new Vector3(listTextHue, listTextSat, 0), new Vector3(listTextHue, listTextSat, 1));
        }
    }

    private void UpdateListStripePanel()
    {
        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderListStripe(new Vector3(listStripeHue, listStripeSat, listStripeVal));
            panelScript.update_ListStripe_MaterialSat(new Vector3(listStripeHue, 0, listStripeVal), new Vector3(listStripeHue, 1, listStripeVal));
            panelScript.update_ListStripe_MaterialVal(new Vector3(listStripeHue, listStripeSat, 0), new Vector3(listStripeHue, listStripeSat, 1));
        }
    }

    private void ApplyListText()
    {
        UpdateListTextPanel();

        //CALL FOR LIST FORMAT UPDATE
        UpdateListFormat.Invoke();
    }

    private void ApplyListStripe()
    {
        UpdateListStripePanel();
        //CALL FOR LIST FORMAT UPDATE
        UpdateListFormat.Invoke();
    }

    private void UpdateFillSpace()
    {
        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleFillSpace(fillSpace);
        }
    }

    private void UpdateSmartBackground()
    {
        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleSmartBackground(smartBackground);
        }
    }

    private void UpdateScrollAnimate()
    {
        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleAnimate(scrollAnimate);
        }
    }

    #endregion


    #region - GENERAL -

    public override IEnumerator SetThemeSettings(Dictionary<string, string> setDict)
    {
        // Starts from the defaults, so any missing key keeps its default value.
        GetDefaultSettings();

        if (setDict.TryGetValue("Background_Hue", out string setBackgroundHue))
        {
            // Invariant culture matches GetThemeSettings, so a value such as 0.52 parses the same
            // way on any locale; text that is not a number throws.
            backgroundHue = Convert.ToSingle(setBackgroundHue, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Background_Sat", out string setBackgroundSat))
        {
            backgroundSat = Convert.ToSingle(setBackgroundSat, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Background_Val", out string setBackgroundVal))
        {
            backgroundVal = Convert.ToSingle(setBackgroundVal, CultureInfo.InvariantCulture);
        }

        if (setDict.TryGetValue("ListText_Hue", out string setListTextHue))
        {
            listTextHue = Convert.ToSingle(setListTextHue, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("ListText_Sat", out string setListTextSat))
        {
            listTextSat = Convert.ToSingle(setListTextSat, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("ListText_Val", out string setListTextVal))
        {
            listTextVal = Convert.ToSingle(setListTextVal, CultureInfo.InvariantCulture);
        }

        if (setDict.TryGetValue("ListStripe_Hue", out string setListStripeHue))
        {
            listStripeHue = Convert.ToSingle(setListStripeHue, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("ListStripe_Sat", out string setListStripeSat))
        {
            listStripeSat = Convert.ToSingle(setListStripeSat, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("ListStripe_Val", out string setListStripeVal))
        {
            listStripeVal = Convert.ToSingle(setListStripeVal, CultureInfo.InvariantCulture);
        }

        if (setDict.TryGetValue("ListMask_Hue", out string setListMaskHue))
        {
            listMaskHue = Convert.ToSingle(setListMaskHue, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("ListMask_Sat", out string setListMaskSat))
        {
            listMaskSat = Convert.ToSingle(setListMaskSat, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("ListMask_Val", out string setListMaskVal))
        {
            listMaskVal = Convert.ToSingle(setListMaskVal, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("ListMask_Alpha", out string setListMaskAlpha))
        {
            listMaskAlpha = Convert.ToSingle(setListMaskAlpha, CultureInfo.InvariantCulture);
        }

        if (setDict.TryGetValue("List_TextOnly", out string setListTextOnly))
        {
            // List_TextOnly holds useImage; Convert.ToBoolean accepts True or False in any case,
            // returns false for null and throws on any other text.
            useImage = Convert.ToBoolean(setListTextOnly);
        }
        if (setDict.TryGetValue("List_FillSpace", out string setListFillSpace))
        {
            fillSpace = Convert.ToBoolean(setListFillSpace);
        }
        if (setDict.TryGetValue("List_SmartBackground", out string setListSmartBackground))
        {
            smartBackground = Convert.ToBoolean(setListSmartBackground);
        }
        if (setDict.TryGetValue("List_ScrollAnimate", out string setListScrollAnimate))
        {
            scrollAnimate = Convert.ToBoolean(setListScrollAnimate);
        }

        if (setDict.TryGetValue("InfoView_Delay", out string setInfoviewDelay))
        {
            infoViewDelay = Convert.ToSingle(setInfoviewDelay, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Gamma", out string setGamma))
        {
            gammaValue = Convert.ToSingle(setGamma, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Lut", out string setLut))
        {
            lutName = setLut;
        }

        // Waits for the full apply, so callers can yield on this method.
        yield return StartCoroutine(ApplyThemeSettings());
    }

    /// <summary>
    /// Keys must match those read in SetThemeSettings. Invariant culture writes a decimal point
    /// even on locales that use a comma.
    /// </summary>
    public override Dictionary<string, string> GetThemeSettings() // Paired with "SetThemeSettings"!
    {
        var themeSettings = new Dictionary<string, string>
        {
            {"Background_Hue",  Convert.ToString(backgroundHue, CultureInfo.InvariantCulture)},
            {"Background_Sat",  Convert.ToString(backgroundSat, CultureInfo.InvariantCulture)},
            {"Background_Val",  Convert.ToString(backgroundVal, CultureInfo.InvariantCulture)},

            {"ListText_Hue",    Convert.ToString(listTextHue, CultureInfo.InvariantCulture)},
            {"ListText_Sat",    Convert.ToString(listTextSat, CultureInfo.InvariantCulture)},
            {"ListText_Val",    Convert.ToString(listTextVal, CultureInfo.InvariantCulture)},

            {"ListStripe_Hue",  Convert.ToString(listStripeHue, CultureInfo.InvariantCulture)},
            {"ListStripe_Sat",  Convert.ToString(listStripeSat, CultureInfo.InvariantCulture)},
            {"ListStripe_Val",  Convert.ToString(listStripeVal, CultureInfo.InvariantCulture)},

            {"ListMask_Hue",    Convert.ToString(listMaskHue, CultureInfo.InvariantCulture)},
            {"ListMask_Sat",    Convert.ToString(listMaskSat, CultureInfo.InvariantCulture)},
            {"ListMask_Val",    Convert.ToString(listMaskVal, CultureInfo.InvariantCulture)},
            {"ListMask_Alpha",  Convert.ToString(listMaskAlpha, CultureInfo.InvariantCulture)},

            {"List_TextOnly",           Convert.ToString(useImage, CultureInfo.InvariantCulture)},
            {"List_FillSpace",          Convert.ToString(fillSpace, CultureInfo.InvariantCulture)},
            {"List_SmartBackground",    Convert.ToString(smartBackground, CultureInfo.InvariantCulture)},
            {"List_ScrollAnimate",      Convert.ToString(scrollAnimate, CultureInfo.InvariantCulture)},

            {"InfoView_Delay", Convert.ToString(infoViewDelay, CultureInfo.InvariantCulture)},
            {"Gamma", Convert.ToString(gammaValue, CultureInfo.InvariantCulture)},
            {"Lut", lutName},
        };

        return themeSettings;
    }

    /// <summary>
    /// These values match Set_Preset_01 and form the baseline for SetThemeSettings.
    /// </summary>
    public void GetDefaultSettings()
    {
        backgroundHue = 1f;
        backgroundSat = 1f;
        backgroundVal = 0f;
        listTextHue = 0f;
        listTextSat = 0f;
        listTextVal = 1f;
        listStripeHue = 0.64f;
        listStripeSat = 0.36f;
        listStripeVal = 0.24f;
        listMaskHue = 0.62f;
        listMaskSat = 0f;
        listMaskVal = 0f;
        listMaskAlpha = 0f;

        useImage = true;
        fillSpace = true;
        smartBackground = true;
        scrollAnimate = true;
        infoViewDelay = 1f;
        gammaValue = 1f;
        lutName = "none";
    }

    public override IEnumerator ApplyThemeSettings()
    {
        yield return new WaitForEndOfFrame();

        UpdateBackground();
        UpdateScrollAnimate();
        UpdateFillSpace();
        UpdateSmartBackground();
        UpdateListTextPanel();
        UpdateListStripePanel();
        UpdateListMask();
        // Waits for the list rebuild before running the remaining steps.
        yield return StartCoroutine(SetUseImage(useImage));
        UpdateInfoViewDelay(infoViewDelay);
        UpdateGamma(gammaValue);
        UpdateLut(lutName);
    }

    #endregion



    #region - SONGINFO -

    /// <summary>
    /// Jumps any running music tweens to their end, then slides the text and cover out.
    /// ShowMusicInfo runs when that finishes, and OnMusicShown then calls FadeCoverAfterDelay.
    /// </summary>
    public override void UiElement_Music_Update(GameManager.MusicInfo songInfo)
    {
        if (uiElement_Music == null) return;
        if (songInfo == null) return;

        DOTween.Complete("Music_Update_CoverFade");
        DOTween.Complete("Music_Update_Completed");
        DOTween.Complete("Music_Update");

        Sequence mySequence = DOTween.Sequence().SetId("Music_Update").OnComplete(delegate { ShowMusicInfo(songInfo); });
        mySequence.Join(uiElement_Music.rectTransform.DOPivotY(1, 1).SetEase(Ease.Linear));
        mySequence.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(-15, 1).SetEase(Ease.Linear));
        mySequence.Join(uiElement_AudioCover.DOColor(transparentWhite, 1f).SetEase(Ease.Linear));

        mySequence.Play();
    }

    private void ShowMusicInfo(GameManager.MusicInfo songInfo)
    {
        // The spectrum is disabled when the music source is None.
        uiElement_AudioSpectrum.enabled = PreferencesManager.instance.mgPrefs.music_source != "None";
        uiElement_Music.text = JoinWithSeparator(songInfo.Artist, songInfo.Title);
        uiElement_AudioCover.sprite = songInfo.Cover;

        Sequence mySequence = DOTween.Sequence().SetId("Music_Update_Completed");
        mySequence.OnComplete(delegate { OnMusicShown(); });
        mySequence.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(0, 1).SetEase(Ease.Linear));

        // The cover fades in only when album art is not set to Never and a cover sprite exists.
        if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "Never" && songInfo.Cover != null)
        {
            mySequence.Join(uiElement_AudioCover.DOColor(Color.white, 1f).SetEase(Ease.InQuad));
        }

        mySequence.Join(uiElement_Music.rectTransform.DOPivotY(0, 1).SetEase(Ease.Linear));
        // The half-second delay separates the slide-in from the slide-out that came before it.
        mySequence.SetDelay(0.5f);
        mySequence.Play();
    }

    private void FadeCoverAfterDelay()
    {
        // Only the 5sec setting fades the cover out, five seconds after the info has been shown.
        if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "5sec") return;

        Sequence mySequence = DOTween.Sequence().SetId("Music_Update_CoverFade");
        mySequence.Join(uiElement_AudioCover.DOColor(transparentWhite, 1f).SetEase(Ease.Linear));
        mySequence.SetDelay(5);
        mySequence.Play();
    }

    void OnMusicShown()
    {
        FadeCoverAfterDelay();
    }


    #endregion


    #region - Snapshots -
    public override void UiElement_TwoLetters_Update(string s0)
    {
        if (uiElement_TwoLetters_TMP != null)
        {
            if (s0 != null)
            {
                // Uppercases the input and keeps at most two characters, so abc becomes AB; null
                // shows --.
                string Text = s0.ToUpper();
                if (Text.Length > 2)
                {
                    Text = Text.Substring(0, 2);
                }

                uiElement_TwoLetters_TMP.text = Text;
            }
            else uiElement_TwoLetters_TMP.text = "--";
        }
    }

    #endregion


    #region - Overview -

    public override void UiElement_Overview_Update(string s)
    {
        // Stopping the earlier OverviewText keeps rapid selections from writing stale text after
        // its 0.25 s wait.
        if (overviewTextCoroutine != null)
        {
            StopCoroutine(overviewTextCoroutine);
        }

        overviewTextCoroutine = StartCoroutine(OverviewText(s));
    }

    #endregion


    #region - SNAP -

    /// <summary>
    /// Hides both images at once and waits infoViewDelay. Then it loads the screenshot into the
    /// reused pixelTextureA, falling back to NoSnap when the path is null or the load fails.
    /// </summary>
    public override IEnumerator UiElement_Snap_UpdtCoroutine(string s)
    {
        DOTween.Kill("SnapMovieSequence");
        screenshotImage.DOFade(0f, 0f);
        movieImage.DOFade(0f, 0f);
        yield return new WaitForSeconds(infoViewDelay);

        if (s == null) screenshotImage.texture = NoSnap;
        else screenshotImage.texture = (LoadImageFromFile(s, pixelTextureA)) ? pixelTextureA : NoSnap;

        ImageFader.ShowAspectFitted(screenshotImage, 0f);

        screenshotImage.DOFade(1f, 0f);
    }

    private void OnVideoPrepared(VideoPlayer player)
    {
        // Playback starts here, and the crossfade is queued so it begins after the info delay.
        player.Play();
        movieCrossfadeCoroutine = StartCoroutine(MovieCrossfade());

        if (PreferencesManager.instance.mgPrefs.fade_music)
        {
            AudioManager.instance.backmusicIsFaded = true;
            AudioManager.instance.setMusicVolumeSmoothly(1f);
        }
    }

    #endregion

    #region - VID -

    /// <summary>
    /// Stops and clears the current video, clears the music fade flag and cancels a pending
    /// crossfade. After the configured play delay it prepares the new file only if it exists;
    /// OnVideoPrepared continues from there.
    /// </summary>
    public override IEnumerator UiElement_Vid_UpdtCoroutine(string s)
    {
        uiElement_VideoPlayer.Stop();
        uiElement_VideoPlayer.targetTexture.Release();

        if (PreferencesManager.instance.mgPrefs.fade_music)
        {
            AudioManager.instance.backmusicIsFaded = false;
            AudioManager.instance.setMusicVolumeSmoothly(1f);
        }
        if (movieCrossfadeCoroutine != null)
        {
            StopCoroutine(movieCrossfadeCoroutine);
        }

        yield return new WaitForSeconds(PreferencesManager.instance.mgPrefs.advanced_videoplaydelay);

        if (s != null)
        {
            if (File.Exists(s) == true)
            {
                uiElement_VideoPlayer.url = s;
                uiElement_VideoPlayer.Prepare();
            }
        }

    }

    #endregion


    #region - LIST -

    /// <summary>
    /// Recycles one item per step. The item at indexA gets the new entry and indexList rotates by
    /// one. With five items scrolling down, indexList 0,1,2,3,4 becomes 4,0,1,2,3: item 0 moves
    /// into slot 1 with the new entry, and item 4 becomes the hidden slot 0.
    /// </summary>
    public override void UiElement_Scroll(bool toDown, GameManager.ListUpdateData listData)
    {
        int indexA;
        int indexB;

        if (toDown)
        {
            indexA = 0;
            indexB = indexList.Count - 1;
        }
        else
        {
            indexA = indexList.Count - 1;
            indexB = 0;
        }

        // Only the first entry of listData is used; UiElement_ListUpdate fills the rest.
        SetListItem(activeListItems2[indexList[indexA]],
            listData.Covers[0],
            listData.Logos[0],
            listData.Titles[0],
            listData.FileNames[0]);

        if (toDown)
        {
            int moveListShit = indexList[indexB];
            indexList.RemoveAt(indexB);
            indexList.Insert(0, moveListShit);
        }
        else
        {
            int moveListShit = indexList[indexB];
            indexList.RemoveAt(indexB);
            indexList.Add(moveListShit);
        }


        // The item now at the outer end is hidden while it jumps to the opposite side.
        if (toDown)
        {
            activeListItems2[indexList[0]].SetActive(false);
        }
        else
        {
            activeListItems2[indexList[activeListItems2.Length - 1]].SetActive(false);
        }

        // A zero duration makes the tweens land on their targets at once.
        float scrollTmr = scrollAnimate ? 0.175f : 0f;


        // Completing the previous sequence snaps items to their earlier targets, so the new tweens
        // start from a settled layout.
        DOTween.Complete("listSequence");
        Sequence listSequence = DOTween.Sequence().SetId("listSequence");

        for (int i = 0; i < activeListItems2.Length; i++)
        {
            // Slot i's recorded layout is applied to whichever item now sits at slot i.
            listSequence.Join(activeListItems2[indexList[i]].transform.DOLocalMove(activeSnapshots[i].LocalPosition, scrollTmr).SetEase(Ease.Linear));
            listSequence.Join(activeListItems2[indexList[i]].GetComponent<ListItem_Stripe_Object>().GetCoverImage().DOFade(activeSnapshots[i].CoverAlpha, scrollTmr).SetEase(Ease.Linear));
            listSequence.Join(activeListItems2[indexList[i]].GetComponent<ListItem_Stripe_Object>().GetBackgroundRect().DOSizeDelta(activeSnapshots[i].BackgroundSize, scrollTmr).SetEase(Ease.Linear));
        }

        listSequence.Play();
        RestartInterfaceFade();
    }

    /// <summary>
    /// Fills from slot 1 onward, leaving slot 0 as the hidden buffer that UiElement_Scroll refills;
    /// listData may hold at most one entry fewer than indexList.
    /// </summary>
    public override void UiElement_ListUpdate(GameManager.ListUpdateData listData)
    {
        for (int i = 0; i < listData.FileNames.GetLength(0); i++)
        {
            SetListItem(activeListItems2[indexList[i + 1]],
                listData.Covers[i],
                listData.Logos[i],
                listData.Titles[i],
                listData.FileNames[i]);
        }

        RestartInterfaceFade();
    }

    private void SetListItem(
        GameObject who, string coverFolder,
        string logoFolder, string title, string fileName)
    {

        GameObject cover = who.GetComponent<ListItem_Stripe_Object>().GetCover();
        GameObject logo = who.GetComponent<ListItem_Stripe_Object>().GetLogo();

        // The casts pick up the pooled textures assigned in InitListItems, which serve as load
        // targets.
        Texture2D coverTexture = (Texture2D)cover.GetComponent<RawImage>().texture;
        Texture2D logoTexture = (Texture2D)logo.GetComponent<RawImage>().texture;

        // A null title hides the item and skips all loading.
        if (title == null)
        {
            who.SetActive(false);

            return;
        }
        else who.SetActive(true);

        // Falls back to title text when image mode is off, the cover folder is null or the file
        // folder/fileName.png fails to load.
        if (useImage == false
            || coverFolder == null
            || LoadImageFromFile($"{coverFolder}{Path.DirectorySeparatorChar}{fileName}.png", coverTexture) == false)
        {
            coverTexture = GenerateTextImage(title, coverTexture);

            // In text mode the cover is tinted with the list text colour, sized 376 by 376 and
            // given a fully transparent background.
            cover.GetComponent<RawImage>().color = Color.HSVToRGB(listTextHue, listTextSat, listTextVal);
            cover.GetComponent<RectTransform>().sizeDelta = new Vector2(376, 376);

            who.GetComponent<ListItem_Stripe_Object>().SetBackgroundColor(new Color(0, 0, 0, 0));
        }
        else
        {
            cover.GetComponent<RawImage>().color = Color.white;

            if (fillSpace)
            {
                ImageFader.ShowAspectFilled(cover.GetComponent<RawImage>(), 0f);
            }
            else
            {
                ImageFader.ShowAspectFitted(cover.GetComponent<RawImage>(), 0f);
            }

            if (smartBackground)
            {
                // The background takes the value GetAverageColor returns for the loaded cover;
                // otherwise it uses the stripe colour.
                who.GetComponent<ListItem_Stripe_Object>().SetBackgroundColor(coverTexture.GetAverageColor());
            }
            else
            {
                who.GetComponent<ListItem_Stripe_Object>().SetBackgroundColor(Color.HSVToRGB(listStripeHue, listStripeSat, listStripeVal));
            }
        }

        // The logo is hidden under the same fallback conditions as the cover, using the logo
        // folder.
        if (useImage == false
            || logoFolder == null
            || LoadImageFromFile($"{logoFolder}{Path.DirectorySeparatorChar}{fileName}.png", logoTexture) == false)
        {
            logo.SetActive(false);
            return;
        }
        else logo.SetActive(true);

        ImageFader.ShowAspectFitted(logo.GetComponent<RawImage>(), 0f);
    }

    /// <summary>
    /// Cancels the pending fade-in and its tween, then restarts the delay. A 0.25 s fade-out starts
    /// unless the group is already hidden or a fade-out is still running on it.
    /// </summary>
    private void RestartInterfaceFade()
    {
        DOTween.Kill("interfaceFade");

        if (interfaceFadeCoroutine != null)
        {
            StopCoroutine(interfaceFadeCoroutine);
        }

        interfaceFadeCoroutine = StartCoroutine(InterfaceFade());

        if (InterfaceCanvasGroup.alpha != 0f && !DOTween.IsTweening(InterfaceCanvasGroup))
        {
            InterfaceCanvasGroup.DOFade(0f, 0.25f);
        }
    }

    #endregion


    #region - VERTLIST -

    /// <summary>
    /// Two slots are excluded from the column count; with 7 items ColumnCount is 5 and Margin is (7
    /// - 3) / 2 = 2 by integer division.
    /// </summary>
    public override GameManager.ListSettings UiElement_GetListFormat()
    {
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

    private IEnumerator OverviewScroll(float time)
    {
        // Waits for the frame end so the rect heights reflect the newly set text.
        yield return new WaitForEndOfFrame();

        // Normalized speed per second that moves the content 8 pixels per second; with content 408
        // and viewport 200 high, 8 / 208 takes 26 s to reach the bottom.
        float scrollSpeed = 8f / (Overview_RectTransform.rect.height - Overview_ScrollRect.GetComponent<RectTransform>().rect.height);
        float currentPosition = 1f;

        Overview_ScrollRect.normalizedPosition = new Vector2(Mathf.Clamp01(0), Mathf.Clamp01(currentPosition));

        yield return new WaitForSeconds(time);

        while (currentPosition > 0f)
        {
            yield return null;
            currentPosition -= Time.deltaTime * scrollSpeed;
            Overview_ScrollRect.normalizedPosition = new Vector2(Mathf.Clamp01(0), Mathf.Clamp01(currentPosition));
        }

        yield return new WaitForSeconds(time);

        while (currentPosition < 1f)
        {
            yield return null;
            // Returns to the top 80 times faster than the downward pass.
            currentPosition += Time.deltaTime * (scrollSpeed * 80);
            Overview_ScrollRect.normalizedPosition = new Vector2(Mathf.Clamp01(0), Mathf.Clamp01(currentPosition));
        }

        // Restarts itself and stores the new handle, so OverviewText can still stop the loop.
        overviewScrollCoroutine = StartCoroutine(OverviewScroll(time));
    }

    #endregion
}
