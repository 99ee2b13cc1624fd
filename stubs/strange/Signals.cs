// Stand-in for StrangeIoC's signals: typed listeners, one-shot listeners and an untyped hook for the command binder.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.api
{
    /// <summary>
    /// This interface and BaseSignal take untyped listeners only for every dispatch, whereas
    /// StrangeIoC's IBaseSignal and BaseSignal also offer AddOnce for them.
    /// </summary>
    public interface IBaseSignal
    {
        void Dispatch(object[] args);
        void AddListener(Action<IBaseSignal, object[]> callback);
        void RemoveListener(Action<IBaseSignal, object[]> callback);
        List<Type> GetTypes();
    }
}

namespace strange.extensions.signal.impl
{
    using strange.extensions.signal.api;

    /// <summary>
    /// Keeps listeners in order, once each; Dispatch calls a copy, so a listener may remove itself.
    /// </summary>
    internal class ListenerList<D> where D : Delegate
    {
        List<D> m_Listeners = new List<D>();
        List<D> m_OnceListeners = new List<D>();

        public void Add(D callback)
        {
            if (callback != null && !m_Listeners.Contains(callback))
                m_Listeners.Add(callback);
        }

        public void AddOnce(D callback)
        {
            if (callback != null && !m_OnceListeners.Contains(callback))
                m_OnceListeners.Add(callback);
        }

        public void Remove(D callback)
        {
            m_Listeners.Remove(callback);
            m_OnceListeners.Remove(callback);
        }

        public void Invoke(Action<D> call)
        {
            D[] listeners = m_Listeners.ToArray();
            D[] once = m_OnceListeners.ToArray();
            m_OnceListeners.Clear();
            foreach (D d in listeners)
                call(d);
            foreach (D d in once)
                call(d);
        }
    }

    public class BaseSignal : IBaseSignal
    {
        ListenerList<Action<IBaseSignal, object[]>> m_BaseListeners = new ListenerList<Action<IBaseSignal, object[]>>();

        public void Dispatch(object[] args)
        {
            m_BaseListeners.Invoke(l => l(this, args));
        }

        public void AddListener(Action<IBaseSignal, object[]> callback)
        {
            m_BaseListeners.Add(callback);
        }

        public void RemoveListener(Action<IBaseSignal, object[]> callback)
        {
            m_BaseListeners.Remove(callback);
        }

        public virtual List<Type> GetTypes()
        {
            return new List<Type>();
        }
    }

    public class Signal : BaseSignal
    {
        ListenerList<Action> m_Listeners = new ListenerList<Action>();

        public void AddListener(Action callback) { m_Listeners.Add(callback); }
        public void AddOnce(Action callback) { m_Listeners.AddOnce(callback); }
        public void RemoveListener(Action callback) { m_Listeners.Remove(callback); }

        public void Dispatch()
        {
            m_Listeners.Invoke(l => l());
            base.Dispatch(new object[0]);
        }
    }

    public class Signal<T> : BaseSignal
    {
        ListenerList<Action<T>> m_Listeners = new ListenerList<Action<T>>();

        public void AddListener(Action<T> callback) { m_Listeners.Add(callback); }
        public void AddOnce(Action<T> callback) { m_Listeners.AddOnce(callback); }
        public void RemoveListener(Action<T> callback) { m_Listeners.Remove(callback); }

        public void Dispatch(T type1)
        {
            m_Listeners.Invoke(l => l(type1));
            base.Dispatch(new object[] { type1 });
        }

        public override List<Type> GetTypes()
        {
            return new List<Type> { typeof(T) };
        }
    }

    public class Signal<T, U> : BaseSignal
    {
        ListenerList<Action<T, U>> m_Listeners = new ListenerList<Action<T, U>>();

        public void AddListener(Action<T, U> callback) { m_Listeners.Add(callback); }
        public void AddOnce(Action<T, U> callback) { m_Listeners.AddOnce(callback); }
        public void RemoveListener(Action<T, U> callback) { m_Listeners.Remove(callback); }

        public void Dispatch(T type1, U type2)
        {
            m_Listeners.Invoke(l => l(type1, type2));
            base.Dispatch(new object[] { type1, type2 });
        }

        public override List<Type> GetTypes()
        {
            return new List<Type> { typeof(T), typeof(U) };
        }
    }
}
