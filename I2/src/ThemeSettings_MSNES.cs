/*
 * Drives a themed 3D scene from a set of VAR_ fields. Each public Set_ method snaps, clamps or
 * steps one value and calls a matching update_ method. That method pushes the value into
 * materials, lights, the TOD_Sky clock, camera tweens or post-processing, and then mirrors it onto
 * panelScript while Theme_Panel is active. SetThemeSettings (after resetting to
 * GetDefaultSettings) and the presets fill the fields and then replay all update_ methods in a
 * fixed order; GetThemeSettings writes the same fields back as invariant-culture strings. The
 * remaining overrides feed the scene from outside events: clock digits, music info with DOTween
 * fades, snapshot, cover, cartridge and video textures, and a scrolling list whose slots are
 * recycled through indexList and itemPropArray.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using System.Collections;
using System.Collections.Generic;

using System;
using System.IO;
using System.Globalization;

using DG.Tweening;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

public class ThemeSettings_MSNES : ThemeSettings
{
    /// <summary>
    /// Snapshot of one list item's local position, scale and RawImage alpha. It serves both as the
    /// captured scene layout and as the target a slot tweens to while scrolling.
    /// </summary>
    private class ListItemState
    {
        public Vector3 localPosition;
        public Vector3 localScale;
        public float alpha;
    }

    /// <summary>
    /// Per-slot targets for the active list, indexed by slot position rather than by item.
    /// GetGridOnStart rebuilds it, the scroll tween reads it, and update_UI_Element receives its
    /// alpha so a refilled item matches the slot it occupies.
    /// </summary>
    List<ListItemState> itemPropArray = new List<ListItemState>();
    /// <summary>
    /// Original layouts captured once in Start, one entry per element of listItems_Text and
    /// listItems_Image in the same order. Every grid rebuild puts the items back at these values
    /// before new slot targets are recorded.
    /// </summary>
    List<ListItemState> itemPropText = new List<ListItemState>();
    List<ListItemState> itemPropImage = new List<ListItemState>();

    [Header("Custom panel script")]
    public PanelSettings_MSNES panelScript;

    [Header("Custom theme elements")]
    public Material Television_Mat1;
    public Material Television_Mat2;
    public Material Television_Mat3;

    public GameObject AlarmClock_EmissionPlane;
    public Material AlarmClock_EmissionPlane_Mat;
    public Material AlarmClock_Display_Mat;

    public Material Wallpaper_Mat;
    public Texture WallpaperTexture1;
    public Texture WallpaperTexture2;
    public Texture WallpaperTexture3;
    public Texture WallpaperTexture4;
    public Texture WallpaperTexture5;
    /// <summary>
    /// Reused target for the user wallpaper image. It is created in Start and handed to
    /// LoadImageFromFile each time the "user" wallpaper pattern is applied.
    /// </summary>
    Texture2D myPatternImageTexture01;

    public Material Furniture_Mat;
    public Texture FurnitureTexture1;
    public Texture FurnitureTexture2;
    public Texture FurnitureTexture3;
    public Texture FurnitureTexture4;
    public Texture FurnitureTexture5;
    /// <summary>
    /// Reused target for the user furniture image, filled the same way as the wallpaper one when
    /// the "user" furniture pattern is applied.
    /// </summary>
    Texture2D myPatternImageTexture02;

    Texture2D myPatternImageTexture03;

    public Text DigitsLeft;
    public Text DigitsRight;
    public GameObject TOD_rotator;

    public GameObject GameBox;
    public Material GameBox_mat;
    public Material Cartridge_mat;
    public Light SideLight;

    public Material Screen_Mat_Unlit;
    public Material Screen_Mat_Emissive;

    /// <summary>
    /// Re-rendered by ProbeUpdate_Timer and TimerMisc after lighting, sky or side-light changes, so
    /// reflections follow the new lighting.
    /// </summary>
    public ReflectionProbe ReflectProbe;

    /// <summary>
    /// Handle to the running TimerMisc loop. Switching between realtime and manual lighting stops
    /// it through this handle, and realtime mode restarts it, so at most one such loop is tracked.
    /// </summary>
    Coroutine TOD_Location;
    /// <summary>
    /// Handle to the screen blend fade started by the prepareCompleted handler. A new video request
    /// stops it before preparing the next clip.
    /// </summary>
    Coroutine VideoCLips;

    /// <summary>
    /// Minute last drawn by UiElement_Time_Update. Setting it to 99, which no minute equals, forces
    /// the next call to redraw.
    /// </summary>
    int lastUpdate;
    Renderer AlarmClock_Renderer;

    /// <summary>
    /// Theme settings shared by all the code below. SetThemeSettings and GetThemeSettings read and
    /// write them, GetDefaultSettings and the presets reset them, and each one reaches the scene
    /// only through its update_ method.
    /// </summary>
    float VAR_TOD_Latitude;
    float VAR_TOD_Longitude;
    float VAR_TOD_Utcoffset;
    bool VAR_TOD_Lighting_Realtime;
    float VAR_TOD_Timeofday;
    float VAR_View;
    bool VAR_Clock24Hours;
    bool VAR_Box_Show;
    bool VAR_Sidelight_Show;
    string VAR_Television_Color;
    string VAR_Wallpaper_Pattern;
    int VAR_Wallpaper_Repeat_X;
    int VAR_Wallpaper_Repeat_Y;
    float VAR_Wallpaper_Hue;
    float VAR_Wallpaper_Sat;
    float VAR_Wallpaper_Val;
    string VAR_Furniture_Pattern;
    int VAR_Furniture_Repeat_X;
    int VAR_Furniture_Repeat_Y;
    float VAR_Furniture_Hue;
    float VAR_Furniture_Sat;
    float VAR_Furniture_Val;
    float VAR_ListText_Hue;
    float VAR_ListText_Sat;
    float VAR_ListText_Val;
    bool VAR_List_TextOnly;
    bool VAR_List_Scrollanimate;
    float VAR_Gamma;
    string VAR_Lut;

    protected override void Start()
    {
        base.Start();

        // Capture the layout of each text item as the scene placed it, before any scroll moves it.
        // GetGridOnStart restores these values on every rebuild, so this capture has to happen
        // before the first list rebuild.
        for (int i = 0; i < listItems_Text.Length; i++)
        {
            ListItemState itemProp = new ListItemState
            {
                localPosition = listItems_Text[i].transform.localPosition,
                localScale = listItems_Text[i].transform.localScale,
                alpha = listItems_Text[i].gameObject.GetComponent<RawImage>().color.a
            };
            itemPropText.Add(itemProp);
        }

        // Same capture for the image list. It keeps a separate record so switching list modes can
        // restore either layout.
        for (int i = 0; i < listItems_Image.Length; i++)
        {
            ListItemState itemProp = new ListItemState
            {
                localPosition = listItems_Image[i].transform.localPosition,
                localScale = listItems_Image[i].transform.localScale,
                alpha = listItems_Image[i].gameObject.GetComponent<RawImage>().color.a
            };
            itemPropImage.Add(itemProp);
        }

        // prepareCompleted fires when VideoPlayer.Prepare, started in UiElement_Vid_UpdtCoroutine,
        // finishes. The handler starts playback and the screen blend, so playback begins when
        // preparation completes rather than when the video is requested.
        uiElement_VideoPlayer.prepareCompleted += VideoPlayer_loopPointReached;

        // Flags the emissive screen material's emission for realtime global illumination.
        Screen_Mat_Emissive.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;

        // Reset tiling and offset on the shared materials. The snapshot, media and cover
        // coroutines change these values later, so each session starts from identity tiling.
        GameBox_mat.SetTextureScale("_MainTex", new Vector2(1f, 1f));
        GameBox_mat.SetTextureOffset("_MainTex", new Vector2(0f, 0f));

        Screen_Mat_Unlit.SetTextureScale("_MainTex", new Vector2(1f, 1f));
        Screen_Mat_Unlit.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
        Screen_Mat_Unlit.SetTextureScale("_Texture2", new Vector2(1f, 1f));
        Screen_Mat_Unlit.SetTextureOffset("_Texture2", new Vector2(0f, 0f));

        Screen_Mat_Emissive.SetTextureScale("_MainTex", new Vector2(1f, 1f));
        Screen_Mat_Emissive.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
        Screen_Mat_Emissive.SetTextureScale("_Texture2", new Vector2(1f, 1f));
        Screen_Mat_Emissive.SetTextureOffset("_Texture2", new Vector2(0f, 0f));

        // 1x1 textures that LoadImageFromFile fills with the user wallpaper and furniture images
        // when those patterns are chosen.
        myPatternImageTexture01 = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        myPatternImageTexture02 = new Texture2D(1, 1, TextureFormat.ARGB32, false);

        // Cached so UiElement_Music_Update can push emission changes with UpdateGIMaterials on
        // each song change without looking the component up again.
        AlarmClock_Renderer = AlarmClock_EmissionPlane.GetComponent<Renderer>();
        myPatternImageTexture03 = new Texture2D(1, 1, TextureFormat.RGB565, false);
    }

    IEnumerator GetGridOnStart()
    {
        // Pooled textures are released first; the loop below then takes one per active item with
        // GetPooledTexture.
        ReleasePooledTextures();
        
        // When VAR_List_TextOnly is false, the text canvas is shown and textModeSettings sizes the
        // items; when it is true, the image canvas and imageModeSettings are used. In both cases
        // the items are first put back to the layout captured in Start, with a white tint at the
        // captured alpha.
        if(!VAR_List_TextOnly)
        {
            for (int i = 0; i < listItems_Text.Length; i++)
            {
                listItems_Text[i].transform.localPosition = itemPropText[i].localPosition;
                listItems_Text[i].transform.localScale = itemPropText[i].localScale;
                Color color = Color.white;
                color.a = itemPropText[i].alpha;
                listItems_Text[i].GetComponent<RawImage>().color = color;
            }

            Canvas_List_Text.enabled = true;
            Canvas_List_Image.enabled = false;
            activeListItems2 = listItems_Text;
            currentListSetting = textModeSettings;
        }
        else
        {
            for (int i = 0; i < listItems_Image.Length; i++)
            {
                listItems_Image[i].transform.localPosition = itemPropImage[i].localPosition;
                listItems_Image[i].transform.localScale = itemPropImage[i].localScale;
                Color color = Color.white;
                color.a = itemPropImage[i].alpha;
                listItems_Image[i].GetComponent<RawImage>().color = color;
            }

            Canvas_List_Text.enabled = false;
            Canvas_List_Image.enabled = true;
            activeListItems2 = listItems_Image;
            currentListSetting = imageModeSettings;
        }

        // indexList maps slot to item and starts as the identity, so slot i shows item i.
        // itemPropArray records each slot's target from the just-restored layout, so scroll tweens
        // always land on the original positions, whatever earlier scrolling did.
        indexList = new List<int>();
        itemPropArray = new List<ListItemState>();
        for (int i = 0; i < activeListItems2.Length; i++)
        {
            activeListItems2[i].GetComponent<RawImage>().texture = GetPooledTexture();
            indexList.Add(i);
            ListItemState itemProp = new ListItemState
            {
                localPosition = activeListItems2[i].transform.localPosition,
                localScale = activeListItems2[i].transform.localScale,
                alpha = activeListItems2[i].GetComponent<RawImage>().color.a
            };
            itemPropArray.Add(itemProp);
        }
        // The single yield lets callers such as update_UseImage wait on this with yield return
        // before using the rebuilt list.
        yield return null;
    }
    #region PROPERTIES: PUBLIC

    public void Set_TOD_AutoManual(bool value)
    {
        VAR_TOD_Lighting_Realtime = value;
        update_TOD_AutoManual();
    }

    public void Set_TimeOfDay(float value)
    {
        // Snaps to the nearest half hour: 7.3 / 0.5 = 14.6, which rounds to 15, and 15 * 0.5 gives
        // 7.5.
        VAR_TOD_Timeofday = Mathf.Round(value / 0.5f) * 0.5f;
        update_TOD_TimeofDay();
    }

    public void Set_TimeOfDay_Minus()
    {
        // Lowers by half an hour only while the value is above 4. Stepping from 4.5 reaches 4 and
        // stops. Values set by the slider or by loaded settings are not limited by this check.
        if (VAR_TOD_Timeofday > 4)
        {
            VAR_TOD_Timeofday = VAR_TOD_Timeofday - 0.5f;
            update_TOD_TimeofDay();
        }
    }

    public void Set_TimeOfDay_Plus()
    {
        // Raises by half an hour only while the value is below 11, so stepping from 10.5 reaches
        // 11 and stops.
        if (VAR_TOD_Timeofday < 11)
        {
            VAR_TOD_Timeofday = VAR_TOD_Timeofday + 0.5f;
            update_TOD_TimeofDay();
        }
    }

    public void Set_TvColor(string value)
    {
        VAR_Television_Color = value;
        update_Television_Color();
    }

    public void Set_Wallpaper(string value)
    {
        VAR_Wallpaper_Pattern = value;
        update_Wallpaper_Pattern();
    }

    public void Set_Furniture(string value)
    {
        VAR_Furniture_Pattern = value;
        update_Furniture_Pattern();
    }

    public void Set_ScrollAnimate_OnOff(bool value)
    {
        VAR_List_Scrollanimate = value;
        update_List_Scrollanimate();
    }

    public void Set_UseImage_OnOff(bool value)
    {
        // The grid rebuild runs as a coroutine. UpdateListFormat is invoked right after the
        // coroutine is started, not after it finishes.
        StartCoroutine(update_UseImage(value));
        UpdateListFormat.Invoke();
    }

    public void Set_WallpaperColor_H(float value)
    {
        // Snaps hue to a 0.02 grid: 0.333 / 0.02 = 16.65, which rounds to 17, giving 0.34.
        VAR_Wallpaper_Hue = Mathf.Round(value / 0.02f) * 0.02f;
        update_WallpaperColor();
    }

    public void Set_WallpaperColor_H_Minus()
    {
        // Lowers hue by 0.02 only from 0.02 upward, so it bottoms out at 0. RoundTo2Decimals trims
        // float drift that repeated steps would build up. update_WallpaperColor runs even when the
        // value did not change, which re-syncs the panel.
        if (VAR_Wallpaper_Hue >= 0.020f)
        {
            VAR_Wallpaper_Hue = GameManager.instance.RoundTo2Decimals(VAR_Wallpaper_Hue - 0.02f);
        }
        update_WallpaperColor();
    }

    public void Set_WallpaperColor_H_Plus()
    {
        // Raises hue only from 0.98 or below, so the last step goes from 0.98 to 1.00.
        if (VAR_Wallpaper_Hue <= 0.980f)
        {
            VAR_Wallpaper_Hue = GameManager.instance.RoundTo2Decimals(VAR_Wallpaper_Hue + 0.02f);
        }
        update_WallpaperColor();
    }

    public void Set_WallpaperColor_S(float value)
    {
        // Saturation and value use a coarser 0.04 grid: 0.61 / 0.04 = 15.25, which rounds to 15,
        // giving 0.60.
        VAR_Wallpaper_Sat = Mathf.Round(value / 0.04f) * 0.04f;
        update_WallpaperColor();
    }

    public void Set_WallpaperColor_S_Minus()
    {
        // Floors at 0. Together with the Plus check at 0.96, the stepped range is 0 to 1.00.
        if (VAR_Wallpaper_Sat >= 0.040f)
        {
            VAR_Wallpaper_Sat = GameManager.instance.RoundTo2Decimals(VAR_Wallpaper_Sat - 0.04f);
        }
        update_WallpaperColor();
    }

    public void Set_WallpaperColor_S_Plus()
    {
        if (VAR_Wallpaper_Sat <= 0.960f)
        {
            VAR_Wallpaper_Sat = GameManager.instance.RoundTo2Decimals(VAR_Wallpaper_Sat + 0.04f);
        }
        update_WallpaperColor();
    }

    public void Set_WallpaperColor_V(float value)
    {
        VAR_Wallpaper_Val = Mathf.Round(value / 0.04f) * 0.04f;
        update_WallpaperColor();
    }

    public void Set_WallpaperColor_V_Minus()
    {
        if (VAR_Wallpaper_Val >= 0.040f)
        {
            VAR_Wallpaper_Val = GameManager.instance.RoundTo2Decimals(VAR_Wallpaper_Val - 0.04f);
        }
        update_WallpaperColor();
    }

    public void Set_WallpaperColor_V_Plus()
    {
        if (VAR_Wallpaper_Val <= 0.960f)
        {
            VAR_Wallpaper_Val = GameManager.instance.RoundTo2Decimals(VAR_Wallpaper_Val + 0.04f);
        }
        update_WallpaperColor();
    }

    public void Set_Wallpaper_RepeatX_TextInput(string value)
    {
        // Text input is clamped to 1 through 20: "0" becomes 1 and "35" becomes 20.
        // Convert.ToInt32 turns a null string into 0, which also lands on 1. Non-numeric text
        // throws FormatException before the setting changes.
        int intvalue = Convert.ToInt32(value);
        if (intvalue < 1)
        {
            intvalue = 1;
        }
        else if (intvalue > 20)
        {
            intvalue = 20;
        }
        VAR_Wallpaper_Repeat_X = intvalue;
        update_WallpaperPattern();
    }

    public void Set_Wallpaper_RepeatX_Minus()
    {
        // Keeps the step buttons inside the same 1 to 20 range as the text input: a value of 1 is
        // not lowered.
        if (VAR_Wallpaper_Repeat_X < 2)
            return;

        VAR_Wallpaper_Repeat_X--;
        update_WallpaperPattern();
    }

    public void Set_Wallpaper_RepeatX_Plus()
    {
        // A value of 20 is not raised, matching the upper clamp of the text input.
        if (VAR_Wallpaper_Repeat_X > 19)
            return;

        VAR_Wallpaper_Repeat_X++;
        update_WallpaperPattern();
    }

    public void Set_Wallpaper_RepeatY_TextInput(string value)
    {
        // Same 1 to 20 clamp as the horizontal repeat.
        int intvalue = Convert.ToInt32(value);
        if (intvalue < 1)
        {
            intvalue = 1;
        }
        else if (intvalue > 20)
        {
            intvalue = 20;
        }
        VAR_Wallpaper_Repeat_Y = intvalue;
        update_WallpaperPattern();
    }

    public void Set_Wallpaper_RepeatY_Minus()
    {
        if (VAR_Wallpaper_Repeat_Y < 2)
            return;

        VAR_Wallpaper_Repeat_Y--;
        update_WallpaperPattern();
    }

    public void Set_Wallpaper_RepeatY_Plus()
    {
        if (VAR_Wallpaper_Repeat_Y > 19)
            return;

        VAR_Wallpaper_Repeat_Y++;
        update_WallpaperPattern();
    }

    public void Set_FurnitureColor_H(float value)
    {
        VAR_Furniture_Hue = Mathf.Round(value / 0.02f) * 0.02f;
        update_FurnitureColor();
    }

    public void Set_FurnitureColor_H_Minus()
    {
        if (VAR_Furniture_Hue >= 0.020f)
        {
            VAR_Furniture_Hue = GameManager.instance.RoundTo2Decimals(VAR_Furniture_Hue - 0.02f);
        }
        update_FurnitureColor();
    }

    public void Set_FurnitureColor_H_Plus()
    {
        if (VAR_Furniture_Hue <= 0.980f)
        {
            VAR_Furniture_Hue = GameManager.instance.RoundTo2Decimals(VAR_Furniture_Hue + 0.02f);
        }
        update_FurnitureColor();
    }

    public void Set_FurnitureColor_S(float value)
    {
        VAR_Furniture_Sat = Mathf.Round(value / 0.04f) * 0.04f;
        update_FurnitureColor();
    }

    public void Set_FurnitureColor_S_Minus()
    {
        if (VAR_Furniture_Sat >= 0.040f)
        {
            VAR_Furniture_Sat = GameManager.instance.RoundTo2Decimals(VAR_Furniture_Sat - 0.04f);
        }
        update_FurnitureColor();
    }

    public void Set_FurnitureColor_S_Plus()
    {
        if (VAR_Furniture_Sat <= 0.960f)
        {
            VAR_Furniture_Sat = GameManager.instance.RoundTo2Decimals(VAR_Furniture_Sat + 0.04f);
        }
        update_FurnitureColor();
    }

    public void Set_FurnitureColor_V(float value)
    {
        VAR_Furniture_Val = Mathf.Round(value / 0.04f) * 0.04f;
        update_FurnitureColor();
    }

    public void Set_FurnitureColor_V_Minus()
    {
        if (VAR_Furniture_Val >= 0.040f)
        {
            VAR_Furniture_Val = GameManager.instance.RoundTo2Decimals(VAR_Furniture_Val - 0.04f);
        }
        update_FurnitureColor();
    }

    public void Set_FurnitureColor_V_Plus()
    {
        if (VAR_Furniture_Val <= 0.960f)
        {
            VAR_Furniture_Val = GameManager.instance.RoundTo2Decimals(VAR_Furniture_Val + 0.04f);
        }
        update_FurnitureColor();
    }

    public void Set_Furniture_RepeatX_TextInput(string value)
    {
        // Furniture repeat follows the wallpaper rules: the input is clamped to 1 through 20, and
        // then the material tiling and the panel are refreshed.
        int intvalue = Convert.ToInt32(value);
        if (intvalue < 1)
        {
            intvalue = 1;
        }
        else if (intvalue > 20)
        {
            intvalue = 20;
        }
        VAR_Furniture_Repeat_X = intvalue;
        update_FurniturePattern();
    }

    public void Set_Furniture_RepeatX_Minus()
    {
        if (VAR_Furniture_Repeat_X < 2)
            return;

        VAR_Furniture_Repeat_X--;
        update_FurniturePattern();
    }

    public void Set_Furniture_RepeatX_Plus()
    {
        if (VAR_Furniture_Repeat_X > 19)
            return;

        VAR_Furniture_Repeat_X++;
        update_FurniturePattern();
    }

    public void Set_Furniture_RepeatY_TextInput(string value)
    {
        int intvalue = Convert.ToInt32(value);
        if (intvalue < 1)
        {
            intvalue = 1;
        }
        else if (intvalue > 20)
        {
            intvalue = 20;
        }
        VAR_Furniture_Repeat_Y = intvalue;
        update_FurniturePattern();
    }

    public void Set_Furniture_RepeatY_Minus()
    {
        if (VAR_Furniture_Repeat_Y < 2)
            return;

        VAR_Furniture_Repeat_Y--;
        update_FurniturePattern();
    }

    public void Set_Furniture_RepeatY_Plus()
    {
        if (VAR_Furniture_Repeat_Y > 19)
            return;

        VAR_Furniture_Repeat_Y++;
        update_FurniturePattern();
    }

    public void Set_ListText_H(float value)
    {
        // List text color uses the same grids as the wallpaper: 0.02 steps for hue and 0.04 steps
        // for saturation and value.
        VAR_ListText_Hue = Mathf.Round(value / 0.02f) * 0.02f;
        update_ListText_Color();
    }

    public void Set_ListText_H_Minus()
    {
        if (VAR_ListText_Hue >= 0.020f)
        {
            VAR_ListText_Hue = GameManager.instance.RoundTo2Decimals(VAR_ListText_Hue - 0.02f);
        }
        update_ListText_Color();
    }

    public void Set_ListText_H_Plus()
    {
        if (VAR_ListText_Hue <= 0.980f)
        {
            VAR_ListText_Hue = GameManager.instance.RoundTo2Decimals(VAR_ListText_Hue + 0.02f);
        }
        update_ListText_Color();
    }

    public void Set_ListText_S(float value)
    {
        VAR_ListText_Sat = Mathf.Round(value / 0.04f) * 0.04f;
        update_ListText_Color();
    }

    public void Set_ListText_S_Minus()
    {
        if (VAR_ListText_Sat >= 0.040f)
        {
            VAR_ListText_Sat = GameManager.instance.RoundTo2Decimals(VAR_ListText_Sat - 0.04f);
        }
        update_ListText_Color();
    }

    public void Set_ListText_S_Plus()
    {
        if (VAR_ListText_Sat <= 0.960f)
        {
            VAR_ListText_Sat = GameManager.instance.RoundTo2Decimals(VAR_ListText_Sat + 0.04f);
        }
        update_ListText_Color();
    }

    public void Set_ListText_V(float value)
    {
        VAR_ListText_Val = Mathf.Round(value / 0.04f) * 0.04f;
        update_ListText_Color();
    }

    public void Set_ListText_V_Minus()
    {
        if (VAR_ListText_Val >= 0.040f)
        {
            VAR_ListText_Val = GameManager.instance.RoundTo2Decimals(VAR_ListText_Val - 0.04f);
        }
        update_ListText_Color();
    }

    public void Set_ListText_V_Plus()
    {
        if (VAR_ListText_Val <= 0.960f)
        {
            VAR_ListText_Val = GameManager.instance.RoundTo2Decimals(VAR_ListText_Val + 0.04f);
        }
        update_ListText_Color();
    }

    public void Set_Gamma(float value)
    {
        // Snaps gamma to a 0.1 grid: 1.26 / 0.1 = 12.6, which rounds to 13, giving 1.3.
        VAR_Gamma = Mathf.Round(value / 0.1f) * 0.1f;
        update_Gamma(VAR_Gamma);
    }

    public override void Set_Gamma_Minus()
    {
        // Steps of 0.1 stay within 0.5 to 1.5: 0.6 can still step down to 0.5, and below that
        // nothing happens.
        if (VAR_Gamma >= 0.6f)
        {
            VAR_Gamma = GameManager.instance.RoundTo2Decimals(VAR_Gamma - 0.1f);
            update_Gamma(VAR_Gamma);
        }
    }

    public override void Set_Gamma_Plus()
    {
        // Raises only from 1.4 or below, so the top step goes from 1.4 to 1.5.
        if (VAR_Gamma <= 1.4f)
        {
            VAR_Gamma = GameManager.instance.RoundTo2Decimals(VAR_Gamma + 0.1f);
            update_Gamma(VAR_Gamma);
        }
    }

    public void Set_View(float value)
    {
        // Not clamped here. update_EnvironmentView moves the camera only when the value rounds to
        // 1, 2 or 3, but it updates the slider in every case.
        VAR_View = value;
        update_EnvironmentView();
    }

    public void Set_View_Minus()
    {
        // Steps only between 1 and 3, the three views update_EnvironmentView handles.
        if (VAR_View > 1)
        {
            VAR_View--;
            update_EnvironmentView();
        }
    }

    public void Set_View_Plus()
    {
        if (VAR_View < 3)
        {
            VAR_View++;
            update_EnvironmentView();
        }
    }

    public void Set_Lut_Select()
    {
        PanelManager.instance.openPanel("VisualEffects");
    }

    public override void Set_LUT(string value)
    {
        // Choosing a LUT also resets gamma to 1 and pushes both values. ApplyThemeSettings calls
        // update_Lut_Pick directly instead, so a loaded gamma is kept there.
        VAR_Lut = value;
        update_Lut_Pick(VAR_Lut);
        VAR_Gamma = 1f;
        update_Gamma(VAR_Gamma);
    }

    public void Set_Preset_01() //Default
    {
        // Preset 1 is the defaults. Presets 2 to 4 assign every theme field themselves before
        // applying through UpdateThemeSettings, so nothing from the previous state carries over.
        GetDefaultSettings();
        StartCoroutine(UpdateThemeSettings());
    }

    public void Set_Preset_02()
    {
        VAR_TOD_Latitude = 0f;
        VAR_TOD_Longitude = 0f;
        VAR_TOD_Utcoffset = 0f;
        VAR_TOD_Lighting_Realtime = true;
        VAR_TOD_Timeofday = 8.5f;
        VAR_View = 2;
        VAR_Clock24Hours = false;
        VAR_Box_Show = true;
        VAR_Sidelight_Show = false;
        VAR_Television_Color = "grey";
        VAR_Wallpaper_Pattern = "5";
        VAR_Wallpaper_Repeat_X = 8;
        VAR_Wallpaper_Repeat_Y = 6;
        VAR_Wallpaper_Hue = 0.00f;
        VAR_Wallpaper_Sat = 0.00f;
        VAR_Wallpaper_Val = 1.00f;
        VAR_Furniture_Pattern = "none";
        VAR_Furniture_Repeat_X = 1;
        VAR_Furniture_Repeat_Y = 1;
        VAR_Furniture_Hue = 0.00f;
        VAR_Furniture_Sat = 0.00f;
        VAR_Furniture_Val = 0.92f;
        VAR_ListText_Hue = 0.00f;
        VAR_ListText_Sat = 0.00f;
        VAR_ListText_Val = 1.00f;
        VAR_List_TextOnly = false;
        VAR_List_Scrollanimate = true;
        VAR_Gamma = 1f;
        VAR_Lut = "none";

        StartCoroutine(UpdateThemeSettings());
    }

    public void Set_Preset_03()
    {
        VAR_TOD_Latitude = 0f;
        VAR_TOD_Longitude = 0f;
        VAR_TOD_Utcoffset = 0f;
        VAR_TOD_Lighting_Realtime = false;
        VAR_TOD_Timeofday = 7f;
        VAR_View = 3;
        VAR_Clock24Hours = false;
        VAR_Box_Show = true;
        VAR_Sidelight_Show = false;
        VAR_Television_Color = "grey";
        VAR_Wallpaper_Pattern = "none";
        VAR_Wallpaper_Repeat_X = 1;
        VAR_Wallpaper_Repeat_Y = 1;
        VAR_Wallpaper_Hue = 0.56f;
        VAR_Wallpaper_Sat = 0.28f;
        VAR_Wallpaper_Val = 0.52f;
        VAR_Furniture_Pattern = "1";
        VAR_Furniture_Repeat_X = 1;
        VAR_Furniture_Repeat_Y = 1;
        VAR_Furniture_Hue = 0.00f;
        VAR_Furniture_Sat = 0.00f;
        VAR_Furniture_Val = 0.88f;
        VAR_ListText_Hue = 0.00f;
        VAR_ListText_Sat = 0.00f;
        VAR_ListText_Val = 1.00f;
        VAR_List_TextOnly = false;
        VAR_List_Scrollanimate = true;
        VAR_Gamma = 1f;
        VAR_Lut = "none";

        StartCoroutine(UpdateThemeSettings());
    }

    public void Set_Preset_04()
    {
        VAR_TOD_Latitude = 0f;
        VAR_TOD_Longitude = 0f;
        VAR_TOD_Utcoffset = 0f;
        VAR_TOD_Lighting_Realtime = false;
        VAR_TOD_Timeofday = 7f;
        VAR_View = 1;
        VAR_Clock24Hours = false;
        VAR_Box_Show = true;
        VAR_Sidelight_Show = false;
        VAR_Television_Color = "grey";
        VAR_Wallpaper_Pattern = "1";
        VAR_Wallpaper_Repeat_X = 7;
        VAR_Wallpaper_Repeat_Y = 1;
        VAR_Wallpaper_Hue = 0.00f;
        VAR_Wallpaper_Sat = 0.00f;
        VAR_Wallpaper_Val = 1.00f;
        VAR_Furniture_Pattern = "none";
        VAR_Furniture_Repeat_X = 1;
        VAR_Furniture_Repeat_Y = 1;
        VAR_Furniture_Hue = 0;
        VAR_Furniture_Sat = 0;
        VAR_Furniture_Val = 1;
        VAR_ListText_Hue = 0.00f;
        VAR_ListText_Sat = 0.00f;
        VAR_ListText_Val = 1.00f;
        VAR_List_TextOnly = false;
        VAR_List_Scrollanimate = true;
        VAR_Gamma = 0.8f;
        VAR_Lut = "Nashville";

        StartCoroutine(UpdateThemeSettings());
    }

    public void Set_GameBox_OnOff(bool value)
    {
        VAR_Box_Show = value;
        update_DisplayBox_OnOff();
    }

    public void Set_Clock24Hours_OnOff(bool value)
    {
        VAR_Clock24Hours = value;
        update_ClockDisplay_OnOff();
    }

    public void Set_SideLight_OnOff(bool value)
    {
        VAR_Sidelight_Show = value;
        update_SideLight_OnOff();
    }

    IEnumerator update_UseImage(bool value)
    {
        // The flag is stored before the rebuild because GetGridOnStart chooses the canvas from it.
        // The panel toggle is updated only after the rebuild has finished.
        VAR_List_TextOnly = value;

        yield return GetGridOnStart();

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleTextOnly(VAR_List_TextOnly);
        }
    }
    #endregion

    #region PROPERTIES: UPDATES

    void AdjustListText_Color()
    {
        // Only refreshes the panel. It sends the current color and gradient endpoints for the
        // saturation slider (0 to 1 at the current hue and value) and for the value slider (0 to 1
        // at the current hue and saturation). List items take the tint when update_UI_Element
        // redraws them.
        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderListText(new Vector3(VAR_ListText_Hue, VAR_ListText_Sat, VAR_ListText_Val));
            panelScript.update_ListText_MaterialSat(new Vector3(VAR_ListText_Hue, 0f, VAR_ListText_Val), new Vector3(VAR_ListText_Hue, 1f, VAR_ListText_Val));
            panelScript.update_ListText_MaterialVal(new Vector3(VAR_ListText_Hue, VAR_ListText_Sat, 0f), new Vector3(VAR_ListText_Hue, VAR_ListText_Sat, 1f));
        }
    }

    /// <summary>
    /// Used by the list text setters. ApplyThemeSettings calls AdjustListText_Color instead, which
    /// does not invoke UpdateListFormat.
    /// </summary>
    void update_ListText_Color()
    {
        AdjustListText_Color();
        UpdateListFormat.Invoke();
    }

    void update_EnvironmentView()
    {
        // Convert.ToInt32 rounds the float view to the nearest integer before matching. Each case
        // tweens the camera position and rotation over 0.5 s with InOutQuad. It also tweens the
        // depth-of-field aperture from its current value to 8.8 for views 1 and 2, or to 12 for
        // view 3.
        switch (System.Convert.ToInt32(VAR_View))
        {
            case 1:
                mainCamera.transform.DOMove(new Vector3(0.035f, -0.34f, 0.873f), 0.5f).SetEase(Ease.InOutQuad);
                mainCamera.transform.DORotate(new Vector3(0f, 180f, 0f), 0.5f, RotateMode.Fast).SetEase(Ease.InOutQuad);
                DOTween.To(set => depthOfField.aperture.Override(set), depthOfField.aperture.value, 8.8f, 0.5f);
                break;
            case 2:
                mainCamera.transform.DOMove(new Vector3(0.031f, -0.21f, 0.79f), 0.5f).SetEase(Ease.InOutQuad);
                mainCamera.transform.DORotate(new Vector3(7.2f, 180f, 0f), 0.5f, RotateMode.Fast).SetEase(Ease.InOutQuad);
                DOTween.To(set => depthOfField.aperture.Override(set), depthOfField.aperture.value, 8.8f, 0.5f);
                break;
            case 3:
                mainCamera.transform.DOMove(new Vector3(-0.225f, -0.22f, 0.897f), 0.5f).SetEase(Ease.InOutQuad);
                mainCamera.transform.DORotate(new Vector3(6.5f, 166f, 0f), 0.5f, RotateMode.Fast).SetEase(Ease.InOutQuad);
                DOTween.To(set => depthOfField.aperture.Override(set), depthOfField.aperture.value, 12f, 0.5f);
                break;
        }

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderView(VAR_View);
        }
    }

    void update_DisplayBox_OnOff()
    {
        // The box's Renderer is only switched on or off; the GameObject and its scale stay as they
        // are.
        if (VAR_Box_Show)
        {
            GameBox.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            GameBox.GetComponent<Renderer>().enabled = false;
        }

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleDisplayBox(VAR_Box_Show);
        }
    }

    void update_ClockDisplay_OnOff()
    {
        // 99 never matches a minute (0 to 59), so the time update below cannot be skipped and
        // redraws the hour in the new 12 or 24 hour format at once.
        lastUpdate = 99;
        UiElement_Time_Update(System.DateTime.Now);

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleClockFormat(VAR_Clock24Hours);
        }
    }

    void update_TOD_AutoManual()
    {
        // Realtime mode copies the location fields into the sky, so getLocationInfo has to run
        // before this when settings are applied.
        if (VAR_TOD_Lighting_Realtime)
        {
            update_TOD_Timer_Realtime();
        }
        else
        {
            update_TOD_Timer_Manual();
        }

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleRealtime(VAR_TOD_Lighting_Realtime);
            panelScript.update_ButtsIllum(VAR_TOD_Lighting_Realtime);
        }
    }

    void update_SideLight_OnOff()
    {
        if (VAR_Sidelight_Show)
        {
            // After the light is toggled, the reflection probe is re-rendered for 3 seconds so
            // reflections show the change.
            SideLight.GetComponent<Light>().enabled = true;
        }
        else
        {
            SideLight.GetComponent<Light>().enabled = false;
        }

        StartCoroutine(ProbeUpdate_Timer());

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleSideLight(VAR_Sidelight_Show);
        }
    }

    void update_List_Scrollanimate()
    {
        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleAnimate(VAR_List_Scrollanimate);
        }
    }

    void update_Gamma(float value)
    {
        // The gamma override's fourth component is set as an offset from 1: a setting of 1 gives
        // 0, and 0.8 gives -0.2.
        colorGrading.gamma.Override(new Vector4(1f, 1f, 1f, value - 1f));

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderGamma(value);
        }
    }

    void update_Lut_Pick(string value)
    {
        // "none" clears the LUT. Any other value is loaded asynchronously by address from
        // Assets/Bitmaps/Luts/<value>.png and applied in Handle_Lut_Pick when it is ready, so the
        // panel text changes before the texture arrives.
        if (value == "none")
        {
            colorGrading.ldrLut.Override(null);
        }
        else
        {
            Addressables.LoadAssetAsync<Texture2D>("Assets/Bitmaps/Luts/" + value + ".png").Completed += Handle_Lut_Pick;
        }

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_TextLutSelected(value);
        }
    }

    void Handle_Lut_Pick(AsyncOperationHandle<Texture2D> handle)
    {
        // If the load fails, the LUT currently applied is left unchanged.
        if (handle.OperationException != null)
            return;

        Texture2D Lut_Tex = handle.Result;
        colorGrading.ldrLut.Override(Lut_Tex);
    }

    void getLocationInfo()
    {
        // Reads the first three entries as latitude, longitude and UTC offset, in that order.
        // update_TOD_Timer_Realtime later divides the offset by 3600.
        float[] LatLongData = GameManager.instance.GetLatLongUTC();
        VAR_TOD_Latitude = LatLongData[0];
        VAR_TOD_Longitude = LatLongData[1];
        VAR_TOD_Utcoffset = LatLongData[2];
    }

    void update_TOD_Timer_Manual()
    {
        // Manual mode stops the sky clock and disables FaceSun. It pins the sky to latitude,
        // longitude and UTC 0, fixed day and month values, and a rotator yaw of 235, so only the
        // hour setting moves the lighting.
        TOD_Sky.Instance.Components.TimeController.ProgressTime = false;
        TOD_rotator.GetComponent<FaceSun>().enabled = false;
        TOD_Sky.Instance.World.Latitude = 0;
        TOD_Sky.Instance.World.Longitude = 0;
        TOD_Sky.Instance.World.UTC = 0;
        TOD_Sky.Instance.Cycle.Day = 21;
        TOD_Sky.Instance.Cycle.Month = 6;
        TOD_rotator.transform.localEulerAngles = new Vector3(0, 235, 0);

        // Stops the realtime probe loop, because the scene no longer changes by itself in manual
        // mode.
        if (TOD_Location != null)
        {
            StopCoroutine(TOD_Location);
        }

        update_TOD_TimeofDay();
    }

    void update_TOD_TimeofDay()
    {

        // Pushes the stored hour into the sky and starts a 3-second probe refresh so reflections
        // match the new lighting.
        TOD_Sky.Instance.Cycle.Hour = VAR_TOD_Timeofday;
        StartCoroutine(ProbeUpdate_Timer());

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderTime(VAR_TOD_Timeofday);
        }
    }

    /// <summary>
    /// Renders the reflection probe once per frame for about 3 seconds of frame time. Each call
    /// starts its own loop, and none of them is tracked or stopped.
    /// </summary>
    IEnumerator ProbeUpdate_Timer()
    {
        float elapsed = 0f;

        while (elapsed < 3f)
        {
            elapsed += Time.deltaTime;
            ReflectProbe.RenderProbe();

            yield return null;
        }

        yield break;
    }

    /// <summary>
    /// Runs until stopped through TOD_Location. It renders the probe every frame for 3 seconds,
    /// then once about every 60 seconds, with an extra frame before each periodic render.
    /// </summary>
    IEnumerator TimerMisc()
    {
        float elapsed = 0f;

        while (elapsed < 3f)
        {
            elapsed += Time.deltaTime;
            ReflectProbe.RenderProbe();

            yield return null;
        }

        while (true)
        {
            yield return null;
            ReflectProbe.RenderProbe();
            yield return new WaitForSeconds(60f);
        }
    }

    void update_TOD_Timer_Realtime()
    {
        // Realtime mode lets TOD_Sky advance the clock and enables FaceSun on the rotator.
        TOD_Sky.Instance.Components.TimeController.ProgressTime = true;
        TOD_rotator.GetComponent<FaceSun>().enabled = true;

        TOD_Sky.Instance.World.Latitude = VAR_TOD_Latitude;
        TOD_Sky.Instance.World.Longitude = VAR_TOD_Longitude;
        // The stored offset is divided by 3600, so it is treated as seconds: 7200 gives a UTC
        // offset of 2 hours.
        TOD_Sky.Instance.World.UTC = VAR_TOD_Utcoffset / 3600;
        // TotalHours gives a fractional hour: a local time of 14:30 becomes 14.5.
        TOD_Sky.Instance.Cycle.Hour = System.Convert.ToSingle(System.DateTime.Now.TimeOfDay.TotalHours);
        TOD_Sky.Instance.Cycle.Day = System.DateTime.Now.Day;
        TOD_Sky.Instance.Cycle.Month = System.DateTime.Now.Month;

        // Any earlier probe loop is stopped first, so repeated calls leave a single tracked
        // TimerMisc running.
        if (TOD_Location != null)
        {
            StopCoroutine(TOD_Location);
        }

        TOD_Location = StartCoroutine(TimerMisc());
    }

    void update_Television_Color()
    {
        Color tv_color;

        // "white" and "grey" have their own tints. Any other string, including unknown ones, gets
        // the dark 0.11 grey.
        switch (VAR_Television_Color)
        {
            case "white":
                tv_color = new Color(0.9255f, 0.9255f, 0.9255f, 1f);
                break;
            case "grey":
                tv_color = new Color(0.7566f, 0.7605f, 0.78f, 1f);
                break;
            default:
                tv_color = new Color(0.11f, 0.11f, 0.11f, 1f);
                break;
        }

        Television_Mat1.color = tv_color;
        Television_Mat2.SetColor("_Color", tv_color);
        Television_Mat3.SetColor("_Color", tv_color);

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToggleTVColor(VAR_Television_Color);
        }
    }

    void update_Wallpaper_Pattern()
    {
        // "none" shows a plain HSV color with no texture. Any pattern shows its texture under a
        // white tint, so the image is not recolored. An unrecognized pattern string also sets
        // white but keeps whatever texture was set before.
        if (VAR_Wallpaper_Pattern == "none")
        {
            Wallpaper_Mat.color = Color.HSVToRGB(VAR_Wallpaper_Hue, VAR_Wallpaper_Sat, VAR_Wallpaper_Val);
            Wallpaper_Mat.SetTexture("_MainTex", null);
        }
        else
        {
            Wallpaper_Mat.color = new Color(1f, 1f, 1f, 1f);

            switch (VAR_Wallpaper_Pattern)
            {
                case "user":
                    string filePath = GameManager.instance.GetSystemWritingPath();

                    // Tries wallpaper.jpg, then wallpaper.png, in the system writing path. If
                    // neither loads, the material keeps its previous texture under the white tint.
                    if (LoadImageFromFile(filePath + "wallpaper.jpg", myPatternImageTexture01) || LoadImageFromFile(filePath + "wallpaper.png", myPatternImageTexture01))
                    {
                        Wallpaper_Mat.SetTexture("_MainTex", myPatternImageTexture01);
                    }
                    break;
                case "1":
                    Wallpaper_Mat.SetTexture("_MainTex", WallpaperTexture1);
                    break;
                case "2":
                    Wallpaper_Mat.SetTexture("_MainTex", WallpaperTexture2);
                    break;
                case "3":
                    Wallpaper_Mat.SetTexture("_MainTex", WallpaperTexture3);
                    break;
                case "4":
                    Wallpaper_Mat.SetTexture("_MainTex", WallpaperTexture4);
                    break;
                case "5":
                    Wallpaper_Mat.SetTexture("_MainTex", WallpaperTexture5);
                    break;
                default:
                    break;
            }
        }

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToggleWallpaper(VAR_Wallpaper_Pattern);
        }
    }

    void update_WallpaperPattern()
    {
        // The repeat counts become the main texture's tiling: 7 by 6 tiles it seven times across
        // and six times up.
        Wallpaper_Mat.SetTextureScale("_MainTex", new Vector2(VAR_Wallpaper_Repeat_X, VAR_Wallpaper_Repeat_Y));

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_TextInputWallpaperRepeat(VAR_Wallpaper_Repeat_X, VAR_Wallpaper_Repeat_Y);
        }
    }

    void update_WallpaperColor()
    {
        // The HSV values only tint the material in "none" mode. With a pattern they are still
        // stored and shown on the panel, but the tint stays white.
        if (VAR_Wallpaper_Pattern == "none")
        {
            Wallpaper_Mat.color = Color.HSVToRGB(VAR_Wallpaper_Hue, VAR_Wallpaper_Sat, VAR_Wallpaper_Val);
        }

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderWallpaper(new Vector3(VAR_Wallpaper_Hue, VAR_Wallpaper_Sat, VAR_Wallpaper_Val));
            panelScript.update_WallpaperSat(new Vector3(VAR_Wallpaper_Hue, 0f, VAR_Wallpaper_Val), new Vector3(VAR_Wallpaper_Hue, 1f, VAR_Wallpaper_Val));
            panelScript.update_WallpaperVal(new Vector3(VAR_Wallpaper_Hue, VAR_Wallpaper_Sat, 0f), new Vector3(VAR_Wallpaper_Hue, VAR_Wallpaper_Sat, 1f));
        }
    }

    void update_Furniture_Pattern()
    {
        // Furniture follows the same rules as the wallpaper: "none" gives a plain HSV color, a
        // pattern gives a white-tinted texture, and an unknown string keeps the old texture.
        if (VAR_Furniture_Pattern == "none")
        {
            Furniture_Mat.color = Color.HSVToRGB(VAR_Furniture_Hue, VAR_Furniture_Sat, VAR_Furniture_Val);
            Furniture_Mat.SetTexture("_MainTex", null);
        }
        else
        {
            Furniture_Mat.color = new Color(1f, 1f, 1f, 1f);

            switch (VAR_Furniture_Pattern)
            {
                case "user":
                    string filePath = GameManager.instance.GetSystemWritingPath();

                    // Tries furniture.jpg, then furniture.png, in the system writing path, and
                    // leaves the previous texture if neither loads.
                    if (LoadImageFromFile(filePath + "furniture.jpg", myPatternImageTexture02) || LoadImageFromFile(filePath + "furniture.png", myPatternImageTexture02))
                    {
                        Furniture_Mat.SetTexture("_MainTex", myPatternImageTexture02);
                    }
                    break;
                case "1":
                    Furniture_Mat.SetTexture("_MainTex", FurnitureTexture1);
                    break;
                case "2":
                    Furniture_Mat.SetTexture("_MainTex", FurnitureTexture2);
                    break;
                case "3":
                    Furniture_Mat.SetTexture("_MainTex", FurnitureTexture3);
                    break;
                case "4":
                    Furniture_Mat.SetTexture("_MainTex", FurnitureTexture4);
                    break;
                case "5":
                    Furniture_Mat.SetTexture("_MainTex", FurnitureTexture5);
                    break;
                default:
                    break;
            }
        }

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToggleFurniture(VAR_Furniture_Pattern);
        }
    }

    void update_FurniturePattern()
    {
        Furniture_Mat.SetTextureScale("_MainTex", new Vector2(VAR_Furniture_Repeat_X, VAR_Furniture_Repeat_Y));

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_TextInputFurnitureRepeat(VAR_Furniture_Repeat_X, VAR_Furniture_Repeat_Y);
        }
    }

    void update_FurnitureColor()
    {
        // As with the wallpaper, HSV only reaches the material when no furniture pattern is set.
        if (VAR_Furniture_Pattern == "none")
        {
            Furniture_Mat.color = Color.HSVToRGB(VAR_Furniture_Hue, VAR_Furniture_Sat, VAR_Furniture_Val);
        }

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderFurniture(new Vector3(VAR_Furniture_Hue, VAR_Furniture_Sat, VAR_Furniture_Val));
            panelScript.update_FurnitureSat(new Vector3(VAR_Furniture_Hue, 0f, VAR_Furniture_Val), new Vector3(VAR_Furniture_Hue, 1f, VAR_Furniture_Val));
            panelScript.update_FurnitureVal(new Vector3(VAR_Furniture_Hue, VAR_Furniture_Sat, 0f), new Vector3(VAR_Furniture_Hue, VAR_Furniture_Sat, 1f));
        }
    }
    #endregion

    public override IEnumerator SetThemeSettings(Dictionary<string, string> setDict)
    {
        // Starting from the defaults means any key missing from the dictionary takes its default
        // value, not the previous theme's value.
        GetDefaultSettings();

        string value;
        if (setDict.TryGetValue("Latitude", out value))
        {
            // Numbers are parsed with the invariant culture, matching GetThemeSettings, so a
            // stored "0.5" reads the same on systems that use a comma as the decimal separator. A
            // malformed value throws and ends the coroutine before ApplyThemeSettings runs.
            VAR_TOD_Latitude = Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Longitude", out value))
        {
            VAR_TOD_Longitude = Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Utcoffset", out value))
        {
            VAR_TOD_Utcoffset = Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Lighting_Realtime", out value))
        {
            // Convert.ToBoolean accepts "True" or "False" in any letter case, which is the form
            // Convert.ToString writes for bools.
            VAR_TOD_Lighting_Realtime = Convert.ToBoolean(value);
        }
        if (setDict.TryGetValue("Timeofday", out value))
        {
            VAR_TOD_Timeofday = Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("View", out value))
        {
            VAR_View = Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Clock_24hours", out value))
        {
            VAR_Clock24Hours = Convert.ToBoolean(value);
        }
        if (setDict.TryGetValue("Box_Show", out value))
        {
            VAR_Box_Show = Convert.ToBoolean(value);
        }
        if (setDict.TryGetValue("Sidelight_Show", out value))
        {
            VAR_Sidelight_Show = Convert.ToBoolean(value);
        }
        if (setDict.TryGetValue("Television_Color", out value))
        {
            VAR_Television_Color = value;
        }
        if (setDict.TryGetValue("Wallpaper_Pattern", out value))
        {
            VAR_Wallpaper_Pattern = value;
        }
        if (setDict.TryGetValue("Wallpaper_Repeat_X", out value))
        {
            VAR_Wallpaper_Repeat_X = Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Wallpaper_Repeat_Y", out value))
        {
            VAR_Wallpaper_Repeat_Y = Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Wallpaper_Hue", out value))
        {
            VAR_Wallpaper_Hue = Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Wallpaper_Sat", out value))
        {
            VAR_Wallpaper_Sat = Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Wallpaper_Val", out value))
        {
            VAR_Wallpaper_Val = Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Furniture_Pattern", out value))
        {
            VAR_Furniture_Pattern = value;
        }
        if (setDict.TryGetValue("Furniture_Repeat_X", out value))
        {
            VAR_Furniture_Repeat_X = Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Furniture_Repeat_Y", out value))
        {
            VAR_Furniture_Repeat_Y = Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Furniture_Hue", out value))
        {
            VAR_Furniture_Hue = Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Furniture_Sat", out value))
        {
            VAR_Furniture_Sat = Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Furniture_Val", out value))
        {
            VAR_Furniture_Val = Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("ListText_Hue", out value))
        {
            VAR_ListText_Hue = Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("ListText_Sat", out value))
        {
            VAR_ListText_Sat = Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("ListText_Val", out value))
        {
            VAR_ListText_Val = Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("List_TextOnly", out value))
        {
            VAR_List_TextOnly = Convert.ToBoolean(value);
        }
        if (setDict.TryGetValue("List_ScrollAnimate", out value))
        {
            VAR_List_Scrollanimate = Convert.ToBoolean(value);
        }
        if (setDict.TryGetValue("Gamma", out value))
        {
            VAR_Gamma = Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }
        if (setDict.TryGetValue("Lut", out value))
        {
            VAR_Lut = value;
        }

        // Every key is read before anything is applied, so the scene is updated once with the
        // complete set.
        yield return StartCoroutine(ApplyThemeSettings());
    }

    public override Dictionary<string, string> GetThemeSettings()
    {
        // Key names here must match the ones SetThemeSettings reads, including the differently
        // cased "Clock_24hours" and "List_ScrollAnimate". A renamed key would be saved but fall
        // back to its default on reload.
        Dictionary<string, string> setDict = new Dictionary<string, string>();

        setDict.Add("Latitude", Convert.ToString(VAR_TOD_Latitude, CultureInfo.InvariantCulture));
        setDict.Add("Longitude", Convert.ToString(VAR_TOD_Longitude, CultureInfo.InvariantCulture));
        setDict.Add("Utcoffset", Convert.ToString(VAR_TOD_Utcoffset, CultureInfo.InvariantCulture));
        setDict.Add("Lighting_Realtime", Convert.ToString(VAR_TOD_Lighting_Realtime, CultureInfo.InvariantCulture));
        setDict.Add("Timeofday", Convert.ToString(VAR_TOD_Timeofday, CultureInfo.InvariantCulture));
        setDict.Add("View", Convert.ToString(VAR_View, CultureInfo.InvariantCulture));
        setDict.Add("Clock_24hours", Convert.ToString(VAR_Clock24Hours, CultureInfo.InvariantCulture));
        setDict.Add("Box_Show", Convert.ToString(VAR_Box_Show, CultureInfo.InvariantCulture));
        setDict.Add("Sidelight_Show", Convert.ToString(VAR_Sidelight_Show, CultureInfo.InvariantCulture));
        setDict.Add("Television_Color", VAR_Television_Color);
        setDict.Add("Wallpaper_Pattern", VAR_Wallpaper_Pattern);
        setDict.Add("Wallpaper_Repeat_X", Convert.ToString(VAR_Wallpaper_Repeat_X, CultureInfo.InvariantCulture));
        setDict.Add("Wallpaper_Repeat_Y", Convert.ToString(VAR_Wallpaper_Repeat_Y, CultureInfo.InvariantCulture));
        setDict.Add("Wallpaper_Hue", Convert.ToString(VAR_Wallpaper_Hue, CultureInfo.InvariantCulture));
        setDict.Add("Wallpaper_Sat", Convert.ToString(VAR_Wallpaper_Sat, CultureInfo.InvariantCulture));
        setDict.Add("Wallpaper_Val", Convert.ToString(VAR_Wallpaper_Val, CultureInfo.InvariantCulture));
        setDict.Add("Furniture_Pattern", VAR_Furniture_Pattern);
        setDict.Add("Furniture_Repeat_X", Convert.ToString(VAR_Furniture_Repeat_X, CultureInfo.InvariantCulture));
        setDict.Add("Furniture_Repeat_Y", Convert.ToString(VAR_Furniture_Repeat_Y, CultureInfo.InvariantCulture));
        setDict.Add("Furniture_Hue", Convert.ToString(VAR_Furniture_Hue, CultureInfo.InvariantCulture));
        setDict.Add("Furniture_Sat", Convert.ToString(VAR_Furniture_Sat, CultureInfo.InvariantCulture));
        setDict.Add("Furniture_Val", Convert.ToString(VAR_Furniture_Val, CultureInfo.InvariantCulture));
        setDict.Add("ListText_Hue", Convert.ToString(VAR_ListText_Hue, CultureInfo.InvariantCulture));
        setDict.Add("ListText_Sat", Convert.ToString(VAR_ListText_Sat, CultureInfo.InvariantCulture));
        setDict.Add("ListText_Val", Convert.ToString(VAR_ListText_Val, CultureInfo.InvariantCulture));
        setDict.Add("List_TextOnly", Convert.ToString(VAR_List_TextOnly, CultureInfo.InvariantCulture));
        setDict.Add("List_ScrollAnimate", Convert.ToString(VAR_List_Scrollanimate, CultureInfo.InvariantCulture));
        setDict.Add("Gamma", Convert.ToString(VAR_Gamma, CultureInfo.InvariantCulture));
        setDict.Add("Lut", VAR_Lut);

        return setDict;
    }

    public void GetDefaultSettings()
    {
        VAR_TOD_Latitude = 0f;
        VAR_TOD_Longitude = 0f;
        VAR_TOD_Utcoffset = 0f;
        VAR_TOD_Lighting_Realtime = true;
        VAR_TOD_Timeofday = 6f;
        VAR_View = 1;
        VAR_Clock24Hours = false;
        VAR_Box_Show = true;
        VAR_Sidelight_Show = false;
        VAR_Television_Color = "grey";
        VAR_Wallpaper_Pattern = "1";
        VAR_Wallpaper_Repeat_X = 7;
        VAR_Wallpaper_Repeat_Y = 6;
        VAR_Wallpaper_Hue = 0.00f;
        VAR_Wallpaper_Sat = 0.00f;
        VAR_Wallpaper_Val = 1.00f;
        VAR_Furniture_Pattern = "none";
        VAR_Furniture_Repeat_X = 1;
        VAR_Furniture_Repeat_Y = 1;
        VAR_Furniture_Hue = 0;
        VAR_Furniture_Sat = 0;
        VAR_Furniture_Val = 1;
        VAR_ListText_Hue = 0.00f;
        VAR_ListText_Sat = 0.00f;
        VAR_ListText_Val = 1.00f;
        VAR_List_TextOnly = false;
        VAR_List_Scrollanimate = true;
        VAR_Gamma = 1f;
        VAR_Lut = "none";
    }

    public override IEnumerator ApplyThemeSettings()
    {
        // Waits for the end of the current frame before touching the scene.
        yield return new WaitForEndOfFrame();

        // The location is fetched before update_TOD_AutoManual copies it into the sky. It replaces
        // any latitude, longitude or offset that was read from the dictionary or set by a preset.
        getLocationInfo();
        update_TOD_AutoManual();
        update_EnvironmentView();
        update_ClockDisplay_OnOff();
        update_DisplayBox_OnOff();
        update_SideLight_OnOff();
        // Waited on so the list canvas and slot targets are rebuilt before the following steps
        // run.
        yield return StartCoroutine(update_UseImage(VAR_List_TextOnly));
        update_List_Scrollanimate();
        update_Television_Color();
        update_Wallpaper_Pattern();
        update_WallpaperPattern();
        update_WallpaperColor();
        update_Furniture_Pattern();
        update_FurniturePattern();
        update_FurnitureColor();
        // AdjustListText_Color only syncs the panel; update_ListText_Color would also invoke
        // UpdateListFormat.
        AdjustListText_Color();
        update_Gamma(VAR_Gamma);
        // Gamma is applied before the LUT, and update_Lut_Pick is called directly rather than
        // Set_LUT, so the loaded gamma is not reset to 1.
        update_Lut_Pick(VAR_Lut);
    }

    public override void UiElement_Music_Update(GameManager.MusicInfo songInfo)
    {
        // Does nothing without a music label or song info, so no tween or emission change happens
        // in that case.
        if (uiElement_Music == null)
            return;

        if (songInfo == null)
            return;

        // Completing the three named sequences first finishes any fade still running, so a quick
        // run of song changes starts from settled positions.
        DOTween.Complete("Music_Update_CoverFade");
        DOTween.Complete("Music_Update_Completed");
        DOTween.Complete("Music_Update");

        // First half of the change: over 1 s, the label pivot slides to 1 and the cover drops 15
        // units while fading to transparentWhite. When it completes, Music_Update_Name swaps in
        // the new text and cover.
        Sequence seq = DOTween.Sequence().SetId("Music_Update");
        seq.OnComplete(() => Music_Update_Name(songInfo));
        seq.Join(uiElement_Music.rectTransform.DOPivotY(1f, 1f).SetEase(Ease.Linear));
        seq.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(-15f, 1f).SetEase(Ease.Linear));
        seq.Join(uiElement_AudioCover.DOColor(transparentWhite, 1f).SetEase(Ease.Linear));
        seq.Play();
        // baseColor is about (0.75, 0.72, 0.65). For the ids "None" and "Sound", both emission
        // colors are its negation. For any other song, the display gets twice baseColor, about
        // (1.50, 1.44, 1.29), and the plane gets three times it.
        Color baseColor = new Color(191f / 255f, 183f / 255f, 165f / 255f, 1f);
        if (songInfo.Id == "None" || songInfo.Id == "Sound")
        {
            AlarmClock_Display_Mat.SetColor("_EmissionColor", baseColor * -1f);
            AlarmClock_EmissionPlane_Mat.SetColor("_EmissionColor", baseColor * -1f);
        }
        else
        {
            AlarmClock_Display_Mat.SetColor("_EmissionColor", baseColor * 2f);
            AlarmClock_EmissionPlane_Mat.SetColor("_EmissionColor", baseColor * 3f);
        }
        // Pushes the changed emission into realtime global illumination for the clock's plane.
        AlarmClock_Renderer.UpdateGIMaterials();
    }

    void Music_Update_Name(GameManager.MusicInfo songInfo)
    {
        // The spectrum is hidden when the music source preference is "None".
        uiElement_AudioSpectrum.enabled = PreferencesManager.instance.mgPrefs.music_source == "None" ? false : true;
        uiElement_Music.text = JoinWithSeparator(songInfo.Artist, songInfo.Title);
        uiElement_AudioCover.sprite = songInfo.Cover;
        Sequence seq = DOTween.Sequence().SetId("Music_Update_Completed");
        seq.OnComplete(Music_Update_Cover);
        seq.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(0f, 1f).SetEase(Ease.Linear));

        // The cover fades back in only when album art is not set to "Never" and the song has a
        // cover; otherwise it stays transparent.
        if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "Never" && songInfo.Cover != null)
        {
            seq.Join(uiElement_AudioCover.DOColor(Color.white, 1f).SetEase(Ease.InQuad));
        }
        seq.Join(uiElement_Music.rectTransform.DOPivotY(0f, 1f).SetEase(Ease.Linear));
        // After a 0.5 s delay, the cover moves back to y 0 and the label pivot to 0 over 1 s. On
        // completion, Music_Update_Cover may schedule a fade-out.
        seq.SetDelay(0.5f);
        seq.Play();
    }

    void Music_Update_Cover()
    {
        // Only the "5sec" setting hides the cover again: after a 5 s delay it fades to
        // transparentWhite over 1 s.
        if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "5sec")
            return;

        Sequence seq = DOTween.Sequence().SetId("Music_Update_CoverFade");
        seq.Join(uiElement_AudioCover.DOColor(transparentWhite, 1f).SetEase(Ease.Linear));
        seq.SetDelay(5f);
        seq.Play();
    }

    public override void UiElement_Time_Update(System.DateTime current_date_time)
    {
        // Redraws at most once per minute. update_ClockDisplay_OnOff forces a redraw by setting
        // lastUpdate to 99.
        if (current_date_time.Minute == lastUpdate)
        {
            return;
        }
        lastUpdate = current_date_time.Minute;

        // The % prefix makes "H" and "h" single custom specifiers: 13:05 shows "13" in 24-hour
        // mode and "1" in 12-hour mode, with no leading zero.
        DigitsLeft.text = current_date_time.ToString(VAR_Clock24Hours ? "%H" : "%h");
        // The int minute is padded to two digits, so 5 shows as "05".
        DigitsRight.text = current_date_time.Minute.ToString("00.##");
    }

    public override IEnumerator UiElement_Snap_UpdtCoroutine(string s)
    {
        yield return new WaitForSeconds(0.25f);

        // Resetting _Blend to 0 shows the still image. VideoClip_Timer later raises it toward 1
        // once a video is playing.
        Screen_Mat_Unlit.SetFloat("_Blend", 0);
        Screen_Mat_Emissive.SetFloat("_Blend", 0);

        bool useTempImg = false;
        // A null path or a failed load falls back to NoSnap; otherwise the image is loaded into
        // pixelTextureA.
        if (s == null)
        {
            useTempImg = true;
        }
        else if (!LoadImageFromFile(s, pixelTextureA))
        {
            useTempImg = true;
        }

        float xScale = 1f;
        float yScale = 1f;
        float xOffset = 0f;
        float yOffset = 0f;

        float aspectRatio = 1f;
        float aspectHolder = 1f;

        if (useTempImg)
        {
            aspectRatio = NoSnap.width * 1f / NoSnap.height * 1f;
            aspectHolder = (640f * 1f / 480f);
        }
        else
        {
            aspectRatio = pixelTextureA.width * 1f / pixelTextureA.height * 1f;
            aspectHolder = (640f * 1f / 480f);
        }
        // Fits the image into a 640:480 (about 1.333) frame with a scale of 1 or more and a
        // centered negative offset. A square image (ratio 1) gets xScale 1.333 and xOffset
        // -0.1667. A 16:9 image (1.778) gets yScale 1.333 and yOffset -0.1667. How the area
        // outside 0 to 1 looks depends on the texture's wrap mode.
        if (aspectHolder > aspectRatio)
        {
            xScale = aspectHolder / aspectRatio;
            xOffset = (1 - xScale) * 1f / 2f;
        }
        else
        {
            yScale = aspectRatio / aspectHolder;
            yOffset = (1 - yScale) * 1f / 2f;
        }

        if (useTempImg)
        {
            Screen_Mat_Unlit.SetTexture("_MainTex", NoSnap);
            Screen_Mat_Emissive.SetTexture("_MainTex", NoSnap);
        }
        else
        {
            Screen_Mat_Unlit.SetTexture("_MainTex", pixelTextureA);
            Screen_Mat_Emissive.SetTexture("_MainTex", pixelTextureA);
        }

        Screen_Mat_Unlit.SetTextureScale("_MainTex", new Vector2(xScale, yScale));
        Screen_Mat_Unlit.SetTextureOffset("_MainTex", new Vector2(xOffset, yOffset));

        Screen_Mat_Emissive.SetTextureScale("_MainTex", new Vector2(xScale, yScale));
        Screen_Mat_Emissive.SetTextureOffset("_MainTex", new Vector2(xOffset, yOffset));
    }

    public override IEnumerator UiElement_Cover_UpdtCoroutine(string coverpath)
    {
        yield return new WaitForSeconds(0.25f);

        bool useTempImg = false;
        // Unlike the snapshot path, an empty string here also falls back to NoCover.
        if (string.IsNullOrEmpty(coverpath))
        {
            useTempImg = true;
        }
        else if (!LoadImageFromFile(coverpath, placeholderTextureA))
        {
            useTempImg = true;
        }

        if (useTempImg)
        {
            GameBox_mat.SetTexture("_MainTex", NoCover);
        }
        else
        {
            GameBox_mat.SetTexture("_MainTex", placeholderTextureA);
        }

        // Scales the box so its longer side is 1 and the other side follows the image: a 600x800
        // cover gives (0.75, 1, 1), and an 800x600 cover gives (1, 0.75, 1).
        if (useTempImg)
        {
            if (NoCover.width >= NoCover.height)
            {
                GameBox.transform.localScale = new Vector3(1f, (float)NoCover.height / (float)NoCover.width, 1f);
            }
            else
            {
                GameBox.transform.localScale = new Vector3((float)NoCover.width / (float)NoCover.height, 1f, 1f);
            }
        }
        else
        {
            if (placeholderTextureA.width >= placeholderTextureA.height)
            {
                GameBox.transform.localScale = new Vector3(1f, (float)placeholderTextureA.height / (float)placeholderTextureA.width, 1f);
            }
            else
            {
                GameBox.transform.localScale = new Vector3((float)placeholderTextureA.width / (float)placeholderTextureA.height, 1f, 1f);
            }
        }
    }

    public override IEnumerator UiElement_Media_UpdtCoroutine(string s)
    {
        yield return new WaitForSeconds(0.25f);

        bool useTempImg = false;

        if (s == null)
        {
            useTempImg = true;
        }
        else if (!LoadImageFromFile(s, placeholderTextureC))
        {
            useTempImg = true;
        }

        float xScale = 1f;
        float yScale = 1f;
        float xOffset = 0f;
        float yOffset = 0f;

        float aspectRatio = 1f;
        float aspectHolder = 1f;

        if (useTempImg)
        {
            aspectRatio = NoMedia.width * 1f / NoMedia.height * 1f;
            // The cartridge frame is 2.2:1, whichever image is used.
            aspectHolder = (2.2f * 1f / 1f);
        }
        else
        {
            aspectRatio = placeholderTextureC.width * 1f / placeholderTextureC.height * 1f;
            aspectHolder = (2.2f * 1f / 1f);
        }

        // Crops to fill rather than fit: the scale is at most 1 and the offset is positive and
        // centered. An image of ratio 1.1 gets yScale 0.5 and yOffset 0.25, the middle half
        // vertically. An image of ratio 4.4 gets xScale 0.5 and xOffset 0.25.
        if (aspectHolder > aspectRatio)
        {
            yScale = aspectRatio / aspectHolder;
            yOffset = (1 - yScale) * 1f / 2f;
        }
        else
        {
            xScale = aspectHolder / aspectRatio;            
            xOffset = (1 - xScale) * 1f / 2f;
        }

        if (useTempImg)
        {
            Cartridge_mat.SetTexture("_MainTex", NoMedia);
        }
        else
        {
            Cartridge_mat.SetTexture("_MainTex", placeholderTextureC);
        }

        Cartridge_mat.SetTextureScale("_MainTex", new Vector2(xScale, yScale));
        Cartridge_mat.SetTextureOffset("_MainTex", new Vector2(xOffset, yOffset));
    }

    public override IEnumerator UiElement_Vid_UpdtCoroutine(string s)
    {
        // Stops the current clip and releases its render texture before the next clip is
        // requested.
        uiElement_VideoPlayer.Stop();
        uiElement_VideoPlayer.targetTexture.Release();

        // With music fading enabled, the music is marked as not faded and setMusicVolumeSmoothly
        // is called with 1 while no video plays.
        if (PreferencesManager.instance.mgPrefs.fade_music)
        {
            AudioManager.instance.backmusicIsFaded = false;
            AudioManager.instance.setMusicVolumeSmoothly(1f);
        }

        // Stops a blend fade still running for the previous clip so it does not keep driving
        // _Blend.
        if (VideoCLips != null)
        {
            StopCoroutine(VideoCLips);
        }

        // Waits the configured play delay. Only a path to an existing file is prepared, and
        // playback begins in the prepareCompleted handler.
        yield return new WaitForSeconds(PreferencesManager.instance.mgPrefs.advanced_videoplaydelay);

        if (s != null && File.Exists(s))
        {
            uiElement_VideoPlayer.url = s;
            uiElement_VideoPlayer.Prepare();
        }

        yield break;
    }

    IEnumerator VideoClip_Timer()
    {
        // After 0.5 s, _Blend rises linearly from 0 to 1 over about 1.5 s. Each frame adds
        // deltaTime / 1.5, so at 60 fps the fade takes about 90 frames.
        yield return new WaitForSeconds(0.5f);

        float startBlend = 0f;
        float endBlend = 1f;
        float factor = 1.5f;
        float elapsed = 0f;

        while (elapsed < 1f)
        {
            yield return null;

            elapsed += Time.deltaTime / factor;

            Screen_Mat_Unlit.SetFloat("_Blend", Mathf.Lerp(startBlend, endBlend, elapsed));
            Screen_Mat_Emissive.SetFloat("_Blend", Mathf.Lerp(startBlend, endBlend, elapsed));
        }

        // Sets the exact end value on both materials once the loop exits.
        Screen_Mat_Unlit.SetFloat("_Blend", endBlend);
        Screen_Mat_Emissive.SetFloat("_Blend", endBlend);
    }

    /// <summary>
    /// Subscribed to prepareCompleted in Start, so it runs each time a video finishes preparing. It
    /// starts playback and the screen blend and, with music fading on, flags the music as faded
    /// before calling setMusicVolumeSmoothly.
    /// </summary>
    void VideoPlayer_loopPointReached(VideoPlayer vp)
    {
        vp.Play();
        VideoCLips = StartCoroutine(VideoClip_Timer());
        
        if (PreferencesManager.instance.mgPrefs.fade_music)
        {
            AudioManager.instance.backmusicIsFaded = true;
            AudioManager.instance.setMusicVolumeSmoothly(1f);
        }
    }

    public override void UiElement_Scroll(bool pDirection, GameManager.ListUpdateData data)
    {
        int oldItemIndex;
        int newItemIndex;

        // When pDirection is true, slot 0's item takes the new data and the last slot's item moves
        // to the front. When it is false, the last slot's item takes the data and the first slot's
        // item moves to the back. Only entry 0 of the data arrays is used, and the refilled item
        // keeps its old slot's alpha.
        if (pDirection)
        {
            oldItemIndex = 0;
            newItemIndex = indexList.Count - 1;
        }
        else
        {
            oldItemIndex = indexList.Count - 1;
            newItemIndex = 0;
        }

        /////////////////////////////
        ///SET NEW ENTRY
        /////////////////////////////
        update_UI_Element(activeListItems2[indexList[oldItemIndex]], data.Logos[0], data.Titles[0], data.FileNames[0], itemPropArray[oldItemIndex].alpha);

        /////////////////////////////
        ///UPDATE list order
        /////////////////////////////
        if (pDirection)
        {
            // With indexList [0,1,2,3,4], a true scroll rotates it to [4,0,1,2,3]: item 0, just
            // refilled, now sits in slot 1 and item 4 in slot 0. A false scroll gives [1,2,3,4,0].
            int moveElement = indexList[newItemIndex];
            indexList.RemoveAt(newItemIndex);
            indexList.Insert(0, moveElement);
        }
        else
        {
            int moveElement = indexList[newItemIndex];
            indexList.RemoveAt(newItemIndex);
            indexList.Add(moveElement);
        }

        /////////////////////////////
        ///MOVE TO NEW POSITION
        /////////////////////////////
        float VAR_effectDuration = (VAR_List_Scrollanimate) ? 0.175f : 0f;
        // Completing the previous listSequence first snaps each item to its last target, so quick
        // repeated scrolls start from settled positions.
        DOTween.Complete("listSequence");
        Sequence seq = DOTween.Sequence().SetId("listSequence");

        for (int i = 0; i < activeListItems2.Length; i++)
        {
            // Slot i's item tweens to slot i's stored position, scale and alpha. With scroll
            // animation off the duration is 0, so the items jump into place.
            seq.Join(activeListItems2[indexList[i]].transform.DOLocalMove(itemPropArray[i].localPosition, VAR_effectDuration).SetEase(Ease.Linear));
            seq.Join(activeListItems2[indexList[i]].transform.DOScale(itemPropArray[i].localScale, VAR_effectDuration).SetEase(Ease.Linear));
            seq.Join(activeListItems2[indexList[i]].GetComponent<RawImage>().DOFade(itemPropArray[i].alpha, VAR_effectDuration).SetEase(Ease.Linear));
        }

        seq.Play();
    }

    public override void UiElement_ListUpdate(GameManager.ListUpdateData data)
    {
        // Fills slots from 1 upward, with data entry i going to slot i + 1; slot 0 is filled only
        // by scrolling. With 5 slots and 3 entries, slots 1 to 3 are filled. It expects at most
        // one fewer entry than there are slots.
        for (int i = 0; i < data.FileNames.GetLength(0); i++)
        {
            update_UI_Element(activeListItems2[indexList[i + 1]], data.Logos[i], data.Titles[i], data.FileNames[i], itemPropArray[i + 1].alpha);
        }
    }

    void update_UI_Element(GameObject listItem, string collectionPath, string systemId, string fileName, float itemAlpha)
    {
        RawImage listItemRawImage = listItem.GetComponent<RawImage>();

        // A null title hides the item and leaves its texture and size untouched.
        if (systemId == null)
        {
            listItemRawImage.enabled = false;
            return;
        }
        else
        {
            listItemRawImage.enabled = true;
        }

        // A generated text image, tinted with the list text HSV, is used when VAR_List_TextOnly is
        // false, when there is no collection path, or when <collectionPath>/<fileName>.png fails
        // to load into the item's texture. A loaded logo gets a white tint instead. Both branches
        // keep the given alpha.
        if (!VAR_List_TextOnly || collectionPath == null || !LoadImageFromFile(collectionPath + Path.DirectorySeparatorChar + fileName + ".png", (Texture2D)listItemRawImage.texture))
        {
            listItemRawImage.texture = GenerateTextImage(systemId, (Texture2D)listItemRawImage.texture);
            listItemRawImage.color = Color.HSVToRGB(VAR_ListText_Hue, VAR_ListText_Sat, VAR_ListText_Val);
            Color tint = listItemRawImage.color;
            tint.a = itemAlpha;
            listItemRawImage.color = tint;
        }
        else
        {
            listItemRawImage.color = Color.white;
            Color tint = listItemRawImage.color;
            tint.a = itemAlpha;
            listItemRawImage.color = tint;
        }

        float final_xSize = 0f;
        float final_ySize = 0f;

        // Fits the texture into the current list setting's box, height first and then width. For a
        // 200x100 box and a 400x100 texture (ratio 4), height 100 gives width 400, which is over
        // 200, so the result is 200x50. A 100x100 texture gives 100x100.
        float aspectRatio = listItemRawImage.texture.width * 1f / listItemRawImage.texture.height * 1f;

        final_ySize = currentListSetting.textureHeight;
        final_xSize = final_ySize * aspectRatio;

        if (final_xSize > currentListSetting.textureWidth)
        {
            final_xSize = currentListSetting.textureWidth;
            final_ySize = final_xSize / aspectRatio;
        }

        listItem.GetComponent<RectTransform>().sizeDelta = new Vector2(final_xSize, final_ySize);
    }

    public override GameManager.ListSettings UiElement_GetListFormat()
    {
        // Two items are left out of the column count: with 9 items, ColumnCount is 7 and Margin is
        // (9 - 2 - 1) / 2 = 3, using integer division.
        GameManager.ListSettings holder = new GameManager.ListSettings
        {
            VerticalList = verticalOrientation,
            Margin = ((activeListItems2.Length - 2) - 1) / 2,
            ColumnCount = activeListItems2.Length - 2,
            TextureHeight = currentListSetting.textureHeight,
            TextureWidth = currentListSetting.textureWidth,
            FontPath = currentListSetting.textFont,
            FontSize = currentListSetting.textSize,
        };
        return holder;
    }
}
