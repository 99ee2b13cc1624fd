// Stand-in for UnityEngine's Behaviour (engine stand-in: enabled, with OnEnable/OnDisable as Unity).
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Behaviour, this stub has no isActiveAndEnabled.
    /// </summary>
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (value)
                {
                    PlayerLoop.Activate(this);
                }
                else
                {
                    PlayerLoop.Deactivate(this);
                }
            }
        }
    }
}
