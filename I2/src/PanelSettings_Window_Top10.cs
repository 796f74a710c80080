/*
 * Shows the last played games as a pooled, grouped toggle list that is rebuilt from GameManager
 * each time the panel is enabled. Turning a toggle on launches its game and sets gameStarting.
 * While the panel is open, Update handles cancel, Home and End; the first cancel after a launch
 * only clears gameStarting after 0.1 s, and a later cancel closes the panel. Open and close tweens
 * slide the panel horizontally.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.IO;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using Rewired;


public class PanelSettings_Window_Top10 : PanelSettings {

    public GameObject VerticalLayOutParent_Last;
    public ToggleGroup toggleGroup_Last;

    bool gameStarting;

    /// <summary>
    /// Empty override; the base Start is not called.
    /// </summary>
    protected override void Start () {
    }
    protected override void OnEnable(){
        // Old entries are detached and the "Top10" pool cleared before refilling, so the list
        // never keeps stale items.
        VerticalLayOutParent_Last.transform.DetachChildren();
        PoolManager.instance.ClearPool("Top10");

        var LastPlayedGames = GameManager.instance.GetLastPlayed();
        // With no result the list stays empty and no layout rebuild starts.
        if (LastPlayedGames == null)
            return;

        foreach (GameManager.Game game in LastPlayedGames) {
            GameObject newElement = PoolManager.instance.GetPooledObject("Top10");
            // The toggle leaves its group while its value is reset and its listener replaced, and
            // rejoins only at the end, so the reset isn't subject to the group's rules.
            newElement.GetComponent<Toggle>().group = null;
            UiValueSetter.SetValue(newElement.GetComponent<Toggle>(), false);
            // The thumbnail path is ImagePath/FileName.png when the parent system has images,
            // otherwise null.
            newElement.GetComponent<Button_Top10Window_Last_Object>().Setup(game.ParentSystem.HasImage ? string.Format("{0}{1}{2}.png", game.ParentSystem.ImagePath, Path.DirectorySeparatorChar, game.FileName) : null, game.Title);
            newElement.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
            newElement.GetComponent<Toggle>().onValueChanged.AddListener((value) => SwitchGame(game, value));
            newElement.transform.SetParent(VerticalLayOutParent_Last.transform, false);
            newElement.GetComponent<Toggle>().group = toggleGroup_Last;
        }

        StartCoroutine(RebuildLayout());
    }

    IEnumerator Restart(){
        yield return StartCoroutine(RebuildLayout());
        base.OnEnable();
    }

    protected override void Update(){
        if (PanelManager.instance.panelOpened){
            if (GameInput.GetButtonDown("UICancel")){
                if (gameStarting){
                    StartCoroutine(_relaunch_Delay());
                }
                else{
                    PanelManager.instance.closePanel("Top10");
                }
            }
            else if (GameInput.GetButtonDown("Home")){
                StartCoroutine(_SelectButton(firstObject));
            }
            else if (GameInput.GetButtonDown("End")){
                StartCoroutine(_SelectButton(lastObject));
            }
        }
    }

    /// <summary>
    /// Clears gameStarting after 0.1 s without closing the panel.
    /// </summary>
    IEnumerator _relaunch_Delay(){
        yield return new WaitForSeconds(0.1f);
        gameStarting = false;
        yield break;
    }

    void SwitchGame(GameManager.Game _game, bool _switch){
        // Ignores toggles turning off, so deselection from the group doesn't launch anything.
        if (!_switch)
            return;
        GameManager.instance.LaunchGame(_game);
        gameStarting = true;
    }

    #region tween
    public override void openPanel(){
        base.openPanel();
        DOTween.Complete("panelout");
        gameObject.SetActive(true);
        gameObject.transform.DOMoveX(25f, 0.3f, false).SetId("panelin").SetEase(Ease.OutQuart);
    }

    public override void closePanel(){
        base.closePanel();
        DOTween.Complete("panelin");
        gameObject.transform.DOMoveX(-1f * PanelOffset.x, 0.3f, false).SetId("panelout").SetEase(Ease.InQuart).OnComplete(() => gameObject.SetActive(false));
    }
    #endregion
}
