// Stand-in for the Unity engine: objects, components, transforms, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public static void Destroy(Object obj, float t = 0f) => Engine.destroys[obj] = Engine.time + t;

        // References into the copied tree point at the copies, all others stay.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            foreach (GameObject o in original.Tree())
            {
                GameObject copy = new GameObject(o.name) { tag = o.tag, layer = o.layer, active = o.active };
                map[o] = copy;
                map[o.transform] = copy.transform;
                foreach (Component c in o.components.Skip(1))
                {
                    copy.components.Add((Component)(map[c] = Activator.CreateInstance(c.GetType())));
                }
            }
            foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component))
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            GameObject clone = (GameObject)map[original];
            clone.transform.parentTransform = null;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.active = true;
            return clone;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null; t = t.BaseType)
            {
                // Private fields are copied too unless marked NonSerialized, unlike Unity, which
                // copies only public fields and those marked SerializeField.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsNotSerialized))
                {
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            Array array = value as Array;
            if (value != null && map.TryGetValue(value, out object copy))
            {
                return copy;
            }
            if (array != null)
            {
                Array items = (Array)array.Clone();
                for (int i = 0; i < items.Length; i++)
                {
                    items.SetValue(Remap(array.GetValue(i), map), i);
                }
                return items;
            }
            // [Serializable] classes such as RoomPropNode are copied.
            if (value == null || value is string || !value.GetType().IsClass || !value.GetType().IsSerializable)
            {
                return value;
            }
            copy = Activator.CreateInstance(value.GetType());
            CopyFields(value, copy, map);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal List<GameObject> Children => Engine.objects.Where(o => o.transform.parent == transform).ToList();

        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    AddComponent(required.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// An unknown tag gives an empty array here, unlike Unity, which throws for a tag that is
        /// not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(o => o.tag == tag).ToArray();

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(Children.SelectMany(c => c.Tree()));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        [NonSerialized]
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
    }

    // Scale is not composed through the parents.
    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform parentTransform;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        // Setting it keeps the world position and rotation.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform = value;
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 up => rotation * Vector3.up;

        /// <summary>
        /// Only a direct child's name matches; a path with slashes, which Unity follows down the
        /// hierarchy, finds nothing here.
        /// </summary>
        public Transform Find(string name) => gameObject.Children.FirstOrDefault(c => c.name == name)?.transform;

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        // A camera that looks along z at its target keeps no turn about z.
        public void LookAt(Transform target) => rotation = Quaternion.identity;
    }
}
