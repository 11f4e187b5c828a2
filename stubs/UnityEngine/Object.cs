// Stands in for the Unity engine: objects, components and scripts, with the lifecycle the host runs.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        // The clone of a prefab starts active; its scripts wake as it is made.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = GameObject.Clone((GameObject)original, null);
            clone.transform.position = position;
            clone.transform.localRotation = rotation;
            // Turning the clone off and then on wakes every script. Unity instead gives the clone
            // the original's active state, so an inactive original yields an inactive clone.
            clone.active = false;
            clone.SetActive(true);
            return clone;
        }

        /// <summary>
        /// This does nothing, and Scene.Clear removes the object anyway, unlike Unity, which keeps
        /// it across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        internal object Call(string method, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return null;
            // Exceptions pass straight to the caller, so one throwing Update ends the whole Frame;
            // Unity logs the exception and goes on with the other scripts.
            return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        public void StartCoroutine(string methodName, object value)
        {
            Scene.Run(this, (IEnumerator)Call(methodName, value));
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            Add(new Transform());
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public static GameObject Find(string name)
        {
            return all.Find(g => g.name == name && g.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Add(component);
            return component;
        }

        void Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour script = component as MonoBehaviour;
            if (script != null)
            {
                Scene.scripts.Add(script);
                if (activeInHierarchy)
                    script.Wake();
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }

        public Component GetComponent(string type)
        {
            return components.Find(c => c.GetType().Name == type);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
                Activated(value);
        }

        internal void Activated(bool on)
        {
            foreach (Component component in components.ToArray())
            {
                MonoBehaviour script = component as MonoBehaviour;
                if (script == null)
                    continue;
                if (on)
                    script.Wake();
                else
                    script.Call("OnDisable");
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.active)
                    child.gameObject.Activated(on);
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject clone = new GameObject(original.name);
            clone.tag = original.tag;
            clone.layer = original.layer;
            clone.components.Clear();
            foreach (Component component in original.components)
            {
                // MemberwiseClone also copies the awake and started flags and leaves reference
                // fields pointing at the original's objects. Unity runs Awake and Start on every
                // clone and remaps references inside the copied hierarchy.
                Component copy = component.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
                if (copy is MonoBehaviour)
                    Scene.scripts.Add((MonoBehaviour)copy);
            }
            clone.transform.children = new List<Transform>();
            clone.transform.parentTransform = parent;
            if (parent != null)
                parent.children.Add(clone.transform);
            foreach (Transform child in original.transform.children)
                Clone(child.gameObject, clone.transform);
            clone.active = original.active;
            return clone;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion localRotation;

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

        public Vector3 position
        {
            // The getter only adds the parents' positions, ignoring their scale and rotation,
            // which Unity applies.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform FindChild(string name) { return children.Find(t => t.name == name); }
        public void Translate(float x, float y, float z) { localPosition = localPosition + new Vector3(x, y, z); }
    }
}
