// Stand-in for Unity: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>Carried out at the end of the step.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) Engine.Doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }

        /// <summary>A prefab here is a GameObject the host keeps inactive; its copy is made active.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.SetActive(false);
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            foreach (var c in original.components.Skip(1)) copy.components.Add(c.CopyTo(copy));
            copy.SetActive(true);
            return copy;
        }

        internal virtual void Kill() => destroyed = true;

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object obj) => obj != null;
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.activeSelf && g.name == name);
        public static GameObject FindWithTag(string tag) => Engine.Objects.FirstOrDefault(g => g.activeSelf && g.tag == tag);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent need in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(need.type.IsInstanceOfType)) AddComponent(need.type);
            var c = (Component)Activator.CreateInstance(componentType);
            c.gameObject = this;
            components.Add(c);
            (c as MonoBehaviour)?.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                if (value) b.Wake(); else b.Sleep();
        }

        /// <summary>Calls the method on every script of the object, as an animation event does.</summary>
        public void SendMessage(string methodName)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName);
        }

        internal override void Kill()
        {
            foreach (var c in components.ToList()) c.Kill();
            destroyed = true;
            Engine.Objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);

        internal virtual Component CopyTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }

        internal override void Kill()
        {
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        private bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                Toggled();
            }
        }

        internal virtual void Toggled() { }
    }

    /// <summary>Lifecycle methods are found by name, private ones too, as Unity calls them.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void StopAllCoroutines() => Engine.StopRoutines(this);

        /// <summary>The object became active or the script was enabled: Awake once, then OnEnable.</summary>
        internal void Wake()
        {
            if (destroyed || !gameObject.activeSelf) return;
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled && !live && gameObject.activeSelf)
            {
                live = true;
                Call("OnEnable");
            }
        }

        internal void Sleep()
        {
            if (!live) return;
            live = false;
            Call("OnDisable");
        }

        internal override void Toggled()
        {
            if (enabled) Wake(); else Sleep();
        }

        internal void Call(string method)
        {
            for (var t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                return;
            }
        }

        internal override Component CopyTo(GameObject owner)
        {
            var c = (MonoBehaviour)base.CopyTo(owner);
            c.awoken = c.started = c.live = false;
            return c;
        }

        internal override void Kill()
        {
            Sleep();
            if (awoken) Call("OnDestroy");
            base.Kill();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    /// <summary>No hierarchy: the local position is the position.</summary>
    public sealed class Transform : Component
    {
        public Vector3 position { get; set; }
        public Vector3 localPosition { get => position; set => position = value; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
    }
}
