// Stand-in for the Unity engine's object model: Object, Component, MonoBehaviour, GameObject and
// Transform, with only the members that the game's scripts and the host call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// A shallow copy.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            // Unity's Instantiate clones a whole object with its components and children into the
            // scene; this copies only the fields of the one object given and adds nothing to
            // Engine.Objects.
            return (Object)original.MemberwiseClone();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public Camera camera { get { return GetComponent<Camera>(); } }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// The object itself first, then its children, depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            // No activity check here, unlike Unity's GetComponentInChildren, which by default
            // skips components on inactive objects.
            var found = GetComponent<T>();
            foreach (var child in transform.children)
            {
                if (found != null) break;
                found = child.GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool _active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            components.Add(transform);
            Engine.Objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return _active; } }

        public bool activeInHierarchy
        {
            get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // The name is copied once here; in Unity a component's name is its GameObject's, so
            // renaming either renames both, which this stub does not do.
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            Engine.Added(component as MonoBehaviour);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            _active = value;
            if (value) Engine.Activated();
        }

        /// <summary>
        /// Calls the method of that name on each behaviour that has one; none is required.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(behaviour, methodName);
            }
        }
    }

    public enum Space
    {
        World,
        Self
    }

    /// <summary>
    /// Position and rotation are kept relative to the parent; the parent's scale is not applied to
    /// its children.
    /// </summary>
    public class Transform : Component
    {
        private Transform _parent;
        private Quaternion _localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
            set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        /// <summary>
        /// Euler angles in degrees about the object's own axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            _localRotation = _localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            _localRotation = _localRotation * Quaternion.AngleAxis(angle, axis);
        }
    }
}
