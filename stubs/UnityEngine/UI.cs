// Stand-in for the Unity engine's UI, events, scene manager and event system (UnityEngine.UI,
// UnityEngine.Events, UnityEngine.SceneManagement, UnityEngine.EventSystems). Each widget keeps its
// value and fires onValueChanged when it changes. Nothing here is the engine's own code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToList())
                listener();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in listeners.ToList())
                listener(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        /// <summary>
        /// Nothing in this stub raises onClick by itself, while Unity raises it from a pointer
        /// click or a submit on an interactable button.
        /// </summary>
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        private bool on;

        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                onValueChanged.Invoke(on);
            }
        }
    }

    /// <summary>The value is kept between minValue and maxValue; moving a bound moves it too.</summary>
    public class Slider : Selectable
    {
        private float current;
        private float min;
        private float max = 1f;

        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        public float minValue
        {
            get { return min; }
            set { min = value; Set(current); }
        }

        public float maxValue
        {
            get { return max; }
            set { max = value; Set(current); }
        }

        public float value
        {
            get { return current; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            float clamped = Mathf.Clamp(input, min, max);
            if (current == clamped)
                return;
            current = clamped;
            onValueChanged.Invoke(current);
        }
    }

    public class InputField : Selectable
    {
        private string current = "";

        public UnityEvent<string> onValueChanged { get; } = new UnityEvent<string>();

        public string text
        {
            get { return current; }
            set
            {
                string newText = value ?? "";
                if (current == newText)
                    return;
                current = newText;
                onValueChanged.Invoke(current);
            }
        }
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    /// <summary>Named by a using directive only.</summary>
    public class Image : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is loaded when the current frame ends.</summary>
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.pendingScene = sceneName;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current
        {
            // Gives the first scene object that has an event system, active or not, while Unity
            // gives the enabled event system it keeps as current.
            get { return PlayerLoop.sceneObjects.Select(o => o.GetComponent<EventSystem>()).FirstOrDefault(e => e != null); }
        }

        /// <summary>The pointer is over the map, never over a UI element.</summary>
        public bool IsPointerOverGameObject()
        {
            // Unity answers by raycasting the pointer against the UI, while here no position is
            // checked.
            return false;
        }
    }
}
