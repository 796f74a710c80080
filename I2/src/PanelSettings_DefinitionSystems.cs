/*
 * A settings panel that slides in and out with DOTween, focuses its filter input when it opens,
 * and closes itself on the cancel button or after its add button creates a new user system.
 * Opening and closing each finish the opposite slide first, so the two moves never compete for the
 * panel's position.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PanelSettings_DefinitionSystems : PanelSettings
{
    public GameObject VerticalLayOutParent;
    public ToggleGroup toggleGroup;
    public TMP_InputField InputField_Filter;

    protected override void Start()
    {
        
    }

    protected override void OnEnable()
    {
    }

    protected override void Update()
    {
        // The check reads panelOpened on the shared PanelManager, not on this panel, and then
        // closes this panel by its name.
        if (PanelManager.instance.panelOpened && player.GetButtonDown("UICancel"))
        {
            PanelManager.instance.closePanel(panelName);
        }
    }

    public void Button_Add_Click()
    {
        GameManager.instance.CreateNewUserSystem();
        PanelManager.instance.closePanel(panelName);
    }

    public override void openPanel()
    {
        base.openPanel();
        // Completing an unfinished "panelout" tween also runs its OnComplete, which hides the
        // canvas. Doing it before the next line means the canvas ends up visible.
        DOTween.Complete("panelout");
        canvasVisibility.Visible = true;
        base.gameObject.transform.DOMoveX(0f, 0.3f).SetEase(Ease.OutQuart).SetId("panelin");
        RaycastBlockVisibility.Visible = true;
        InputField_Filter.ActivateInputField();
    }

    public override void closePanel()
    {
        base.closePanel();
        DOTween.Complete("panelin");
        // Slides the panel to negative PanelOffset.x, so an offset of 400 ends at x = -400. The
        // canvas is hidden only when the slide finishes, which keeps the panel visible while it
        // moves out.
        base.gameObject.transform.DOMoveX(PanelOffset.x * -1f, 0.3f).SetEase(Ease.InQuart).SetId("panelout").OnComplete(delegate
        {
            this.canvasVisibility.Visible = false;
        });
        RaycastBlockVisibility.Visible = false;
    }
}
