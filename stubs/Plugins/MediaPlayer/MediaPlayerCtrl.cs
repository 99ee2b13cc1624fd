// Stand-in for the MediaPlayerCtrl video plug-in: records the settings and logs play/stop; a player
// set to autoplay starts by itself, and a play while playing goes on as it is.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public string m_strFileName;
    public GameObject m_TargetMaterial;
    public GameObject m_objResize;
    public bool m_bLoop;
    public bool m_bAutoPlay;
    public bool m_bSupportRockchip;

    private bool m_Playing;

    void Start()
    {
        if (m_bAutoPlay)
            Play();
    }

    public void Play()
    {
        if (m_Playing)
            return;
        m_Playing = true;
        Debug.Log("[video] " + m_strFileName + " play");
    }

    public void Stop()
    {
        m_Playing = false;
        Debug.Log("[video] " + m_strFileName + " stop");
    }
}
