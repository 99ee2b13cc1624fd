using UnityEngine;

namespace TabTale.Zenmenia
{
    /// <summary>
    /// Sparkles over the skinned mesh it is put under (a newly worn dress item); a look only, so
    /// it holds no logic.
    /// </summary>
    public class TallenorSkinnedMeshParticleEffect : MonoBehaviour
    {
    }
}
