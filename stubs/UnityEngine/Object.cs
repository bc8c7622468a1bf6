// Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): a tree of GameObjects holding components, with the message methods run by
// Engine. Written from the game's calls; it is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName;
        public virtual string name { get { return objName; } set { objName = value; } }
        public HideFlags hideFlags;

        public static void Destroy(Object obj) { if (obj != null) Engine.pendingDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) { if (obj != null) obj.DestroyNow(); }
        internal virtual void DestroyNow() { destroyed = true; }

        /// <summary>Copies a GameObject tree (the game instantiates nothing else) into the scene.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be passed; a component fails this cast and throws, whereas
            // Unity clones the component's whole GameObject and returns the copied component.
            GameObject clone = ((GameObject)(Object)original).CloneTree(null);
            clone.SetParentInternal(null);
            Engine.Activate(clone);
            return (T)(Object)clone;
        }

        public static implicit operator bool(Object o) { return !IsNull(o); }
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        internal override void DestroyNow()
        {
            if (destroyed) return;
            destroyed = true;
            go.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool awoken, started;
        /// <summary>
        /// enabled is a plain field here, so setting it calls nothing; in Unity switching it runs
        /// OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform trans;
        bool selfActive = true;
        internal bool building;
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            trans = new Transform();
            trans.go = this;
            components.Add(trans);
            Engine.roots.Add(this);
        }
        internal GameObject(string name, bool asset) : this(name) { if (asset) { Engine.roots.Remove(this); building = true; } }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get { return selfActive && !building && !destroyed && (trans.parentT == null || trans.parentT.go.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Deactivating only clears the flag here; Unity would also call OnDisable on the
            // object's active behaviours.
            if (selfActive == value) return;
            selfActive = value;
            if (value && activeInHierarchy) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.type) == null) AddComponent(req.type);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy && c is Behaviour b) Engine.Wake(b);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components) if (c is T t) list.Add(t);
            return list.ToArray();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject g, bool inactive, List<T> list)
        {
            if (!inactive && !g.activeInHierarchy) return;
            foreach (Component c in g.components) if (c is T t) list.Add(t);
            foreach (Transform child in g.trans.children.ToArray()) Collect(child.go, inactive, list);
        }

        internal void SetParentInternal(Transform parent)
        {
            Transform old = trans.parentT;
            if (old != null) old.children.Remove(trans);
            else Engine.roots.Remove(this);
            trans.parentT = parent;
            if (parent != null) parent.children.Add(trans);
            else if (!building) Engine.roots.Add(this);
        }

        internal GameObject CloneTree(Transform parent)
        {
            GameObject clone = new GameObject(name, true);
            clone.selfActive = selfActive;
            clone.layer = layer;
            clone.trans.localPosition = trans.localPosition;
            clone.trans.localScale = trans.localScale;
            clone.trans.localRotation = trans.localRotation;
            foreach (Component c in components)
                if (!(c is Transform))
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.go = clone;
                    // The values a prefab description gives the fields go with each copy.
                    foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                        if (f.FieldType.IsValueType || f.FieldType == typeof(string)) f.SetValue(copy, f.GetValue(c));
                    clone.components.Add(copy);
                }
            if (parent != null) clone.SetParentInternal(parent);
            foreach (Transform child in trans.children) child.go.CloneTree(clone.trans);
            clone.building = false;
            return clone;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in trans.children.ToArray()) child.go.DestroyNow();
            foreach (Component c in components) c.destroyed = true;
            SetParentInternal(null);
            Engine.roots.Remove(this);
            destroyed = true;
        }
    }
}
