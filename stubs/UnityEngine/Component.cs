// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour with the lifecycle state and coroutines.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool m_Awoken;
        // OnEnable was called last (rather than OnDisable): it gets Start and Update.
        internal bool m_On;
        internal bool m_Started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                m_Enabled = value;
                Refresh();
            }
        }

        // Awake once the object is first active; OnEnable/OnDisable when "enabled and active" changes.
        internal void Refresh()
        {
            bool active = gameObject.activeInHierarchy;
            if (active && !m_Awoken)
            {
                m_Awoken = true;
                EngineHost.Call(this, "Awake");
                active = gameObject.activeInHierarchy;
            }
            if (!active)
            {
                Coroutine.StopAll(this);
            }
            if (m_On != (active && m_Enabled))
            {
                m_On = !m_On;
                EngineHost.Call(this, m_On ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs to its first yield at once; an inactive object starts none, like Unity.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            EngineHost.s_Coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            Coroutine.StopAll(this);
        }
    }
}
