// Stand-in for Unity UI: texts, images, buttons and their click events, the grid layout.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }

        public void RemoveAllListeners() { _listeners.Clear(); }

        public void Invoke()
        {
            foreach (var listener in _listeners.ToArray()) listener();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : MonoBehaviour
    {
        /// <summary>
        /// Only Simple and Filled exist here; Unity's Image.Type also has Sliced and Tiled.
        /// </summary>
        public enum Type
        {
            Simple,
            Filled,
        }

        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;

        public float fillAmount { get; set; } = 1f;

        public Type type { get; set; }

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();

        public bool interactable { get; set; } = true;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public RectOffset padding { get; set; }
    }
}
