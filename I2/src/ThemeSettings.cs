/*
 * A MonoBehaviour base class for a front-end theme: it shows the focused game's details, the list
 * items and the media in Unity UI. On Start it fits the cameras to a forced aspect ratio, routes
 * the video player's audio to a shared music source, reads post-processing effects and creates
 * small helper textures. UiElement_Update passes one GameDetails record to per-field setters,
 * which write "--" where a value is empty. Each media path restarts its own coroutine, so a newer
 * selection stops an older load still running. Most hooks are empty virtual methods for
 * subclasses, which also get a texture and material pool flagged by object name, plus file-loading
 * helpers.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using Newtonsoft.Json;
using Rewired;
using Rewired.UI.ControlMapper;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.Profiling;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;


/// <summary>
/// Subclasses override the virtual hooks; the base class only handles text fields, icons, camera
/// layout, pooling and starting coroutines.
/// </summary>
public class ThemeSettings : MonoBehaviour
{
    [Header("Forced aspect ratio")]
    public float fixedAspectRatio;

    [Header("Common theme elements")]
    public Text uiElement_Time;
    public Text uiElement_Music;
    public Text uiElement_System;
    public Text uiElement_Filters;
    public Text uiElement_TwoLetters;
    public TextMeshProUGUI uiElement_TwoLetters_TMP;
    public Text uiElement_IndexCount;
    public TextMeshProUGUI uiElement_Descript;
    public TextMeshProUGUI uiElement_Overview;
    public Text uiElement_Platform;
    public Text uiElement_Release;
    public Text uiElement_Genre;
    public Image uiElement_Favorite;
    public Image uiElement_Tagged;
    public Image uiElement_Players;
    public Image uiElement_AudioCover;
    public Image uiElement_AudioSpectrum;
    public VideoPlayer uiElement_VideoPlayer;
    public Camera mainCamera;
    public Camera uiCamera;
    public PostProcessVolume ppVolume;

    /// <summary>
    /// Holds the record last passed to UiElement_Update, so subclasses can read the current game
    /// after the call returns.
    /// </summary>
    [HideInInspector] public GameManager.GameDetails focusedGameInfo;
    /// <summary>
    /// Entries are marked free or in use through their object name, "OFF" or "ON", not through a
    /// separate flag.
    /// </summary>
    [HideInInspector] public List<Texture2D> pooledTextures;
    [HideInInspector] public List<Material> pooledMaterials;

    [Header("Default media")]
    public Texture2D NoCover;
    public Texture2D NoSnap;
    public Texture2D NoArt;
    public Texture2D NoMedia;

    [Header("Theme panel")]
    public GameObject Theme_Panel;

    [Header("List items")]
    public Canvas Canvas_List_Text;
    public Canvas Canvas_List_Image;
    protected List<int> indexList = new List<int>();
    public bool verticalOrientation;

    [Serializable]
    public class ListSetting
    {
        public float textureWidth;
        public float textureHeight;
        public string textFont;
        public float textSize;
    }

    public ListSetting textModeSettings;
    public ListSetting imageModeSettings;
    protected ListSetting currentListSetting;

    public GameObject[] listItems_Text;
    public GameObject[] listItems_Image;

    protected GameObject[] activeListItems2;

    // Post-Processing
    protected Color transparentWhite = new Color(1, 1, 1, 0);
    protected ColorGrading colorGrading;
    protected DepthOfField depthOfField;

    // Media
    protected Texture2D pixelTextureA;
    protected Texture2D placeholderTextureA;
    protected Texture2D placeholderTextureB;
    protected Texture2D placeholderTextureC;
    protected Texture2D pixelTextureB;

    // Coroutines
    protected Coroutine snapCoroutine;
    protected Coroutine coverCoroutine;
    protected Coroutine logoCoroutine;
    protected Coroutine artCoroutine;
    protected Coroutine mediaCoroutine;
    protected Coroutine videoCoroutine;

    public delegate void ListFormatCallback();
    /// <summary>
    /// UpdateThemeSettings invokes this delegate with no null check, so a handler must be assigned
    /// before that coroutine runs.
    /// </summary>
    public ListFormatCallback UpdateListFormat;

    protected AudioSource musicSource;
    protected Sprite[] playerSprites;

    // Start
    protected virtual void Start()
    {
        SetAspectRatio();

        if (AudioManager.instance != null)
        {
            AudioSource[] audioSources = AudioManager.instance.GetComponents<AudioSource>();
            // Takes the fourth AudioSource on the manager's object, so it depends on the order of
            // those components; fewer than four throws.
            musicSource = audioSources[3];
            if (uiElement_VideoPlayer != null)
            {
                // Sends the video's audio track 0 through the music source, so video sound shares
                // that source's settings.
                uiElement_VideoPlayer.SetTargetAudioSource(0, musicSource);
            }
        }

        // TryGetSettings leaves the field null when the profile has no such effect, so later users
        // must check it.
        ppVolume.profile.TryGetSettings(out colorGrading);
        ppVolume.profile.TryGetSettings(out depthOfField);

        // UiElement_Players_Update reads indices 0 to 8, so this sheet must slice into at least
        // nine sprites.
        playerSprites = Resources.LoadAll<Sprite>("players_spritesheet");

        pixelTextureA = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        pixelTextureA.filterMode = FilterMode.Bilinear;
        pixelTextureA.wrapMode = TextureWrapMode.Clamp;

        placeholderTextureA = new Texture2D(2, 2, TextureFormat.ARGB32, false);
        placeholderTextureA.filterMode = FilterMode.Bilinear;
        placeholderTextureA.wrapMode = TextureWrapMode.Clamp;

        placeholderTextureB = new Texture2D(2, 2, TextureFormat.ARGB32, false);
        placeholderTextureB.filterMode = FilterMode.Bilinear;
        placeholderTextureB.wrapMode = TextureWrapMode.Clamp;

        placeholderTextureC = new Texture2D(2, 2, TextureFormat.ARGB32, false);
        placeholderTextureC.filterMode = FilterMode.Bilinear;
        placeholderTextureC.wrapMode = TextureWrapMode.Clamp;

        pixelTextureB = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        pixelTextureB.filterMode = FilterMode.Bilinear;
        pixelTextureB.wrapMode = TextureWrapMode.Clamp;
    }

    // Virtual Functions
    public virtual IEnumerator SetThemeSettings(Dictionary<string,string> settings)
    {
        yield return null;
    }
    public virtual Dictionary<string, string> GetThemeSettings()
    {
        return null;
    }

    /// <summary>
    /// Waits until the subclass has applied its settings, then asks the list to rebuild its format.
    /// </summary>
    public virtual IEnumerator UpdateThemeSettings()
    {
        yield return StartCoroutine(ApplyThemeSettings());

        UpdateListFormat();
    }
    public virtual IEnumerator ApplyThemeSettings()
    {
        return null;
    }

    public virtual void Set_LUT(string lutName) { }
    public virtual void Set_Gamma_Minus() { }
    public virtual void Set_Gamma_Plus() { }

    // Aspect Ratio
    public virtual void SetAspectRatio()
    {
        StartCoroutine(SetAR());
    }
    /// <summary>
    /// A coroutine, so the camera rects are set a frame later and not during Start.
    /// </summary>
    public virtual IEnumerator SetAR()
    {
        // A zero-second wait still yields until the next frame before Screen.width and
        // Screen.height are read.
        yield return new WaitForSeconds(0);

        if (fixedAspectRatio == 0) yield break;

        // Compares the screen ratio with the target. A 4:3 screen with a 16:9 target gives 1.3333
        // / 1.7778 = 0.75.
        float arDiff = (((float)Screen.width / (float)Screen.height) / fixedAspectRatio);

        // A screen narrower than the target gets full width and reduced height, centred vertically
        // (letterboxed). At 0.75 the height is 0.75 and y = 0.125.
        if (arDiff < 1f)
        {
            Rect rectCam1 = mainCamera.rect;

            rectCam1.width = 1f;
            rectCam1.height = arDiff;
            rectCam1.x = 0f;
            rectCam1.y = (1f - arDiff) / 2f;

            mainCamera.rect = rectCam1;

            if (uiCamera != null)
            {
                // The UI camera copies the main camera's rect, with each field raised by 0.000001,
                // so both cameras cover nearly the same area.
                Rect rectCam2 = rectCam1;

                rectCam2.x += 0.000001f;
                rectCam2.y += 0.000001f;
                rectCam2.width += 0.000001f;
                rectCam2.height += 0.000001f;

                uiCamera.rect = rectCam2;
            }

        }
        else
        {
            // A wider screen gets reduced width instead (pillarboxed). A 21:9 screen with a 16:9
            // target gives arDiff 1.3125, so the width is about 0.762 and x is about 0.119.
            float arDiff2 = 1f / arDiff;

            Rect rectCam1 = mainCamera.rect;

            rectCam1.width = arDiff2;
            rectCam1.height = 1f;
            rectCam1.x = (1f - arDiff2) / 2f;
            rectCam1.y = 0f;

            mainCamera.rect = rectCam1;

            if (uiCamera != null)
            {
                Rect rectCam2 = rectCam1;

                rectCam2.x += 0.000001f;
                rectCam2.y += 0.000001f;
                rectCam2.width += 0.000001f;
                rectCam2.height += 0.000001f;

                uiCamera.rect = rectCam2;
            }
        }
    }

    // UI Element getters
    public virtual GameManager.ListSettings UiElement_GetListFormat()
    {
        // Fallback layout for themes that don't override it: three columns of 360 by 120 textures,
        // margin 1, font size 8.
        return new GameManager.ListSettings()
        {
            Margin = 1,
            ColumnCount = 3,
            TextureHeight = 120f,
            TextureWidth = 360f,
            FontPath = "OpenSans-Regular",
            FontSize = 8f
        };
    }
    public virtual void UiElement_ListUpdate(GameManager.ListUpdateData listIndex) { }
    public virtual void UiElement_Scroll(bool scrollPage, GameManager.ListUpdateData listIndex) { }
    public virtual void UiElement_Music_Update(GameManager.MusicInfo playlistSettings) { }
    public virtual void UiElement_Time_Update(DateTime time)
    {
        if (uiElement_Time != null)
        {
            uiElement_Time.text = time.ToShortTimeString();
        }
    }
    public virtual void UiElement_System_Update(string lbl)
    {
        if (uiElement_System != null && lbl != null)
        {
            uiElement_System.text = lbl;
        }
    }
    public virtual void UiElement_Filters_Update(string lbl)
    {
        if (uiElement_Filters != null && lbl != null)
        {
            uiElement_Filters.text = lbl;
        }
    }
    /// <summary>
    /// Each setter below returns early when its UI element is unassigned, so a theme only fills the
    /// fields it has. The six media setters each start a coroutine rather than loading at once.
    /// </summary>
    public virtual void UiElement_Update(GameManager.GameDetails gameInfo)
    {
        focusedGameInfo = gameInfo;

        UiElement_IndexCount_Update(gameInfo.Index, gameInfo.Count);
        UiElement_TwoLetters_Update(gameInfo.Title);
        UiElement_Descript_Update(gameInfo.Title, gameInfo.SystemName);
        UiElement_Overview_Update(gameInfo.Overview);
        UiElement_Platform_Update(gameInfo.SystemId);
        UiElement_Release_Update(gameInfo.Release);
        UiElement_Genre_Update(gameInfo.Genre);
        UiElement_Favorite_Update(gameInfo.IsFavorite);
        UiElement_Tagged_Update(gameInfo.IsTagged);
        UiElement_Players_Update(gameInfo.Players);
        UiElement_Snap_Update(gameInfo.ImagePath);
        UiElement_Cover_Update(gameInfo.CoverPath);
        UiElement_Logo_Update(gameInfo.LogoPath);
        UiElement_Media_Update(gameInfo.CabinetPath);
        UiElement_Art_Update(gameInfo.ArtPath);
        UiElement_Vid_Update(gameInfo.VideoPath);
    }

    public virtual void UiElement_IndexCount_Update(int cIndex, int fCount)
    {
        if (uiElement_IndexCount == null) { return; }

        // Shows the two numbers as given, for example 5 and 120 become "5/120".
        uiElement_IndexCount.text = cIndex.ToString() + "/" + fCount.ToString();
    }

    public virtual void UiElement_TwoLetters_Update(string label)
    {
        if (uiElement_TwoLetters == null) { return; }

        if (String.IsNullOrEmpty(label))
        {
            uiElement_TwoLetters.text = "--";
        }
        else
        {
            // Uses at most the first two upper-case characters, so "pac-man" becomes "PA" and "x"
            // stays "X".
            string newLabel = label.ToUpper();
            if (newLabel.Length > 2)
            {
                newLabel = newLabel.Substring(0, 2);
            }
            uiElement_TwoLetters.text = newLabel;
        }
    }

    public virtual void UiElement_Descript_Update(string label, string filename)
    {
        if (uiElement_Descript == null) { return; }

        if (String.IsNullOrEmpty(label))
        {
            label = "--";
        }
        if (String.IsNullOrEmpty(filename))
        {
            filename = "--";
        }

        // Empty parts become "--", so a title with no system name shows as "Title | --".
        uiElement_Descript.text = label + " | " + filename;
    }

    public virtual void UiElement_Overview_Update(string label)
    {
        if (uiElement_Overview == null) { return; }
        uiElement_Overview.text = (String.IsNullOrEmpty(label)) ? "--" : label;
    }

    public virtual void UiElement_Platform_Update(string label)
    {
        if (uiElement_Platform == null) { return; }
        uiElement_Platform.text = (String.IsNullOrEmpty(label)) ? "--" : label;
    }

    public virtual void UiElement_Release_Update(string label)
    {
        if (uiElement_Release == null) { return; }
        uiElement_Release.text = (String.IsNullOrEmpty(label)) ? "--" : label;
    }

    public virtual void UiElement_Genre_Update(string label)
    {
        if (uiElement_Genre == null) { return; }
        uiElement_Genre.text = (String.IsNullOrEmpty(label)) ? "--" : label;
    }

    public virtual void UiElement_Favorite_Update(bool visible)
    {
        if (uiElement_Favorite == null) { return; }
        uiElement_Favorite.enabled = visible;
    }

    public virtual void UiElement_Tagged_Update(bool visible)
    {
        if (uiElement_Tagged == null) { return; }
        uiElement_Tagged.enabled = visible;
    }

    public virtual void UiElement_Players_Update(string lbl)
    {
        if (uiElement_Players == null) { return; }

        // An empty label or any string not listed below falls back to sprite 8. Matching is exact
        // and case-sensitive, so "3 sim" selects sprite 4 and "3 Sim" selects sprite 8.
        if (String.IsNullOrEmpty(lbl))
        {
            uiElement_Players.sprite = playerSprites[8];
        }
        else
        {
            switch(lbl)
            {
                case "1":
                    uiElement_Players.sprite = playerSprites[0];
                    break;
                case "2 alt":
                    uiElement_Players.sprite = playerSprites[1];
                    break;
                case "2 sim":
                    uiElement_Players.sprite = playerSprites[2];
                    break;
                case "3 alt":
                    uiElement_Players.sprite = playerSprites[3];
                    break;
                case "3 sim":
                    uiElement_Players.sprite = playerSprites[4];
                    break;
                case "4+ alt":
                    uiElement_Players.sprite = playerSprites[5];
                    break;
                case "4+ alt / 2 sim":
                    uiElement_Players.sprite = playerSprites[6];
                    break;
                case "4+ sim":
                    uiElement_Players.sprite = playerSprites[7];
                    break;
                default:
                    uiElement_Players.sprite = playerSprites[8];
                    break;
            }
        }
    }

    public virtual void UiElement_Snap_Update(string fPath)
    {
        // Stops the previous snap load first, so a slow load for an earlier game can't overwrite
        // the image after focus moves on. The other media setters follow the same pattern, each
        // with its own coroutine field.
        if (snapCoroutine != null) { StopCoroutine(snapCoroutine); }
        snapCoroutine = StartCoroutine(UiElement_Snap_UpdtCoroutine(fPath));
    }
    /// <summary>
    /// The base version waits one frame and does nothing; subclasses override it to load the file
    /// at fPath.
    /// </summary>
    public virtual IEnumerator UiElement_Snap_UpdtCoroutine(string fPath)
    {
        yield return null;
    }

    public virtual void UiElement_Cover_Update(string fPath)
    {
        if (coverCoroutine != null) { StopCoroutine(coverCoroutine); }
        coverCoroutine = StartCoroutine(UiElement_Cover_UpdtCoroutine(fPath));
    }
    public virtual IEnumerator UiElement_Cover_UpdtCoroutine(string fPath)
    {
        yield return null;
    }

    public virtual void UiElement_Logo_Update(string fPath)
    {
        if (logoCoroutine != null) { StopCoroutine(logoCoroutine); }
        logoCoroutine = StartCoroutine(UiElement_Logo_UpdtCoroutine(fPath));
    }
    public virtual IEnumerator UiElement_Logo_UpdtCoroutine(string fPath)
    {
        yield return null;
    }

    public virtual void UiElement_Media_Update(string fPath)
    {
        if (mediaCoroutine != null) { StopCoroutine(mediaCoroutine); }
        mediaCoroutine = StartCoroutine(UiElement_Media_UpdtCoroutine(fPath));
    }
    public virtual IEnumerator UiElement_Media_UpdtCoroutine(string fPath)
    {
        yield return null;
    }

    public virtual void UiElement_Art_Update(string fPath)
    {
        if (artCoroutine != null) { StopCoroutine(artCoroutine); }
        artCoroutine = StartCoroutine(UiElement_Art_UpdtCoroutine(fPath));
    }
    public virtual IEnumerator UiElement_Art_UpdtCoroutine(string fPath)
    {
        yield return null;
    }

    public virtual void UiElement_Vid_Update(string fPath)
    {
        if (videoCoroutine != null) { StopCoroutine(videoCoroutine); }
        videoCoroutine = StartCoroutine(UiElement_Vid_UpdtCoroutine(fPath));
    }
    public virtual IEnumerator UiElement_Vid_UpdtCoroutine(string fPath)
    {
        yield return null;
    }

    public GameObject GetThemePanel()
    {
        return Theme_Panel;
    }

    // Music Video Functions
    public virtual void UiElement_VideoStart()
    {
        // Plays only when the video_preview preference is on and a player is assigned;
        // PreferencesManager.instance is read without a null check.
        if (PreferencesManager.instance.mgPrefs.video_preview && uiElement_VideoPlayer != null)
        {
            uiElement_VideoPlayer.Play();
        }
    }
    public virtual void UiElement_VideoStop()
    {
        if (uiElement_VideoPlayer != null)
            uiElement_VideoPlayer.Stop();
    }

    public virtual void UiElement_AmbientSoundStart()
    {

    }

    public virtual void UiElement_AmbientSoundStop()
    {

    }

    // Utility Functions
    protected bool LoadImageFromFile(string path, Texture2D tex)
    {
        bool fileIsLoaded;
        if (System.IO.File.Exists(path))
        {
            try
            {
                fileIsLoaded = ImageConversion.LoadImage(tex, System.IO.File.ReadAllBytes(path));
            }
            catch(Exception)
            {
                fileIsLoaded = false;
            }
        }
        else
        {
            return false;
        }
        return fileIsLoaded;
    }

    /// <summary>
    /// Hands the label and texture to GameManager.instance.TextToImageFactory and returns the same
    /// texture object it received, not a new one.
    /// </summary>
    protected Texture2D GenerateTextImage(string label, Texture2D srcTexture)
    {
        GameManager.instance.TextToImageFactory(label, srcTexture);

        return srcTexture;
    }

    /// <summary>
    /// Returns the first texture named "OFF" after marking it "ON". When every texture is in use,
    /// it adds a new 1x1 ARGB32 clamped texture, so the pool only grows until it is released.
    /// </summary>
    protected Texture2D GetPooledTexture()
    {
        for (int x = 0; x < pooledTextures.Count; x++)
        {
            if(pooledTextures[x].name == "OFF")
            {
                pooledTextures[x].name = "ON";
                return pooledTextures[x];
            }
        }

        Texture2D newTexture = new Texture2D(1,1,TextureFormat.ARGB32,false);
        newTexture.wrapMode = TextureWrapMode.Clamp;
        newTexture.name = "ON";
        pooledTextures.Add(newTexture);

        return newTexture;
    }

    /// <summary>
    /// Same name-flag scheme as GetPooledTexture. A free slot is refilled with a fresh copy of
    /// originalMaterial, so the caller always gets a material it can change without affecting the
    /// source.
    /// </summary>
    protected Material GetPooledMaterial(Material originalMaterial)
    {
        for (int x = 0; x < pooledMaterials.Count; x++)
        {
            if (pooledMaterials[x].name == "OFF")
            {
                pooledMaterials[x].name = "ON";
                // The slot's material is dropped only when the caller is replacing it; otherwise
                // it is still on an item of the other list.
                if (pooledMaterials[x] == originalMaterial)
                    Destroy(pooledMaterials[x]);
                pooledMaterials[x] = new Material(originalMaterial);
                return pooledMaterials[x];
            }
        }

        Material newMaterial = new Material(originalMaterial);
        newMaterial.name = "ON";
        pooledMaterials.Add(newMaterial);

        return newMaterial;
    }

    /// <summary>
    /// Marks every texture free but keeps them in the list; textures handed out earlier can be
    /// given out again by the next GetPooledTexture call.
    /// </summary>
    protected void ReleasePooledTextures()
    {
        for (int x = 0; x < pooledTextures.Count; x++)
        {
            pooledTextures[x].name = "OFF";
        }
    }

    protected void ReleasePooledMaterials()
    {
        for(int x = 0; x < pooledMaterials.Count; x++)
        {
            pooledMaterials[x].name = "OFF";
        }
    }

    protected string JoinWithSeparator(string strA, string strB)
    {
        // The " - " separator is used only when neither string is empty: "Arcade" and "1990" give
        // "Arcade - 1990", while "" and "1990" give "1990". A null string is not equal to "", so
        // "Arcade" and null give "Arcade - ".
        string sep = (strA == "" | strB == "") ? "" : " - ";

        string resultString = strA + sep + strB;

        return resultString;
    }
}
