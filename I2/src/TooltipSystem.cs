using UnityEngine;
using DG.Tweening;

public class TooltipSystem : MonoBehaviour
{
    /// <summary>
    /// Holds the last instance that woke; Show and Hide throw if no instance exists.
    /// </summary>
    private static TooltipSystem current;

    public Tooltip tooltip;

    private void Awake()
    {
        current = this;
    }

    public static void Show(string content, RectTransform callingRectTransform)
    {
        current.tooltip.SetText(content);
        current.tooltip.SetPosition(callingRectTransform);
    }

    public static void Hide()
    {
        // Hides instantly and stops any running fade on the canvas group, so it cannot raise the alpha
        // again.
        current.tooltip.canvasgroup.DOKill();
        current.tooltip.canvasgroup.alpha = 0f;
    }
}
