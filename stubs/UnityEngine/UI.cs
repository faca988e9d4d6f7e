// Stand-in for Unity's engine (UnityEngine.UI, UnityEngine.Events): UI components and button events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        [field: SerializeField] public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        [field: SerializeField] public string text { get; set; } = "";
        [field: SerializeField] public int fontSize { get; set; } = 14;
    }

    public class Image : Graphic
    {
    }

    public class Slider : Behaviour
    {
        [SerializeField] float _value;

        /// <summary>
        /// Kept within 0..1, the default range.
        /// </summary>
        public float value { get => _value; set => _value = Mathf.Clamp01(value); }
    }

    /// <summary>
    /// Each button has its own onClick; a copy made by Instantiate starts with no listeners.
    /// </summary>
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _calls.Add(call);
        }

        /// <summary>
        /// Removes every listener equal to call (same method on the same target).
        /// </summary>
        public void RemoveListener(UnityAction call)
        {
            _calls.RemoveAll(c => c == call);
        }

        /// <summary>
        /// Calls the listeners there were when it started.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction call in _calls.ToArray())
            {
                call();
            }
        }
    }
}
