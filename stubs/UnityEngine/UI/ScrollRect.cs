// Stand-in for UnityEngine.UI's ScrollRect (engine stand-in: only enabled is used, through Behaviour).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
    }
}
