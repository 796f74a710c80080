/*
 * Builds a grid of screensaver tiles from a fixed table of preference keys and localization terms,
 * then stores the chosen key and returns to the Preferences panel. Start only launches the
 * BuildTiles coroutine, because each tile's preview texture is loaded through Addressables and
 * awaited before the next tile is created. Update reacts to cancel and Home/End only while a panel
 * is open. openPanel and closePanel slide the panel horizontally with tweens tagged "panelin" and
 * "panelout", so either one can force the other to finish first.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;

public class PanelSettings_Window_Screensaver : PanelSettings
{
    public GameObject GridLayOutParent;

    public ToggleGroup toggleGroup;

    public GameObject togglePrefab;

    protected override void Start()
    {
        StartCoroutine("BuildTiles");
    }

    private IEnumerator BuildTiles()
    {
        // Each key is the value saved as ssaver_selected and also names its preview asset,
        // "Assets/Screensavers/<key>.jpg". Each value is the localization term for the label.
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("Kaleidoscope", "Kaleidoscope");
        dictionary.Add("Slideshow", "Slideshow");
        dictionary.Add("Embedded_Slideshow", "EmbeddedSlideshow");
        dictionary.Add("VJ_One", "VJ 1");
        dictionary.Add("VJ_Two", "VJ 2");
        dictionary.Add("VJ_Three", "VJ 3");
        dictionary.Add("VJ_Four", "VJ 4");
        dictionary.Add("VJ_Five", "VJ 5");
        // Switch-off stays allowed while toggles join the group, so the group does not turn one on
        // by itself. Such a toggle would fire screensaverSelect and save that key; the setting is
        // cleared once every tile exists.
        toggleGroup.allowSwitchOff = true;
        foreach (KeyValuePair<string, string> datum in dictionary)
        {
            GameObject toggleHolder = Object.Instantiate(togglePrefab);
            // When no translation is found, the term itself is shown uppercased, e.g. "VJ 1".
            if (LocalizationHelper.GetTranslation(datum.Value, true, 0, true, false, null, null, true) != null)
            {
                toggleHolder.GetComponent<Button_VisualEffects_Object>().SetDescription(LocalizationHelper.GetTranslation(datum.Value, true, 0, true, false, null, null, true).ToUpper());
            }
            else
            {
                toggleHolder.GetComponent<Button_VisualEffects_Object>().SetDescription(datum.Value.ToUpper());
            }

            toggleHolder.transform.SetParent(GridLayOutParent.transform, false);
            toggleHolder.GetComponent<Toggle>().group = toggleGroup;
            // foreach gives each iteration its own datum, so every tile's listener reports its own
            // key.
            toggleHolder.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
            {
                screensaverSelect(datum.Key, value);
            });
            // Only the tile whose key equals the stored selection starts switched on.
            if (datum.Key == PreferencesManager.instance.mgPrefs.ssaver_selected)
            {
                UiValueSetter.SetValue(toggleHolder.GetComponent<Toggle>(), true);
            }

            AsyncOperationHandle<Texture2D> asyncImage = Addressables.LoadAssetAsync<Texture2D>("Assets/Screensavers/" + datum.Key + ".jpg");
            // Yielding the handle suspends the coroutine until the load finishes, so tiles get
            // their images one after another.
            yield return asyncImage;
            // A load with no result leaves the tile with the prefab's image, waits one frame and
            // moves to the next entry.
            if (asyncImage.Result == null)
            {
                yield return null;
                continue;
            }

            Texture2D image = asyncImage.Result;
            toggleHolder.GetComponent<Button_VisualEffects_Object>().SetImage(null);
            toggleHolder.GetComponent<Button_VisualEffects_Object>().SetImage(image);
            toggleHolder = null;
            asyncImage = default(AsyncOperationHandle<Texture2D>);
        }

        // Once all tiles are built, switch-off is disabled so the group keeps one tile selected,
        // and focus handling is started.
        Resources.UnloadUnusedAssets();
        toggleGroup.allowSwitchOff = false;
        StartCoroutine(timeToFocus());
    }

    public void screensaverSelect(string screensaverName, bool isOn)
    {
        // The off event from the tile the group deselects is ignored, so only the newly chosen key
        // is saved.
        if (isOn)
        {
            PreferencesManager.instance.mgPrefs.ssaver_selected = screensaverName;
            PanelManager.instance.openPanel("Preferences");
        }
    }

    protected override void Update()
    {
        if (!PanelManager.instance.panelOpened)
        {
            return;
        }

        // Cancel goes back to Preferences and skips Home/End handling for this frame.
        if (GameInput.GetButtonDown("UICancel"))
        {
            PanelManager.instance.openPanel("Preferences");
            return;
        }

        if (GameInput.GetButtonDown("Home"))
        {
            StartCoroutine(scrollToIndex(INDEX_TOP));
        }
        else if (GameInput.GetButtonDown("End"))
        {
            StartCoroutine(scrollToIndex(INDEX_BOTTOM));
        }
    }

    public override void openPanel()
    {
        base.openPanel();
        // Completing a running close tween runs its OnComplete deactivation now, so the
        // SetActive(true) that follows is not undone later.
        DG.Tweening.DOTween.Complete("panelout");
        base.gameObject.SetActive(true);
        base.gameObject.transform.DOMoveX(25f, 0.3f).SetEase(DG.Tweening.Ease.OutQuart).SetId("panelin");
    }

    public override void closePanel()
    {
        base.closePanel();
        DG.Tweening.DOTween.Complete("panelin");
        // Slides out to the negative of PanelOffset.x and deactivates the object only when the
        // tween ends.
        base.gameObject.transform.DOMoveX(PanelOffset.x * -1f, 0.3f).SetEase(DG.Tweening.Ease.InQuart).SetId("panelout")
            .OnComplete(delegate
            {
                base.gameObject.SetActive(false);
            });
    }
}
