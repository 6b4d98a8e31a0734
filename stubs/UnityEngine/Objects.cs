// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and the
// transforms, with the members the lesson's scripts call. The engine's work behind them (life cycle,
// time, invokes, coroutines) is in Engine.cs. Written for this project; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object tests false and equals null, as in the engine.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aGone = !a, bGone = !b;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);

        /// <summary>
        /// A Component passed here gives null to Clone, which then throws, where Unity copies the
        /// component's whole GameObject and returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Clone(original as GameObject, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)(Object)Engine.Clone(original as GameObject, parent);
    }

    public sealed class GameObject : Object
    {
        private static int made;
        internal readonly int id = ++made;
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";

        public bool activeSelf { get; private set; } = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Every object built here gets a RectTransform as its first component, not a plain
            // Transform as in Unity.
            components.Add(new RectTransform { gameObject = this });
            Engine.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour) Engine.Added(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public Component GetComponentInChildren(Type type, bool includeInactive = false) =>
            Engine.Tree(this, includeInactive).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Engine.Tree(this, includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

        public void SendMessage(string methodName, object value = null) => Engine.Send(this, methodName, value);

        /// <summary>
        /// A tag that matches no active object gives null here, even one never defined, where Unity
        /// throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Tree(null, false).FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public Component GetComponentInChildren(Type type, bool includeInactive) => gameObject.GetComponentInChildren(type, includeInactive);

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour behaviour) Engine.EnabledChanged(behaviour);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, 0));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, repeatRate));

        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == (object)this);

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Position is the plain sum of parent positions; rotation and scale, which Unity folds in,
        /// play no part.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        // The world position stays where it was, as in the engine.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (parentTransform is null) Engine.roots.Remove(gameObject); else parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent is null) Engine.roots.Add(gameObject); else newParent.children.Add(this);
            position = world;
            if (was != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, !was);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        /// <summary>
        /// anchoredPosition is just localPosition here, without Unity's anchor and pivot offsets.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
    }
}
