/*
 * Builds a single-choice list of genre toggles, with All first and then GameManager's genres. The
 * toggle that matches the saved genre is switched on. Picking another toggle saves that genre and
 * has GameManager rebuild its list. The rows come from a pool and are rebuilt on each enable, and
 * the base OnEnable runs only after the timeToFocus wait.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class PanelSettings_Window_Genres : PanelSettings {
    public GameObject VerticalLayOutParent;
    public ToggleGroup toggleGroup;
    /// <summary>
    /// Left empty so the base Start is not run.
    /// </summary>
    protected override void Start() {

    }


    protected override void OnEnable() {
        VerticalLayOutParent.transform.DetachChildren();
        PoolManager.instance.ClearPool("GenreList");
        List<string> list = new List<string>();
        list.Add("All");
        list.AddRange(GameManager.instance.genreList);
        foreach (string genre in list) {
            GameObject toggle_obj = PoolManager.instance.GetPooledObject("GenreList");
            // The group is removed while values are set and added back afterwards, so setting
            // values here does not go through the ToggleGroup.
            toggle_obj.GetComponent<Toggle>().group = null;
            UiValueSetter.SetValue(toggle_obj.GetComponent<Toggle>(), false);
            toggle_obj.name = genre;
            // If no genre matches the saved value, every toggle stays off.
            if (genre == PreferencesManager.instance.mgPrefs.genre_selected) {
                UiValueSetter.SetValue(toggle_obj.GetComponent<Toggle>(), true);
            }
            // The object name keeps the raw key, such as All. Only the shown label is localized
            // and uppercased.
            string txt = genre == "All" ? StringResources.All : genre;
            toggle_obj.GetComponentInChildren<Text>().text = txt.ToUpper();
            toggle_obj.transform.SetParent(VerticalLayOutParent.transform, false);
            toggle_obj.GetComponent<Toggle>().group = toggleGroup;
            toggle_obj.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
            // Added last, after values and group are set, so the setup above does not call
            // GenreSelected. The handler reads the object's name at click time.
            toggle_obj.GetComponent<Toggle>().onValueChanged.AddListener((value) => GenreSelected(toggle_obj.name, value));
        }
        StartCoroutine(DelayedActivation());
    }

    private IEnumerator DelayedActivation() {
        yield return StartCoroutine(timeToFocus());
        base.OnEnable();
    }

    protected override void Update() {
        if (PanelManager.instance.panelOpened) {
            if (GameInput.GetButtonDown("UICancel")) {
                PanelManager.instance.openPanel("Preferences");
            }
            else if (GameInput.GetButtonDown("Home")) {
                StartCoroutine(scrollToIndex(INDEX_TOP));
            }
            else if (GameInput.GetButtonDown("End")) {
                StartCoroutine(scrollToIndex(INDEX_BOTTOM));
            }
        }
    }

    /// <summary>
    /// The group also reports the toggle that was switched off, so only the switch-on call is
    /// handled. Reselecting the current genre does not rebuild the list.
    /// </summary>
    private void GenreSelected(string genre, bool selected) {
        if (!selected)
            return;
        if (genre != PreferencesManager.instance.mgPrefs.genre_selected) {
            PreferencesManager.instance.mgPrefs.genre_selected = genre;
            GameManager.instance.FeedArray();
        }
    }

    public override void openPanel() {
        base.openPanel();
        DOTween.Complete("panelout");
        this.gameObject.SetActive(true);
        this.gameObject.transform.DOMoveX(25, 0.3f).SetId("panelin").SetEase(Ease.OutQuart);
    }

    public override void closePanel() {
        base.closePanel();
        DOTween.Complete("panelin");
        this.gameObject.transform.DOMoveX(PanelOffset.x * -1, 0.3f).SetId("panelout").SetEase(Ease.InQuart).OnComplete(() => this.gameObject.SetActive(false));
    }

}
