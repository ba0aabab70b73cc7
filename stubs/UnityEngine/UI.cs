// Stand-in for UnityEngine.UI and UnityEngine.Events: the widgets' state, no drawing.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        /// <summary>
        /// Listeners can only be added here, while Unity's UnityEvent also has RemoveListener and
        /// RemoveAllListeners.
        /// </summary>
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();

        public bool interactable { get; set; } = true;

        /// <summary>
        /// Listeners added at run time are not copied.
        /// </summary>
        internal override Behaviour CopyTo(GameObject owner)
        {
            Button copy = (Button)base.CopyTo(owner);
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class ScrollRect : Behaviour
    {
        public Transform content { get; set; }
    }

    public class ContentSizeFitter : Behaviour
    {
    }
}
