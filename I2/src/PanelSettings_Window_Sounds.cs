/*
 * Backs the sound settings window: soundSelect stores a sound name in preferences and then asks
 * AudioManager to rebuild its list. Cancel returns to Preferences, and Home/End scroll while a
 * panel is open. The panel slides horizontally with the shared "panelin" and "panelout" tween ids.
 */
using DG.Tweening;
using UnityEngine;

public class PanelSettings_Window_Sounds : PanelSettings
{
    protected override void Start()
    {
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

    /// <summary>
    /// The preference is written before FeedList runs, so the rebuilt list can use the new name.
    /// </summary>
    public void soundSelect(string soundName)
    {
        PreferencesManager.instance.mgPrefs.music_sound = soundName;
        AudioManager.instance.FeedList();
    }

    public override void openPanel()
    {
        base.openPanel();
        // Finishing the close tween first runs its deactivation, so reactivating here sticks.
        DG.Tweening.DOTween.Complete("panelout");
        base.gameObject.SetActive(true);
        base.gameObject.transform.DOMoveX(25f, 0.3f).SetEase(DG.Tweening.Ease.OutQuart).SetId("panelin");
    }

    public override void closePanel()
    {
        base.closePanel();
        DG.Tweening.DOTween.Complete("panelin");
        // The object is deactivated only after it has slid out.
        base.gameObject.transform.DOMoveX(PanelOffset.x * -1f, 0.3f).SetEase(DG.Tweening.Ease.InQuart).SetId("panelout")
            .OnComplete(delegate
            {
                base.gameObject.SetActive(false);
            });
    }
}
