/*
 * Lists the choices for how long each screensaver runs before switching, from "Never" (0) through
 * 5 seconds to 10 minutes, as toggles in a vertical layout. Each toggle maps its seconds to
 * ssaver_switch. The stored value is marked before the toggle joins the group, and selecting an
 * entry writes the seconds and reopens Preferences. Input handling and the slide animation match
 * the start-delay window.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelSettings_Window_Screensaver_Switch : PanelSettings
{
    public GameObject VerticalLayOutParent;

    public ToggleGroup toggleGroup;

    public GameObject togglePrefab;

    protected override void Start()
    {
        // Keys are seconds, e.g. 180 for "_3min". Labels come from the localization terms, or from
        // the uppercased term when no translation exists.
        Dictionary<int, string> dictionary = new Dictionary<int, string>();
        dictionary.Add(0, "Never");
        dictionary.Add(5, "_5sec");
        dictionary.Add(15, "_15sec");
        dictionary.Add(30, "_30sec");
        dictionary.Add(60, "_1min");
        dictionary.Add(120, "_2min");
        dictionary.Add(180, "_3min");
        dictionary.Add(240, "_4min");
        dictionary.Add(300, "_5min");
        dictionary.Add(360, "_6min");
        dictionary.Add(420, "_7min");
        dictionary.Add(480, "_8min");
        dictionary.Add(540, "_9min");
        dictionary.Add(600, "_10min");
        foreach (KeyValuePair<int, string> datum in dictionary)
        {
            GameObject toggleHolder = Object.Instantiate(togglePrefab);
            // This runs before the listener exists, so restoring the saved choice does not write
            // it back or change panels. An unlisted saved value selects nothing.
            if (datum.Key == PreferencesManager.instance.mgPrefs.ssaver_switch)
            {
                UiValueSetter.SetValue(toggleHolder.GetComponent<Toggle>(), true);
            }

            if (LocalizationHelper.GetTranslation(datum.Value, true, 0, true, false, null, null, true) != null)
            {
                toggleHolder.GetComponentInChildren<Text>().text = LocalizationHelper.GetTranslation(datum.Value, true, 0, true, false, null, null, true).ToUpper();
            }
            else
            {
                toggleHolder.GetComponentInChildren<Text>().text = datum.Value.ToUpper();
            }

            // Parenting with worldPositionStays false lets the layout place the toggle instead of
            // keeping the prefab's world position.
            toggleHolder.transform.SetParent(VerticalLayOutParent.transform, false);
            toggleHolder.GetComponent<Toggle>().group = toggleGroup;
            // The per-iteration datum means each listener carries its own interval.
            toggleHolder.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
            {
                timeSelected(datum.Key, value);
            });
        }

        // The base start logic is called once all toggles are created.
        base.Start();
    }

    protected override void Update()
    {
        if (!PanelManager.instance.panelOpened)
        {
            return;
        }

        // Cancel switches to Preferences and returns before Home/End are checked.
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
        // Ignores the false event sent to the previously selected toggle.
        if (isOn)
        {
            PreferencesManager.instance.mgPrefs.ssaver_switch = seconds;
            PanelManager.instance.openPanel("Preferences");
        }
    }

    public override void openPanel()
    {
        base.openPanel();
        // Completing "panelout" runs its SetActive(false) immediately, so the activation that
        // follows is the one that remains.
        DG.Tweening.DOTween.Complete("panelout");
        base.gameObject.SetActive(true);
        base.gameObject.transform.DOMoveX(25f, 0.3f).SetEase(DG.Tweening.Ease.OutQuart).SetId("panelin");
    }

    public override void closePanel()
    {
        base.closePanel();
        DG.Tweening.DOTween.Complete("panelin");
        // The object is deactivated only after the tween ends.
        base.gameObject.transform.DOMoveX(PanelOffset.x * -1f, 0.3f).SetEase(DG.Tweening.Ease.InQuart).SetId("panelout")
            .OnComplete(delegate
            {
                base.gameObject.SetActive(false);
            });
    }
}
