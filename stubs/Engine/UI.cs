// Stand-in for Unity UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): texts,
// images, dropdowns, sliders, toggles, buttons and event triggers. Controls raise their listeners
// when a value is set, as Unity's do.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<Action<T0>> listeners = new List<Action<T0>>();
        public void AddListener(Action<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg) { foreach (Action<T0> a in listeners.ToArray()) a(arg); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// Always true here; Unity's Image tests the sprite's alpha at the point when
        /// alphaHitTestMinimumThreshold is above zero.
        /// </summary>
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) => true;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    // Toggles of one group: turning one on turns the others off.
    public class ToggleGroup : MonoBehaviour
    {
        public readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : MonoBehaviour
    {
        bool on;
        ToggleGroup toggleGroup;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public ToggleGroup group
        {
            get => toggleGroup;
            // Throws on null and never leaves the old group's list; Unity's Toggle accepts a null
            // group and unregisters from the previous one.
            set { toggleGroup = value; value.toggles.Add(this); }
        }

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                // Turning the last toggle of a group off is always allowed here; Unity refuses it
                // in an active group whose allowSwitchOff is false.
                if (value && toggleGroup != null)
                    foreach (Toggle other in toggleGroup.toggles)
                        if (other != this) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }

        internal override Component Copy()
        {
            Toggle t = (Toggle)base.Copy();
            t.onValueChanged = new UnityEvent<bool>();
            return t;
        }
    }

    public class Slider : MonoBehaviour
    {
        float current, min, max = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float minValue { get => min; set { min = value; Set(current); } }
        public float maxValue { get => max; set { max = value; Set(current); } }
        public float value { get => current; set => Set(value); }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, min, max);
            if (v == current) return;
            current = v;
            onValueChanged.Invoke(v);
        }
    }

    public class Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public string text;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        int current;
        Text caption;
        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        // The label showing the chosen option, a child object of the dropdown.
        public Text captionText
        {
            get
            {
                if (caption == null)
                {
                    GameObject label = new GameObject("caption");
                    label.transform.SetParent(transform, false);
                    caption = label.AddComponent<Text>();
                }
                return caption;
            }
        }

        public int value
        {
            get => current;
            set
            {
                if (options.Count == 0) return;
                int v = value < 0 ? 0 : value >= options.Count ? options.Count - 1 : value;
                if (v == current) return;
                current = v;
                captionText.text = options[v].text;
                onValueChanged.Invoke(v);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

    public class BaseEventData { }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        internal override Component Copy()
        {
            EventTrigger t = (EventTrigger)base.Copy();
            // The copy starts with no trigger entries, whereas Unity's Instantiate copies the
            // serialized entries.
            t.triggers = new List<Entry>();
            return t;
        }
    }
}
