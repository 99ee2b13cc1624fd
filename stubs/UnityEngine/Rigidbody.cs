// Stand-in for UnityEngine's Rigidbody, RigidbodyConstraints and Collision (engine stand-in: plain fields, nothing simulated).
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
    }

    // What OnCollisionEnter/Exit receive; the host or a test builds one for the other object.
    public class Collision
    {
        GameObject m_GameObject;

        public Collision(GameObject other)
        {
            m_GameObject = other;
        }

        public GameObject gameObject { get { return m_GameObject; } }
    }
}
