// Stand-in for the Unity engine: GameObject, a named holder of components in the transform hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        // Set while it is being destroyed: it then counts as inactive.
        internal bool m_Dying;

        /// <summary>
        /// Any string can be assigned to tag here, while Unity throws when the tag is not defined
        /// in the project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.m_GameObject = this;
            m_Components.Add(transform);
            EngineHost.s_Objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && !m_Dying && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            m_ActiveSelf = value;
            Refresh();
        }

        // Brings every behaviour below in line with its active state (Awake, OnEnable, OnDisable).
        internal void Refresh()
        {
            foreach (Component c in m_Components.ToArray())
            {
                (c as Behaviour)?.Refresh();
            }
            foreach (Transform child in transform.m_Children.ToArray())
            {
                child.gameObject.Refresh();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is Behaviour b)
            {
                EngineHost.s_Behaviours.Add(b);
                b.Refresh();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_Components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in transform.m_Children)
            {
                child.gameObject.Collect(found, includeInactive);
            }
        }

        // Copies this object and its children with empty components under parent, inactive until
        // the caller activates it; map gets each original and its copy.
        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name) { m_ActiveSelf = false, tag = tag, layer = layer };
            copy.transform.SetParent(parent, false);
            map[this] = copy;
            foreach (Component c in m_Components)
            {
                map[c] = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
            }
            foreach (Transform child in transform.m_Children)
            {
                child.gameObject.CloneTree(copy.transform, map);
            }
            copy.m_ActiveSelf = m_ActiveSelf;
            return copy;
        }

        // Destroys it and its children now: OnDisable, then OnDestroy on the behaviours that woke.
        internal void DestroyNow()
        {
            if (m_Destroyed)
            {
                return;
            }
            Component[] all = GetComponentsInChildren<Component>(true);
            foreach (Component c in all)
            {
                c.gameObject.m_Dying = true;
            }
            foreach (Component c in all)
            {
                (c as Behaviour)?.Refresh();
            }
            foreach (Component c in all)
            {
                if (c is Behaviour b && b.m_Awoken)
                {
                    EngineHost.Call(b, "OnDestroy");
                }
            }
            transform.m_Parent?.m_Children.Remove(transform);
            foreach (Component c in all)
            {
                c.m_Destroyed = true;
                c.gameObject.m_Destroyed = true;
                EngineHost.s_Objects.Remove(c.gameObject);
                if (c is Behaviour b)
                {
                    EngineHost.s_Behaviours.Remove(b);
                }
            }
        }
    }
}
