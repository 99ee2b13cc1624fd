// Stand-in for the MediaPlayerCtrl video plug-in: records the settings and logs play/stop.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public string m_strFileName;
    public GameObject m_TargetMaterial;
    public GameObject m_objResize;
    public bool m_bLoop;
    public bool m_bAutoPlay;
    public bool m_bSupportRockchip;

    public void Play()
    {
        Debug.Log("[video] " + m_strFileName + " play");
    }

    public void Stop()
    {
        Debug.Log("[video] " + m_strFileName + " stop");
    }
}
