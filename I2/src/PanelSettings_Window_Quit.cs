/*
 * Handles the quit confirmation: Set_Quit_Yes exits the application, and Set_Quit_No closes the
 * "Quit" panel through PanelManager after 0.1 s. openPanel and closePanel slide the panel
 * vertically with DOTween tweens tagged "panelin" and "panelout".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class PanelSettings_Window_Quit : PanelSettings
{
	override protected void Start ()
	{
		base.Start();
	}

    public void Set_Quit_Yes()
    {
        Application.Quit();
    }

    public void Set_Quit_No()
    {
        StartCoroutine(_CloseThePanel());
    }

    IEnumerator _CloseThePanel()
    {
        yield return new WaitForSeconds(0.1f);
        PanelManager.instance.closePanel("Quit");
    }


    public override void openPanel()
    {
        base.openPanel();

        // Finishing a running slide-out first makes its OnComplete deactivation happen before the
        // panel is reactivated, not after.
        DOTween.Complete("panelout");
        this.gameObject.SetActive(true);

        this.gameObject.transform.DOMoveY(25f, 0.3f).SetId("panelin").SetEase(Ease.OutQuart);
    }

    public override void closePanel()
    {
        base.closePanel();

        DOTween.Complete("panelin");

        this.gameObject.transform.DOMoveY(PanelOffset.y * -1f, 0.3f).SetId("panelout").SetEase(Ease.InQuart).OnComplete(() => { this.gameObject.SetActive(false); });
    }
}
