// Stand-in for Unity's native player loop (engine stand-in: lifecycle messages, frames, destroys and scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class PlayerLoop
    {
        /// <summary>
        /// Every frame advances time by this fixed step (scaled by s_TimeScale), unlike Unity,
        /// where the step follows the real time that passed.
        /// </summary>
        internal const double FrameTime = 1.0 / 30.0;

        // Live scene objects in creation order (assets are never here).
        internal static List<GameObject> s_Objects = new List<GameObject>();
        internal static List<Component> s_AwakeQueue = new List<Component>();
        internal static List<Component> s_StartQueue = new List<Component>();
        internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        internal static List<Object> s_PendingDestroy = new List<Object>();
        internal static Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();

        // > 0 while a scene builder or Instantiate runs: Awake/OnEnable wait until it ends.
        internal static int s_DeferDepth;
        // > 0 while a prefab builder runs: new objects are assets.
        internal static int s_AssetDepth;

        internal static int s_FrameCount;
        internal static double s_Time;
        internal static double s_RealTime;
        internal static float s_TimeScale = 1f;
        internal static bool s_InStep;
        internal static bool s_EndOfFramePhase;

        internal static string s_PendingScene;
        internal static bool s_Loading;
        internal static string s_LoadedLevel = "";

        static Dictionary<Type, Dictionary<string, MethodInfo>> s_Messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // The most derived parameterless instance method of that name (any access), or null.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!s_Messages.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                s_Messages[type] = byName;
            }
            MethodInfo found;
            if (byName.TryGetValue(name, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null)
                {
                    break;
                }
            }
            byName[name] = found;
            return found;
        }

        // Calls the named message on the component as Unity does; an exception is printed and the game goes on.
        internal static object Call(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e, c.GetType().Name + "." + name);
            }
            return null;
        }

        internal static void LogException(Exception e, string where)
        {
            string at = "";
            if (e.StackTrace != null)
            {
                at = " " + e.StackTrace.Split('\n')[0].Trim();
            }
            EngineHost.Print("[exception] " + e.GetType().Name + ": " + e.Message + " (in " + where + ")" + at);
        }

        static bool IsEnabled(Component c)
        {
            Behaviour b = c as Behaviour;
            return (object)b == null || b.m_Enabled;
        }

        // The component's object is (or became) active: Awake once, then OnEnable, then Start is due.
        internal static void Activate(Component c)
        {
            GameObject go = c.m_GameObject;
            if ((object)go == null || go.m_IsAsset || c.m_Destroyed || c is Transform || !go.activeInHierarchy)
            {
                return;
            }
            if (s_DeferDepth > 0)
            {
                if (!c.m_AwakeQueued)
                {
                    c.m_AwakeQueued = true;
                    s_AwakeQueue.Add(c);
                }
                return;
            }
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Call(c, "Awake");
                if (c.m_Destroyed || !go.activeInHierarchy)
                {
                    return;
                }
            }
            if (!c.m_Live && IsEnabled(c))
            {
                c.m_Live = true;
                Call(c, "OnEnable");
            }
            if (c.m_Live && !c.m_Started && !c.m_StartQueued)
            {
                c.m_StartQueued = true;
                s_StartQueue.Add(c);
            }
        }

        internal static void Deactivate(Component c)
        {
            if (c.m_Live)
            {
                c.m_Live = false;
                Call(c, "OnDisable");
            }
        }

        // Runs the Awake/OnEnable calls that waited for a scene builder or an Instantiate to finish.
        internal static void FlushAwake()
        {
            while (s_DeferDepth == 0 && s_AwakeQueue.Count > 0)
            {
                Component[] list = s_AwakeQueue.ToArray();
                s_AwakeQueue.Clear();
                foreach (Component c in list)
                {
                    c.m_AwakeQueued = false;
                    Activate(c);
                }
            }
        }

        // go's activeInHierarchy changed: walk it and its children that are active themselves.
        internal static void SetTreeActive(GameObject go, bool active)
        {
            if (go.m_IsAsset || go.m_Destroyed)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (active)
                {
                    Activate(c);
                }
                else
                {
                    Deactivate(c);
                    StopRoutines(c);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf)
                {
                    SetTreeActive(child.m_GameObject, active);
                }
            }
        }

        internal static void StopRoutines(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                mb.StopAllCoroutines();
            }
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
            {
                Collect(child.m_GameObject, into);
            }
        }

        // Destroys at once: OnDisable and OnDestroy, then the object and its children are gone.
        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.m_Destroyed)
            {
                return;
            }
            GameObject go = o as GameObject;
            if ((object)go != null)
            {
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                if (!go.m_IsAsset)
                {
                    foreach (GameObject g in tree)
                    {
                        foreach (Component c in g.m_Components.ToArray())
                        {
                            Deactivate(c);
                            StopRoutines(c);
                        }
                    }
                    foreach (GameObject g in tree)
                    {
                        foreach (Component c in g.m_Components.ToArray())
                        {
                            if (c.m_Awoken && !c.m_Destroyed)
                            {
                                Call(c, "OnDestroy");
                            }
                        }
                    }
                }
                Transform parent = go.m_Transform.m_Parent;
                if ((object)parent != null)
                {
                    parent.m_Children.Remove(go.m_Transform);
                    go.m_Transform.m_Parent = null;
                }
                foreach (GameObject g in tree)
                {
                    g.m_Destroyed = true;
                    foreach (Component c in g.m_Components)
                    {
                        c.m_Destroyed = true;
                    }
                    s_Objects.Remove(g);
                }
                return;
            }
            Component comp = o as Component;
            if ((object)comp != null)
            {
                // Destroying a Transform is silently ignored here, while Unity logs an error that
                // a Transform cannot be destroyed.
                if (comp is Transform)
                {
                    return;
                }
                Deactivate(comp);
                StopRoutines(comp);
                if (comp.m_Awoken)
                {
                    Call(comp, "OnDestroy");
                }
                comp.m_Destroyed = true;
                comp.m_GameObject.m_Components.Remove(comp);
                return;
            }
            o.m_Destroyed = true;
        }

        internal static List<GameObject> Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in s_Objects)
            {
                if (!go.m_Destroyed && (object)go.m_Transform.m_Parent == null)
                {
                    roots.Add(go);
                }
            }
            return roots;
        }

        static void RunStarts()
        {
            while (s_StartQueue.Count > 0)
            {
                Component[] list = s_StartQueue.ToArray();
                s_StartQueue.Clear();
                foreach (Component c in list)
                {
                    c.m_StartQueued = false;
                    if (c.m_Destroyed || c.m_Started || !c.m_Live || !c.m_GameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    c.m_Started = true;
                    IEnumerator routine = Call(c, "Start") as IEnumerator;
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (routine != null && (object)mb != null)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
        }

        // Update or LateUpdate on every started, enabled component of an active object.
        static void RunMessage(string name)
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c.m_Live && c.m_Started && !c.m_Destroyed && FindMethod(c.GetType(), name) != null)
                    {
                        Call(c, name);
                    }
                }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.Ready(endOfFrame))
                {
                    co.Step();
                }
            }
            s_Coroutines.RemoveAll(co => co.m_Done);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.m_Owner.m_Destroyed)
                {
                    e.m_Cancelled = true;
                    continue;
                }
                if (!e.m_Owner.m_GameObject.activeInHierarchy)
                {
                    continue;
                }
                while (!e.m_Cancelled && s_Time + 1e-5 >= e.m_Next)
                {
                    MethodInfo m = FindMethod(e.m_Owner.GetType(), e.m_Method);
                    if (m == null)
                    {
                        EngineHost.Print("[error] Trying to Invoke method: " + e.m_Owner.GetType().Name + "." + e.m_Method + " couldn't be called.");
                        e.m_Cancelled = true;
                        break;
                    }
                    Call(e.m_Owner, e.m_Method);
                    if (e.m_Rate <= 0f)
                    {
                        e.m_Cancelled = true;
                        break;
                    }
                    e.m_Next += e.m_Rate;
                }
            }
            s_Invokes.RemoveAll(e => e.m_Cancelled);
        }

        static void RunDestroys()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object[] list = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in list)
                {
                    DestroyNow(o);
                }
            }
        }

        static void LoadPendingScene()
        {
            string name = s_PendingScene;
            s_PendingScene = null;
            s_Loading = true;
            foreach (GameObject root in Roots())
            {
                if (!root.m_DontDestroy)
                {
                    DestroyNow(root);
                }
            }
            s_LoadedLevel = name;
            Action build;
            if (s_Scenes.TryGetValue(name, out build))
            {
                EngineHost.Print("[scene] " + name);
                s_DeferDepth++;
                try
                {
                    build();
                }
                catch (Exception e)
                {
                    LogException(e, "scene builder " + name);
                }
                finally
                {
                    s_DeferDepth--;
                }
                FlushAwake();
            }
            else
            {
                EngineHost.Print("[scene] " + name + " (no builder)");
            }
            s_Loading = false;
        }

        internal static void Step()
        {
            s_InStep = true;
            s_EndOfFramePhase = false;
            s_FrameCount++;
            s_Time += FrameTime * s_TimeScale;
            s_RealTime += FrameTime;
            try
            {
                // The frame never calls FixedUpdate, unlike Unity, whose loop runs FixedUpdate on
                // a fixed timestep before Update.
                RunStarts();
                RunMessage("Update");
                RunCoroutines(false);
                RunMessage("LateUpdate");
                Contacts.Step();
                RunInvokes();
                // Objects destroyed in the updates are gone before rendering, so before the
                // end-of-frame coroutines; those destroyed by the coroutines go after them.
                RunDestroys();
                s_EndOfFramePhase = true;
                RunCoroutines(true);
                RunDestroys();
                if (s_PendingScene != null)
                {
                    LoadPendingScene();
                }
            }
            finally
            {
                s_InStep = false;
                s_EndOfFramePhase = false;
            }
        }

        internal static void Reset()
        {
            foreach (GameObject root in Roots())
            {
                DestroyNow(root);
            }
            s_Objects.Clear();
            s_AwakeQueue.Clear();
            s_StartQueue.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_PendingDestroy.Clear();
            Contacts.Reset();
            s_Scenes.Clear();
            s_DeferDepth = 0;
            s_AssetDepth = 0;
            s_FrameCount = 0;
            s_Time = 0;
            s_RealTime = 0;
            s_TimeScale = 1f;
            s_PendingScene = null;
            s_Loading = false;
            s_LoadedLevel = "";
        }
    }
}
