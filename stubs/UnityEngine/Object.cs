// Stand-in for the game engine's object model (not the engine itself): GameObject, Component,
// Transform and MonoBehaviour with only the members the game's scripts use. The frame runner that
// drives them is Host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// A destroyed object compares equal to null, as in the engine.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object ? this == (Object)other : (other == null && destroyed);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }

        public static Object Instantiate(Object original)
        {
            return Host.Clone(original, null, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Host.Clone(original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Host.Destroy(obj, false);
        }

        public static void DestroyImmediate(Object obj)
        {
            Host.Destroy(obj, true);
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Host.FindComponents(type).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        private readonly Transform ownTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            Attach(ownTransform);
            Host.Register(this);
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool active
        {
            get { return activeSelf; }
            set { activeSelf = value; }
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActiveRecursively(bool state)
        {
            activeSelf = state;
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.SetActiveRecursively(state);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (!component.destroyed && component is T)
                    return (T)(object)component;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
                if (!component.destroyed && component is T)
                    found.Add((T)(object)component);
            return found.ToArray();
        }

        public Component GetComponent(string type)
        {
            foreach (Component component in components)
                if (!component.destroyed && component.GetType().Name == type)
                    return component;
            return null;
        }

        public Component AddComponent(Type type)
        {
            // No Awake or OnEnable runs here; the component is only created and attached. Unity
            // calls Awake before AddComponent returns.
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        /// <summary>
        /// Calls the named method on every script of this object; no receiver is logged as an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && !behaviour.destroyed && Host.Call(behaviour, methodName, value))
                    received = true;
            }
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        public static GameObject Find(string name)
        {
            return Host.Find(name);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public Renderer renderer
        {
            get { return owner.GetComponent<Renderer>(); }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public Component GetComponent(string type)
        {
            return owner.GetComponent(type);
        }

        public void SendMessage(string methodName)
        {
            owner.SendMessage(methodName);
        }

        /// <summary>
        /// The copy that Instantiate attaches to the new object: the same field values, not yet
        /// started or destroyed.
        /// </summary>
        internal virtual Component CloneForInstantiate()
        {
            Component copy = (Component)MemberwiseClone();
            copy.owner = null;
            copy.destroyed = false;
            return copy;
        }
    }

    /// <summary>
    /// Position is kept relative to the parent, so children follow when the parent moves. Rotation
    /// and the parent's scale are not applied to children.
    /// </summary>
    public class Transform : Component
    {
        private Vector3 local;
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? local : parentTransform.position + local; }
            set { local = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// Moves along the world axes whatever the rotation is. Unity's Translate with no Space
        /// argument moves along the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }

        /// <summary>
        /// Only a direct child with exactly this name matches, so a path such as "a/b" finds
        /// nothing here. Unity follows slash-separated paths down the hierarchy.
        /// </summary>
        public Transform FindChild(string name)
        {
            foreach (Transform child in children)
                if (child.name == name)
                    return child;
            return null;
        }

    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it calls neither OnEnable nor OnDisable. In Unity,
        /// enabled is a property that fires them on a MonoBehaviour.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component CloneForInstantiate()
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneForInstantiate();
            copy.started = false;
            return copy;
        }

        public void Invoke(string methodName, float time)
        {
            Host.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Host.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Host.CancelInvoke(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return Host.StartCoroutine(this, (IEnumerator)Host.Run(this, methodName, value), methodName);
        }

        /// <summary>
        /// Stops only coroutines started by this name, not those started with an IEnumerator.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            Host.StopCoroutine(this, methodName);
        }
    }
}
