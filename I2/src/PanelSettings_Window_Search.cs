/*
 * Edits the global search keyword from typed characters or from virtual keyboard key names, and
 * mirrors it on LCDdisplay. GameManager re-filters the ROM list when the keyword is longer than
 * two characters, or when an edit shortens a keyword that had more than two. The panel slides
 * vertically instead of horizontally.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelSettings_Window_Search : PanelSettings
{
    public Text LCDdisplay;

    /// <summary>
    /// Starts false, so the first Update ignores typed input; the flag is never reset afterwards.
    /// </summary>
    private bool firstFrameSkipped;

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
        if (!firstFrameSkipped)
        {
            firstFrameSkipped = true;
            return;
        }

        // Holds the characters typed this frame; only the first one is handled.
        string text = Input.inputString;
        if (text == "")
        {
            return;
        }

        // Backspace (8) becomes DELETE and space (32) becomes SPACE. Codes 39 to 122 are
        // uppercased and appended, and anything else is dropped.
        int code = System.Convert.ToInt32(text[0]);
        if (code == 8)
        {
            VirtualKeyboard_KeyPressed("DELETE");
        }
        else
        {
            if (code == 32)
            {
                VirtualKeyboard_KeyPressed("SPACE");
                return;
            }

            if (code > 38 && code < 123)
            {
                VirtualKeyboard_KeyPressed(System.Convert.ToChar(code).ToString().ToUpper());
            }
        }
    }

    /// <summary>
    /// Accepts "DELETE", "CLEAR", "SPACE" or any other string, which is appended as given.
    /// </summary>
    public void VirtualKeyboard_KeyPressed(string key)
    {
        bool refilter = false;
        switch (key)
        {
            case "DELETE":
                {
                    int length = GameManager.instance.searchKeyword.Length;
                    if (length > 0)
                    {
                        GameManager.instance.searchKeyword = GameManager.instance.searchKeyword.Substring(0, length - 1);
                        // Shrinking a filtering keyword still re-filters. "ABC" becomes "AB" and
                        // HiddenRoms runs, but "AB" to "A" does not.
                        if (length > 2)
                        {
                            refilter = true;
                        }
                    }

                    break;
                }
            case "CLEAR":
                {
                    int length2 = GameManager.instance.searchKeyword.Length;
                    if (length2 > 0)
                    {
                        GameManager.instance.searchKeyword = "";
                        // Clearing re-filters only if the keyword had been long enough to filter.
                        if (length2 > 2)
                        {
                            refilter = true;
                        }
                    }

                    break;
                }
            case "SPACE":
                GameManager.instance.searchKeyword += " ";
                break;
            default:
                GameManager.instance.searchKeyword += key;
                break;
        }

        LCDdisplay.text = GameManager.instance.searchKeyword;
        // Any keyword of three or more characters, including appended spaces, triggers filtering.
        if (GameManager.instance.searchKeyword.Length > 2 || refilter)
        {
            GameManager.instance.HiddenRoms();
        }
    }

    public override void openPanel()
    {
        base.openPanel();
        DG.Tweening.DOTween.Complete("panelout");
        base.gameObject.SetActive(true);
        // Slides in vertically to y = 25 after any pending close tween has completed.
        base.gameObject.transform.DOMoveY(25f, 0.3f).SetEase(DG.Tweening.Ease.OutQuart).SetId("panelin");
    }

    public override void closePanel()
    {
        base.closePanel();
        DG.Tweening.DOTween.Complete("panelin");
        // Slides out to the negative of PanelOffset.y and deactivates when the tween finishes.
        base.gameObject.transform.DOMoveY(PanelOffset.y * -1f, 0.3f).SetEase(DG.Tweening.Ease.InQuart).SetId("panelout")
            .OnComplete(delegate
            {
                base.gameObject.SetActive(false);
            });
    }
}
