/*
 * Builds and runs the system selector strip: each entry of GameManager's system index becomes a
 * pooled "SystemList" button, and four type flags decide which buttons stay active. Start sets all
 * four flags, creates the buttons and wires navigation before calling base.Start. Each genre
 * toggle handler changes one flag, re-runs UpdateNavigation and then the layout rebuild, so
 * visibility and navigation are always recomputed together. A button click passes its stored index
 * to SwitchSystem, which updates GameManager's selected index and asks it to switch emulators. The
 * open and close tweens slide the panel vertically.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.IO;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using Rewired;


public class PanelSettings_Window_Systems : PanelSettings {

    public GameObject HorizontalLayOutParent;
    public GameObject GenreGroup;

    [HideInInspector]
    public bool gametimePref_showArcade, gametimePref_showComputer, gametimePref_showConsole, gametimePref_showGroup;


    /// <summary>
    /// Filled once in Awake from GenreGroup; UpdateNavigation reads index 0, so the group needs at
    /// least one Toggle.
    /// </summary>
    private Toggle[] genreToggles;
    /// <summary>
    /// Holds only the texture from the most recent LoadSprite call; each call replaces it.
    /// </summary>
    private Texture2D iconTexture;
    private Coroutine layoutCoroutine;

    protected override void Awake(){
		base.Awake();
        genreToggles = GenreGroup.GetComponentsInChildren<Toggle>();
    }
    protected override void Start () {
        // All types start visible, so the first UpdateNavigation in this method leaves every
        // created button active.
        gametimePref_showArcade = true;
        gametimePref_showComputer = true;
        gametimePref_showConsole = true;
        gametimePref_showGroup = true;

        for (int i = 0; i < GameManager.instance.systemIndex.Count; i++){
            GameManager.GameSystem systemData = GameManager.instance.systemIndex[i];

            GameObject newElement = PoolManager.instance.GetPooledObject("SystemList");
            // Icon path is path_Data + "Definition/<Name>/icon.png" with the platform separator;
            // the icon is null when that file is missing or unreadable.
            newElement.GetComponent<Button_SystemWindow_Object>().Setup(systemData.DisplayName, Resources.Load<Sprite>("ThemeMiniatures/" + systemData.Theme), LoadSprite(string.Format("{0}Definition{1}{2}{3}icon.png", PreferencesManager.instance.path_Data, Path.DirectorySeparatorChar, systemData.Name, Path.DirectorySeparatorChar)), i, systemData.Type);

            // Clears handlers that a reused pooled element may still carry, so a click triggers
            // only this handler.
            newElement.GetComponent<Button>().onClick.RemoveAllListeners();
            // The id is read from the component at click time rather than captured from i.
            newElement.GetComponent<Button>().onClick.AddListener(() => SwitchSystem(newElement.GetComponent<Button_SystemWindow_Object>()._id));
            newElement.transform.SetParent(HorizontalLayOutParent.transform, false);
        }

        UpdateNavigation();

        base.Start();
    }

    private void UpdateNavigation(){
        foreach (Transform child in HorizontalLayOutParent.transform){
            Button_SystemWindow_Object child_button = child.gameObject.GetComponent<Button_SystemWindow_Object>();
            // A button stays active only if its type is one of the four names and that type's flag
            // is set; any other type string is always hidden.
            if ((gametimePref_showConsole && child_button._type == "Console") ||
                (gametimePref_showComputer && child_button._type == "Computer") ||
                (gametimePref_showArcade && child_button._type == "Arcade") ||
                (gametimePref_showGroup && child_button._type == "Group")){
                child.gameObject.SetActive(true);
            }
            else{
                child.gameObject.SetActive(false);
            }
        }

        // GetComponentsInChildren skips inactive objects by default, so only visible buttons are
        // linked and hidden systems are stepped over.
        Button[] buttons = HorizontalLayOutParent.GetComponentsInChildren<Button>();
        for (int i = 0; i < buttons.Length; i++) {
            Navigation nav = buttons[i].navigation;
            nav.mode = Navigation.Mode.Explicit;

            nav.selectOnDown = (Selectable)genreToggles[0];

            // Links neighbours in a chain; with visible A, B, C: A right to B, B left to A and
            // right to C, C left to B.
            if (i < buttons.Length - 1) {
                nav.selectOnRight = (Selectable)buttons[i + 1];
            }
            if (i > 0){
                nav.selectOnLeft = (Selectable)buttons[i - 1];
            }

            buttons[i].navigation = nav;
        }

        foreach (Toggle t in genreToggles){
            Selectable s = (Selectable)t;
            Navigation nav = s.navigation;
            // Up from any genre toggle goes to the first visible system; with none visible the
            // link is cleared.
            if (buttons.Length > 0) {
                nav.selectOnUp = (Selectable)buttons[0];
            }
            else{
                nav.selectOnUp = null;
            }
            s.navigation = nav;
        }
    }

    public void SwitchSystem(int id){
        if (GameManager.instance.sceneIsLoading)
            return;

		// Reselecting the current system does nothing.
		if (id == GameManager.instance.selectedSystemIndex)
			return;

		// The old index is saved before being overwritten so EmuSwitch gets the system to tear
		// down.
		int toDestroy = GameManager.instance.selectedSystemIndex;
		GameManager.instance.selectedSystemIndex = id;
        GameManager.instance.EmuSwitch(toDestroy);
    }

    /// <summary>
    /// Toggle handler: updates one flag, recomputes visibility and navigation, then rebuilds the
    /// layout for the changed set of buttons.
    /// </summary>
    public void Set_Genre_Group(bool value){
        gametimePref_showGroup = value;
        UpdateNavigation();
        StartCoroutine(RebuildLayout());
    }

    public void Set_Genre_Console(bool value) {
        gametimePref_showConsole = value;
        UpdateNavigation();
        StartCoroutine(RebuildLayout());
    }
    public void Set_Genre_Computer(bool value) {
        gametimePref_showComputer = value;
        UpdateNavigation();
        StartCoroutine(RebuildLayout());
    }
    public void Set_Genre_Arcade(bool value) {
        gametimePref_showArcade = value;
        UpdateNavigation();
        StartCoroutine(RebuildLayout());
    }

    protected Sprite LoadSprite(string path){
        // Returns null for a missing file and for any read or decode exception.
        if (!System.IO.File.Exists(path))
            return null;

        try {
            byte[] bytes = System.IO.File.ReadAllBytes(path);

            // The 2x2 size is a placeholder; LoadImage resizes the texture to the image's
            // dimensions.
            iconTexture = new Texture2D(2, 2);
            iconTexture.filterMode = FilterMode.Point;
            iconTexture.wrapMode = TextureWrapMode.Clamp;

            iconTexture.LoadImage(bytes);
            // Pivot (0,0) is the bottom-left corner; 1 pixel per unit.
            return Sprite.Create(iconTexture, new Rect(0, 0, iconTexture.width, iconTexture.height), new Vector2(0, 0), 1);
        } catch (System.Exception){
            return null;
        }
    }

    public void Set_Quit(){
        PanelManager.instance.openPanel("Quit");
    }

    #region tween
    public override void openPanel(){
        base.openPanel();
        // Finishes any running close tween first so the two moves don't run together.
        DOTween.Complete("panelout");
        gameObject.SetActive(true);
        gameObject.transform.DOMoveY(25f, 0.3f, false).SetId("panelin").SetEase(Ease.OutQuart);
    }

    public override void closePanel(){
        base.closePanel();
        DOTween.Complete("panelin");
        // The object is deactivated only once the slide-out finishes.
        gameObject.transform.DOMoveY(-1f * PanelOffset.y, 0.3f, false).SetId("panelout").SetEase(Ease.InQuart).OnComplete(() => gameObject.SetActive(false));
    }
    #endregion
}
