// Stands in for the Unity engine: a scene object with its components and child objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        private bool active = true;

        /// <summary>
        /// A RectTransform among the component types replaces the plain Transform.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Components attached in this constructor get no Awake or OnEnable here, unlike Unity,
            // where a MonoBehaviour added to an active object is awoken at once.
            transform = (Transform)Attach(components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
            foreach (Type type in components.Where(type => !typeof(Transform).IsAssignableFrom(type)))
            {
                Attach(type);
            }
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Awake and OnEnable run at once on an active object, except while a scene is being built.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            T component = (T)Attach(typeof(T));
            if (!PlayerLoop.loading && activeInHierarchy && component is MonoBehaviour behaviour)
                behaviour.Enable();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        /// <summary>
        /// Depth first, this object first; inactive objects are left out unless asked for.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            if (value == active)
                return;
            if (!value)
            {
                foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>())
                    behaviour.Send("OnDisable");
            }
            active = value;
            if (value)
                Activate();
        }

        public void SendMessage(string methodName)
        {
            // A message that no component defines is dropped silently here, while Unity's default
            // SendMessage logs an error when nothing receives it.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.Send(methodName);
        }

        internal void Activate()
        {
            foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>())
                behaviour.Enable();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
                child.gameObject.Collect(found, includeInactive);
        }

        private Component Attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Copies the object tree of original: new component instances, their public and
        /// [SerializeField] fields copied, references into the tree pointing at the copies. Awake
        /// runs on the copy before it is returned.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent, (Vector3 position, Quaternion rotation)? place) where T : Object
        {
            GameObject root = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> copies = new();
            GameObject copy = root.CopyTree(copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
                CopyFields(pair.Key, pair.Value, copies);
            copy.name = root.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (place is var (position, rotation))
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            copy.Activate();
            return (T)copies[original];
        }

        private GameObject CopyTree(Dictionary<Object, Object> copies)
        {
            GameObject copy = new(name, transform.GetType()) { active = active };
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component component in components.Where(component => component != transform))
                copies[component] = copy.Attach(component.GetType());
            foreach (Transform child in transform.children)
                child.gameObject.CopyTree(copies).transform.SetParent(copy.transform, false);
            return copy;
        }

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
        {
            for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                        field.SetValue(to, Remap(field.GetValue(from), copies));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object original && copies.TryGetValue(original, out Object copy))
                return copy;
            if (value is Array array)
            {
                Array copied = (Array)array.Clone();
                for (int i = 0; i < copied.Length; i++)
                    copied.SetValue(Remap(array.GetValue(i), copies), i);
                return copied;
            }
            // Any other value is passed over as it is, so a List or plain class field is shared by
            // the original and the copy here, while Unity's Instantiate gives the copy its own.
            return value;
        }
    }
}
