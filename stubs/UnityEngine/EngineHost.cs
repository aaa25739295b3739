// Stand-in for the Unity engine: the host side (run a frame, reset) and the lifecycle bookkeeping.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Object> s_Pending = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        // One frame: Start, Update, coroutines, then the end of the frame.
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            Behaviour[] behaviours = s_Behaviours.ToArray();
            foreach (Behaviour b in behaviours)
            {
                if (b.m_On && !b.m_Started)
                {
                    b.m_Started = true;
                    Call(b, "Start");
                }
            }
            // No colliders here: a left press or release reaches every running behaviour.
            string mouse = Input.GetMouseButtonDown(0) ? "OnMouseDown" : Input.GetMouseButtonUp(0) ? "OnMouseUp" : null;
            foreach (Behaviour b in behaviours)
            {
                if (b.m_On && b.m_Started)
                {
                    if (mouse != null)
                    {
                        Call(b, mouse);
                    }
                    Call(b, "Update");
                }
            }
            Resume(false);
            Resume(true);
            Object[] pending = s_Pending.ToArray();
            s_Pending.Clear();
            foreach (Object o in pending)
            {
                (o as GameObject)?.DestroyNow();
            }
            Input.EndFrame();
        }

        // Destroys every object at once and clears all static state of the stand-in.
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.transform.m_Parent == null)
                {
                    go.DestroyNow();
                }
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Pending.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Input.Clear();
            Resources.Clear();
            Shader.Reset();
            QualitySettings.Reset();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Reset();
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.Ready(endOfFrame))
                {
                    c.Step();
                }
            }
        }

        // Calls the behaviour's own method of that name (any access, no arguments), if it has one;
        // an exception is logged and the frame goes on, like Unity.
        internal static void Call(Behaviour b, string method)
        {
            Type type = b.GetType();
            if (!s_Methods.TryGetValue((type, method), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_Methods[(type, method)] = m;
            }
            try
            {
                m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
    }
}
