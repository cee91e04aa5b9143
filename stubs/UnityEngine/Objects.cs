// Stand-in for the Unity engine, which can't be had here: objects, components, behaviours and the
// transform, with only the members that src/ calls. EngineHost runs them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj, float t = 0f)
        {
            if (t > 0) EngineHost.Later(Time.time + t, null, () => EngineHost.pendingDestroy.Add(obj));
            else EngineHost.pendingDestroy.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectsOfType(typeof(T)).FirstOrDefault();

        /// <summary>
        /// Only components are searched, so typeof(GameObject) gives an empty array here, where
        /// Unity returns the active GameObjects.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type) =>
            EngineHost.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray<Object>();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;
        public IEnumerable<Component> Components => components;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineHost.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.type) == null) AddComponent(required.type);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            if (!EngineHost.building) EngineHost.Awake(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>
        /// Only a whole name matches here; Unity also accepts a path such as "Parent/Child".
        /// </summary>
        public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        /// <summary>
        /// An undefined tag just gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => EngineHost.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// A yield of null, or of anything but WaitForSeconds, can resume later in the same frame
        /// here, where Unity waits for the next frame. No Coroutine is returned.
        /// </summary>
        public void StartCoroutine(System.Collections.IEnumerator routine) => EngineHost.Resume(this, routine);

        public void Invoke(string methodName, float time) =>
            EngineHost.Later(Time.time + time, this, () => EngineHost.Send(this, methodName));

        public static void print(object message) => Debug.Log(message);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    /// <summary>
    /// Position and a heading about the vertical axis only; children follow their parent's moves and
    /// turns, and setting the parent keeps the world position.
    /// </summary>
    public class Transform : Component
    {
        Vector3 m_Position;
        float m_Heading;
        Transform m_Parent;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return m_Position; }
            set
            {
                var delta = value - m_Position;
                m_Position = value;
                foreach (var child in children) child.position += delta;
            }
        }

        public Vector3 eulerAngles => new Vector3(0, m_Heading, 0);

        public Vector3 forward => new Vector3(Mathf.Sin(m_Heading * Mathf.Deg2Rad), 0, Mathf.Cos(m_Heading * Mathf.Deg2Rad));

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // xAngle and zAngle are ignored, and the heading can go negative, whereas Unity's
            // eulerAngles.y stays within 0 to 360.
            m_Heading = (m_Heading + yAngle) % 360f;
            float sin = Mathf.Sin(yAngle * Mathf.Deg2Rad), cos = Mathf.Cos(yAngle * Mathf.Deg2Rad);
            foreach (var child in children)
            {
                var offset = child.m_Position - m_Position;
                child.position = m_Position + new Vector3(offset.x * cos + offset.z * sin, offset.y, offset.z * cos - offset.x * sin);
                child.Rotate(0, yAngle, 0);
            }
        }

        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                m_Parent?.children.Remove(this);
                m_Parent = value;
                m_Parent?.children.Add(this);
            }
        }
    }
}
