/*
 * Shows a custom cursor over a UI handle. While the pointer is held down on a handle of type
 * Split, it sends the mouse position to GameManager every frame. The cursor returns to default on
 * release, or on exit if not pressed, so a drag that leaves the handle keeps the custom cursor
 * until release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIElementDragger : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    private bool isPointerDown;

    public Texture2D cursorTexture;

    public PanelAction type;

    public void Update()
    {
        // Handles of other PanelAction types still track the press and swap the cursor, but send
        // no positions.
        if (isPointerDown && type == PanelAction.Split)
        {
            GameManager.instance.Drag_DbEdit_Split(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPointerDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPointerDown = false;
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The hotspot is the texture's centre, using integer division. A 32×32 cursor gives (16,
        // 16), and a 31-wide one gives 15.
        Cursor.SetCursor(cursorTexture, new Vector2(cursorTexture.width / 2, cursorTexture.height / 2), CursorMode.Auto);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!isPointerDown)
        {
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }
    }
}
