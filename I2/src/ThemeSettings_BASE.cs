/*
 * Applies a set of theme values to the scene. It keeps hue, saturation and value for seven colour
 * groups, plus hue cycling, list mode, scroll animation and gamma, and writes them onto materials,
 * UI graphics and a post-processing colour grade. Each public Set_ method snaps or steps one value
 * on a fixed grid and calls the matching _Update routine, which also mirrors the value onto
 * panelScript while Theme_Panel is active. SetThemeSettings and GetThemeSettings convert the same
 * fields from and to an invariant-culture string dictionary, and ApplyThemeSettings replays every
 * _Update step after loading. The list code rotates pooled items through slots whose poses are
 * recorded once, and the snapshot and video display cross-fade on two materials through a _Blend
 * float.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;
using TMPro;
using DG.Tweening;


/// <summary>
/// Uses members it does not declare (listItems_Text, listItems_Image, activeListItems2, indexList,
/// colorGrading, Theme_Panel, the other uiElement_ references and more), so they come from
/// ThemeSettings.
/// </summary>
public class ThemeSettings_BASE : ThemeSettings
{

    /// <summary>
    /// Gets every slider, toggle and gradient refresh, but only while Theme_Panel is active;
    /// nothing in this class reads values back from it.
    /// </summary>
    [Header("Custom panel script")]
    public PanelSettings_BASE panelScript;

    [Header("Custom theme elements")]
    public TextMeshProUGUI uiElement_Descript_Reflect = null;
    /// <summary>
    /// Set to the same sprite as uiElement_Players in every branch of UiElement_Players_Update.
    /// </summary>
    public Image uiElement_Players_Reflect = null;
    /// <summary>
    /// Holds three colours in named properties: _Background_Color, _Floor_Color and _Light_Color.
    /// They come from the Background, Foreground and Ambience channels.
    /// </summary>
    public Material Background_3Textures_Mat = null;
    /// <summary>
    /// Both screen materials always get the same Screen colour in Screen_Update.
    /// </summary>
    public Material ScreenContainer_Mat = null;
    public Material ScreenContainerReflect_Mat = null;
    /// <summary>
    /// Coloured with GroupB in GroupB_Update.
    /// </summary>
    public Material ListFocusBar_Mat = null;
    /// <summary>
    /// _MainTex holds the snapshot or NoSnap, and _Blend is ramped from 0 to 1 once a video has
    /// been prepared. _Texture2 only has its tiling reset, in Start.
    /// </summary>
    public Material SnapDisplay_Mat = null;
    public Material SnapDisplayReflect_Mat = null;
    /// <summary>
    /// Made active when List_TextOnly is false and inactive when it is true, in
    /// Set_UseImage_OnOff_Enum.
    /// </summary>
    public GameObject List_FocusBar = null;

    // =================================
    // Private
    // =================================

    Coroutine VideoLoadMusicLow = null;

    // Set
    float Background_H;
    /// <summary>
    /// Each colour group stores hue, saturation and value in the 0..1 range that Color.HSVToRGB
    /// expects. The steppers move hue by 0.02 and saturation and value by 0.04, and they stop at 0
    /// and 1.
    /// </summary>
    float Background_S;
    float Background_V;
    float Foreground_H;
    float Foreground_S;
    float Foreground_V;
    float Ambience_H;
    float Ambience_S;
    float Ambience_V;
    float Screen_H;
    float Screen_S;
    float Screen_V;
    float GroupA_H;
    float GroupA_S;
    float GroupA_V;
    float GroupB_H;
    float GroupB_S;
    float GroupB_V;
    float ListText_H;
    float ListText_S;
    float ListText_V;
    bool Ambience_HueCycle;
    /// <summary>
    /// When true, the image item set and its canvas are used and UpdateListItem tries a logo file
    /// before drawing text. When false, the text item set is used and List_FocusBar is shown.
    /// </summary>
    bool List_TextOnly;
    bool List_ScrollAnimate;
    /// <summary>
    /// Update_Gamma passes gamma-1 to colour grading, so 1.0 is neutral. The steppers keep this
    /// value between 0.5 and 1.5.
    /// </summary>
    float Gamma;

    /// <summary>
    /// Index into Ambience_HueCycle_SpeedValues. The steppers keep it within 0..10, which covers
    /// the array's eleven slots.
    /// </summary>
    int Ambience_HueCycle_SpeedIndex;
    /// <summary>
    /// Used as a divisor in Ambience_HueCycle_Enum: each frame the hue grows by deltaTime divided
    /// by the entry, so one full turn of the hue takes that many seconds. The entries shrink as the
    /// index grows, so higher indexes cycle faster.
    /// </summary>
    int[] Ambience_HueCycle_SpeedValues = { 600, 338, 232, 163, 113, 77, 51, 33, 20, 15, 12 };

    /// <summary>
    /// Slot poses. Entry i is the position, scale and alpha that the item sitting in slot i of
    /// indexList tweens to. ReinitializeList rebuilds this list after each mode change.
    /// </summary>
    List<ListItemState> listSequence_IcListTransform = new List<ListItemState>();
    /// <summary>
    /// Rest poses of each text item and each image item, captured once in Start in the same order
    /// as listItems_Text and listItems_Image. ReinitializeList reads them back by index to undo the
    /// moves made by scrolling.
    /// </summary>
    List<ListItemState> startList_TransformsText = new List<ListItemState>();
    List<ListItemState> startList_TransformsImage = new List<ListItemState>();

    /// <summary>
    /// Snapshot of one list item's transform and RawImage alpha, used both for rest poses and for
    /// slot poses.
    /// </summary>
    private class ListItemState
    {
        public Vector3 LocalPosition;
        public Vector3 LocalScale;
        public float Alpha;
    }

    protected override void Start()
    {
        base.Start();

        // Prepare() in UiElement_Vid_UpdtCoroutine only loads the clip; playback and the
        // snapshot-to-video blend start in this handler once preparation completes.
        uiElement_VideoPlayer.prepareCompleted += VideoToMusicLerpLow;

        // Both snapshot materials start from identity tiling on both texture slots;
        // UiElement_Snap_UpdtCoroutine later overwrites the _MainTex tiling with aspect-based
        // values. The emissive flag is set on the main snapshot material only.
        SnapDisplay_Mat.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;
        SnapDisplay_Mat.SetTextureScale("_MainTex", new Vector2(1,1));
        SnapDisplay_Mat.SetTextureOffset("_MainTex", new Vector2(0,0));
        SnapDisplay_Mat.SetTextureScale("_Texture2", new Vector2(1,1));
        SnapDisplay_Mat.SetTextureOffset("_Texture2", new Vector2(0,0));

        SnapDisplayReflect_Mat.SetTextureScale("_MainTex", new Vector2(1,1));
        SnapDisplayReflect_Mat.SetTextureOffset("_MainTex", new Vector2(0,0));
        SnapDisplayReflect_Mat.SetTextureScale("_Texture2", new Vector2(1,1));
        SnapDisplayReflect_Mat.SetTextureOffset("_Texture2", new Vector2(0,0));

        // Rest poses are recorded before anything has moved the items. ReinitializeList reads
        // these lists with the same index i, so every item needs a RawImage and the item arrays
        // must keep their length after Start.
        for (int i = 0; i < listItems_Text.Length; i++)
        {
            startList_TransformsText.Add(new ListItemState{
                LocalPosition = listItems_Text[i].transform.localPosition,
                LocalScale = listItems_Text[i].transform.localScale,
                Alpha = listItems_Text[i].GetComponent<RawImage>().color.a
            });
        }

        for (int i = 0; i < listItems_Image.Length; i++)
        {
            startList_TransformsImage.Add(new ListItemState{
                LocalPosition = listItems_Image[i].transform.localPosition,
                LocalScale = listItems_Image[i].transform.localScale,
                Alpha = listItems_Image[i].GetComponent<RawImage>().color.a
            });
        }
    }

    /// <summary>
    /// Rebuilds the list for the current List_TextOnly mode. It returns pooled textures, restores
    /// every item of the chosen set to its Start pose and enables only that set's canvas. It then
    /// gives each active item a fresh pooled texture and resets indexList to identity order.
    /// activeListItems2, currentListSetting, indexList and the slot poses all change together here,
    /// so scrolling or list updates must not use them before this has run after a mode change.
    /// </summary>
    IEnumerator ReinitializeList()
    {
        // Runs before the loop below fetches one pooled texture per active item.
        ReleasePooledTextures();

        // Switch objects out if needed
        if (List_TextOnly == false)
        {
            // Reset list text
            for (int i = 0; i < listItems_Text.Length; i++)
            {
                // The tint is reset to white with the saved alpha; UpdateListItem replaces it when
                // the item is filled with content.
                listItems_Text[i].transform.localPosition = startList_TransformsText[i].LocalPosition;
                listItems_Text[i].transform.localScale = startList_TransformsText[i].LocalScale;
                Color col = Color.white;
                col.a = startList_TransformsText[i].Alpha;
                listItems_Text[i].GetComponent<RawImage>().color = col;
            }

            // Switch canvases
            Canvas_List_Text.enabled = true;
            // Only one canvas stays enabled. activeListItems2 and currentListSetting follow that
            // choice, so UiElement_GetListFormat and the sizing in UpdateListItem work on the
            // chosen set.
            Canvas_List_Image.enabled = false;

            activeListItems2 = listItems_Text;
            currentListSetting = textModeSettings;
        }
        else
        {
            // Reset list images
            for (int i = 0; i < listItems_Image.Length; i++)
            {
                // The same reset for the image set, which is used when List_TextOnly is true.
                listItems_Image[i].transform.localPosition = startList_TransformsImage[i].LocalPosition;
                listItems_Image[i].transform.localScale = startList_TransformsImage[i].LocalScale;
                Color col = Color.white;
                col.a = startList_TransformsImage[i].Alpha;
                listItems_Image[i].GetComponent<RawImage>().color = col;
            }

            // Switch canvases
            Canvas_List_Text.enabled = false;
            Canvas_List_Image.enabled = true;

            activeListItems2 = listItems_Image;
            currentListSetting = imageModeSettings;
        }

        // Setup up list array
        indexList = new List<int>();
        // indexList maps slot to item: indexList[s] is the index in activeListItems2 of the item
        // now in slot s. It starts as identity, so each slot pose recorded below equals the rest
        // pose just restored for the item with the same index.
        listSequence_IcListTransform = new List<ListItemState>();

        for (int i = 0; i < activeListItems2.Length; i++)
        {
            // Each item draws into its own pooled texture. UpdateListItem later loads a logo into
            // it or passes it to GenerateTextImage.
            activeListItems2[i].GetComponent<RawImage>().texture = (Texture)GetPooledTexture();
            indexList.Add(i);
            listSequence_IcListTransform.Add(new ListItemState{
                LocalPosition = activeListItems2[i].transform.localPosition,
                LocalScale = activeListItems2[i].transform.localScale,
                Alpha = activeListItems2[i].GetComponent<RawImage>().color.a
            });
        }

        // The list is fully rebuilt before this point. The one-frame wait only delays what
        // Set_UseImage_OnOff_Enum does after yielding on this enumerator.
        yield return null;
    }

    public void Set_ScrollAnimate_OnOff(bool inp)
    {
        // UiElement_Scroll reads this flag on every scroll; when it is false, the tween duration
        // is 0 and items jump straight to their slots.
        List_ScrollAnimate = inp;
        List_ScrollAnimate_Update();
    }

    public void Set_UseImage_OnOff(bool inp)
    {
        // UpdateListFormat is invoked right after the coroutine is started, without waiting for it
        // to finish.
        StartCoroutine(Set_UseImage_OnOff_Enum(inp));
        UpdateListFormat.Invoke();
    }

    public void Set_Back_H(float inp)
    {
        // Slider input is snapped to the nearest multiple of 0.02: 0.531 / 0.02 = 26.55, which
        // rounds to 27 and gives 0.54. Every colour group's hue setter follows this pattern.
        Background_H = Mathf.Round(inp/0.02f)*0.02f;
        Background_Update();
    }

    public void Set_Back_H_Minus()
    {
        // Steps down only while a whole step remains, so the floor is 0. The update call below
        // runs even when no step was taken, which pushes the unchanged value to the material and
        // panel again.
        if (Background_H >= 0.02f)
        {
            // Each step's result goes through GameManager.instance.RoundTo2Decimals instead of
            // piling up raw float sums.
            Background_H = GameManager.instance.RoundTo2Decimals(Background_H-0.02f);
        }
        Background_Update();
    }

    public void Set_Back_H_Plus()
    {
        // At 0.98 the step gives 1.0. For hue, 0 and 1 produce the same colour in Color.HSVToRGB.
        if (Background_H <= 0.98f)
        {
            Background_H = GameManager.instance.RoundTo2Decimals(Background_H+0.02f);
        }
        Background_Update();
    }

    public void Set_Back_S(float inp)
    {
        // Saturation and value snap to multiples of 0.04: 0.71 / 0.04 = 17.75, which rounds to 18
        // and gives 0.72.
        Background_S = Mathf.Round(inp/0.04f)*0.04f;
        Background_Update();
    }

    public void Set_Back_S_Minus()
    {
        if (Background_S >= 0.04f)
        {
            Background_S = GameManager.instance.RoundTo2Decimals(Background_S-0.04f);
        }
        Background_Update();
    }

    public void Set_Back_S_Plus()
    {
        // The 0.96 guard lets the last step reach exactly 1.0; the 0.04 guard in Minus lets it
        // reach 0.
        if (Background_S <= 0.96f)
        {
            Background_S = GameManager.instance.RoundTo2Decimals(Background_S+0.04f);
        }
        Background_Update();
    }

    public void Set_Back_V(float inp)
    {
        Background_V = Mathf.Round(inp/0.04f)*0.04f;
        Background_Update();
    }

    public void Set_Back_V_Minus()
    {
        if (Background_V >= 0.04f)
        {
            Background_V = GameManager.instance.RoundTo2Decimals(Background_V-0.04f);
        }
        Background_Update();
    }

    public void Set_Back_V_Plus()
    {
        if (Background_V <= 0.96f)
        {
            Background_V = GameManager.instance.RoundTo2Decimals(Background_V+0.04f);
        }
        Background_Update();
    }

    public void Set_Front_H(float inp)
    {
        // Foreground values reach the _Floor_Color property through Foreground_Update; the grids
        // and limits match the background setters.
        Foreground_H = Mathf.Round(inp/0.02f)*0.02f;
        Foreground_Update();
    }

    public void Set_Front_H_Minus()
    {
        if (Foreground_H >= 0.02f)
        {
            Foreground_H = GameManager.instance.RoundTo2Decimals(Foreground_H-0.02f);
        }
        Foreground_Update();
    }

    public void Set_Front_H_Plus()
    {
        if (Foreground_H <= 0.98f)
        {
            Foreground_H = GameManager.instance.RoundTo2Decimals(Foreground_H+0.02f);
        }
        Foreground_Update();
    }

    public void Set_Front_S(float inp)
    {
        Foreground_S = Mathf.Round(inp/0.04f)*0.04f;
        Foreground_Update();
    }

    public void Set_Front_S_Minus()
    {
        if (Foreground_S >= 0.04f)
        {
            Foreground_S = GameManager.instance.RoundTo2Decimals(Foreground_S-0.04f);
        }
        Foreground_Update();
    }

    public void Set_Front_S_Plus()
    {
        if (Foreground_S <= 0.96f)
        {
            Foreground_S = GameManager.instance.RoundTo2Decimals(Foreground_S+0.04f);
        }
        Foreground_Update();
    }

    public void Set_Front_V(float inp)
    {
        Foreground_V = Mathf.Round(inp/0.04f)*0.04f;
        Foreground_Update();
    }

    public void Set_Front_V_Minus()
    {
        if (Foreground_V >= 0.04f)
        {
            Foreground_V = GameManager.instance.RoundTo2Decimals(Foreground_V-0.04f);
        }
        Foreground_Update();
    }

    public void Set_Front_V_Plus()
    {
        if (Foreground_V <= 0.96f)
        {
            Foreground_V = GameManager.instance.RoundTo2Decimals(Foreground_V+0.04f);
        }
        Foreground_Update();
    }

    public void Set_Ambient_H(float inp)
    {
        // While hue cycling is on, Ambience_HueCycle_Enum also advances Ambience_H every frame, so
        // the cycle carries on from whatever value is set here.
        Ambience_H = Mathf.Round(inp/0.02f)*0.02f;
        Ambience_Update();
    }

    public void Set_Ambient_H_Minus()
    {
        if (Ambience_H >= 0.02f)
        {
            Ambience_H = GameManager.instance.RoundTo2Decimals(Ambience_H-0.02f);
        }
        Ambience_Update();
    }

    public void Set_Ambient_H_Plus()
    {
        if (Ambience_H <= 0.98f)
        {
            Ambience_H = GameManager.instance.RoundTo2Decimals(Ambience_H+0.02f);
        }
        Ambience_Update();
    }

    public void Set_Ambient_S(float inp)
    {
        Ambience_S = Mathf.Round(inp/0.04f)*0.04f;
        Ambience_Update();
    }

    public void Set_Ambient_S_Minus()
    {
        if (Ambience_S >= 0.04f)
        {
            Ambience_S = GameManager.instance.RoundTo2Decimals(Ambience_S-0.04f);
        }
        Ambience_Update();
    }

    public void Set_Ambient_S_Plus()
    {
        if (Ambience_S <= 0.96f)
        {
            Ambience_S = GameManager.instance.RoundTo2Decimals(Ambience_S+0.04f);
        }
        Ambience_Update();
    }

    public void Set_Ambient_V(float inp)
    {
        Ambience_V = Mathf.Round(inp/0.04f)*0.04f;
        Ambience_Update();
    }

    public void Set_Ambient_V_Minus()
    {
        if (Ambience_V >= 0.04f)
        {
            Ambience_V = GameManager.instance.RoundTo2Decimals(Ambience_V-0.04f);
        }
        Ambience_Update();
    }

    public void Set_Ambient_V_Plus()
    {
        if (Ambience_V <= 0.96f)
        {
            Ambience_V = GameManager.instance.RoundTo2Decimals(Ambience_V+0.04f);
        }
        Ambience_Update();
    }

    public void Set_HueCycle_OnOff(bool inp)
    {
        // Ambience_HueCycle_Update starts or stops the cycling coroutine by name, then mirrors the
        // toggle to the panel.
        Ambience_HueCycle = inp;
        Ambience_HueCycle_Update();
    }

    public void Set_CycleSpeed(float inp)
    {
        // FloorToInt turns the slider value into an index, so 4.9 becomes 4. The cycling coroutine
        // reads the array on every iteration, so a new index takes effect on its next frame.
        Ambience_HueCycle_SpeedIndex = Mathf.FloorToInt(inp);
        Ambience_HueCycle_SpeedValue_Update();
    }

    public void Set_CycleSpeed_Minus()
    {
        // Together with the Plus guard (at most 9 before adding), this keeps the index within
        // 0..10.
        if (Ambience_HueCycle_SpeedIndex >= 1)
        {
            Ambience_HueCycle_SpeedIndex -= 1;    
        }
        Ambience_HueCycle_SpeedValue_Update();
    }

    public void Set_CycleSpeed_Plus()
    {
        if (Ambience_HueCycle_SpeedIndex <= 9)
        {
            Ambience_HueCycle_SpeedIndex += 1;
        }
        Ambience_HueCycle_SpeedValue_Update();
    }

    public void Set_Screen_H(float inp)
    {
        // The Screen colour goes to both screen container materials.
        Screen_H = Mathf.Round(inp/0.02f)*0.02f;
        Screen_Update();
    }

    public void Set_Screen_H_Minus()
    {
        if (Screen_H >= 0.02f)
        {
            Screen_H = GameManager.instance.RoundTo2Decimals(Screen_H-0.02f);
        }
        Screen_Update();
    }

    public void Set_Screen_H_Plus()
    {
        if (Screen_H <= 0.98f)
        {
            Screen_H = GameManager.instance.RoundTo2Decimals(Screen_H+0.02f);
        }
        Screen_Update();
    }

    public void Set_Screen_S(float inp)
    {
        Screen_S = Mathf.Round(inp/0.04f)*0.04f;
        Screen_Update();
    }

    public void Set_Screen_S_Minus()
    {
        if (Screen_S >= 0.04f)
        {
            Screen_S = GameManager.instance.RoundTo2Decimals(Screen_S-0.04f);
        }
        Screen_Update();
    }

    public void Set_Screen_S_Plus()
    {
        if (Screen_S <= 0.96f)
        {
            Screen_S = GameManager.instance.RoundTo2Decimals(Screen_S+0.04f);
        }
        Screen_Update();
    }

    public void Set_Screen_V(float inp)
    {
        Screen_V = Mathf.Round(inp/0.04f)*0.04f;
        Screen_Update();
    }

    public void Set_Screen_V_Minus()
    {
        if (Screen_V >= 0.04f)
        {
            Screen_V = GameManager.instance.RoundTo2Decimals(Screen_V-0.04f);
        }
        Screen_Update();
    }

    public void Set_Screen_V_Plus()
    {
        if (Screen_V <= 0.96f)
        {
            Screen_V = GameManager.instance.RoundTo2Decimals(Screen_V+0.04f);
        }
        Screen_Update();
    }

    public void Set_GroupA_H(float inp)
    {
        // GroupA colours the favourite, index count, description and players elements, along with
        // the two reflection elements.
        GroupA_H = Mathf.Round(inp/0.02f)*0.02f;
        GroupA_Update();
    }

    public void Set_GroupA_H_Minus()
    {
        if (GroupA_H >= 0.02f)
        {
            GroupA_H = GameManager.instance.RoundTo2Decimals(GroupA_H-0.02f);
        }
        GroupA_Update();
    }

    public void Set_GroupA_H_Plus()
    {
        if (GroupA_H <= 0.98f)
        {
            GroupA_H = GameManager.instance.RoundTo2Decimals(GroupA_H+0.02f);
        }
        GroupA_Update();
    }

    public void Set_GroupA_S(float inp)
    {
        GroupA_S = Mathf.Round(inp/0.04f)*0.04f;
        GroupA_Update();
    }

    public void Set_GroupA_S_Minus()
    {
        if (GroupA_S >= 0.04f)
        {
            GroupA_S = GameManager.instance.RoundTo2Decimals(GroupA_S-0.04f);
        }
        GroupA_Update();
    }

    public void Set_GroupA_S_Plus()
    {
        if (GroupA_S <= 0.96f)
        {
            GroupA_S = GameManager.instance.RoundTo2Decimals(GroupA_S+0.04f);
        }
        GroupA_Update();
    }

    public void Set_GroupA_V(float inp)
    {
        GroupA_V = Mathf.Round(inp/0.04f)*0.04f;
        GroupA_Update();
    }

    public void Set_GroupA_V_Minus()
    {
        if (GroupA_V >= 0.04f)
        {
            GroupA_V = GameManager.instance.RoundTo2Decimals(GroupA_V-0.04f);
        }
        GroupA_Update();
    }

    public void Set_GroupA_V_Plus()
    {
        if (GroupA_V <= 0.96f)
        {
            GroupA_V = GameManager.instance.RoundTo2Decimals(GroupA_V+0.04f);
        }
        GroupA_Update();
    }

    public void Set_GroupB_H(float inp)
    {
        // GroupB colours the filters, system and two-letter elements and the list focus bar
        // material.
        GroupB_H = Mathf.Round(inp/0.02f)*0.02f;
        GroupB_Update();
    }

    public void Set_GroupB_H_Minus()
    {
        if (GroupB_H >= 0.02f)
        {
            GroupB_H = GameManager.instance.RoundTo2Decimals(GroupB_H-0.02f);
        }
        GroupB_Update();
    }

    public void Set_GroupB_H_Plus()
    {
        if (GroupB_H <= 0.98f)
        {
            GroupB_H = GameManager.instance.RoundTo2Decimals(GroupB_H+0.02f);
        }
        GroupB_Update();
    }

    public void Set_GroupB_S(float inp)
    {
        GroupB_S = Mathf.Round(inp/0.04f)*0.04f;
        GroupB_Update();
    }

    public void Set_GroupB_S_Minus()
    {
        if (GroupB_S >= 0.04f)
        {
            GroupB_S = GameManager.instance.RoundTo2Decimals(GroupB_S-0.04f);
        }
        GroupB_Update();
    }

    public void Set_GroupB_S_Plus()
    {
        if (GroupB_S <= 0.96f)
        {
            GroupB_S = GameManager.instance.RoundTo2Decimals(GroupB_S+0.04f);
        }
        GroupB_Update();
    }

    public void Set_GroupB_V(float inp)
    {
        GroupB_V = Mathf.Round(inp/0.04f)*0.04f;
        GroupB_Update();
    }

    public void Set_GroupB_V_Minus()
    {
        if (GroupB_V >= 0.04f)
        {
            GroupB_V = GameManager.instance.RoundTo2Decimals(GroupB_V-0.04f);
        }
        GroupB_Update();
    }

    public void Set_GroupB_V_Plus()
    {
        if (GroupB_V <= 0.96f)
        {
            GroupB_V = GameManager.instance.RoundTo2Decimals(GroupB_V+0.04f);
        }
        GroupB_Update();
    }

    public void Set_ListText_H(float inp)
    {
        // The list text colour is read only when UpdateListItem draws a text item. ListText_Update
        // therefore invokes UpdateListFormat in addition to refreshing the panel.
        ListText_H = Mathf.Round(inp/0.02f)*0.02f;
        ListText_Update();
    }

    public void Set_ListText_H_Minus()
    {
        if (ListText_H >= 0.02f)
        {
            ListText_H = GameManager.instance.RoundTo2Decimals(ListText_H-0.02f);
        }
        ListText_Update();
    }

    public void Set_ListText_H_Plus()
    {
        if (ListText_H <= 0.98f)
        {
            ListText_H = GameManager.instance.RoundTo2Decimals(ListText_H+0.02f);
        }
        ListText_Update();
    }

    public void Set_ListText_S(float inp)
    {
        ListText_S = Mathf.Round(inp/0.04f)*0.04f;
        ListText_Update();
    }

    public void Set_ListText_S_Minus()
    {
        if (ListText_S >= 0.04f)
        {
            ListText_S = GameManager.instance.RoundTo2Decimals(ListText_S-0.04f);
        }
        ListText_Update();
    }

    public void Set_ListText_S_Plus()
    {
        if (ListText_S <= 0.96f)
        {
            ListText_S = GameManager.instance.RoundTo2Decimals(ListText_S+0.04f);
        }
        ListText_Update();
    }

    public void Set_ListText_V(float inp)
    {
        ListText_V = Mathf.Round(inp/0.04f)*0.04f;
        ListText_Update();
    }

    public void Set_ListText_V_Minus()
    {
        if (ListText_V >= 0.04f)
        {
            ListText_V = GameManager.instance.RoundTo2Decimals(ListText_V-0.04f);
        }
        ListText_Update();
    }

    public void Set_ListText_V_Plus()
    {
        if (ListText_V <= 0.96f)
        {
            ListText_V = GameManager.instance.RoundTo2Decimals(ListText_V+0.04f);
        }
        ListText_Update();
    }

    public void Set_Gamma(float inp)
    {
        // Snapped to multiples of 0.1: 1.26 / 0.1 = 12.6, which rounds to 13 and gives 1.3. Gamma
        // goes straight to Update_Gamma instead of through a separate _Update routine.
        Gamma = Mathf.Round(inp/0.1f)*0.1f;
        Update_Gamma(Gamma);
    }

    public override void Set_Gamma_Minus()
    {
        // Lets Gamma fall as low as 0.5; the Plus guard lets it rise to 1.5. Unlike the colour
        // steppers, nothing is refreshed when the guard fails.
        if (Gamma >= 0.6f)
        {
            Gamma = GameManager.instance.RoundTo2Decimals(Gamma-0.1f);
            Update_Gamma(Gamma);
        }
    }

    public override void Set_Gamma_Plus()
    {
        if (Gamma <= 1.4f)
        {
            Gamma = GameManager.instance.RoundTo2Decimals(Gamma+0.1f);
            Update_Gamma(Gamma);
        }
    }

    public void Set_Preset_01()
    {
        // Each preset overwrites every theme field, including hue cycling off and List_TextOnly
        // false. It then hands off to UpdateThemeSettings from the base class; no _Update routine
        // is called here directly.
        Background_H = 0.66f;
        Background_S = 0.28f;
        Background_V = 0.24f;
        Foreground_H = 0.66f;
        Foreground_S = 0.28f;
        Foreground_V = 0.4f;
        Ambience_H = 0.08f;
        Ambience_S = 0.48f;
        Ambience_V = 0.76f;
        Screen_H = 0.66f;
        Screen_S = 0f;
        Screen_V = 0.88f;
        GroupA_H = 0.66f;
        GroupA_S = 0.28f;
        GroupA_V = 0.4f;
        GroupB_H = 0.66f;
        GroupB_S = 0f;
        GroupB_V = 0.52f;
        ListText_H = 0.66f;
        ListText_S = 0f;
        ListText_V = 1f;
        Ambience_HueCycle = false;
        Ambience_HueCycle_SpeedIndex = 5;
        List_TextOnly = false;
        List_ScrollAnimate = true;
        Gamma = (1.0f);

        StartCoroutine(UpdateThemeSettings());
    }

    public void Set_Preset_02()
    {
        Background_H = 0.82f;
        Background_S = 1f;
        Background_V = 0.24f;
        Foreground_H = 0.82f;
        Foreground_S = 1f;
        Foreground_V = 0.32f;
        Ambience_H = 0.56f;
        Ambience_S = 1f;
        Ambience_V = 0.56f;
        Screen_H = 0.7f;
        Screen_S = 0.32f;
        Screen_V = 0.56f;
        GroupA_H = 0.56f;
        GroupA_S = 0.4f;
        GroupA_V = 0.88f;
        GroupB_H = 0.56f;
        GroupB_S = 1f;
        GroupB_V = 0.48f;
        ListText_H = 0.54f;
        ListText_S = 0f;
        ListText_V = 1f;
        Ambience_HueCycle = false;
        Ambience_HueCycle_SpeedIndex = 5;
        List_TextOnly = false;
        List_ScrollAnimate = true;
        Gamma = (1.0f);

        StartCoroutine(UpdateThemeSettings());
    }

    public void Set_Preset_03()
    {
        // Matches GetDefaultSettings in every field except Foreground_V, which is 0.24 here and
        // 0.12 there.
        Background_H = 0.56f;
        Background_S = 1f;
        Background_V = 0.12f;
        Foreground_H = 0.56f;
        Foreground_S = 1f;
        Foreground_V = 0.24f;
        Ambience_H = 0.56f;
        Ambience_S = 1f;
        Ambience_V = 0.44f;
        Screen_H = 0.56f;
        Screen_S = 1f;
        Screen_V = 0.78f;
        GroupA_H = 0.56f;
        GroupA_S = 0.36f;
        GroupA_V = 0.88f;
        GroupB_H = 0.56f;
        GroupB_S = 1f;
        GroupB_V = 0.76f;
        ListText_H = 0f;
        ListText_S = 0f;
        ListText_V = 1f;
        Ambience_HueCycle = false;
        Ambience_HueCycle_SpeedIndex = 5;
        List_TextOnly = false;
        List_ScrollAnimate = true;
        Gamma = (1.0f);

        StartCoroutine(UpdateThemeSettings());
    }

    public void Set_Preset_04()
    {
        Background_H = 0f;
        Background_S = 0f;
        Background_V = 0f;
        Foreground_H = 0.76f;
        Foreground_S = 1f;
        Foreground_V = 0.12f;
        Ambience_H = 0.7f;
        Ambience_S = 1f;
        Ambience_V = 0.4f;
        Screen_H = 0.56f;
        Screen_S = 0f;
        Screen_V = 0f;
        GroupA_H = 0.7f;
        GroupA_S = 1f;
        GroupA_V = 1f;
        GroupB_H = 0f;
        GroupB_S = 1f;
        GroupB_V = 1f;
        ListText_H = 1f;
        ListText_S = 0f;
        ListText_V = 1f;
        Ambience_HueCycle = false;
        // This preset uses speed index 3; the other presets use 5.
        Ambience_HueCycle_SpeedIndex = 3;
        List_TextOnly = false;
        List_ScrollAnimate = true;
        Gamma = (1.0f);

        StartCoroutine(UpdateThemeSettings());
    }

    public void Set_Preset_05()
    {
        Background_H = 0.66f;
        Background_S = 0.92f;
        Background_V = 0.16f;
        Foreground_H = 0.84f;
        Foreground_S = 0.72f;
        Foreground_V = 0.16f;
        Ambience_H = 0f;
        Ambience_S = 0.64f;
        Ambience_V = 0.48f;
        Screen_H = 0.66f;
        Screen_S = 0.24f;
        Screen_V = 0.2f;
        GroupA_H = 0.66f;
        GroupA_S = 0.28f;
        GroupA_V = 0.52f;
        GroupB_H = 0f;
        GroupB_S = 1f;
        GroupB_V = 0.64f;
        ListText_H = 0.66f;
        ListText_S = 0f;
        ListText_V = 1f;
        Ambience_HueCycle = false;
        Ambience_HueCycle_SpeedIndex = 5;
        List_TextOnly = false;
        List_ScrollAnimate = true;
        Gamma = (1.0f);

        StartCoroutine(UpdateThemeSettings());
    }

    public void Set_Preset_06()
    {
        // Hue 1 and hue 0 give the same colour through Color.HSVToRGB, and the Plus stepper cannot
        // raise a hue that is already 1.
        Background_H = 1f;
        Background_S = 1f;
        Background_V = 0.08f;
        Foreground_H = 0.56f;
        Foreground_S = 0f;
        Foreground_V = 0f;
        Ambience_H = 1f;
        Ambience_S = 0.92f;
        Ambience_V = 0.4f;
        Screen_H = 0.56f;
        Screen_S = 0f;
        Screen_V = 0.06f;
        GroupA_H = 0f;
        GroupA_S = 0.92f;
        GroupA_V = 0.68f;
        GroupB_H = 1f;
        GroupB_S = 1f;
        GroupB_V = 0.4f;
        ListText_H = 0.52f;
        ListText_S = 0.16f;
        ListText_V = 1f;
        Ambience_HueCycle = false;
        Ambience_HueCycle_SpeedIndex = 5;
        List_TextOnly = false;
        List_ScrollAnimate = true;
        Gamma = (1.0f);
        
        StartCoroutine(UpdateThemeSettings());
    }

    public void Set_Preset_07()
    {
        Background_H = 0.56f;
        Background_S = 1f;
        Background_V = 0.08f;
        Foreground_H = 0.56f;
        Foreground_S = 1f;
        Foreground_V = 0.2f;
        Ambience_H = 0.56f;
        Ambience_S = 0.6f;
        Ambience_V = 0.44f;
        Screen_H = 0.56f;
        Screen_S = 0.6f;
        Screen_V = 0.12f;
        GroupA_H = 0.56f;
        GroupA_S = 0.4f;
        GroupA_V = 0.88f;
        GroupB_H = 0.56f;
        GroupB_S = 0.96f;
        GroupB_V = 0f;
        ListText_H = 0.54f;
        ListText_S = 0.64f;
        ListText_V = 1f;
        Ambience_HueCycle = false;
        Ambience_HueCycle_SpeedIndex = 5;
        List_TextOnly = false;
        List_ScrollAnimate = true;
        Gamma = (1.0f);

        StartCoroutine(UpdateThemeSettings());   
    }

    public void Set_Preset_08()
    {
        // Every saturation here is 0, so each colour is a grey set by its value alone and the hues
        // have no visible effect.
        Background_H = 0f;
        Background_S = 0f;
        Background_V = 0.04f;
        Foreground_H = 0f;
        Foreground_S = 0f;
        Foreground_V = 0.08f;
        Ambience_H = 0f;
        Ambience_S = 0f;
        Ambience_V = 0.04f;
        Screen_H = 0f;
        Screen_S = 0f;
        Screen_V = 0f;
        GroupA_H = 0f;
        GroupA_S = 0f;
        GroupA_V = 0.4f;
        GroupB_H = 0f;
        GroupB_S = 0f;
        GroupB_V = 0.16f;
        ListText_H = 0f;
        ListText_S = 0f;
        ListText_V = 1f;
        Ambience_HueCycle = false;
        Ambience_HueCycle_SpeedIndex = 5;
        List_TextOnly = false;
        List_ScrollAnimate = true;
        Gamma = (1.0f);
        
        StartCoroutine(UpdateThemeSettings());
    }

    IEnumerator Set_UseImage_OnOff_Enum(bool value)
    {
        // Stores the mode and toggles the focus bar first, then waits for the list rebuild before
        // mirroring the toggle to the panel.
        List_TextOnly = value;
        if (List_TextOnly == false)
        {
            List_FocusBar.SetActive(true);
        }
        else
        {
            List_FocusBar.SetActive(false);
        }
        // Yielding the enumerator runs ReinitializeList as a nested step, so the panel update
        // below waits until the rebuild and its one-frame yield are done.
        yield return ReinitializeList();

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleTextOnly(List_TextOnly);
        }
    }

    public void Update_Gamma(float gamma){

        // The w component of the colour grading gamma is set to gamma-1 while x, y and z stay at
        // 1. For example, 1.0 gives 0 and 0.5 gives -0.5.
        colorGrading.gamma.Override(new Vector4(1f, 1f, 1f, gamma-1f));

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderGamma(gamma);
        }
    }

    private void List_ScrollAnimate_Update()
    {
        // Scroll animation changes no scene object here; UiElement_Scroll reads the flag directly.
        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleAnimate(List_ScrollAnimate);
        }
    }

    private void Background_Update()
    {
        // Every colour _Update follows this pattern. It converts HSV to RGB for the scene targets,
        // then, only while Theme_Panel is active, sends the raw HSV values to the panel slider.
        Background_3Textures_Mat.SetColor("_Background_Color", Color.HSVToRGB(Background_H,Background_S,Background_V));
        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderBackground(new Vector3(Background_H,Background_S,Background_V));
            // The two gradient ranges are a saturation ramp from 0 to 1 at the current hue and
            // value, and a value ramp from 0 to 1 at the current hue and saturation.
            panelScript.update_Background_MaterialSat(new Vector3(Background_H,0f,Background_V),new Vector3(Background_H,1f,Background_V));
            panelScript.update_Background_MaterialVal(new Vector3(Background_H,Background_S,0f),new Vector3(Background_H,Background_S,1f));
        }
    }

    private void Foreground_Update()
    {
        // Same material as the background, through its floor colour property.
        Background_3Textures_Mat.SetColor("_Floor_Color", Color.HSVToRGB(Foreground_H,Foreground_S,Foreground_V));
        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderForeground(new Vector3(Foreground_H,Foreground_S,Foreground_V));
            panelScript.update_Foreground_MaterialSat(new Vector3(Foreground_H,0f,Foreground_V),new Vector3(Foreground_H,1f,Foreground_V));
            panelScript.update_Foreground_MaterialVal(new Vector3(Foreground_H,Foreground_S,0f),new Vector3(Foreground_H,Foreground_S,1f));
        }
    }

    private void Ambience_Update()
    {
        // The hue cycle calls this every frame, which also refreshes the panel on every frame
        // while it is open.
        Background_3Textures_Mat.SetColor("_Light_Color", Color.HSVToRGB(Ambience_H,Ambience_S,Ambience_V));
        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderAmbient(new Vector3(Ambience_H,Ambience_S,Ambience_V));
            panelScript.update_Ambient_MaterialSat(new Vector3(Ambience_H,0f,Ambience_V),new Vector3(Ambience_H,1f,Ambience_V));
            panelScript.update_Ambient_MaterialVal(new Vector3(Ambience_H,Ambience_S,0f),new Vector3(Ambience_H,Ambience_S,1f));
        }
    }

    private void Ambience_HueCycle_Update()
    {
       if (Ambience_HueCycle) {
            // The string form is used so that StopCoroutine with the same name can stop it;
            // stopping by name only works for coroutines started by name.
            StartCoroutine("Ambience_HueCycle_Enum");
        } else {
            StopCoroutine("Ambience_HueCycle_Enum");
        }

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_ToogleHueCycle(Ambience_HueCycle);
        }
    }

    private void Screen_Update()
    {
        // The colour is converted twice, once for each screen material.
        ScreenContainer_Mat.color = Color.HSVToRGB(Screen_H,Screen_S,Screen_V);
        ScreenContainerReflect_Mat.color = Color.HSVToRGB(Screen_H,Screen_S,Screen_V);

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderScreen(new Vector3(Screen_H,Screen_S,Screen_V));
            panelScript.update_Screen_MaterialSat(new Vector3(Screen_H,0f,Screen_V),new Vector3(Screen_H,1f,Screen_V));
            panelScript.update_Screen_MaterialVal(new Vector3(Screen_H,Screen_S,0f),new Vector3(Screen_H,Screen_S,1f));
        }
    }

    private void GroupA_Update()
    {
        uiElement_Favorite.color = Color.HSVToRGB(GroupA_H,GroupA_S,GroupA_V);
        uiElement_IndexCount.color = Color.HSVToRGB(GroupA_H,GroupA_S,GroupA_V);
        uiElement_Descript.color = Color.HSVToRGB(GroupA_H,GroupA_S,GroupA_V);
        uiElement_Players.color = Color.HSVToRGB(GroupA_H,GroupA_S,GroupA_V);

        Color textReflectCol = Color.HSVToRGB(GroupA_H,GroupA_S,GroupA_V);
        // The reflections reuse the GroupA colour at alpha 0.125.
        textReflectCol.a = 0.125f;
        uiElement_Descript_Reflect.color = textReflectCol;
        uiElement_Players_Reflect.color = textReflectCol;

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderGroupA(new Vector3(GroupA_H,GroupA_S,GroupA_V));
            panelScript.update_GroupA_MaterialSat(new Vector3(GroupA_H,0f,GroupA_V),new Vector3(GroupA_H,1f,GroupA_V));
            panelScript.update_GroupA_MaterialVal(new Vector3(GroupA_H,GroupA_S,0f),new Vector3(GroupA_H,GroupA_S,1f));
        }
    }

    private void GroupB_Update()
    {
        uiElement_Filters.color = Color.HSVToRGB(GroupB_H,GroupB_S,GroupB_V);
        uiElement_System.color = Color.HSVToRGB(GroupB_H,GroupB_S,GroupB_V);
        // The focus bar is coloured through its material, not through a UI graphic.
        ListFocusBar_Mat.color = Color.HSVToRGB(GroupB_H,GroupB_S,GroupB_V);
        uiElement_TwoLetters.color = Color.HSVToRGB(GroupB_H,GroupB_S,GroupB_V);

        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderGroupB(new Vector3(GroupB_H,GroupB_S,GroupB_V));
            panelScript.update_GroupB_MaterialSat(new Vector3(GroupB_H,0f,GroupB_V),new Vector3(GroupB_H,1f,GroupB_V));
            panelScript.update_GroupB_MaterialVal(new Vector3(GroupB_H,GroupB_S,0f),new Vector3(GroupB_H,GroupB_S,1f));
        }
    }

    private void ListText_Material_Update()
    {
        // This only mirrors list-text values to the panel; the colour reaches list items through
        // UpdateListItem when they are redrawn.
        if (Theme_Panel.activeSelf)
        {
            panelScript.update_SliderListText(new Vector3(ListText_H,ListText_S,ListText_V));
            panelScript.update_ListText_MaterialSat(new Vector3(ListText_H,0f,ListText_V),new Vector3(ListText_H,1f,ListText_V));
            panelScript.update_ListText_MaterialVal(new Vector3(ListText_H,ListText_S,0f),new Vector3(ListText_H,ListText_S,1f));
        }
    }

    private void ListText_Update()
    {
        // The panel refresh runs first, then listeners of UpdateListFormat are notified.
        ListText_Material_Update();
        UpdateListFormat.Invoke();
    }

    private void Ambience_HueCycle_SpeedValue_Update()
    {
        if (Theme_Panel.activeSelf)
        {
            // The index itself is passed, not the entry it selects in
            // Ambience_HueCycle_SpeedValues.
            panelScript.update_SliderSpeed(Ambience_HueCycle_SpeedIndex);
        }
    }

    IEnumerator Ambience_HueCycle_Enum()
    {
        while (true)
        {
            // Waits one frame per iteration, so the loop advances once per rendered frame until it
            // is stopped by name.
            yield return new WaitForEndOfFrame();
            // With index 5 the divisor is 77: at 60 frames per second each frame adds about 0.0167
            // / 77 ≈ 0.00022, so a full turn takes 77 seconds. The modulo wraps values at or above
            // 1 back near 0.
            Ambience_H = (Ambience_H + Time.deltaTime / (Ambience_HueCycle_SpeedValues[Ambience_HueCycle_SpeedIndex])) % 1;
            Ambience_Update();
        }
    }

    public override IEnumerator SetThemeSettings(Dictionary<string, string> setDict)
    {
        // Defaults are loaded first, so any key missing from setDict keeps its default value.
        GetDefaultSettings();

        // The saved keys are read only when LicenseManager.instance.FCFBLGJFDPO is true; otherwise
        // the defaults alone are applied below.
        if (LicenseManager.instance.FCFBLGJFDPO)
        {
            String str = null;
            if (setDict.TryGetValue("Background_Hue", out str))
            {
                // Invariant culture matches how GetThemeSettings writes the values, so "0.56"
                // parses the same way under any locale. A key that is present with a null value
                // yields 0, and the parsed value is not snapped to a grid.
                Background_H = Convert.ToSingle(str, CultureInfo.InvariantCulture);
            }
            String str1 = null;
            if (setDict.TryGetValue("Background_Sat", out str1))
            {
                Background_S = Convert.ToSingle(str1, CultureInfo.InvariantCulture);
            }
            String str2 = null;
            if (setDict.TryGetValue("Background_Val", out str2))
            {
                Background_V = Convert.ToSingle(str2, CultureInfo.InvariantCulture);
            }
            String str3 = null;
            if (setDict.TryGetValue("Foreground_Hue", out str3))
            {
                Foreground_H = Convert.ToSingle(str3, CultureInfo.InvariantCulture);
            }
            String str4 = null;
            if (setDict.TryGetValue("Foreground_Sat", out str4))
            {
                Foreground_S = Convert.ToSingle(str4, CultureInfo.InvariantCulture);
            }
            String str5 = null;
            if (setDict.TryGetValue("Foreground_Val", out str5))
            {
                Foreground_V = Convert.ToSingle(str5, CultureInfo.InvariantCulture);
            }
            String str6 = null;
            if (setDict.TryGetValue("Ambience_Hue", out str6))
            {
                Ambience_H = Convert.ToSingle(str6, CultureInfo.InvariantCulture);
            }
            String str7 = null;
            if (setDict.TryGetValue("Ambience_Sat", out str7))
            {
                Ambience_S = Convert.ToSingle(str7, CultureInfo.InvariantCulture);
            }
            String str8 = null;
            if (setDict.TryGetValue("Ambience_Val", out str8))
            {
                Ambience_V = Convert.ToSingle(str8, CultureInfo.InvariantCulture);
            }
            String str9 = null;
            if (setDict.TryGetValue("Ambience_HueCycle", out str9))
            {
                // Convert.ToBoolean accepts "True" or "False" without regard to case, which is
                // what Convert.ToString writes for a bool.
                Ambience_HueCycle = Convert.ToBoolean(str9);
            }
            String str10 = null;
            if (setDict.TryGetValue("Screen_Hue", out str10))
            {
                Screen_H = Convert.ToSingle(str10, CultureInfo.InvariantCulture);
            }
            String str11 = null;
            if (setDict.TryGetValue("Screen_Sat", out str11))
            {
                Screen_S = Convert.ToSingle(str11, CultureInfo.InvariantCulture);
            }
            String str12 = null;
            if (setDict.TryGetValue("Screen_Val", out str12))
            {
                Screen_V = Convert.ToSingle(str12, CultureInfo.InvariantCulture);
            }
            String str13 = null;
            if (setDict.TryGetValue("GroupA_Hue", out str13))
            {
                GroupA_H = Convert.ToSingle(str13, CultureInfo.InvariantCulture);
            }
            String str14 = null;
            if (setDict.TryGetValue("GroupA_Sat", out str14))
            {
                GroupA_S = Convert.ToSingle(str14, CultureInfo.InvariantCulture);
            }
            String str15 = null;
            if (setDict.TryGetValue("GroupA_Val", out str15))
            {
                GroupA_V = Convert.ToSingle(str15, CultureInfo.InvariantCulture);
            }
            String str16 = null;
            if (setDict.TryGetValue("GroupB_Hue", out str16))
            {
                GroupB_H = Convert.ToSingle(str16, CultureInfo.InvariantCulture);
            }
            String str17 = null;
            if (setDict.TryGetValue("GroupB_Sat", out str17))
            {
                GroupB_S = Convert.ToSingle(str17, CultureInfo.InvariantCulture);
            }
            String str18 = null;
            if (setDict.TryGetValue("GroupB_Val", out str18))
            {
                GroupB_V = Convert.ToSingle(str18, CultureInfo.InvariantCulture);
            }
            String str19 = null;
            if (setDict.TryGetValue("ListText_Hue", out str19))
            {
                ListText_H = Convert.ToSingle(str19, CultureInfo.InvariantCulture);
            }
            String str20 = null;
            if (setDict.TryGetValue("ListText_Sat", out str20))
            {
                ListText_S = Convert.ToSingle(str20, CultureInfo.InvariantCulture);
            }
            String str21 = null;
            if (setDict.TryGetValue("ListText_Val", out str21))
            {
                ListText_V = Convert.ToSingle(str21, CultureInfo.InvariantCulture);
            }
            String str22 = null;
            if (setDict.TryGetValue("Ambience_HueCycle_SpeedIndex", out str22))
            {
                // Parsed with the current culture, which makes no difference for plain digit
                // strings.
                Ambience_HueCycle_SpeedIndex = Convert.ToInt32(str22);
            }
            String str23 = null;
            if (setDict.TryGetValue("List_TextOnly", out str23))
            {
                List_TextOnly = Convert.ToBoolean(str23);
            }
            String str24 = null;
            if (setDict.TryGetValue("List_ScrollAnimate", out str24))
            {
                List_ScrollAnimate = Convert.ToBoolean(str24);
            }
            String str25 = null;
            if (setDict.TryGetValue("Gamma", out str25))
            {
                Gamma = Convert.ToSingle(str25, CultureInfo.InvariantCulture);
            }
        }
        

        // Waits for ApplyThemeSettings so that the caller resumes only after the scene and the
        // list reflect the loaded values.
        yield return StartCoroutine(ApplyThemeSettings());
    }

    public override Dictionary<string, string> GetThemeSettings()
    {
        // Writes the same key names that SetThemeSettings reads, all in invariant culture, so a
        // saved dictionary can be fed straight back. Ambience_Hue is saved at its current value,
        // which moves over time while cycling is on.
        Dictionary<string, string> SettingsList = new Dictionary<string, string>();

        SettingsList.Add("Background_Hue", Convert.ToString(Background_H, CultureInfo.InvariantCulture));
        SettingsList.Add("Background_Sat", Convert.ToString(Background_S, CultureInfo.InvariantCulture));
        SettingsList.Add("Background_Val", Convert.ToString(Background_V, CultureInfo.InvariantCulture));
        SettingsList.Add("Foreground_Hue", Convert.ToString(Foreground_H, CultureInfo.InvariantCulture));
        SettingsList.Add("Foreground_Sat", Convert.ToString(Foreground_S, CultureInfo.InvariantCulture));
        SettingsList.Add("Foreground_Val", Convert.ToString(Foreground_V, CultureInfo.InvariantCulture));
        SettingsList.Add("Ambience_Hue", Convert.ToString(Ambience_H, CultureInfo.InvariantCulture));
        SettingsList.Add("Ambience_Sat", Convert.ToString(Ambience_S, CultureInfo.InvariantCulture));
        SettingsList.Add("Ambience_Val", Convert.ToString(Ambience_V, CultureInfo.InvariantCulture));
        SettingsList.Add("Ambience_HueCycle", Convert.ToString(Ambience_HueCycle, CultureInfo.InvariantCulture));
        SettingsList.Add("Ambience_HueCycle_SpeedIndex", Convert.ToString(Ambience_HueCycle_SpeedIndex, CultureInfo.InvariantCulture));
        SettingsList.Add("Screen_Hue", Convert.ToString(Screen_H, CultureInfo.InvariantCulture));
        SettingsList.Add("Screen_Sat", Convert.ToString(Screen_S, CultureInfo.InvariantCulture));
        SettingsList.Add("Screen_Val", Convert.ToString(Screen_V, CultureInfo.InvariantCulture));
        SettingsList.Add("GroupA_Hue", Convert.ToString(GroupA_H, CultureInfo.InvariantCulture));
        SettingsList.Add("GroupA_Sat", Convert.ToString(GroupA_S, CultureInfo.InvariantCulture));
        SettingsList.Add("GroupA_Val", Convert.ToString(GroupA_V, CultureInfo.InvariantCulture));
        SettingsList.Add("GroupB_Hue", Convert.ToString(GroupB_H, CultureInfo.InvariantCulture));
        SettingsList.Add("GroupB_Sat", Convert.ToString(GroupB_S, CultureInfo.InvariantCulture));
        SettingsList.Add("GroupB_Val", Convert.ToString(GroupB_V, CultureInfo.InvariantCulture));
        SettingsList.Add("ListText_Hue", Convert.ToString(ListText_H, CultureInfo.InvariantCulture));
        SettingsList.Add("ListText_Sat", Convert.ToString(ListText_S, CultureInfo.InvariantCulture));
        SettingsList.Add("ListText_Val", Convert.ToString(ListText_V, CultureInfo.InvariantCulture));
        SettingsList.Add("List_TextOnly", Convert.ToString(List_TextOnly, CultureInfo.InvariantCulture));
        SettingsList.Add("List_ScrollAnimate", Convert.ToString(List_ScrollAnimate, CultureInfo.InvariantCulture));
        SettingsList.Add("Gamma", Convert.ToString(Gamma, CultureInfo.InvariantCulture));

        return SettingsList;
    }

    public void GetDefaultSettings()
    {
        // These are the values SetThemeSettings falls back to for every missing key.
        Background_H = 0.56f;
        Background_S = 1f;
        Background_V = 0.12f;
        Foreground_H = 0.56f;
        Foreground_S = 1f;
        Foreground_V = 0.12f;
        Ambience_H = 0.56f;
        Ambience_S = 1f;
        Ambience_V = 0.44f;
        Screen_H = 0.56f;
        Screen_S = 1f;
        Screen_V = 0.78f;
        GroupA_H = 0.56f;
        GroupA_S = 0.36f;
        GroupA_V = 0.88f;
        GroupB_H = 0.56f;
        GroupB_S = 1f;
        GroupB_V = 0.76f;
        ListText_H = 0f;
        ListText_S = 0f;
        ListText_V = 1f;
        Ambience_HueCycle = false;
        Ambience_HueCycle_SpeedIndex = 5;
        List_TextOnly = false;
        List_ScrollAnimate = true;
        Gamma = (1.0f);
    }

    public override IEnumerator ApplyThemeSettings()
    {
        // Waits until the end of the frame before pushing values, then calls each _Update routine
        // in turn.
        yield return new WaitForEndOfFrame();
        Background_Update();
        Foreground_Update();
        Ambience_Update();
        Screen_Update();
        GroupA_Update();
        GroupB_Update();
        ListText_Material_Update();
        // Starts or stops the hue cycle according to the loaded flag.
        Ambience_HueCycle_Update();
        Ambience_HueCycle_SpeedValue_Update();
        List_ScrollAnimate_Update();
        // The list is rebuilt for the loaded List_TextOnly before gamma is applied.
        yield return StartCoroutine(Set_UseImage_OnOff_Enum(List_TextOnly));
        // Gamma is applied last, after the list rebuild has finished.
        Update_Gamma(Gamma);
    }

    public override void UiElement_Music_Update(GameManager.MusicInfo songInfo)
    {
        // Check if the UI element is null or not
        if (uiElement_Music == null) return;

        // Check the value is not null
        if (songInfo == null) return;

        // Any earlier music sequence still running is forced to its end state before the new one
        // starts, so two sequences never tween the same properties at once.
        DOTween.Complete("Music_Update_CoverFade");
        DOTween.Complete("Music_Update_Completed");
        DOTween.Complete("Music_Update");

        // First phase: over one second, the text pivot moves to 1 while the cover drops 15 units
        // and fades to transparentWhite. On completion, the second phase swaps in the new song's
        // content.
        Sequence mySeq = DOTween.Sequence().SetId("Music_Update");
        mySeq.OnComplete(()=>UiElement_Music_UpdateCompleted(songInfo));

        mySeq.Join(uiElement_Music.rectTransform.DOPivotY(1, 1f).SetEase(Ease.Linear));
        mySeq.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(-15, 1f).SetEase(Ease.Linear));
        mySeq.Join(uiElement_AudioCover.DOColor(transparentWhite, 1f).SetEase(Ease.Linear));
        
        mySeq.Play();
    }

    void UiElement_Music_UpdateCompleted(GameManager.MusicInfo songInfo)
    {
        // The spectrum is hidden only when the music source preference is "None".
        uiElement_AudioSpectrum.enabled = (PreferencesManager.instance.mgPrefs.music_source != "None");
        // The text and cover are swapped while both are hidden by the first phase.
        uiElement_Music.text = JoinWithSeparator(songInfo.Artist, songInfo.Title);
        
        // Images
        uiElement_AudioCover.sprite = songInfo.Cover;

        // Second phase, after a 0.5 second delay: the cover returns to y 0 and the text pivot
        // returns to 0. On completion it hands off to the optional cover fade-out.
        Sequence mySeq = DOTween.Sequence().SetId("Music_Update_Completed");
        mySeq.OnComplete(()=>UiElement_Music_CoverFadeStart());

        mySeq.Join(uiElement_AudioCover.rectTransform.DOLocalMoveY(0, 1f).SetEase(Ease.Linear));
        // The cover is faded back in only when album art is not set to "Never" and the song has a
        // cover; otherwise it stays transparent.
        if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "Never" && songInfo.Cover != null)
        {
            mySeq.Join(uiElement_AudioCover.DOColor(Color.white, 1f).SetEase(Ease.InQuad));
        }
        mySeq.Join(uiElement_Music.rectTransform.DOPivotY(0, 1f).SetEase(Ease.Linear));
        mySeq.SetDelay(0.5f);
        mySeq.Play();
    }

    void UiElement_Music_CoverFadeStart()
    {
        // Only the "5sec" album-art setting schedules a fade-out; any other setting leaves the
        // cover as the second phase left it.
        if (PreferencesManager.instance.mgPrefs.advanced_showalbumart != "5sec")
        {
            return;
        }

        Sequence mySeq = DOTween.Sequence().SetId("Music_Update_CoverFade");
        mySeq.Join(uiElement_AudioCover.DOColor(transparentWhite, 1f).SetEase(Ease.Linear));
        // The cover fades to transparentWhite over one second after a five second delay.
        mySeq.SetDelay(5f);
        mySeq.Play();
    }

    public override void UiElement_Descript_Update(string epNo, string epTitle)
    {
        // Check if the UI element is null or not
        if (uiElement_Descript == null) return;

        // Handle null values
        if (string.IsNullOrEmpty(epNo))
        {
            // Null or empty parts become "--", so a missing title with episode "3" shows "3 | --".
            epNo = "--";
        }
        if (string.IsNullOrEmpty(epTitle))
        {
            epTitle = "--";
        }

        // Set the text
        uiElement_Descript.text = epNo + " | " + epTitle;
        // The reflection always mirrors the final text.
        uiElement_Descript_Reflect.text = uiElement_Descript.text;
    }

    public override void UiElement_Players_Update(string epPlayers)
    {
        if (uiElement_Players != null)
        {
            // Each known player string maps to one sprite index from 0 to 7. Any other value,
            // including null, falls to index 8, so playerSprites needs at least nine entries.
            switch (epPlayers)
            {
                case "1":
                    uiElement_Players.sprite = playerSprites[0];
                    uiElement_Players_Reflect.sprite = playerSprites[0];
                    break;
                case "2 alt":
                    uiElement_Players.sprite = playerSprites[1];
                    uiElement_Players_Reflect.sprite = playerSprites[1];
                    break;
                case "2 sim":
                    uiElement_Players.sprite = playerSprites[2];
                    uiElement_Players_Reflect.sprite = playerSprites[2];
                    break;
                case "3 alt":
                    uiElement_Players.sprite = playerSprites[3];
                    uiElement_Players_Reflect.sprite = playerSprites[3];
                    break;
                case "3 sim":
                    uiElement_Players.sprite = playerSprites[4];
                    uiElement_Players_Reflect.sprite = playerSprites[4];
                    break;
                case "4+ alt":
                    uiElement_Players.sprite = playerSprites[5];
                    uiElement_Players_Reflect.sprite = playerSprites[5];
                    break;
                case "4+ alt / 2 sim":
                    uiElement_Players.sprite = playerSprites[6];
                    uiElement_Players_Reflect.sprite = playerSprites[6];
                    break;
                case "4+ sim":
                    uiElement_Players.sprite = playerSprites[7];
                    uiElement_Players_Reflect.sprite = playerSprites[7];
                    break;
                default:
                    uiElement_Players.sprite = playerSprites[8];
                    uiElement_Players_Reflect.sprite = playerSprites[8];
                    break;
            }
        }
    }

    public override IEnumerator UiElement_Snap_UpdtCoroutine(string s)
    {
        // Waits 0.25 seconds before touching the snapshot materials.
        yield return new WaitForSeconds(0.25f);
        
        // Reset the blend on the materials
        SnapDisplay_Mat.SetFloat("_Blend", 0);
        // Setting _Blend to 0 shows the snapshot fully; VideoToMusicLerpLow_Enum raises it again
        // once a video is ready.
        SnapDisplayReflect_Mat.SetFloat("_Blend", 0);

        // Display a placeholder if the path is invalid
        bool placeholderNeeded = false;
        // A null path or a failed load into pixelTextureA both fall back to the NoSnap texture.
        if (s == null)
        {
            placeholderNeeded = true;
        }
        else if (!LoadImageFromFile(s, pixelTextureA))
        {
            placeholderNeeded = true;
        }

        // Texture tiling offset settings
        float x = 1;
        float y = 1;
        float xoffs = 0;
        float yoffs = 0;

        // Set the resolution
        float width = 1;
        float height = 1;

        if (placeholderNeeded)
        {
            // Both sides are divided by the same constant, so only their ratio matters in the
            // tiling below.
            width = NoSnap.width/4.45f;
            height = NoSnap.height/4.45f;
        }
        else
        {
            width = pixelTextureA.width/4.45f;
            height = pixelTextureA.height/4.45f;
        }

        // The longer side keeps scale 1. The shorter side's UV span grows by the aspect ratio, and
        // the offset shifts it by half the growth so the image stays centred.
        if (height > width)
        {
            // For a 300x400 image: x = 400/300 ≈ 1.333 and xoffs = (1 - 1.333) / 2 ≈ -0.167.
            x = (height/width);
            xoffs = (1f-x)/2;
        }
        else
        {
            // For a 640x480 image: y = 640/480 ≈ 1.333 and yoffs ≈ -0.167. A square image gives y
            // = 1 and yoffs = 0.
            y = (width/height);
            yoffs = (1f-y)/2;
        }

        // Assign to a material
        if (placeholderNeeded)
        {
            // The reflection material always shows the same texture as the main one.
            SnapDisplay_Mat.SetTexture("_MainTex", NoSnap);
            SnapDisplayReflect_Mat.SetTexture("_MainTex", NoSnap);
        }
        else
        {
            SnapDisplay_Mat.SetTexture("_MainTex", pixelTextureA);
            SnapDisplayReflect_Mat.SetTexture("_MainTex", pixelTextureA);
        }

        // Both materials get identical tiling, so the reflection lines up with the main display.
        SnapDisplay_Mat.SetTextureScale("_MainTex", new Vector2(x,y));
        SnapDisplay_Mat.SetTextureOffset("_MainTex", new Vector2(xoffs,yoffs));

        SnapDisplayReflect_Mat.SetTextureScale("_MainTex", new Vector2(x,y));
        SnapDisplayReflect_Mat.SetTextureOffset("_MainTex", new Vector2(xoffs,yoffs));
    }

    public override IEnumerator UiElement_Vid_UpdtCoroutine(string s)
    {
        // Stops playback and releases the render texture, dropping the previous clip's last frame
        // before the next one loads.
        uiElement_VideoPlayer.Stop();
        uiElement_VideoPlayer.targetTexture.Release();

        // With music fading enabled, the background music is marked unfaded and brought back up
        // while no video plays.
        if (PreferencesManager.instance.mgPrefs.fade_music)
        {
            AudioManager.instance.backmusicIsFaded = false;
            AudioManager.instance.setMusicVolumeSmoothly(1.5f);
        }

        // Stops the previous blend ramp. _Blend stays where that ramp stopped until
        // UiElement_Snap_UpdtCoroutine resets it to 0.
        if (VideoLoadMusicLow != null)
        {
            StopCoroutine(VideoLoadMusicLow);
        }

        // Waits for the configured delay before the new clip is set.
        yield return new WaitForSeconds(PreferencesManager.instance.mgPrefs.advanced_videoplaydelay);

        // A missing file leaves the player stopped, so the snapshot stays on screen.
        if (s != null && File.Exists(s))
        {
            uiElement_VideoPlayer.url = s;
            uiElement_VideoPlayer.Prepare();
        }
    }

    public override void UiElement_Scroll(bool scrollForward, GameManager.ListUpdateData listData)
    {
        // tmp1 is the end slot that receives the new entry and tmp2 is the slot whose item wraps
        // to the other end.
        int tmp1;
        int tmp2;

        if (scrollForward)
        {
            tmp1 = 0;
            tmp2 = indexList.Count-1;
        }
        else
        {
            tmp1 = indexList.Count-1;
            tmp2 = 0;
        }

        // The item in the entry slot is filled from listData entry 0 at that slot's alpha; the
        // tween below then fades it to the alpha of its new slot.
        UpdateListItem(activeListItems2[indexList[tmp1]], listData.Logos[0], listData.Titles[0], listData.FileNames[0], listSequence_IcListTransform[tmp1].Alpha);

        // Rotates the slot map. With five items and indexList [0,1,2,3,4], a forward scroll gives
        // [4,0,1,2,3]: item 0, just filled, moves to slot 1 and item 4 wraps to slot 0. A backward
        // scroll gives [1,2,3,4,0] instead.
        if (scrollForward)
        {
            int val1 = indexList[tmp2];  
            indexList.RemoveAt(tmp2);
            indexList.Insert(0,val1);
        }
        else
        {
            int val1 = indexList[tmp2];  
            indexList.RemoveAt(tmp2);
            indexList.Add(val1);
        }

        // 0.175 seconds per scroll when animation is on; 0 makes the tweens finish at once.
        float speed = List_ScrollAnimate?0.175f:0f;

        // Completing the previous sequence first puts every item on its slot pose before the new
        // tweens start, so fast repeated scrolls don't begin from mid-tween positions.
        DOTween.Complete("listSequence");
        Sequence mySeq = DOTween.Sequence().SetId("listSequence");
        // Each item tweens position, scale and alpha to the pose of the slot it now occupies; all
        // tweens are joined and run together.
        for (int i = 0; i < activeListItems2.Length; i++)
        {
            mySeq.Join(activeListItems2[indexList[i]].transform.DOLocalMove(listSequence_IcListTransform[i].LocalPosition, speed).SetEase(Ease.Linear));
            mySeq.Join(activeListItems2[indexList[i]].transform.DOScale(listSequence_IcListTransform[i].LocalScale, speed).SetEase(Ease.Linear));
            mySeq.Join(activeListItems2[indexList[i]].GetComponent<RawImage>().DOFade(listSequence_IcListTransform[i].Alpha, speed).SetEase(Ease.Linear));
        }
        mySeq.Play();
    }

    public override void UiElement_ListUpdate(GameManager.ListUpdateData listData)
    {
        // Entry i goes to the item in slot i+1, skipping slot 0, so FileNames may hold at most
        // activeListItems2.Length-1 entries. With ColumnCount entries this fills slots 1 to
        // Length-2, leaving the two end slots that UiElement_Scroll refills.
        for (int i = 0; i < listData.FileNames.GetLength(0); i++)
        {
            UpdateListItem(activeListItems2[indexList[i+1]], listData.Logos[i], listData.Titles[i], listData.FileNames[i], listSequence_IcListTransform[i+1].Alpha);
        }
    }

    void UpdateListItem(GameObject item, string logoFolder, string title, string fileName, float opac)
    {
        RawImage itemTexture = item.GetComponent<RawImage>();
        
        // A null title hides the item and skips loading and sizing.
        if (title == null)
        {
            itemTexture.enabled = false;
            return;
        }
        itemTexture.enabled = true;
        
        // In image mode the logo is loaded from logoFolder, a path separator, fileName and ".png"
        // into the item's own texture. If that load fails, or the mode is text, the text branch
        // runs instead.
        if (List_TextOnly && logoFolder != null && LoadImageFromFile(string.Format("{0}{1}{2}.png", logoFolder, Path.DirectorySeparatorChar, fileName), itemTexture.texture as Texture2D))
        {
            // A logo keeps its own colours: the tint is white, with only the slot alpha applied.
            itemTexture.color = Color.white;
            Color tmpVal = itemTexture.color;
            tmpVal.a = opac;
            itemTexture.color = tmpVal;
        }
        else
        {
            // The title is drawn into the item's texture and tinted with the ListText colour at
            // the slot alpha.
            itemTexture.texture = (Texture)GenerateTextImage(title, itemTexture.texture as Texture2D);
            itemTexture.color = Color.HSVToRGB(ListText_H,ListText_S,ListText_V);
            Color tmpVal = itemTexture.color;
            tmpVal.a = opac;
            itemTexture.color = tmpVal;
        }

        float sizeX = 0f;
        float sizeY = 0f;

        // Fits the texture into the currentListSetting box while keeping its aspect ratio. Height
        // is tried first; for example, with a 64 by 256 box, a 1024x128 texture (ratio 8) gives
        // width 512, which is too wide.
        float imgRatio = (float)itemTexture.texture.width / (float)itemTexture.texture.height;
        sizeY = currentListSetting.textureHeight;
        sizeX = sizeY * imgRatio;

        // In that case the width is capped at 256 and the height becomes 256 / 8 = 32.
        if (sizeX > currentListSetting.textureWidth)
        {
            sizeX = currentListSetting.textureWidth;
            sizeY = sizeX / imgRatio;
        }
        
        item.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeX, sizeY);
    }

    public override GameManager.ListSettings UiElement_GetListFormat()
    {
        // Two items are outside the visible columns. With nine active items, ColumnCount is 7 and
        // Margin is (9 - 3) / 2 = 3, using integer division.
        return new GameManager.ListSettings{
            VerticalList = verticalOrientation,
            Margin = ((activeListItems2.Length-2-1)/2),
            ColumnCount = (activeListItems2.Length-2),
            TextureHeight = currentListSetting.textureHeight,
            TextureWidth = currentListSetting.textureWidth,
            FontPath = currentListSetting.textFont,
            FontSize = currentListSetting.textSize
        };
    }

    void VideoToMusicLerpLow(VideoPlayer vp)
    {
        // Called when preparation completes. Playback starts and the blend coroutine's handle is
        // kept, so UiElement_Vid_UpdtCoroutine can stop it when the next clip is requested.
        vp.Play();
        VideoLoadMusicLow = StartCoroutine(VideoToMusicLerpLow_Enum());

        // With music fading enabled, the background music is marked faded and lowered while the
        // video plays.
        if (PreferencesManager.instance.mgPrefs.fade_music)
        {
            AudioManager.instance.backmusicIsFaded = true;
            AudioManager.instance.setMusicVolumeSmoothly(1.5f);
        }
    }

    IEnumerator VideoToMusicLerpLow_Enum()
    {
        // Waits 0.5 seconds of playback before the blend starts, then ramps _Blend from 0 to 1
        // over 1.5 seconds.
        yield return new WaitForSeconds(0.5f);

        float startVal = 0;
        float endVal = 1;
        float duration = 1.5f;
        float time = 0;

        // time is normalised by the duration, so at 60 frames per second it grows by about 0.011
        // per frame and the ramp takes roughly 90 frames. Mathf.Lerp clamps the overshoot on the
        // last frame.
        while (time < 1)
        {
            yield return null;
            time += Time.deltaTime / duration;

            SnapDisplay_Mat.SetFloat("_Blend", Mathf.Lerp(startVal,endVal,time));
            SnapDisplayReflect_Mat.SetFloat("_Blend", Mathf.Lerp(startVal,endVal,time));
        }

        // Sets the exact end value on both materials once the loop ends.
        SnapDisplay_Mat.SetFloat("_Blend", endVal);
        SnapDisplayReflect_Mat.SetFloat("_Blend", endVal);
    }
}
