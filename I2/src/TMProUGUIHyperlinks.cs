/*
 * When the attached TextMeshPro text is clicked on a link, opens that link's ID as a URL.
 */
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
        // A result of -1 means the click position is not over any link text, so clicks elsewhere
        // on the text do nothing.
        int linkIndex = TMP_TextUtilities.FindIntersectingLink(pTextMeshPro, eventData.position, null);
        if (linkIndex != -1)
        {
            TMP_LinkInfo linkInfo = pTextMeshPro.textInfo.linkInfo[linkIndex];
            // The link ID is the value written inside the text's link tag, and it is passed on
            // exactly as written.
            Application.OpenURL(linkInfo.GetLinkID());
        }
    }
}
