// Stand-in for UnityEngine's SerializeField, HideInInspector and RequireComponent attributes (AddComponent honours RequireComponent).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type m_Type;

        /// <summary>
        /// One type only; Unity's also takes two or three.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
            m_Type = requiredComponent;
        }
    }
}
