// A stand-in for the Unity engine (not Unity itself): objects, game objects, components and
// transforms, with the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = string.Empty;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// This is only a flag here: Unity overrides == so that a destroyed object equals null,
        /// while in this stub a reference to one stays non-null.
        /// </summary>
        internal bool destroyed;

        /// <summary>
        /// Clones a game object's hierarchy (or the one a component sits on) into the scene, with
        /// its components' fields; references inside the hierarchy point at the clones.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = source.Clone(map);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (Object copy in map.Values.ToList())
            {
                Component c = copy as Component;
                if (c != null && !(c is Transform))
                    c.Remap(map);
            }
            return component != null ? map[component] : clone;
        }

        /// <summary>
        /// This takes effect at once here, while Unity waits until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.transform.SetParent(null);
                go.Unlist();
            }
            else
            {
                Component c = (Component)obj;
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        bool active = true;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.live.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // This only sets the flag, while Unity also calls OnEnable or OnDisable on the
            // scripts.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake on a new script at once when the object is active, and this stub
            // does not.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>
        /// This object's and its active descendants' components, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>(components.OfType<T>());
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf)
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, while Unity throws.
            return Engine.live.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        /// <summary>
        /// Calls the method by name, private ones too, on every script of this object that has it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            // A script with no matching method is passed over silently, even when no script has
            // it, while Unity logs an error by default.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = Engine.FindMethod(script.GetType(), methodName);
                if (method == null)
                    continue;
                object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
                Engine.Invoke(script, method, args);
            }
        }

        internal GameObject Clone(Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(name);
            map[this] = clone;
            map[transform] = clone.transform;
            clone.tag = tag;
            clone.active = active;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.localScale = transform.localScale;
            foreach (Component component in components)
            {
                if (component is Transform)
                    continue;
                Component copy = component.CopyTo(clone);
                map[component] = copy;
            }
            foreach (Transform child in transform.children.ToList())
            {
                GameObject childClone = child.gameObject.Clone(map);
                childClone.transform.SetParent(clone.transform);
            }
            return clone;
        }

        internal void Unlist()
        {
            destroyed = true;
            Engine.live.Remove(this);
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Unlist();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        internal virtual Component CopyTo(GameObject target)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = target;
            target.components.Add(copy);
            return copy;
        }

        /// <summary>
        /// Points the fields that hold objects of the cloned hierarchy at their clones.
        /// </summary>
        internal void Remap(Dictionary<Object, Object> map)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Object value = field.GetValue(this) as Object;
                    Object clone;
                    if (value != null && map.TryGetValue(value, out clone))
                        field.SetValue(this, clone);
                }
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Engine.Routine> routines;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Runs the named method, private ones too, up to its first yield; the engine resumes it
        /// each frame, after the time of a WaitForSeconds.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)Engine.Invoke(this, Engine.FindMethod(GetType(), methodName), null);
            if (routines == null)
                routines = new List<Engine.Routine>();
            Engine.Routine r = new Engine.Routine(routine);
            if (r.Step())
                routines.Add(r);
        }

        internal override Component CopyTo(GameObject target)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo(target);
            copy.started = false;
            copy.routines = null;
            return copy;
        }
    }

    /// <summary>
    /// World position = parent's world position + parent's world scale x local position; the
    /// Euler angles of the rotations add up the hierarchy.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        /// <summary>
        /// A new parent keeps the world position and scale, as Unity's does.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Vector3 worldScale = lossyScale;
                SetParent(value);
                // World rotation is not kept: the local rotation stays, so the world rotation
                // changes, while Unity's parent setter keeps it.
                position = worldPosition;
                localScale = Divide(worldScale, value == null ? Vector3.one : value.lossyScale);
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null)
                    return localPosition;
                // The parent's rotation is ignored here and in the setter, lossyScale and
                // InverseTransformPoint, unlike Unity, which rotates the local offset by the
                // parent's rotation.
                return parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
            }
            set
            {
                localPosition = parentTransform == null ? value
                    : Divide(value - parentTransform.position, parentTransform.lossyScale);
            }
        }

        public Quaternion rotation
        {
            get
            {
                if (parentTransform == null)
                    return localRotation;
                // Adding Euler angles matches Unity's quaternion product only for rotations about
                // one shared axis.
                return Quaternion.Euler(parentTransform.rotation.eulerAngles + localRotation.eulerAngles);
            }
            set
            {
                localRotation = parentTransform == null ? value
                    : Quaternion.Euler(value.eulerAngles - parentTransform.rotation.eulerAngles);
            }
        }

        public Transform FindChild(string name)
        {
            // This matches direct children by name only, while Unity's lookup also takes a path
            // separated by slashes.
            return children.FirstOrDefault(child => child.name == name);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            return Divide(position - this.position, lossyScale);
        }

        internal void SetParent(Transform value)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null)
                value.children.Add(this);
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        }
    }
}
