// Stand-in for the Unity engine: coroutines and what they yield.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Behaviour m_Owner;
        readonly Stack<IEnumerator> m_Routines = new Stack<IEnumerator>();
        object m_Wait;
        int m_Frame;
        float m_WakeTime;
        bool m_Done;

        internal Coroutine(Behaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routines.Push(routine);
        }

        internal static void StopAll(Behaviour owner)
        {
            foreach (Coroutine c in EngineHost.s_Coroutines)
            {
                c.m_Done |= c.m_Owner == owner;
            }
            EngineHost.s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // Runs to the next yield; a yielded IEnumerator runs nested until it ends.
        internal void Step()
        {
            while (!m_Done)
            {
                if (m_Routines.Count == 0)
                {
                    m_Done = true;
                    EngineHost.s_Coroutines.Remove(this);
                    return;
                }
                IEnumerator routine = m_Routines.Peek();
                if (!routine.MoveNext())
                {
                    m_Routines.Pop();
                    continue;
                }
                m_Wait = routine.Current;
                if (m_Wait is IEnumerator nested)
                {
                    m_Routines.Push(nested);
                    continue;
                }
                m_Frame = Time.frameCount;
                if (m_Wait is WaitForSeconds w)
                {
                    m_WakeTime = Time.time + w.m_Seconds;
                }
                return;
            }
        }

        // WaitForEndOfFrame resumes at the end of the frame; anything else in a later frame's
        // update phase, WaitForSeconds once its time has come.
        internal bool Ready(bool endOfFrame)
        {
            if (m_Done || (m_Wait is WaitForEndOfFrame) != endOfFrame)
            {
                return false;
            }
            // Here a yielded Coroutine counts as a plain wait and resumes in the next frame,
            // whereas Unity waits until that coroutine has finished.
            return endOfFrame || (m_Frame < Time.frameCount && !(m_Wait is WaitForSeconds && Time.time < m_WakeTime));
        }
    }
}
