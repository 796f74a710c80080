/*
 * Shows or hides a UI element through its CanvasGroup. Setting Visible, or editing the serialized
 * flag in the Inspector (OnValidate), switches alpha, interactability and raycast blocking
 * together. ExecuteAlways makes this work in edit mode too.
 */
using UnityEngine;

[ExecuteAlways]
[RequireComponent(typeof(CanvasGroup))]
public class CanvasElementVisibility : MonoBehaviour
{
     CanvasGroup canvasGroup;
     [SerializeField] bool visible;

     public bool Visible
     {
         get => visible;
         set
         {
             visible = value;
             if (visible) ShowCanvasElement();
             else HideCanvasElement();
         }
     }
     
     void OnValidate()
     {
         if (Visible) ShowCanvasElement();
         else HideCanvasElement();
     }
     
     void ShowCanvasElement()
     {
         // Fetched lazily because OnValidate can run before Awake or Start.
         if (!canvasGroup) canvasGroup = GetComponent<CanvasGroup>();
         canvasGroup.alpha = 1;
         canvasGroup.interactable = true;
         canvasGroup.blocksRaycasts = true;
     }

     
     void HideCanvasElement()
     {
         if (!canvasGroup) canvasGroup = GetComponent<CanvasGroup>();
         canvasGroup.alpha = 0;
         canvasGroup.interactable = false;
         canvasGroup.blocksRaycasts = false;
     }
}
