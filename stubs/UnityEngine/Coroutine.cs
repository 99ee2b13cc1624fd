// Stand-in for UnityEngine's YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame and AsyncOperation (engine stand-in: the coroutine scheduler).
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // Resources.UnloadUnusedAssets' answer: always done.
    public class AsyncOperation : YieldInstruction
    {
    }

    /// <summary>
    /// Unity's Coroutine is an opaque handle that the engine runs; this one holds its own routine
    /// and what it waits for, which Ready checks and Step advances.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;
        // What it waits for: a frame number, a game time, the end of a frame, another coroutine.
        internal int m_ResumeFrame;
        internal double m_WakeTime;
        internal bool m_AtEndOfFrame;
        internal Coroutine m_WaitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_MethodName = methodName;
        }

        internal bool Ready(bool endOfFramePhase)
        {
            if (m_Done || m_AtEndOfFrame != endOfFramePhase || PlayerLoop.s_FrameCount < m_ResumeFrame)
            {
                return false;
            }
            if (m_WaitFor != null && !m_WaitFor.m_Done)
            {
                return false;
            }
            return PlayerLoop.s_Time + 1e-5 >= m_WakeTime;
        }

        // Runs the routine to its next yield and notes what that yield waits for.
        internal void Step()
        {
            bool more;
            try
            {
                more = m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                PlayerLoop.LogException(e, m_Owner.GetType().Name + " coroutine");
                more = false;
            }
            if (!more || m_Done)
            {
                m_Done = true;
                return;
            }
            object yielded = m_Routine.Current;
            m_ResumeFrame = PlayerLoop.s_FrameCount + 1;
            m_WakeTime = 0;
            m_AtEndOfFrame = false;
            m_WaitFor = null;
            if (yielded is WaitForSeconds)
            {
                m_WakeTime = PlayerLoop.s_Time + ((WaitForSeconds)yielded).m_Seconds;
            }
            else if (yielded is WaitForEndOfFrame)
            {
                m_AtEndOfFrame = true;
                if (PlayerLoop.s_InStep && !PlayerLoop.s_EndOfFramePhase)
                {
                    m_ResumeFrame = PlayerLoop.s_FrameCount;
                }
            }
            else if (yielded is Coroutine)
            {
                m_WaitFor = (Coroutine)yielded;
            }
            else if (yielded is IEnumerator)
            {
                m_WaitFor = m_Owner.StartCoroutine((IEnumerator)yielded);
            }
        }
    }
}
