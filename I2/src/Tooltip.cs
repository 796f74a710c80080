/*
 * Fills a tooltip with localized text and turns on width limiting for long text. Once the frame's
 * layout is done, it places the tooltip below or above a given UI element, keeps it on screen
 * horizontally and fades it in. TooltipSystem.Show calls SetText before SetPosition, because
 * placement uses the tooltip's size after the new text is in.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Tooltip : MonoBehaviour
{
    public TMP_Text content;

    public LayoutElement layoutelement;

    public int characterwraplimit;

    public CanvasGroup canvasgroup;

    public Camera cam;

    private RectTransform rectTransform;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    public void SetText(string _content)
    {
        // Shows the translation when one is found, and otherwise shows the given string itself.
        content.text = ((LocalizationHelper.GetTranslation(_content, true, 0, true, false, null, null, true) != null) ? LocalizationHelper.GetTranslation(_content, true, 0, true, false, null, null, true) : _content);
        int length = content.text.Length;
        // The LayoutElement is on only when the text is longer than characterwraplimit. With a
        // limit of 80, 120 characters turn it on, while 40 characters, or exactly 80, turn it off.
        layoutelement.enabled = length > characterwraplimit;
    }

    public void SetPosition(RectTransform _rectTransform)
    {
        StartCoroutine(SetPositionCO(_rectTransform));
    }

    public IEnumerator SetPositionCO(RectTransform callingRectTransform)
    {
        // Waiting until the end of the frame lets the new text's layout settle, so the rect sizes
        // read below are current.
        yield return new WaitForEndOfFrame();
        SetPositionGO(callingRectTransform);
    }

    public void SetPositionGO(RectTransform callingRectTransform)
    {
        Vector3 vector = callingRectTransform.TransformPoint(callingRectTransform.rect.center);
        Vector2 position = new Vector2(0f, 0f);
        int margin = 0;
        // Flips above the element when placing it below would run past the bottom of the screen.
        // margin is a zero gap.
        if (vector.y - callingRectTransform.rect.height / 2f - rectTransform.rect.height - margin < 0f)
        {
            // For example, an element centred at y 30 with height 20 and a tooltip 50 high gives
            // 30 - 10 - 50 = -30, which is below 0, so the tooltip goes to y = 30 + 10 + 50 = 90.
            position.y = vector.y + callingRectTransform.rect.height / 2f + rectTransform.rect.height + margin;
        }
        else
        {
            // An element centred at 300 with height 20 puts the tooltip at y 290, the element's
            // bottom edge.
            position.y = vector.y - callingRectTransform.rect.height / 2f - margin;
        }
        int screenMargin = 6;
        // The tooltip is centred on the element unless half its width would cross a screen edge,
        // in which case it is pinned 6 units inside. A 200-wide tooltip at x 50 gives 50 - 100 <
        // 0, so x becomes 106.
        if (vector.x - rectTransform.rect.width / 2f < 0f)
        {
            position.x = rectTransform.rect.width / 2f + screenMargin;
        }
        else if (vector.x + rectTransform.rect.width / 2f > Screen.width)
        {
            position.x = Screen.width - rectTransform.rect.width / 2f - screenMargin;
        }
        else
        {
            position.x = vector.x;
        }
        base.transform.position = new Vector2(position.x, position.y);
        // The fade starts from the current alpha, and TooltipSystem.Hide kills it and resets the
        // alpha to 0.
        canvasgroup.DOFade(1f, 0.33f);
    }
}
