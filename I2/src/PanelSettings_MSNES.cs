/*
 * Drives the visible state of a settings panel: it looks up its controls by scene name, and its
 * public update methods push values into toggles, sliders, input fields and slider-background
 * materials. Awake collects the controls, while OnEnable restores the inspector-assigned
 * background materials and starts updatemats, which later captures the materials used for
 * rendering into the Mat fields. The color update methods write to those captured materials, so
 * they need updatemats to have finished after the latest enable. openPanel and closePanel slide
 * the panel in and out with DOTween, and each first completes the other's tween by id so the two
 * never fight.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelSettings_MSNES : PanelSettings
{
    /// <summary>
    /// Inspector-assigned background materials for the saturation and value sliders. OnEnable puts
    /// these back on the slider Backgrounds each time the panel is enabled.
    /// </summary>
    public Material Wallpaper_Slider_OriginalMat_Sat;
    public Material Wallpaper_Slider_OriginalMat_Val;
    public Material Furniture_Slider_OriginalMat_Sat;
    public Material Furniture_Slider_OriginalMat_Val;
    public Material ListText_Slider_OriginalMat_Sat;
    public Material ListText_Slider_OriginalMat_Val;

    //internal
    private Button Button_MinIllumination; 
    private Button Button_PlusIllumination;
    private Toggle Toggle_Realtime; 
    private Toggle Toggle_TV_White; 
    private Toggle Toggle_TV_Grey; 
    private Toggle Toggle_TV_Black; 
    /// <summary>
    /// Holds the three TV color toggles so update_ToggleTVColor can clear them all before selecting
    /// one.
    /// </summary>
    private Toggle[] array_Toggle_TVColor;
    private Toggle Toggle_Wallpaper_Pattern_None; 
    private Toggle Toggle_Wallpaper_Pattern_User; 
    private Toggle Toggle_Wallpaper_Pattern_1;
    private Toggle Toggle_Wallpaper_Pattern_2; 
    private Toggle Toggle_Wallpaper_Pattern_3;
    private Toggle Toggle_Wallpaper_Pattern_4;
    private Toggle Toggle_Wallpaper_Pattern_5; 
    /// <summary>
    /// Holds the seven wallpaper toggles, ordered None, User, then 1 to 5. update_ToggleWallpaper
    /// clears it before setting one.
    /// </summary>
    private Toggle[] array_Toggle_WallpapernePattern;
    private InputField Input_WallRepeat_X;
    private InputField Input_WallRepeat_Y;
    private Slider Slider_WallHue;
    private Slider Slider_WallSat;
    private Slider Slider_WallVal;
    private Toggle Toggle_Furniture_Pattern_None;
    private Toggle Toggle_Furniture_Pattern_User;
    private Toggle Toggle_Furniture_Pattern_One;
    private Toggle Toggle_Furniture_Pattern_Two;
    private Toggle Toggle_Furniture_Pattern_Three;
    /// <summary>
    /// Holds the five furniture toggles, ordered None, User, then 1 to 3.
    /// </summary>
    private Toggle[] array_Toggle_FurniturePattern;
    private InputField Input_FurnitureRepeat_X;
    private InputField Input_FurnitureRepeat_Y;
    private Slider Slider_FurnitureHue;
    private Slider Slider_FurnitureSat;
    private Slider Slider_FurnitureVal;
    private Toggle Toggle_ClockFormat;
    private Toggle Toggle_ListDisplayBox;
    private Toggle Toggle_SideLight;
    private Slider Slider_Illumination;
    private Slider Slider_ListTextHue;
    private Slider Slider_ListTextSat;
    private Slider Slider_ListTextVal;
    private Slider Slider_Gamma;
    private Slider Slider_View;
    /// <summary>
    /// The six Mat fields stay null until updatemats runs after an enable. The update_*Sat,
    /// update_*Val and update_ListText_Material* methods dereference them, so they must not be
    /// called before then.
    /// </summary>
    private Material MatWallSat;
    private Material MatWallVal;
    private Material MatFurnSat;
    private Material MatFurnVal;
    private Material MatListTextSat;
    private Material MatListTextVal;
    private Toggle Toggle_ListText_OnlyText;
    private Toggle Toggle_ListText_ScrollOn;

    private Text Text_LutSelected;

    /// <summary>
    /// Resolves every control once. Base Awake runs first so the inherited setup is in place before
    /// these lookups.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        Button_MinIllumination = GameObject.Find("Button_Illum_Minus").GetComponent<Button>();
        Button_PlusIllumination = GameObject.Find("Button_Illum_Plus").GetComponent<Button>();
        Toggle_Realtime = GameObject.Find("Toggle_Realtime").GetComponent<Toggle>();
        Toggle_TV_White = GameObject.Find("Toggle_TV_White").GetComponent<Toggle>();
        Toggle_TV_Grey = GameObject.Find("Toggle_TV_Grey").GetComponent<Toggle>();
        Toggle_TV_Black = GameObject.Find("Toggle_TV_Black").GetComponent<Toggle>();
        // Array order does not affect selection, because update_ToggleTVColor chooses by string,
        // not by index.
        array_Toggle_TVColor = new Toggle[3] { Toggle_TV_White, Toggle_TV_Grey, Toggle_TV_Black };
        Toggle_Wallpaper_Pattern_None = GameObject.Find("Toggle_Wallpaper_Pattern_None").GetComponent<Toggle>();
        Toggle_Wallpaper_Pattern_User = GameObject.Find("Toggle_Wallpaper_Pattern_User").GetComponent<Toggle>();
        Toggle_Wallpaper_Pattern_1 = GameObject.Find("Toggle_Wallpaper_Pattern_1").GetComponent<Toggle>();
        Toggle_Wallpaper_Pattern_2 = GameObject.Find("Toggle_Wallpaper_Pattern_2").GetComponent<Toggle>();
        Toggle_Wallpaper_Pattern_3 = GameObject.Find("Toggle_Wallpaper_Pattern_3").GetComponent<Toggle>();
        Toggle_Wallpaper_Pattern_4 = GameObject.Find("Toggle_Wallpaper_Pattern_4").GetComponent<Toggle>();
        Toggle_Wallpaper_Pattern_5 = GameObject.Find("Toggle_Wallpaper_Pattern_5").GetComponent<Toggle>();
        array_Toggle_WallpapernePattern = new Toggle[7] { Toggle_Wallpaper_Pattern_None, Toggle_Wallpaper_Pattern_User,
        Toggle_Wallpaper_Pattern_1, Toggle_Wallpaper_Pattern_2, Toggle_Wallpaper_Pattern_3,Toggle_Wallpaper_Pattern_4,
        Toggle_Wallpaper_Pattern_5};
        Input_WallRepeat_X = GameObject.Find("InputField_Wallpaper_Repetition_X").GetComponent<InputField>();
        Input_WallRepeat_Y = GameObject.Find("InputField_Wallpaper_Repetition_Y").GetComponent<InputField>();
        Slider_WallHue = GameObject.Find("Wallpaper_Slider_Hue").GetComponent<Slider>();
        Slider_WallSat = GameObject.Find("Wallpaper_Slider_Sat").GetComponent<Slider>();
        Slider_WallVal = GameObject.Find("Wallpaper_Slider_Val").GetComponent<Slider>();
        Toggle_Furniture_Pattern_None = GameObject.Find("Toggle_Furniture_Pattern_None").GetComponent<Toggle>();
        Toggle_Furniture_Pattern_User = GameObject.Find("Toggle_Furniture_Pattern_User").GetComponent<Toggle>();
        Toggle_Furniture_Pattern_One = GameObject.Find("Toggle_Furniture_Pattern_1").GetComponent<Toggle>();
        Toggle_Furniture_Pattern_Two = GameObject.Find("Toggle_Furniture_Pattern_2").GetComponent<Toggle>();
        Toggle_Furniture_Pattern_Three = GameObject.Find("Toggle_Furniture_Pattern_3").GetComponent<Toggle>();
        array_Toggle_FurniturePattern = new Toggle[5] { Toggle_Furniture_Pattern_None, Toggle_Furniture_Pattern_User,
         Toggle_Furniture_Pattern_One, Toggle_Furniture_Pattern_Two, Toggle_Furniture_Pattern_Three};
        Input_FurnitureRepeat_X = GameObject.Find("InputField_Furniture_Repetition_X").GetComponent<InputField>();
        Input_FurnitureRepeat_Y = GameObject.Find("InputField_Furniture_Repetition_Y").GetComponent<InputField>();
        Slider_FurnitureHue = GameObject.Find("Furniture_Slider_Hue").GetComponent<Slider>();
        Slider_FurnitureSat = GameObject.Find("Furniture_Slider_Sat").GetComponent<Slider>();
        Slider_FurnitureVal = GameObject.Find("Furniture_Slider_Val").GetComponent<Slider>();
        Toggle_ClockFormat = GameObject.Find("Toggle_ClockFormat").GetComponent<Toggle>();
        Toggle_ListDisplayBox = GameObject.Find("Toggle_DisplayBox").GetComponent<Toggle>();
        Toggle_SideLight = GameObject.Find("Toggle_SideLight").GetComponent<Toggle>();
        Slider_Illumination = GameObject.Find("Slider_Illumination").GetComponent<Slider>();
        Slider_ListTextHue = GameObject.Find("Slider_Hue_ListText").GetComponent<Slider>();
        Slider_ListTextSat = GameObject.Find("Slider_Sat_ListText").GetComponent<Slider>();
        Slider_ListTextVal = GameObject.Find("Slider_Val_ListText").GetComponent<Slider>();

        Toggle_ListText_OnlyText = GameObject.Find("Toggle_List_UseImageOnOff").GetComponent<Toggle>();
        Toggle_ListText_ScrollOn = GameObject.Find("Toggle_List_ScrollAnimate").GetComponent<Toggle>();
        Slider_Gamma = GameObject.Find("Slider_Gamma").GetComponent<Slider>();
        Slider_View = GameObject.Find("Slider_View").GetComponent<Slider>();

        Text_LutSelected = GameObject.Find("Text_LutSelected").GetComponent<Text>();
    }

    /// <summary>
    /// Runs on every activation, including the SetActive(true) in openPanel.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();

        // Reassigns the original materials on each enable, so every captured rendering material
        // comes from a known source material.
        Slider_WallSat.transform.Find("Background").gameObject.GetComponent<Image>().material = Wallpaper_Slider_OriginalMat_Sat;
        Slider_WallVal.transform.Find("Background").gameObject.GetComponent<Image>().material = Wallpaper_Slider_OriginalMat_Val;
        Slider_FurnitureSat.transform.Find("Background").gameObject.GetComponent<Image>().material = Furniture_Slider_OriginalMat_Sat;
        Slider_FurnitureVal.transform.Find("Background").gameObject.GetComponent<Image>().material = Furniture_Slider_OriginalMat_Val;
        Slider_ListTextSat.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Sat;
        Slider_ListTextVal.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Val;

        // The capture is deferred, because materialForRendering can only be read once the canvas
        // has applied its material modifiers.
        StartCoroutine(updatemats());
    }

    /// <summary>
    /// Waits until the end of the frame, then stores each Background Image's materialForRendering.
    /// That property returns the material the Graphic actually renders with, which can differ from
    /// the assigned one when modifiers such as masking are applied. Deactivating the panel before
    /// this point stops the coroutine, and the Mat fields keep their earlier values.
    /// </summary>
    private IEnumerator updatemats()
    {
        yield return new WaitForEndOfFrame();
        MatWallSat = Slider_WallSat.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        MatWallVal = Slider_WallVal.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        MatFurnSat = Slider_FurnitureSat.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        MatFurnVal = Slider_FurnitureVal.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        MatListTextSat = Slider_ListTextSat.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        MatListTextVal = Slider_ListTextVal.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
    }

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        
    }

    //update seetings visual

    public void update_ButtsIllum(bool state)
    {
        // True locks the illumination controls and false unlocks them. For example,
        // update_ButtsIllum(true) disables both buttons and the slider together.
        if (state)
        {
            Button_MinIllumination.interactable = false;
            Button_PlusIllumination.interactable = false;
            Slider_Illumination.interactable = false;
        }
        else
        {
            Button_MinIllumination.interactable = true;
            Button_PlusIllumination.interactable = true;
            Slider_Illumination.interactable = true;
        }
    }

    /// <summary>
    /// Clears all three TV toggles, then sets the one matching "white", "grey" or "black". For any
    /// other string, no toggle is set back to true.
    /// </summary>
    public void update_ToggleTVColor(string myTemp)
    {
        foreach (Toggle Temp in array_Toggle_TVColor)
        {
            UiValueSetter.SetValue(Temp, false);
        }

        switch (myTemp)
        {
            case "white":
                UiValueSetter.SetValue(Toggle_TV_White, true);
                break;
            case "grey":
                UiValueSetter.SetValue(Toggle_TV_Grey, true);
                break;
            case "black":
                UiValueSetter.SetValue(Toggle_TV_Black, true);
                break;

        }
    }

    /// <summary>
    /// Works the same way as the TV group: all seven wallpaper toggles are cleared, then "none",
    /// "user" or "1" to "5" selects one. A value such as "6" leaves the group with nothing
    /// selected.
    /// </summary>
    public void update_ToggleWallpaper(string myTemp)
    {
        foreach (Toggle Temp in array_Toggle_WallpapernePattern)
        {
            UiValueSetter.SetValue(Temp, false);
        }

        switch (myTemp)
        {
            case "none":
                UiValueSetter.SetValue(Toggle_Wallpaper_Pattern_None, true);
                break;
            case "user":
                UiValueSetter.SetValue(Toggle_Wallpaper_Pattern_User, true);
                break;
            case "1":
                UiValueSetter.SetValue(Toggle_Wallpaper_Pattern_1, true);
                break;
            case "2":
                UiValueSetter.SetValue(Toggle_Wallpaper_Pattern_2, true);
                break;
            case "3":
                UiValueSetter.SetValue(Toggle_Wallpaper_Pattern_3, true);
                break;
            case "4":
                UiValueSetter.SetValue(Toggle_Wallpaper_Pattern_4, true);
                break;
            case "5":
                UiValueSetter.SetValue(Toggle_Wallpaper_Pattern_5, true);
                break;


        }
    }

    /// <summary>
    /// Pushes the integer repeat counts for both axes into the two wallpaper input fields, for
    /// example (2, 3) gives X 2 and Y 3.
    /// </summary>
    public void update_TextInputWallpaperRepeat(int valx, int valy)
    {
        UiValueSetter.SetValue(Input_WallRepeat_X, valx);
        UiValueSetter.SetValue(Input_WallRepeat_Y, valy);
    }

    /// <summary>
    /// Unpacks an HSV triple: x goes to hue, y to saturation and z to value.
    /// </summary>
    public void update_SliderWallpaper(Vector3 value)
    {
        UiValueSetter.SetValue(Slider_WallHue, value.x);
        UiValueSetter.SetValue(Slider_WallSat, value.y);
        UiValueSetter.SetValue(Slider_WallVal, value.z);
    }

    /// <summary>
    /// Colors the saturation slider background from two HSV triples, writing the new one to _Color
    /// and the old one to _Color2. HSVToRGB takes components in 0 to 1; for example, mew (0, 1, 1)
    /// becomes pure red. The write goes to the captured rendering material, so updatemats must have
    /// run after the latest enable.
    /// </summary>
    public void update_WallpaperSat(Vector3 mew, Vector3 old)
    {
        MatWallSat.SetColor("_Color", Color.HSVToRGB(mew.x, mew.y, mew.z));
        MatWallSat.SetColor("_Color2", Color.HSVToRGB(old.x, old.y, old.z));
    }
    /// <summary>
    /// Does the same as update_WallpaperSat for the value slider's captured material.
    /// </summary>
    public void update_WallpaperVal(Vector3 mew, Vector3 old)
    {
        MatWallVal.SetColor("_Color", Color.HSVToRGB(mew.x, mew.y, mew.z));
        MatWallVal.SetColor("_Color2", Color.HSVToRGB(old.x, old.y, old.z));
    }


    /// <summary>
    /// Furniture counterpart of update_ToggleWallpaper. It accepts only "none", "user" and "1" to
    /// "3", because this group has five toggles; "4" or "5" leave all five cleared.
    /// </summary>
    public void update_ToggleFurniture(string myTemp)
    {
        foreach (Toggle Temp in array_Toggle_FurniturePattern)
        {
            UiValueSetter.SetValue(Temp, false);
        }

        switch (myTemp)
        {
            case "none":
                UiValueSetter.SetValue(Toggle_Furniture_Pattern_None, true);
                break;
            case "user":
                UiValueSetter.SetValue(Toggle_Furniture_Pattern_User, true);
                break;
            case "1":
                UiValueSetter.SetValue(Toggle_Furniture_Pattern_One, true);
                break;
            case "2":
                UiValueSetter.SetValue(Toggle_Furniture_Pattern_Two, true);
                break;
            case "3":
                UiValueSetter.SetValue(Toggle_Furniture_Pattern_Three, true);
                break;

        }
    }

    /// <summary>
    /// Pushes the integer repeat counts for both axes into the furniture input fields.
    /// </summary>
    public void update_TextInputFurnitureRepeat(int valx, int valy)
    {
        UiValueSetter.SetValue(Input_FurnitureRepeat_X, valx);
        UiValueSetter.SetValue(Input_FurnitureRepeat_Y, valy);
    }

    /// <summary>
    /// Splits the HSV triple across the furniture hue, saturation and value sliders in x, y, z
    /// order.
    /// </summary>
    public void update_SliderFurniture(Vector3 value)
    {
        UiValueSetter.SetValue(Slider_FurnitureHue, value.x);
        UiValueSetter.SetValue(Slider_FurnitureSat, value.y);
        UiValueSetter.SetValue(Slider_FurnitureVal, value.z);
    }

    /// <summary>
    /// Furniture saturation background: the new HSV goes to _Color and the old HSV to _Color2, on
    /// the material captured by updatemats.
    /// </summary>
    public void update_FurnitureSat(Vector3 mew, Vector3 old)
    {
        MatFurnSat.SetColor("_Color", Color.HSVToRGB(mew.x, mew.y, mew.z));
        MatFurnSat.SetColor("_Color2", Color.HSVToRGB(old.x, old.y, old.z));
    }

    /// <summary>
    /// Furniture value background, with the same _Color and _Color2 pairing.
    /// </summary>
    public void update_FurnitureVal(Vector3 mew, Vector3 old)
    {
        MatFurnVal.SetColor("_Color", Color.HSVToRGB(mew.x, mew.y, mew.z));
        MatFurnVal.SetColor("_Color2", Color.HSVToRGB(old.x, old.y, old.z));
    }

    /// <summary>
    /// Splits the HSV triple across the list-text hue, saturation and value sliders in x, y, z
    /// order.
    /// </summary>
    public void update_SliderListText(Vector3 value)
    {
        UiValueSetter.SetValue(Slider_ListTextHue, value.x);
        UiValueSetter.SetValue(Slider_ListTextSat, value.y);
        UiValueSetter.SetValue(Slider_ListTextVal, value.z);
    }

    /// <summary>
    /// List-text saturation background, with the same new and old color pairing as the wallpaper
    /// and furniture methods.
    /// </summary>
    public void update_ListText_MaterialSat(Vector3 mew, Vector3 old)
    {
        MatListTextSat.SetColor("_Color", Color.HSVToRGB(mew.x, mew.y, mew.z));
        MatListTextSat.SetColor("_Color2", Color.HSVToRGB(old.x, old.y, old.z));
    }
    /// <summary>
    /// List-text value background, written to the captured MatListTextVal.
    /// </summary>
    public void update_ListText_MaterialVal(Vector3 mew, Vector3 old)
    {
        MatListTextVal.SetColor("_Color", Color.HSVToRGB(mew.x, mew.y, mew.z));
        MatListTextVal.SetColor("_Color2", Color.HSVToRGB(old.x, old.y, old.z));
    }

    /// <summary>
    /// The remaining update methods each forward one value to a single control through
    /// UiValueSetter.
    /// </summary>
    public void update_ToogleTextOnly(bool state)
    {
        UiValueSetter.SetValue(Toggle_ListText_OnlyText, state);
    }
    public void update_ToogleAnimate(bool state)
    {
        UiValueSetter.SetValue(Toggle_ListText_ScrollOn, state);
    }
    public void update_SliderGamma(float value)
    {
        UiValueSetter.SetValue(Slider_Gamma, value);
    }
    public void update_SliderView(float value)
    {
        UiValueSetter.SetValue(Slider_View, value);
    }
    public void update_ToogleRealtime(bool state)
    {
        UiValueSetter.SetValue(Toggle_Realtime, state);
    }

    public void update_ToogleClockFormat(bool state)
    {
        UiValueSetter.SetValue(Toggle_ClockFormat, state);
    }

    public void update_ToogleDisplayBox(bool state)
    {
        UiValueSetter.SetValue(Toggle_ListDisplayBox, state);
    }

    public void update_ToogleSideLight(bool state)
    {
        UiValueSetter.SetValue(Toggle_SideLight, state);
    }

    /// <summary>
    /// Despite its name, this method writes to the illumination slider, the same slider that
    /// update_ButtsIllum locks and unlocks.
    /// </summary>
    public void update_SliderTime(float value)
    {
        UiValueSetter.SetValue(Slider_Illumination, value);
    }
    /// <summary>
    /// Sets the label text directly, not through UiValueSetter.
    /// </summary>
    public void update_TextLutSelected(string value)
    {
        Text_LutSelected.text = value;
    }

    /// <summary>
    /// The order matters here. Completing "panelout" first runs any pending close tween to its end,
    /// and that tween's OnComplete deactivates the object. If it finished after SetActive(true), it
    /// would hide the panel that is being opened.
    /// </summary>
    public override void openPanel()
    {
        base.openPanel();
        DOTween.Complete("panelout");

        // Activating the object triggers OnEnable, which restores the slider materials and
        // restarts updatemats.
        gameObject.SetActive(true);

        // Slides the panel to world x 25 over 0.3 seconds with an OutQuart ease. The "panelin" id
        // lets closePanel complete this tween early.
        gameObject.transform.DOMoveX(25f, 0.3f).SetEase(Ease.OutQuart).SetId("panelin");
        // The coroutine is started on the ThemeSettings component, not on this panel, so its
        // lifetime is tied to that object.
        GameManager.instance.ThemeSettings.StartCoroutine(GameManager.instance.ThemeSettings.UpdateThemeSettings());
    }

    /// <summary>
    /// Completing "panelin" snaps a running open tween to x 25 before the close tween starts from
    /// there.
    /// </summary>
    public override void closePanel()
    {
        base.closePanel();
        DOTween.Complete("panelin");

        // Slides to the negative of the inherited PanelOffset.x, so an offset of 400 ends at x
        // -400, over 0.3 seconds with an InQuart ease. The object is deactivated only when the
        // tween finishes, which also stops coroutines running on this panel.
        gameObject.transform.DOMoveX(PanelOffset.x * -1.0f, 0.3f).SetEase(Ease.InQuart).SetId("panelout").OnComplete(() =>
        {
            gameObject.SetActive(false);

        });
    }

}
