// Stand-in for Unity's GameObject: its components, activity, layer and hierarchy queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public int layer;

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            Type transformType = Array.IndexOf(componentTypes, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform);
            Attach((Component)Activator.CreateInstance(transformType));
            EngineHost.roots.Add(transform);
            foreach (Type t in componentTypes)
            {
                if (t != transformType) AddComponent(t);
            }
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        // Awake and OnEnable reach the scripts that become active; scripts that stop being active lose
        // their coroutines.
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy) EngineHost.Activate(EngineHost.Hierarchy(this, true));
            else if (wasActive && !activeInHierarchy) EngineHost.Deactivate(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found) return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// The type is not checked, so adding a second Transform here replaces the object's
        /// transform, whereas Unity refuses to add it and logs an error.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (activeInHierarchy) EngineHost.Activate(new List<GameObject> { this }, c);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Transform t) transform = t;
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default;
        }

        // Active objects only, depth-first, this one first.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject go in EngineHost.Hierarchy(this, true))
            {
                foreach (Component c in go.components)
                {
                    if (c is T t) found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default;
                if (found != null) return found;
            }
            return default;
        }
    }
}
