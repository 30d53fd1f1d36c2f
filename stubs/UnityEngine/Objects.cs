// Stand-in for the Unity engine's objects: GameObject with its active flag and components,
// transforms, and the MonoBehaviour lifecycle (Awake, OnEnable, Start, Update, OnDisable) that
// Engine runs frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
        {
            var source = original.gameObject;
            var clone = new GameObject(source.name + "(Clone)");
            clone.SetActive(source.activeSelf);
            var from = (RectTransform)source.transform;
            var to = (RectTransform)clone.transform;
            to.localScale = from.localScale;
            to.sizeDelta = from.sizeDelta;
            to.position = position;
            to.rotation = rotation;
            // Copies only the source's own components onto a new root object; Unity's Instantiate
            // also clones every child in the hierarchy, which this never does.
            foreach (var component in source.Components.Skip(1))
            {
                clone.Components.Add(component.CopyTo(clone));
            }
            if (clone.activeInHierarchy && !Engine.Loading)
            {
                clone.Propagate(true);
            }
            return (T)clone.Components[source.Components.IndexOf(original)];
        }

        public static void Destroy(Object obj)
        {
            // Passing a component throws InvalidCastException here, where Unity's Destroy removes
            // just that component; Unity also defers destruction to the end of the frame, while
            // this detaches the object at once.
            var gameObject = (GameObject)obj;
            gameObject.SetActive(false);
            gameObject.transform.SetParent(null);
            Engine.Roots.Remove(gameObject);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        private bool _activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            Components.Add(new RectTransform { gameObject = this });
            Engine.Roots.Add(this);
        }

        public Transform transform { get { return (Transform)Components[0]; } }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (transform.parent == null ? Engine.Roots.Contains(this) : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            var wasActive = activeInHierarchy;
            _activeSelf = value;
            if (!Engine.Loading && wasActive != activeInHierarchy)
            {
                Propagate(value);
            }
        }

        internal void Propagate(bool active)
        {
            foreach (var behaviour in Components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.SetEnabled(active);
            }
            foreach (var child in ((Transform)Components[0]).Children.ToArray())
            {
                if (child.gameObject._activeSelf) child.gameObject.Propagate(active);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Components.Add(component);
            var behaviour = component as MonoBehaviour;
            if (behaviour != null && activeInHierarchy && !Engine.Loading)
            {
                behaviour.SetEnabled(true);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            // With no behaviour defining the method nothing happens here, while Unity's
            // SendMessage, which requires a receiver by default, logs an error.
            foreach (var behaviour in Components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CopyTo(GameObject target)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = target;
            return copy;
        }
    }

    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Quaternion rotation { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        internal Transform parent { get { return _parent; } }

        public Vector3 position
        {
            // World position is the parent's position plus the local one, ignoring the parent's
            // rotation and scale, which Unity's Transform applies.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public void SetParent(Transform parent)
        {
            var world = position;
            if (_parent != null) _parent.Children.Remove(this);
            else Engine.Roots.Remove(gameObject);
            _parent = parent;
            if (parent != null) parent.Children.Add(this);
            else Engine.Roots.Add(gameObject);
            position = world;
        }

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        public void Translate(float x, float y, float z)
        {
            localPosition += new Vector3(x, y, z);
        }
    }

    /// <summary>Every transform here is a RectTransform, with its pivot in the middle.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>Bottom left, top left, top right, bottom right.</summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            // Rotation is ignored here, unlike Unity, whose corners follow the rect's rotation.
            var half = new Vector3(sizeDelta.x * localScale.x, sizeDelta.y * localScale.y) / 2f;
            corners[0] = position + new Vector3(-half.x, -half.y);
            corners[1] = position + new Vector3(-half.x, half.y);
            corners[2] = position + half;
            corners[3] = position + new Vector3(half.x, -half.y);
        }
    }

    public class MonoBehaviour : Component
    {
        private bool _awoken;
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        internal void SetEnabled(bool enabled)
        {
            if (enabled && !_awoken)
            {
                _awoken = true;
                Call("Awake");
            }
            if (!enabled) Engine.StopCoroutines(this);
            Call(enabled ? "OnEnable" : "OnDisable");
        }

        internal override Component CopyTo(GameObject target)
        {
            var copy = (MonoBehaviour)base.CopyTo(target);
            copy._awoken = false;
            copy.Started = false;
            return copy;
        }

        /// <summary>Calls the message method of that name, private ones too, as the engine does.</summary>
        internal void Call(string methodName, object argument = null)
        {
            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public
                    | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (method != null)
                {
                    var arguments = method.GetParameters().Length == 0 ? null : new[] { argument };
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
                    return;
                }
            }
        }
    }
}
