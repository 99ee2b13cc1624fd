// Stand-in for the contact reports of Unity's physics step (engine stand-in: overlapping collider bounds, nothing simulated).
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Contacts
    {
        // The pairs that touched at the last step, each with its moving (non-kinematic) side first.
        static List<KeyValuePair<Collider, Collider>> s_Touching = new List<KeyValuePair<Collider, Collider>>();

        /// As Unity, a pair touches when a collider on a non-kinematic rigidbody overlaps another
        /// collider (neither a trigger): OnCollisionEnter when it starts, OnCollisionExit when it ends.
        internal static void Step()
        {
            List<KeyValuePair<Collider, Collider>> now = new List<KeyValuePair<Collider, Collider>>();
            Collider[] all = Object.FindObjectsOfType<Collider>();
            foreach (Collider a in all)
            {
                Rigidbody body = a.GetComponent<Rigidbody>();
                // Trigger colliders are skipped and get no OnTriggerEnter or OnTriggerExit, which
                // Unity sends for trigger overlaps.
                if ((object)body == null || body.isKinematic || !a.IsLive || a.isTrigger)
                {
                    continue;
                }
                foreach (Collider b in all)
                {
                    if (b != a && b.IsLive && !b.isTrigger && Overlap(a.bounds, b.bounds) && !Has(now, b, a))
                    {
                        now.Add(new KeyValuePair<Collider, Collider>(a, b));
                    }
                }
            }
            // Pairs that stay touching get no OnCollisionStay here, while Unity sends it every
            // physics step.
            foreach (KeyValuePair<Collider, Collider> pair in now)
            {
                if (!Has(s_Touching, pair.Key, pair.Value) && !Has(s_Touching, pair.Value, pair.Key))
                {
                    Send(pair, "OnCollisionEnter");
                }
            }
            foreach (KeyValuePair<Collider, Collider> pair in s_Touching)
            {
                if (!Has(now, pair.Key, pair.Value) && !Has(now, pair.Value, pair.Key))
                {
                    Send(pair, "OnCollisionExit");
                }
            }
            s_Touching = now;
        }

        internal static void Reset()
        {
            s_Touching.Clear();
        }

        static bool Has(List<KeyValuePair<Collider, Collider>> pairs, Collider a, Collider b)
        {
            return pairs.Exists(p => (object)p.Key == a && (object)p.Value == b);
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
        }

        // Both sides hear of it; a side that was destroyed meanwhile does not.
        static void Send(KeyValuePair<Collider, Collider> pair, string message)
        {
            Tell(pair.Key, pair.Value, message);
            Tell(pair.Value, pair.Key, message);
        }

        static void Tell(Collider self, Collider other, string message)
        {
            if (self == null || other == null)
            {
                return;
            }
            Collision collision = new Collision(other.gameObject);
            foreach (MonoBehaviour mb in self.GetComponents<MonoBehaviour>())
            {
                for (System.Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    // Only handlers taking a Collision are found; Unity also calls these messages
                    // when they are declared without a parameter.
                    MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, new[] { typeof(Collision) }, null);
                    if (m != null)
                    {
                        try
                        {
                            m.Invoke(mb, new object[] { collision });
                        }
                        catch (TargetInvocationException e)
                        {
                            PlayerLoop.LogException(e.InnerException ?? e, mb.GetType().Name + "." + message);
                        }
                        break;
                    }
                }
            }
        }
    }
}
