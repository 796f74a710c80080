/*
 * Main settings menu panel: buttons call panelSelect to open a named submenu, and the panel slides
 * in and out with the same tween pattern as the other settings panels.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class PanelSettings_Window_Menu : PanelSettings {
    protected override void Start() {
        base.Start();
    }

    public void panelSelect(string submenu) {
        PanelManager.instance.openPanel(submenu);
    }

    public override void openPanel() {
        base.openPanel();
        // Finishes a pending close so its deactivation can't hide the panel again after it opens.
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
