// Stand-in for the Unity engine's UI and events (UnityEngine.UI, UnityEngine.Events): the fields and
// events the lesson's scripts use. The player (Player.cs) clicks, types and slides through them. Written
// for this project; not Unity's code.
using System.Collections.Generic;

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
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
    }

    public class Image : MonoBehaviour { }

    public class Button : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Toggle : MonoBehaviour
    {
        private bool on;

        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        // A new value raises onValueChanged.
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = "";
        public UnityEvent<string> onEndEdit { get; } = new UnityEvent<string>();
    }

    public class Slider : MonoBehaviour
    {
        private float current;

        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        /// <summary>
        /// The value is stored exactly as given, with no clamping or whole-number rounding; Unity's
        /// Slider clamps to its minValue..maxValue range, which is 0 to 1 by default.
        /// </summary>
        public float value
        {
            get => current;
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
