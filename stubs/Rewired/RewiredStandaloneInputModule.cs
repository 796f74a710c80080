// Stand-in for Rewired's Unity UI integration (Rewired.Integration.UnityUI.RewiredStandaloneInputModule):
// the EventSystem's input module that drives the UI with player 0's actions. UIVertical and
// UIHorizontal move the selection to the previous or next selectable entry (in hierarchy order,
// among the active ones below the selection's root); on a slider UIHorizontal steps its value;
// UISubmit clicks the selected button or toggle.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rewired.Integration.UnityUI
{
    public class RewiredStandaloneInputModule : MonoBehaviour
    {
        public string horizontalAxis = "UIHorizontal";
        public string verticalAxis = "UIVertical";
        public string submitButton = "UISubmit";

        void Update()
        {
            EventSystem system = GetComponent<EventSystem>();
            if (system == null || !ReInput.isReady) return;
            Player player = ReInput.players.GetPlayer(0);
            GameObject selectedObject = system.currentSelectedGameObject;
            Selectable selected = selectedObject != null && selectedObject.activeInHierarchy ? selectedObject.GetComponent<Selectable>() : null;

            if (player.GetButtonDown(submitButton))
            {
                if (selected is IPointerClickHandler clickable)
                    clickable.OnPointerClick(new PointerEventData(system));
                return;
            }

            int horizontal = player.GetButtonRepeating(horizontalAxis) ? 1 : player.GetNegativeButtonRepeating(horizontalAxis) ? -1 : 0;
            int vertical = player.GetButtonRepeating(verticalAxis) ? -1 : player.GetNegativeButtonRepeating(verticalAxis) ? 1 : 0;
            if (horizontal != 0 && selected is Slider slider)
            {
                float step = slider.wholeNumbers ? 1f : (slider.maxValue - slider.minValue) / 10f;
                slider.value += horizontal * step;
                return;
            }

            int move = vertical != 0 ? vertical : horizontal;
            if (move == 0) return;
            Transform root = selected != null ? selected.transform.root : null;
            Selectable[] entries = (root != null ? root.GetComponentsInChildren<Selectable>() : UnityEngine.Object.FindObjectsOfType<Selectable>())
                .Where(s => s.IsInteractable()).ToArray();
            if (entries.Length == 0) return;
            int index = Array.IndexOf(entries, selected);
            entries[index < 0 ? 0 : Math.Max(0, Math.Min(entries.Length - 1, index + move))].Select();
        }
    }
}
