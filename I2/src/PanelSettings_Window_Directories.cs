/*
 * Shows a browsable folder picker and stores the picked folder as either the music folder or the
 * screensaver media folder. Enabling the panel lists the logical drives. Each listed entry becomes
 * a pooled button row: its right button opens that folder, its left button goes up one level, and
 * its select button saves the path. The shared DirectoryArray and isRoot fields hold the level
 * that is shown. After each listing, a coroutine waits for timeToFocus before running the base
 * OnEnable.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using System.IO;
using System.Collections;
using System;

public class PanelSettings_Window_Directories : PanelSettings {
    public GameObject VerticalLayOutParent;
    /// <summary>
    /// Paths listed at the current level, either drive roots or the subfolders of one folder.
    /// </summary>
    private string[] DirectoryArray;
    /// <summary>
    /// True while drives are listed, which disables every row's left button.
    /// </summary>
    private bool isRoot;
    /// <summary>
    /// Set by openPanel(place); SelectEvent reads it to choose which preference gets the path.
    /// </summary>
    private string location;
    /// <summary>
    /// Skips base.OnEnable here; it runs later from DelayedActivation, once the rows exist. If
    /// listing the drives throws, the base call never runs.
    /// </summary>
    protected override void OnEnable() {
        FeedDirectioriesWindow();
    }

    private IEnumerator DelayedActivation() {
        yield return StartCoroutine(timeToFocus());
        base.OnEnable();
    }

    /// <summary>
    /// Left empty so the base Start is not run for this panel.
    /// </summary>
    protected override void Start() {

    }

    /// <summary>
    /// Rebuilds the rows from DirectoryArray. An entry whose subfolders can't be read (for example,
    /// an empty drive or a folder without access) is left out.
    /// </summary>
    private void FeedDirectoryList() {
        VerticalLayOutParent.transform.DetachChildren();
        PoolManager.instance.ClearPool("DirectoryList");
        foreach (string directory in DirectoryArray) {
            int nu = 0;
            bool browseable = true;

            try {
                nu = Directory.GetDirectories(directory).Length;
            } catch (Exception e) {
                browseable = false;
            }

            if (browseable) {
                GameObject dirBtn = PoolManager.instance.GetPooledObject("DirectoryList");
                dirBtn.GetComponent<Button_DirectoriesWindow_Object>().Setup(new DirectoryInfo(directory).Name);

                // Pooled rows keep the handlers from their last use, so these are cleared before
                // new ones are added.
                dirBtn.GetComponent<Button_DirectoriesWindow_Object>().leftButton.onClick.RemoveAllListeners();
                dirBtn.GetComponent<Button_DirectoriesWindow_Object>().rightButton.onClick.RemoveAllListeners();
                dirBtn.GetComponent<Button_DirectoriesWindow_Object>().selectButton.onClick.RemoveAllListeners();

                // The right button works only when the entry has subfolders, so opening a row
                // never leads to an empty list.
                if (nu > 0) {
                    dirBtn.GetComponent<Button_DirectoriesWindow_Object>().rightButton.interactable = true;
                    dirBtn.GetComponent<Button_DirectoriesWindow_Object>().rightButton.onClick.AddListener(delegate { RightEvent(directory); });
                }
                else {
                    dirBtn.GetComponent<Button_DirectoriesWindow_Object>().rightButton.interactable = false;
                }

                if (isRoot) {
                    dirBtn.GetComponent<Button_DirectoriesWindow_Object>().leftButton.interactable = false;
                }
                else {
                    dirBtn.GetComponent<Button_DirectoriesWindow_Object>().leftButton.interactable = true;
                    dirBtn.GetComponent<Button_DirectoriesWindow_Object>().leftButton.onClick.AddListener(delegate { LeftEvent(directory); });
                }

                dirBtn.GetComponent<Button_DirectoriesWindow_Object>().selectButton.onClick.AddListener(delegate { SelectEvent(directory); });

                dirBtn.transform.SetParent(VerticalLayOutParent.transform, false);
            }

        }
        StartCoroutine(DelayedActivation());
    }

    /// <summary>
    /// Resets to the top level, with the drive roots as the entries.
    /// </summary>
    private void FeedDirectioriesWindow() {
        isRoot = true;
        try {
            DirectoryArray = Directory.GetLogicalDrives();
            FeedDirectoryList();
        }
        catch (Exception e) {

        }
    }

    /// <summary>
    /// Shows the subfolders of folderPath. If there are none, the old rows stay, but isRoot is
    /// already false.
    /// </summary>
    private void RightEvent(string folderPath) {
        isRoot = false;
        try {
            DirectoryArray = Directory.GetDirectories(folderPath);
            if (DirectoryArray.Length > 0)
                FeedDirectoryList();
        }
        catch (Exception e) {
        }
    }

    private void LeftEvent(string folderPath) {
        try {
            // folderPath is a row at the current level, so its parent is the shown folder and the
            // grandparent is one level up. For example, C:\Music\Rock gives C:\Music and then C:\,
            // which is listed. For C:\Music the result is C:\ and then null, so the drives are
            // shown.
            string parent = Path.GetDirectoryName(Path.GetDirectoryName(folderPath));
            if (parent == null) {
                FeedDirectioriesWindow();
            }
            else {
                RightEvent(parent);
            }
        }
        catch (Exception e) {
        }
    }

    private void SelectEvent(string folderPath) {
        // Any location other than Music or Screensaver does nothing when a folder is picked.
        if (location == "Music") {
            PanelManager.instance.displayMsg("MusicFolderScanWarning", 1, 2, 0.0f, StringResources.Warning, StringResources.MusicFolderScanWarning);
            PreferencesManager.instance.mgPrefs.music_folder = folderPath;
            AudioManager.instance.FeedList();
        }
        else if (location == "Screensaver") {
            PreferencesManager.instance.mgPrefs.ssaver_media_path = folderPath;
            GameManager.instance.FeedSsaverCustomFolderList();
        }

    }

    public override void openPanel(string place) {
        base.openPanel(place);
        location = place;
        // Finishes any running close tween first, so its deactivation runs before SetActive(true).
        // That call re-runs OnEnable and lists the drives again.
        DOTween.Complete("panelout");
        this.gameObject.SetActive(true);
        this.gameObject.transform.DOMoveX(25, 0.3f).SetId("panelin").SetEase(Ease.OutQuart);
    }

    public override void closePanel() {
        base.closePanel();
        DOTween.Complete("panelin");
        // Slides off to the negative panel offset over 0.3 s, then deactivates.
        this.gameObject.transform.DOMoveX(PanelOffset.x * -1, 0.3f).SetId("panelout").SetEase(Ease.InQuart).OnComplete(() => this.gameObject.SetActive(false));
    }

    /// <summary>
    /// Handles input only while a panel is open: Cancel goes back to Preferences, and Home and End
    /// scroll to the first or last row.
    /// </summary>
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

}
