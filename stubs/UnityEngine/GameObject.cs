// Stand-in for UnityEngine's GameObject (engine stand-in: components, active state, tags, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal Transform m_Transform;
        internal List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal string m_Tag = "Untagged";
        internal int m_Layer;
        internal bool m_DontDestroy;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, typeof(Transform), true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, typeof(Transform), true)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, Type transformType, bool active)
        {
            m_Name = name;
            m_ActiveSelf = active;
            m_IsAsset = PlayerLoop.s_AssetDepth > 0;
            m_Transform = (Transform)NewInstance(transformType);
            m_Transform.m_GameObject = this;
            m_Transform.m_IsAsset = m_IsAsset;
            m_Components.Add(m_Transform);
            if (!m_IsAsset)
            {
                PlayerLoop.s_Objects.Add(this);
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted here, unlike Unity, which throws when the tag is not defined
            // in the project's tag list.
            set { m_Tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        public int layer
        {
            get { return m_Layer; }
            // Any int is stored here, unlike Unity, which reports an error for a layer outside 0
            // to 31 and keeps the old layer.
            set { m_Layer = value; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = m_Transform.m_Parent;
                return m_ActiveSelf && ((object)parent == null || parent.m_GameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy)
            {
                PlayerLoop.SetTreeActive(this, !was);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Adds the components that [RequireComponent] asks for first; a Transform type replaces the Transform.
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if ((object)GetComponent(require.m_Type) == null)
                {
                    AddComponent(require.m_Type);
                }
            }
            return AddComponentUnchecked(componentType);
        }

        internal Component AddComponentUnchecked(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return componentType.IsInstanceOfType(m_Transform) ? m_Transform : ReplaceTransform(componentType);
            }
            Component c = (Component)NewInstance(componentType);
            c.m_GameObject = this;
            c.m_IsAsset = m_IsAsset;
            m_Components.Add(c);
            PlayerLoop.Activate(c);
            return c;
        }

        // e.g. AddComponent<RectTransform>(): the new transform takes the old one's place, values and children.
        Transform ReplaceTransform(Type type)
        {
            Transform old = m_Transform;
            Transform t = (Transform)NewInstance(type);
            t.m_GameObject = this;
            t.m_IsAsset = m_IsAsset;
            t.m_LocalPosition = old.m_LocalPosition;
            t.m_LocalRotation = old.m_LocalRotation;
            t.m_LocalScale = old.m_LocalScale;
            t.m_Parent = old.m_Parent;
            if ((object)old.m_Parent != null)
            {
                List<Transform> siblings = old.m_Parent.m_Children;
                siblings[siblings.IndexOf(old)] = t;
            }
            t.m_Children = old.m_Children;
            foreach (Transform child in t.m_Children)
            {
                child.m_Parent = t;
            }
            m_Components[m_Components.IndexOf(old)] = t;
            m_Transform = t;
            old.m_Destroyed = true;
            return t;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            List<Component> found = new List<Component>();
            foreach (Component c in m_Components)
            {
                if (c is T)
                {
                    found.Add(c);
                }
            }
            return ToArray<T>(found);
        }

        // Depth first from this object; objects that are not active in the hierarchy only if includeInactive.
        internal void CollectInChildren(Type type, bool includeInactive, bool firstOnly, List<Component> found)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c))
                {
                    found.Add(c);
                    if (firstOnly)
                    {
                        return;
                    }
                }
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                child.m_GameObject.CollectInChildren(type, includeInactive, firstOnly, found);
                if (firstOnly && found.Count > 0)
                {
                    return;
                }
            }
        }

        internal static T[] ToArray<T>(List<Component> found)
        {
            T[] result = new T[found.Count];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (T)(object)found[i];
            }
            return result;
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(type, includeInactive, true, found);
            return found.Count > 0 ? found[0] : null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(type, includeInactive, false, found);
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(typeof(T), includeInactive, false, found);
            return ToArray<T>(found);
        }

        // This object or the nearest parent (active ones only, as Unity) that has one.
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
            {
                if (t.m_GameObject.activeInHierarchy)
                {
                    Component c = t.m_GameObject.GetComponent(type);
                    if ((object)c != null)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        // This object's and its parents' components, nearest first.
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            List<Component> found = new List<Component>();
            for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
            {
                if (includeInactive || t.m_GameObject.activeInHierarchy)
                {
                    foreach (Component c in t.m_GameObject.m_Components)
                    {
                        if (c is T)
                        {
                            found.Add(c);
                        }
                    }
                }
            }
            return ToArray<T>(found);
        }

        // The first active scene object with that name; a name with '/' is a path from a root.
        public static GameObject Find(string name)
        {
            if (name.IndexOf('/') >= 0)
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in PlayerLoop.Roots())
                {
                    if (root.m_Name != rootName || !root.m_ActiveSelf)
                    {
                        continue;
                    }
                    Transform t = slash < 0 ? root.m_Transform : root.m_Transform.Find(path.Substring(slash + 1));
                    if ((object)t != null && t.m_GameObject.activeInHierarchy)
                    {
                        return t.m_GameObject;
                    }
                }
                return null;
            }
            foreach (GameObject go in PlayerLoop.s_Objects)
            {
                if (!go.m_Destroyed && go.m_Name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, and a null result from
        /// FindWithTag, unlike Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in PlayerLoop.s_Objects)
            {
                if (!go.m_Destroyed && go.m_Tag == tag && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }
}
