/*
 * Fills a vertical list with toggles for the delay before the screensaver starts, taken from a
 * fixed table of seconds and localization terms, where 0 is labelled "Never". The toggle matching
 * the stored ssaver_start is switched on before it gets a group or listener. Choosing an entry
 * saves its seconds and returns to the Preferences panel. Cancel, Home/End scrolling and the
 * horizontal slide in and out work as in the screensaver grid.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelSettings_Window_Screensaver_Start : PanelSettings
{
    public GameObject VerticalLayOutParent;

    public ToggleGroup toggleGroup;

    public GameObject togglePrefab;

    protected override void Start()
    {
        // Keys are delays in seconds, e.g. 300 for the "_5min" term. The list shows entries in the
        // dictionary's enumeration order.
        Dictionary<int, string> dictionary = new Dictionary<int, string>();
        dictionary.Add(0, "Never");
        dictionary.Add(30, "_30sec");
        dictionary.Add(60, "_1min");
        dictionary.Add(120, "_2min");
        dictionary.Add(300, "_5min");
        dictionary.Add(600, "_10min");
        dictionary.Add(900, "_15min");
        dictionary.Add(1800, "_30min");
        dictionary.Add(3600, "_60min");
        foreach (KeyValuePair<int, string> datum in dictionary)
        {
            GameObject toggleHolder = Object.Instantiate(togglePrefab);
            // The saved value is applied before the listener and group are attached, so it neither
            // calls timeSelected nor affects other toggles. A saved value missing from the table
            // leaves every toggle off.
            if (datum.Key == PreferencesManager.instance.mgPrefs.ssaver_start)
            {
                UiValueSetter.SetValue(toggleHolder.GetComponent<Toggle>(), true);
            }

            // If the term has no translation, it is shown uppercased, e.g. "_30SEC".
            if (LocalizationHelper.GetTranslation(datum.Value, true, 0, true, false, null, null, true) != null)
            {
                toggleHolder.GetComponentInChildren<Text>().text = LocalizationHelper.GetTranslation(datum.Value, true, 0, true, false, null, null, true).ToUpper();
            }
            else
            {
                toggleHolder.GetComponentInChildren<Text>().text = datum.Value.ToUpper();
            }

            toggleHolder.transform.SetParent(VerticalLayOutParent.transform, false);
            toggleHolder.GetComponent<Toggle>().group = toggleGroup;
            // Each iteration captures its own datum, so the listener passes that entry's seconds.
            toggleHolder.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
            {
                timeSelected(datum.Key, value);
            });
        }

        // The base start logic runs only after the list is complete.
        base.Start();
    }

    protected override void Update()
    {
        if (!PanelManager.instance.panelOpened)
        {
            return;
        }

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

    public void timeSelected(int seconds, bool isOn)
    {
        // Only the toggle being switched on saves; the off event from the deselected one is
        // ignored.
        if (isOn)
        {
            PreferencesManager.instance.mgPrefs.ssaver_start = seconds;
            PanelManager.instance.openPanel("Preferences");
        }
    }

    public override void openPanel()
    {
        base.openPanel();
        // Forcing the close tween to finish runs its deactivation before the panel is reactivated
        // and slides in to x = 25.
        DG.Tweening.DOTween.Complete("panelout");
        base.gameObject.SetActive(true);
        base.gameObject.transform.DOMoveX(25f, 0.3f).SetEase(DG.Tweening.Ease.OutQuart).SetId("panelin");
    }

    public override void closePanel()
    {
        base.closePanel();
        DG.Tweening.DOTween.Complete("panelin");
        // The panel is hidden only after it has slid fully out.
        base.gameObject.transform.DOMoveX(PanelOffset.x * -1f, 0.3f).SetEase(DG.Tweening.Ease.InQuart).SetId("panelout")
            .OnComplete(delegate
            {
                base.gameObject.SetActive(false);
            });
    }
}
