// Stand-in for the Unity engine's object model (objects, components, transforms), written from
// the calls that the game's scripts in src/ make. It is not the engine: it lets those scripts
// run here, with Engine (Engine.cs) doing the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string ownName;
        // Set once a Destroy has taken effect; such an object then compares equal to null.
        internal bool removed;

        public virtual string name { get { return ownName; } set { ownName = value; } }

        internal virtual bool gone { get { return removed; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null, bNull = (object)b == null;
            if (aNull || bNull) return aNull ? bNull || b.gone : a.gone;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object o) { return ReferenceEquals(this, o); }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        /// <summary>Clones a GameObject (or a component's GameObject) with its components, field
        /// values and children into the scene; Awake runs on the clone at once.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var component = original as Component;
            var source = component != null ? component.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            var clone = Engine.Clone(source, null, map);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Remap(map);
            Engine.Wake(clone);
            return component != null ? (T)map[component] : (T)(Object)clone;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            if (o) Engine.dying.Add(o);
        }

        /// <summary>
        /// An empty body: Unity keeps such an object alive through a scene load, while this stub
        /// does nothing with it.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.ActiveComponents<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.ActiveComponents<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;
        internal bool active = true;

        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; private set; }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>A new object in the scene.</summary>
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = new Transform();
            Attach(transform);
            if (inScene) Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T found) return found;
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (components.All(c => !r.type.IsInstanceOfType(c))) AddComponent(r.type);
            if (type == typeof(RectTransform))
            {
                // A UI object's transform is a RectTransform: it takes the plain one's place.
                var rect = new RectTransform();
                transform.MoveTo(rect);
                components[0] = rect;
                rect.gameObject = this;
                transform = rect;
                return rect;
            }
            var component = (Component)Activator.CreateInstance(type);
            // As the engine's serializer does, no public string or array field is left null.
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(component) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(component, "");
                else if (f.FieldType.IsArray) f.SetValue(component, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
            Attach(component);
            Engine.Wake(this);
            return component;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (inScene && c is MonoBehaviour m) Engine.behaviours.Add(m);
        }

        public static GameObject Find(string name)
        {
            // Matched against whole names only, unlike Unity, which reads a '/' in the name as a
            // path down the hierarchy.
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag gives null in this stub, unlike Unity, which throws when the tag is
            // not defined in the project.
            return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal override bool gone { get { return removed || gameObject.gone; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Schedule(this, methodName, time, repeatRate); }

        public bool IsInvoking(string methodName) { return Engine.invokes.Any(i => ReferenceEquals(i.target, this) && i.method == methodName); }

        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;

        /// <summary>
        /// Rotation and scale are stored just as set: unlike Unity, a parent's rotation and scale
        /// never combine into a child's.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // The world position is the parent's position plus the local offset; Unity also
            // applies the parent's rotation and scale, so under a scaled or turned parent children
            // land elsewhere here.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>Setting it keeps the world position, as the engine does.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var kept = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = kept;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void Translate(float x, float y, float z) { position += new Vector3(x, y, z); }

        public void Translate(Vector3 translation) { position += translation; }

        /// <summary>
        /// Uses only this transform's position and its own localScale, with no rotation and no
        /// parent scale, unlike Unity's full local-to-world conversion; InverseTransformPoint
        /// undoes just the same steps.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point) { return position + Vector3.Scale(point, localScale); }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var d = point - position;
            return new Vector3(d.x / localScale.x, d.y / localScale.y, d.z / localScale.z);
        }

        internal void MoveTo(Transform other)
        {
            other.localPosition = localPosition;
            other.rotation = rotation;
            other.localScale = localScale;
            other.parentTransform = parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = other;
            other.children = children;
            foreach (var child in children) child.parentTransform = other;
        }
    }

    /// <summary>A UI object's transform.</summary>
    public class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }

        public Vector2 sizeDelta;

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            // Only the size is kept: the inset is ignored and no anchor or position changes,
            // whereas Unity also pins the rect to the given parent edge at that inset.
            if (edge == Edge.Left || edge == Edge.Right) sizeDelta.x = size;
            else sizeDelta.y = size;
        }
    }
}
