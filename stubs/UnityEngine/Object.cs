// Stand-in for UnityEngine's Object (engine stand-in: names, destroyed objects equal null, Instantiate copies, Destroy, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextID;

        internal string m_Name = "";
        internal int m_InstanceID;
        internal bool m_Destroyed;
        internal bool m_IsAsset;

        public string name
        {
            get
            {
                Component c = this as Component;
                return (object)c != null && (object)c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name;
            }
            set
            {
                Component c = this as Component;
                if ((object)c != null && (object)c.m_GameObject != null)
                {
                    c.m_GameObject.m_Name = value;
                }
                else
                {
                    m_Name = value;
                }
            }
        }

        public int GetInstanceID()
        {
            // The ID is assigned the first time it is asked for, so the numbers follow the order
            // of calls, not of creation, unlike Unity, which assigns IDs when objects are created.
            if (m_InstanceID == 0)
            {
                m_InstanceID = ++s_NextID;
            }
            return m_InstanceID;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        static bool IsNull(Object o)
        {
            return (object)o == null || o.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        // Destroy takes effect at the end of the frame; assets can't be destroyed (as Unity).
        public static void Destroy(Object obj)
        {
            if (IsNull(obj) || obj.m_IsAsset || PlayerLoop.s_PendingDestroy.Contains(obj))
            {
                return;
            }
            PlayerLoop.s_PendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj) || obj.m_IsAsset)
            {
                return;
            }
            PlayerLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            Component c = target as Component;
            GameObject go = (object)c != null ? c.m_GameObject : target as GameObject;
            if ((object)go != null)
            {
                // Any object's GameObject is flagged here, unlike Unity, which applies this only
                // to root objects and warns for a child.
                go.m_DontDestroy = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            List<Object> found = FindAll(type, true);
            return found.Count > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<Object> found = FindAll(typeof(T), false);
            T[] result = new T[found.Count];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (T)found[i];
            }
            return result;
        }

        // Active scene objects (and their components) of that type; never assets or inactive objects.
        static List<Object> FindAll(Type type, bool first)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in PlayerLoop.s_Objects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.m_Components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
                if (first && found.Count > 0)
                {
                    break;
                }
            }
            return found;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, true, position, rotation);
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, null, true, position, rotation);
        }

        // A new object of that type: its parameterless constructor (any access) if it has one.
        internal static Object NewInstance(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? (Object)ctor.Invoke(null) : (Object)RuntimeHelpers.GetUninitializedObject(type);
        }

        static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Component sourceComponent = original as Component;
            GameObject source = (object)sourceComponent != null ? sourceComponent.m_GameObject : original as GameObject;
            if ((object)source == null)
            {
                Object copy = NewInstance(original.GetType());
                CopyFields(original, copy, null);
                copy.m_Name = original.m_Name + "(Clone)";
                copy.m_IsAsset = PlayerLoop.s_AssetDepth > 0;
                return copy;
            }
            Object result;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            PlayerLoop.s_DeferDepth++;
            try
            {
                GameObject root = CopyTree(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component)
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
                root.m_Name = source.m_Name + "(Clone)";
                if ((object)parent != null)
                {
                    root.m_Transform.SetParent(parent, false);
                }
                if (placed)
                {
                    root.m_Transform.position = position;
                    root.m_Transform.rotation = rotation;
                }
                result = (object)sourceComponent != null ? map[sourceComponent] : root;
            }
            finally
            {
                PlayerLoop.s_DeferDepth--;
            }
            PlayerLoop.FlushAwake();
            return result;
        }

        // The objects and components of the tree, without their fields yet.
        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.m_Name, source.m_Transform.GetType(), source.m_ActiveSelf);
            go.m_Tag = source.m_Tag;
            go.m_Layer = source.m_Layer;
            map[source] = go;
            Transform from = source.m_Transform;
            Transform to = go.m_Transform;
            map[from] = to;
            to.m_LocalPosition = from.m_LocalPosition;
            to.m_LocalRotation = from.m_LocalRotation;
            to.m_LocalScale = from.m_LocalScale;
            foreach (Component c in source.m_Components)
            {
                if (!(c is Transform))
                {
                    map[c] = go.AddComponentUnchecked(c.GetType());
                }
            }
            foreach (Transform child in from.m_Children)
            {
                GameObject childCopy = CopyTree(child.m_GameObject, map);
                childCopy.m_Transform.m_Parent = to;
                to.m_Children.Add(childCopy.m_Transform);
            }
            return go;
        }

        // Every instance field below Object/Component (Transform's own and MonoBehaviour's engine state
        // excepted; [NonSerialized] skipped, as Unity), with references into the copied tree remapped.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour) || t == typeof(Transform))
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unlike Unity, which copies only public fields and fields marked
                    // [SerializeField], every field not marked [NonSerialized] is copied here,
                    // private ones included.
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                return null;
            }
            Object o = value as Object;
            if ((object)o != null)
            {
                Object copy;
                return map != null && map.TryGetValue(o, out copy) ? copy : value;
            }
            Array array = value as Array;
            if (array != null && array.Rank == 1)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                // The dictionary is copied with its entries left as they are, unlike Unity, which
                // does not copy dictionaries at all when it instantiates.
                return Activator.CreateInstance(type, value);
            }
            // Instances of other classes, including [Serializable] ones, are shared by the
            // original and the clone here, unlike Unity, which copies serializable class instances
            // by value.
            return value;
        }
    }
}
