using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using TMPro;

public class PanelSettings_MVR2 : PanelSettings
{

    /// <summary>
    /// Inspector-assigned background materials for the saturation and value sliders of each colour
    /// group. OnEnable reapplies them on every activation, so the panel starts from these assets
    /// rather than from any earlier runtime state.
    /// </summary>
    public Material Curtain_Slider_OriginalMat_Sat;
    public Material Curtain_Slider_OriginalMat_Val;
    public Material Wallpaper_Slider_OriginalMat_Sat;
    public Material Wallpaper_Slider_OriginalMat_Val;
    public Material Furniture_Slider_OriginalMat_Sat;
    public Material Furniture_Slider_OriginalMat_Val;
    public Material ListText_Slider_OriginalMat_Sat;
    public Material ListText_Slider_OriginalMat_Val;
    public Material ListBackground_Slider_OriginalMat_Sat;
    public Material ListBackground_Slider_OriginalMat_Val;

    Button button_illum_plus;
    Button button_illum_minus;
    Toggle toggle_realtime;
    Slider slider_volume;
    Slider slider_blind_opening;
    Slider slider_blind_lifting;
    Slider slider_curtain_opening;
    Toggle toggle_wallpaper_n;
    Toggle toggle_wallpaper_user;
    Toggle toggle_wallpaper_1;
    Toggle toggle_wallpaper_2;
    Toggle toggle_wallpaper_3;
    Toggle toggle_wallpaper_4;
    Toggle toggle_wallpaper_5;
    /// <summary>
    /// All seven wallpaper pattern toggles, filled in Awake so update_ToggleWallpaper can switch
    /// every one off before switching on the chosen one.
    /// </summary>
    Toggle[] toggles_wallpaper;
    InputField inputfield_wallpaper_repetition_x;
    InputField inputfield_wallpaper_repetition_y;
    Slider curtain_slider_hue;
    Slider curtain_slider_sat;
    Slider curtain_slider_val;
    Slider wallpaper_slider_hue;
    Slider wallpaper_slider_sat;
    Slider wallpaper_slider_val;
    Toggle toggle_furniture_n;
    Toggle toggle_furniture_user;
    Toggle toggle_furniture_1;
    Toggle toggle_furniture_2;
    Toggle toggle_furniture_3;
    /// <summary>
    /// The five furniture pattern toggles, used by update_ToggleFurniture in the same
    /// clear-then-set way as the wallpaper array.
    /// </summary>
    Toggle[] toggles_furniture;
    InputField inputfield_furniture_repetition_x;
    InputField inputfield_furniture_repetition_y;
    Slider furniture_slider_hue;
    Slider furniture_slider_sat;
    Slider furniture_slider_val;
    Toggle toggle_display_clockFormat;
    Toggle toggle_display_box;
    Toggle toggle_display_posters;
    Toggle toggle_display_lavalamp;
    Slider slider_lavalamp_hue;
    Toggle toggle_display_sidelight;
    Slider slider_illumination;
    Slider slider_hue_listtext;
    Slider slider_sat_listtext;
    Slider slider_val_listtext;
    Slider slider_hue_listbackground;
    Slider slider_sat_listbackground;
    Slider slider_val_listbackground;
    Slider slider_alpha_listbackground;
    Toggle toggle_list_onlyText;
    Toggle toggle_list_animate;

    Material mat_listtext_sat;
    Material mat_listtext_val;
    Material mat_listbackground_sat;
    Material mat_listbackground_val;
    Material mat_wallpaper_sat;
    Material mat_wallpaper_val;
    Material mat_curtain_sat;
    Material mat_curtain_val;
    Material mat_furniture_sat;
    Material mat_furniture_val;

    Slider slider_colorGamma;
    Slider slider_viewIndex;


    Text text_lutSelected;

    /// <summary>
    /// Resolves every control once and caches it in a field. GameObject.Find returns only active
    /// objects and matches the name exactly, so a renamed or inactive object makes GetComponent run
    /// on null and throw here.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        button_illum_minus = GameObject.Find("Button_Illum_Minus").GetComponent<Button>();
        button_illum_plus = GameObject.Find("Button_Illum_Plus").GetComponent<Button>();
        toggle_realtime = GameObject.Find("Toggle_Realtime").GetComponent<Toggle>();
        slider_volume = GameObject.Find("Slider_Volume").GetComponent<Slider>();
        slider_blind_opening = GameObject.Find("Slider_BlindOpening").GetComponent<Slider>();
        slider_blind_lifting = GameObject.Find("Slider_BlindLifting").GetComponent<Slider>();
        slider_curtain_opening = GameObject.Find("Slider_CurtainOpening").GetComponent<Slider>();

        toggle_wallpaper_n = GameObject.Find("Toggle_Wallpaper_Pattern_None").GetComponent<Toggle>();
        toggle_wallpaper_user = GameObject.Find("Toggle_Wallpaper_Pattern_User").GetComponent<Toggle>();
        toggle_wallpaper_1 = GameObject.Find("Toggle_Wallpaper_Pattern_1").GetComponent<Toggle>();
        toggle_wallpaper_2 = GameObject.Find("Toggle_Wallpaper_Pattern_2").GetComponent<Toggle>();
        toggle_wallpaper_3 = GameObject.Find("Toggle_Wallpaper_Pattern_3").GetComponent<Toggle>();
        toggle_wallpaper_4 = GameObject.Find("Toggle_Wallpaper_Pattern_4").GetComponent<Toggle>();
        toggle_wallpaper_5 = GameObject.Find("Toggle_Wallpaper_Pattern_5").GetComponent<Toggle>();
        // The array order is none, user, 1 to 5, but the lookup in update_ToggleWallpaper goes by
        // string and not by index, so this order only affects the clearing loop.
        toggles_wallpaper = new Toggle[] { toggle_wallpaper_n, toggle_wallpaper_user, toggle_wallpaper_1, toggle_wallpaper_2, toggle_wallpaper_3, toggle_wallpaper_4, toggle_wallpaper_5 };

        inputfield_wallpaper_repetition_x = GameObject.Find("InputField_Wallpaper_Repetition_X").GetComponent<InputField>();
        inputfield_wallpaper_repetition_y = GameObject.Find("InputField_Wallpaper_Repetition_Y").GetComponent<InputField>();

        curtain_slider_hue = GameObject.Find("Curtain_Slider_Hue").GetComponent<Slider>();
        curtain_slider_sat = GameObject.Find("Curtain_Slider_Sat").GetComponent<Slider>();
        curtain_slider_val = GameObject.Find("Curtain_Slider_Val").GetComponent<Slider>();

        wallpaper_slider_hue = GameObject.Find("Wallpaper_Slider_Hue").GetComponent<Slider>();
        wallpaper_slider_sat = GameObject.Find("Wallpaper_Slider_Sat").GetComponent<Slider>();
        wallpaper_slider_val = GameObject.Find("Wallpaper_Slider_Val").GetComponent<Slider>();

        toggle_furniture_n = GameObject.Find("Toggle_Furniture_Pattern_None").GetComponent<Toggle>();
        toggle_furniture_user = GameObject.Find("Toggle_Furniture_Pattern_User").GetComponent<Toggle>();
        toggle_furniture_1 = GameObject.Find("Toggle_Furniture_Pattern_1").GetComponent<Toggle>();
        toggle_furniture_2 = GameObject.Find("Toggle_Furniture_Pattern_2").GetComponent<Toggle>();
        toggle_furniture_3 = GameObject.Find("Toggle_Furniture_Pattern_3").GetComponent<Toggle>();
        toggles_furniture = new Toggle[] { toggle_furniture_n, toggle_furniture_user, toggle_furniture_1, toggle_furniture_2, toggle_furniture_3 };

        inputfield_furniture_repetition_x = GameObject.Find("InputField_Furniture_Repetition_X").GetComponent<InputField>();
        inputfield_furniture_repetition_y = GameObject.Find("InputField_Furniture_Repetition_Y").GetComponent<InputField>();

        furniture_slider_hue = GameObject.Find("Furniture_Slider_Hue").GetComponent<Slider>();
        furniture_slider_sat = GameObject.Find("Furniture_Slider_Sat").GetComponent<Slider>();
        furniture_slider_val = GameObject.Find("Furniture_Slider_Val").GetComponent<Slider>();

        toggle_display_clockFormat = GameObject.Find("Toggle_ClockFormat").GetComponent<Toggle>();
        toggle_display_box = GameObject.Find("Toggle_DisplayBox").GetComponent<Toggle>();
        toggle_display_posters = GameObject.Find("Toggle_DisplayPosters").GetComponent<Toggle>();
        toggle_display_lavalamp = GameObject.Find("Toggle_LavaLamp").GetComponent<Toggle>();
        slider_lavalamp_hue = GameObject.Find("LavaLamp_Slider_Hue").GetComponent<Slider>();   
        toggle_display_sidelight = GameObject.Find("Toggle_SideLight").GetComponent<Toggle>();

        slider_illumination = GameObject.Find("Slider_Illumination").GetComponent<Slider>();

        slider_hue_listtext = GameObject.Find("Slider_Hue_ListText").GetComponent<Slider>();
        slider_sat_listtext = GameObject.Find("Slider_Sat_ListText").GetComponent<Slider>();
        slider_val_listtext = GameObject.Find("Slider_Val_ListText").GetComponent<Slider>();

        slider_hue_listbackground = GameObject.Find("Slider_Hue_ListBackground").GetComponent<Slider>();
        slider_sat_listbackground = GameObject.Find("Slider_Sat_ListBackground").GetComponent<Slider>();
        slider_val_listbackground = GameObject.Find("Slider_Val_ListBackground").GetComponent<Slider>();
        slider_alpha_listbackground = GameObject.Find("Slider_Alpha_ListBackground").GetComponent<Slider>();
        toggle_list_onlyText = GameObject.Find("Toggle_List_UseImageOnOff").GetComponent<Toggle>();
        toggle_list_animate = GameObject.Find("Toggle_List_ScrollAnimate").GetComponent<Toggle>();

        slider_colorGamma = GameObject.Find("Slider_Gamma").GetComponent<Slider>();
        slider_viewIndex = GameObject.Find("Slider_View").GetComponent<Slider>();


        text_lutSelected = GameObject.Find("Text_LutSelected").GetComponent<Text>();
    }

    /// <summary>
    /// Runs each time the panel is activated, including when openPanel calls SetActive(true). It
    /// resets the background materials and then starts a new material capture.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();

        // Each slider background is the child named "Background". If that child is missing, Find
        // returns null and the chain throws.
        curtain_slider_sat.transform.Find("Background").gameObject.GetComponent<Image>().material = Curtain_Slider_OriginalMat_Sat;
        curtain_slider_val.transform.Find("Background").gameObject.GetComponent<Image>().material = Curtain_Slider_OriginalMat_Val;

        wallpaper_slider_sat.transform.Find("Background").gameObject.GetComponent<Image>().material = Wallpaper_Slider_OriginalMat_Sat;
        wallpaper_slider_val.transform.Find("Background").gameObject.GetComponent<Image>().material = Wallpaper_Slider_OriginalMat_Val;

        furniture_slider_sat.transform.Find("Background").gameObject.GetComponent<Image>().material = Furniture_Slider_OriginalMat_Sat;
        furniture_slider_val.transform.Find("Background").gameObject.GetComponent<Image>().material = Furniture_Slider_OriginalMat_Val;

        slider_sat_listtext.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Sat;
        slider_val_listtext.transform.Find("Background").gameObject.GetComponent<Image>().material = ListText_Slider_OriginalMat_Val;

        slider_sat_listbackground.transform.Find("Background").gameObject.GetComponent<Image>().material = ListBackground_Slider_OriginalMat_Sat;
        slider_val_listbackground.transform.Find("Background").gameObject.GetComponent<Image>().material = ListBackground_Slider_OriginalMat_Val;

        // The capture has to be deferred, so it runs as a coroutine on this panel. Deactivating
        // the panel before the frame ends stops the coroutine, and the mat_* fields keep their
        // previous values.
        StartCoroutine(PanelActive());
    }

    /// <summary>
    /// Waits for WaitForEndOfFrame before reading, so the reads happen after this frame's rendering
    /// and see the materials just assigned in OnEnable. materialForRendering is the material the
    /// Image actually draws with, and it can differ from the one assigned to .material.
    /// </summary>
    IEnumerator PanelActive()
    {
        yield return new WaitForEndOfFrame();
        mat_curtain_sat = curtain_slider_sat.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        mat_curtain_val = curtain_slider_val.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        mat_wallpaper_sat = wallpaper_slider_sat.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        mat_wallpaper_val = wallpaper_slider_val.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        mat_furniture_sat = furniture_slider_sat.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        mat_furniture_val = furniture_slider_val.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        mat_listtext_sat = slider_sat_listtext.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        mat_listtext_val = slider_val_listtext.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        mat_listbackground_sat = slider_sat_listbackground.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
        mat_listbackground_val = slider_val_listbackground.transform.Find("Background").gameObject.GetComponent<Image>().materialForRendering;
    }

    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Mirrors an externally held volume level into the volume slider. The slider's own min and max
    /// define what the value means.
    /// </summary>
    public void update_SliderVolume(float f)
    {
        UiValueSetter.SetValue(slider_volume, f);
    }

    /// <summary>
    /// b = true locks manual illumination by disabling both step buttons and the illumination
    /// slider, and b = false re-enables all three.
    /// </summary>
    public void update_ButtsIllum(bool b)
    {
        if (b)
        {
            button_illum_minus.interactable = false;
            button_illum_plus.interactable = false;
            slider_illumination.interactable = false;
        }
        else
        {
            button_illum_minus.interactable = true;
            button_illum_plus.interactable = true;
            slider_illumination.interactable = true;
        }

    }

    public void update_BlindOpening(float f)
    {
        UiValueSetter.SetValue(slider_blind_opening, f);
    }

    public void update_BlindLifting(float f)
    {
        UiValueSetter.SetValue(slider_blind_lifting, f);
    }

    public void update_CurtainOpening(float f)
    {
        UiValueSetter.SetValue(slider_curtain_opening, f);
    }

    /// <summary>
    /// Selects exactly the toggle matching s and leaves the other six off. Clearing first
    /// guarantees at most one is on. An unmatched string, for example "6" or null, falls through
    /// the switch and leaves every wallpaper toggle off.
    /// </summary>
    public void update_ToggleWallpaper(string s)
    {
        foreach (Toggle t in toggles_wallpaper)
        {
            UiValueSetter.SetValue(t, false);
        }

        switch (s)
        {
            case "none":
                UiValueSetter.SetValue(toggle_wallpaper_n, true);
                break;
            case "user":
                UiValueSetter.SetValue(toggle_wallpaper_user, true);
                break;
            case "1":
                UiValueSetter.SetValue(toggle_wallpaper_1, true);
                break;
            case "2":
                UiValueSetter.SetValue(toggle_wallpaper_2, true);
                break;
            case "3":
                UiValueSetter.SetValue(toggle_wallpaper_3, true);
                break;
            case "4":
                UiValueSetter.SetValue(toggle_wallpaper_4, true);
                break;
            case "5":
                UiValueSetter.SetValue(toggle_wallpaper_5, true);
                break;
        }
    }

    /// <summary>
    /// Writes the integer repeat counts into the X and Y input fields, for example (3, 2) puts 3 in
    /// X and 2 in Y.
    /// </summary>
    public void update_TextInputWallpaperRepeat(int x,int y)
    {
        UiValueSetter.SetValue(inputfield_wallpaper_repetition_x, x);
        UiValueSetter.SetValue(inputfield_wallpaper_repetition_y, y);
    }

    /// <summary>
    /// The vector carries an HSV triple, with x going to the hue slider, y to saturation and z to
    /// value.
    /// </summary>
    public void update_SliderWallpaper(Vector3 v)
    {
        UiValueSetter.SetValue(wallpaper_slider_hue, v.x);
        UiValueSetter.SetValue(wallpaper_slider_sat, v.y);
        UiValueSetter.SetValue(wallpaper_slider_val, v.z);
    }

    /// <summary>
    /// v1 and v2 are HSV triples, each converted with Color.HSVToRGB, which expects components in
    /// 0..1, and stored in the shader properties _Color and _Color2. For example, v1 = (0.5, 0, 1)
    /// gives white and v2 = (0.5, 1, 1) gives cyan (0, 1, 1). This needs mat_wallpaper_sat to have
    /// been captured by PanelActive.
    /// </summary>
    public void update_WallpaperSat(Vector3 v1, Vector3 v2)
    {
        mat_wallpaper_sat.SetColor("_Color", Color.HSVToRGB(v1.x, v1.y, v1.z));
        mat_wallpaper_sat.SetColor("_Color2", Color.HSVToRGB(v2.x, v2.y, v2.z));
    }

    /// <summary>
    /// Same conversion as the saturation method, applied to the wallpaper value slider's captured
    /// material. For example, v1 = (0, 0, 0) gives black.
    /// </summary>
    public void update_WallpaperVal(Vector3 v1, Vector3 v2)
    {
        mat_wallpaper_val.SetColor("_Color", Color.HSVToRGB(v1.x, v1.y, v1.z));
        mat_wallpaper_val.SetColor("_Color2", Color.HSVToRGB(v2.x, v2.y, v2.z));
    }

    /// <summary>
    /// Curtain counterpart of update_SliderWallpaper, with x for hue, y for saturation and z for
    /// value.
    /// </summary>
    public void update_SliderCurtain(Vector3 v)
    {
        UiValueSetter.SetValue(curtain_slider_hue, v.x);
        UiValueSetter.SetValue(curtain_slider_sat, v.y);
        UiValueSetter.SetValue(curtain_slider_val, v.z);
    }

    /// <summary>
    /// Sets both colour properties on the curtain saturation slider's rendered material, converting
    /// each HSV triple with HSVToRGB.
    /// </summary>
    public void update_CurtainSat(Vector3 v1, Vector3 v2)
    {
        mat_curtain_sat.SetColor("_Color", Color.HSVToRGB(v1.x, v1.y, v1.z));
        mat_curtain_sat.SetColor("_Color2", Color.HSVToRGB(v2.x, v2.y, v2.z));
    }

    /// <summary>
    /// Same recolouring for the curtain value slider. It depends on PanelActive having filled
    /// mat_curtain_val.
    /// </summary>
    public void update_CurtainVal(Vector3 v1, Vector3 v2)
    {
        mat_curtain_val.SetColor("_Color", Color.HSVToRGB(v1.x, v1.y, v1.z));
        mat_curtain_val.SetColor("_Color2", Color.HSVToRGB(v2.x, v2.y, v2.z));
    }

    /// <summary>
    /// Same clear-then-select as the wallpaper version, but only "none", "user", "1", "2" and "3"
    /// match here. "4" or "5" therefore leave every furniture toggle off.
    /// </summary>
    public void update_ToggleFurniture(string s)
    {
        foreach (Toggle t in toggles_furniture)
        {
            UiValueSetter.SetValue(t, false);
        }

        switch (s)
        {
            case "none":
                UiValueSetter.SetValue(toggle_furniture_n, true);
                break;
            case "user":
                UiValueSetter.SetValue(toggle_furniture_user, true);
                break;
            case "1":
                UiValueSetter.SetValue(toggle_furniture_1, true);
                break;
            case "2":
                UiValueSetter.SetValue(toggle_furniture_2, true);
                break;
            case "3":
                UiValueSetter.SetValue(toggle_furniture_3, true);
                break;
        }
    }

    /// <summary>
    /// Furniture counterpart of update_TextInputWallpaperRepeat, with x for the X field and y for
    /// the Y field.
    /// </summary>
    public void update_TextInputFurnitureRepeat(int x, int y)
    {
        UiValueSetter.SetValue(inputfield_furniture_repetition_x, x);
        UiValueSetter.SetValue(inputfield_furniture_repetition_y, y);
    }

    /// <summary>
    /// Spreads an HSV triple over the furniture hue, saturation and value sliders.
    /// </summary>
    public void update_SliderFurniture(Vector3 v)
    {
        UiValueSetter.SetValue(furniture_slider_hue, v.x);
        UiValueSetter.SetValue(furniture_slider_sat, v.y);
        UiValueSetter.SetValue(furniture_slider_val, v.z);
    }

    /// <summary>
    /// Recolours the furniture saturation slider background from two HSV triples.
    /// </summary>
    public void update_FurnitureSat(Vector3 v1, Vector3 v2)
    {
        mat_furniture_sat.SetColor("_Color", Color.HSVToRGB(v1.x, v1.y, v1.z));
        mat_furniture_sat.SetColor("_Color2", Color.HSVToRGB(v2.x, v2.y, v2.z));
    }

    /// <summary>
    /// Recolours the furniture value slider background. It throws if called before the first
    /// PanelActive capture.
    /// </summary>
    public void update_FurnitureVal(Vector3 v1, Vector3 v2)
    {
        mat_furniture_val.SetColor("_Color", Color.HSVToRGB(v1.x, v1.y, v1.z));
        mat_furniture_val.SetColor("_Color2", Color.HSVToRGB(v2.x, v2.y, v2.z));
    }

    /// <summary>
    /// Spreads an HSV triple over the list text hue, saturation and value sliders.
    /// </summary>
    public void update_SliderListText(Vector3 v)
    {
        UiValueSetter.SetValue(slider_hue_listtext, v.x);
        UiValueSetter.SetValue(slider_sat_listtext, v.y);
        UiValueSetter.SetValue(slider_val_listtext, v.z);
    }

    /// <summary>
    /// Converts both HSV triples to RGB for the list text saturation slider's material.
    /// </summary>
    public void update_ListText_MaterialSat(Vector3 v1, Vector3 v2)
    {
        mat_listtext_sat.SetColor("_Color", Color.HSVToRGB(v1.x, v1.y, v1.z));
        mat_listtext_sat.SetColor("_Color2", Color.HSVToRGB(v2.x, v2.y, v2.z));
    }

    /// <summary>
    /// Same for the list text value slider's material.
    /// </summary>
    public void update_ListText_MaterialVal(Vector3 v1, Vector3 v2)
    {
        mat_listtext_val.SetColor("_Color", Color.HSVToRGB(v1.x, v1.y, v1.z));
        mat_listtext_val.SetColor("_Color2", Color.HSVToRGB(v2.x, v2.y, v2.z));
    }

    /// <summary>
    /// Recolours the list background saturation slider. There is no alpha here, because HSVToRGB
    /// always yields an opaque colour.
    /// </summary>
    public void update_ListBackground_MaterialSat(Vector3 v1, Vector3 v2)
    {
        mat_listbackground_sat.SetColor("_Color", Color.HSVToRGB(v1.x, v1.y, v1.z));
        mat_listbackground_sat.SetColor("_Color2", Color.HSVToRGB(v2.x, v2.y, v2.z));
    }

    /// <summary>
    /// Recolours the list background value slider in the same two-colour way.
    /// </summary>
    public void update_ListBackground_MaterialVal(Vector3 v1, Vector3 v2)
    {
        mat_listbackground_val.SetColor("_Color", Color.HSVToRGB(v1.x, v1.y, v1.z));
        mat_listbackground_val.SetColor("_Color2", Color.HSVToRGB(v2.x, v2.y, v2.z));
    }

    /// <summary>
    /// Like the HSV setters, but w carries an extra alpha value for the fourth slider. For example,
    /// (0.6, 0.5, 0.8, 0.3) sets alpha to 0.3.
    /// </summary>
    public void update_SliderListBackground(Vector4 v)
    {
        UiValueSetter.SetValue(slider_hue_listbackground, v.x);
        UiValueSetter.SetValue(slider_sat_listbackground, v.y);
        UiValueSetter.SetValue(slider_val_listbackground, v.z);
        UiValueSetter.SetValue(slider_alpha_listbackground, v.w);
    }

    /// <summary>
    /// Mirrors the list-only-text flag into its toggle, whose scene object is named
    /// Toggle_List_UseImageOnOff.
    /// </summary>
    public void update_ToogleTextOnly(bool b)
    {
        UiValueSetter.SetValue(toggle_list_onlyText, b);
    }

    /// <summary>
    /// Mirrors the list scroll animation flag into its toggle.
    /// </summary>
    public void update_ToogleAnimate(bool b)
    {
        UiValueSetter.SetValue(toggle_list_animate, b);
    }

    /// <summary>
    /// Mirrors the colour gamma value into the gamma slider.
    /// </summary>
    public void update_SliderGamma(float f)
    {
        UiValueSetter.SetValue(slider_colorGamma, f);   
    }
    /// <summary>
    /// The view index arrives as a float and is placed as-is in the view slider.
    /// </summary>
    public void update_SliderView(float f)
    {
        UiValueSetter.SetValue(slider_viewIndex, f);
    }






    /// <summary>
    /// Mirrors the realtime flag into its toggle. This method leaves the illumination controls
    /// alone, because update_ButtsIllum handles those.
    /// </summary>
    public void update_ToogleRealtime(bool b)
    {
        UiValueSetter.SetValue(toggle_realtime, b);
    }

    /// <summary>
    /// Mirrors the clock format flag into its toggle.
    /// </summary>
    public void update_ToogleClockFormat(bool b)
    {
        UiValueSetter.SetValue(toggle_display_clockFormat, b);
    }

    /// <summary>
    /// Mirrors the display-box flag into its toggle.
    /// </summary>
    public void update_ToogleDisplayBox(bool b)
    {
        UiValueSetter.SetValue(toggle_display_box, b);
    }
    /// <summary>
    /// Mirrors the posters flag into its toggle.
    /// </summary>
    public void update_ToogleDisplayPosters(bool b)
    {
        UiValueSetter.SetValue(toggle_display_posters, b);
    }
    /// <summary>
    /// Mirrors whether the lava lamp is on into its toggle.
    /// </summary>
    public void update_LavaLampOn(bool b)
    {
        UiValueSetter.SetValue(toggle_display_lavalamp, b);
    }

    /// <summary>
    /// Only the hue component x is used. y and z are ignored because the lava lamp has a hue slider
    /// alone.
    /// </summary>
    public void update_SliderLavaLamp(Vector3 v)
    {
        UiValueSetter.SetValue(slider_lavalamp_hue, v.x);
    }

    /// <summary>
    /// Mirrors the side light flag into its toggle.
    /// </summary>
    public void update_ToogleSideLight(bool b)
    {
        UiValueSetter.SetValue(toggle_display_sidelight, b);
    }

    /// <summary>
    /// Despite the method name, the integer goes to the illumination slider, converted to float, so
    /// 14 becomes 14f.
    /// </summary>
    public void update_SliderTime(int f)
    {
        UiValueSetter.SetValue(slider_illumination, (float)f);
    }

    /// <summary>
    /// Shows the given name verbatim in the LUT label. An empty string clears the label.
    /// </summary>
    public void update_TextLutSelected(string s)
    {
        text_lutSelected.text = s;
    }

    /// <summary>
    /// Completing "panelout" first snaps any closing slide to its end before SetActive(true). If
    /// the panel was inactive, SetActive(true) triggers OnEnable and a fresh material capture. The
    /// new slide moves world X to 25 over 0.3 s with OutQuart easing, and then the theme settings
    /// coroutine is started on the ThemeSettings object.
    /// </summary>
    public override void openPanel()
    {
        base.openPanel();
        DOTween.Complete("panelout");
        gameObject.SetActive(true);
        gameObject.transform.DOMoveX(25, 0.3f).SetEase(Ease.OutQuart).SetId("panelin");
        GameManager.instance.ThemeSettings.StartCoroutine(GameManager.instance.ThemeSettings.UpdateThemeSettings());
    }

    /// <summary>
    /// Completing "panelin" first stops an opening slide from fighting the closing one. The panel
    /// then slides to the negated PanelOffset.x, so an offset of 400 ends at x = -400, over 0.3 s
    /// with InQuart easing.
    /// </summary>
    public override void closePanel()
    {
        base.closePanel();
        DOTween.Complete("panelin");
        gameObject.transform.DOMoveX(PanelOffset.x * -1, 0.3f).SetEase(Ease.InQuart).SetId("panelout").OnComplete(DeactivatePanel);
    }

    /// <summary>
    /// Runs as the closing tween's OnComplete callback. Deactivating the panel means the next
    /// openPanel goes through OnEnable again.
    /// </summary>
    void DeactivatePanel()
    {
        gameObject.SetActive(false);
    }
}
