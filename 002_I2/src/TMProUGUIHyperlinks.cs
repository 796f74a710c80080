using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(TMP_Text))]
public class TMProUGUIHyperlinks : MonoBehaviour, IPointerClickHandler
{
    private TextMeshProUGUI pTextMeshPro;

    private void Awake()
    {
        pTextMeshPro = GetComponent<TextMeshProUGUI>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Returns -1 when the click misses every link; a null camera suits a Screen Space Overlay
        // canvas.
        int num = TMP_TextUtilities.FindIntersectingLink(pTextMeshPro, eventData.position, null);
        if (num != -1)
        {
            TMP_LinkInfo tMP_LinkInfo = pTextMeshPro.textInfo.linkInfo[num];
            // The link ID is passed to OpenURL unchanged, so it must hold a full URL.
            Application.OpenURL(tMP_LinkInfo.GetLinkID());
        }
    }
}
