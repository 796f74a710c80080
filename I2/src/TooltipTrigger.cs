using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class TooltipTrigger : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
    public string content;

    /// <summary>
    /// One static tween for all triggers; entering a new trigger overwrites it without killing the
    /// previous one.
    /// </summary>
    private static Tween tween;

    public void OnPointerEnter(PointerEventData eventData)
    {
        RectTransform rt = GetComponent<RectTransform>();
        // The tooltip shows only after a half-second hover.
        tween = DOVirtual.DelayedCall(0.5f, delegate
        {
            TooltipSystem.Show(content, rt);
        });
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Kill drops the delayed call, so a tooltip not yet shown never shows; throws if no enter
        // occurred first.
        tween.Kill();
        TooltipSystem.Hide();
    }
}
