// Stand-in for the value controls of UnityEngine.UI (Slider, InputField, ScrollRect): values are
// clamped and rounded as the engine does and the change events fire only on a change; a selected
// input field takes the typed characters until it loses the selection; a scroll position moves the
// content within the view.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private bool m_WholeNumbers;
        [SerializeField] private float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                if (m_MinValue == value) return;
                m_MinValue = value;
                Set(m_Value, true);
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                if (m_MaxValue == value) return;
                m_MaxValue = value;
                Set(m_Value, true);
            }
        }

        public bool wholeNumbers
        {
            get { return m_WholeNumbers; }
            set
            {
                if (m_WholeNumbers == value) return;
                m_WholeNumbers = value;
                Set(m_Value, true);
            }
        }

        public virtual float value
        {
            get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
            set { Set(value, true); }
        }

        public virtual void SetValueWithoutNotify(float input) { Set(input, false); }

        private float ClampValue(float input)
        {
            float v = Mathf.Clamp(input, minValue, maxValue);
            return m_WholeNumbers ? Mathf.Round(v) : v;
        }

        private void Set(float input, bool sendCallback)
        {
            float newValue = ClampValue(input);
            if (m_Value == newValue) return;
            m_Value = newValue;
            // No fill or handle rect is moved here, unlike the engine, whose Slider also updates
            // its visuals when the value is set.
            if (sendCallback) m_OnValueChanged.Invoke(newValue);
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] private Text m_TextComponent;
        [SerializeField] private string m_Text = "";
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
        private bool editing;

        // The Text that shows the field's value; it follows the value.
        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }

        public string text { get { return m_Text; } set { SetText(value, true); } }

        public void SetTextWithoutNotify(string input) { SetText(input, false); }

        // Selected, the field is being edited and takes the characters typed; the edit ends when it
        // loses the selection or is disabled.
        void Update()
        {
            if (EventSystems.EventSystem.current.currentSelectedGameObject == gameObject && IsInteractable())
            {
                editing = true;
                // Characters are appended to the end as they come, with none of the engine field's
                // caret, selection, backspace, character limit or content type handling.
                text += Input.inputString;
            }
            else
                EndEdit();
        }

        protected override void OnDisable()
        {
            EndEdit();
            base.OnDisable();
        }

        private void EndEdit()
        {
            if (!editing) return;
            editing = false;
            m_OnEndEdit.Invoke(m_Text);
        }

        private void SetText(string value, bool sendCallback)
        {
            if (value == null) value = "";
            if (m_Text == value) return;
            m_Text = value;
            if (m_TextComponent != null) m_TextComponent.text = value;
            if (sendCallback) m_OnValueChanged.Invoke(value);
        }
    }

    public class ScrollRect : EventSystems.UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private RectTransform m_Viewport;
        [SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        [SerializeField] private Vector2 m_Normalized = new Vector2(0f, 1f);

        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        // A scroll view without content gets a blank "Content" child, so callers can fill it.
        public RectTransform content
        {
            get
            {
                // The engine's getter returns null when no content is set; only this stub makes
                // one.
                if (m_Content == null && gameObject != null)
                {
                    GameObject go = new GameObject("Content");
                    go.transform.SetParent(viewport != null ? viewport : transform, false);
                    m_Content = (RectTransform)go.transform;
                }
                return m_Content;
            }
            set { m_Content = value; }
        }

        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }

        public Vector2 normalizedPosition
        {
            get { return m_Normalized; }
            set { SetNormalized(value); }
        }

        public float verticalNormalizedPosition
        {
            get { return m_Normalized.y; }
            set { SetNormalized(new Vector2(m_Normalized.x, value)); }
        }

        // Moves the content so that the given part of it shows in the view (0 = left/bottom,
        // 1 = right/top), then reports the new position.
        private void SetNormalized(Vector2 value)
        {
            if (value == m_Normalized) return;
            // The position is kept as given, not clamped or read back from the content as the
            // engine does.
            m_Normalized = value;
            RectTransform c = content;
            RectTransform view = viewport != null ? viewport : (RectTransform)transform;
            if (c != null && view != null)
            {
                Vector2 hidden = c.rect.size - view.rect.size;
                c.anchoredPosition = new Vector2(-Mathf.Max(0f, hidden.x) * value.x, Mathf.Max(0f, hidden.y) * (1f - value.y));
            }
            // The event fires at once here; the engine reports a changed position from its
            // LateUpdate.
            m_OnValueChanged.Invoke(m_Normalized);
        }
    }
}
