// Stand-in for UnityEngine.EventSystems: the base of the UI components, the event system that
// keeps the selected object, and the pointer event data and handler interfaces. No input is read
// here; the host selects and clicks through the components' own members.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }

        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();
        private static EventSystem madeOnDemand;

        private GameObject selected;
        private bool selecting;

        // The enabled event system; one is made when none exists.
        public static EventSystem current
        {
            get
            {
                systems.RemoveAll(s => s == null);
                foreach (EventSystem s in systems)
                    if (s.isActiveAndEnabled) return s;
                if (madeOnDemand == null)
                    madeOnDemand = new GameObject("EventSystem").AddComponent<EventSystem>();
                return madeOnDemand;
            }
        }

        private GameObject pointed;

        public GameObject currentSelectedGameObject => selected;
        public bool alreadySelecting => selecting;

        public void SetSelectedGameObject(GameObject selected)
        {
            if (selecting || this.selected == selected) return;
            selecting = true;
            this.selected = selected;
            selecting = false;
        }

        // The pointer moves onto target, as the input module moves it: the objects left (target's
        // ancestors that were pointed at stay) hear exit, then the new ones enter.
        public void MovePointer(GameObject target)
        {
            PointerEventData data = new PointerEventData(this);
            List<GameObject> left = Chain(pointed), entered = Chain(target);
            foreach (GameObject g in left.Except(entered))
                foreach (IPointerExitHandler h in g.GetComponents<IPointerExitHandler>()) h.OnPointerExit(data);
            pointed = target;
            foreach (GameObject g in entered.Except(left))
                foreach (IPointerEnterHandler h in g.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(data);
        }

        private static List<GameObject> Chain(GameObject g)
        {
            List<GameObject> chain = new List<GameObject>();
            for (Transform t = g == null ? null : g.transform; t != null; t = t.parent) chain.Add(t.gameObject);
            return chain;
        }

        protected override void OnEnable()
        {
            systems.Remove(this);
            systems.Add(this);
        }

        protected override void OnDisable() { systems.Remove(this); }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
        public InputButton button { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
}
