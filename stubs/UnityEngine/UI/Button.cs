// Stand-in for UnityEngine.UI's Button and UnityEngine.Events' UnityEvent (a click calls the methods wired to onClick, as the inspector wires them).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        event Action m_Calls;

        public void AddListener(Action call)
        {
            m_Calls += call;
        }

        public void Invoke()
        {
            if (m_Calls != null)
                m_Calls();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : UIBehaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            onClick.Invoke();
        }
    }
}
