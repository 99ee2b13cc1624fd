// Stand-in for UnityEngine's MonoBehaviour (engine stand-in: coroutines and repeating invokes).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Runs the routine at once up to its first yield; null (as Unity) if the object is inactive.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Begin(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = PlayerLoop.FindMethod(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                EngineHost.Print("[error] Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (!m_GameObject.activeInHierarchy)
            {
                return Begin(null, methodName);
            }
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)m.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                PlayerLoop.LogException(e.InnerException ?? e, GetType().Name + "." + methodName);
                return null;
            }
            return Begin(routine, methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!m_GameObject.activeInHierarchy || m_Destroyed)
            {
                EngineHost.Print("[error] Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            if (routine == null)
            {
                return null;
            }
            Coroutine co = new Coroutine(this, routine, methodName);
            PlayerLoop.s_Coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.m_Owner, this))
            {
                routine.m_Done = true;
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in PlayerLoop.s_Coroutines)
            {
                if (ReferenceEquals(co.m_Owner, this) && co.m_MethodName == methodName)
                {
                    co.m_Done = true;
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in PlayerLoop.s_Coroutines)
            {
                if (ReferenceEquals(co.m_Owner, this))
                {
                    co.m_Done = true;
                }
            }
        }

        // Calls methodName after time seconds, then every repeatRate seconds, until CancelInvoke.
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            InvokeEntry e = new InvokeEntry();
            e.m_Owner = this;
            e.m_Method = methodName;
            e.m_Next = PlayerLoop.s_Time + time;
            // Any rate is accepted here, unlike Unity, which throws for a repeat rate of zero or
            // less.
            e.m_Rate = repeatRate;
            PlayerLoop.s_Invokes.Add(e);
        }

        public void CancelInvoke(string methodName)
        {
            foreach (InvokeEntry e in PlayerLoop.s_Invokes)
            {
                if (ReferenceEquals(e.m_Owner, this) && e.m_Method == methodName)
                {
                    e.m_Cancelled = true;
                }
            }
        }
    }

    internal sealed class InvokeEntry
    {
        internal MonoBehaviour m_Owner;
        internal string m_Method;
        internal double m_Next;
        internal float m_Rate;
        internal bool m_Cancelled;
    }
}
