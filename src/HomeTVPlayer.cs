/*
 * Plays a looping video on this object through a MediaPlayerCtrl component, which is added the
 * first time Play or Stop is called.
 */
using UnityEngine;

public class HomeTVPlayer : MonoBehaviour {

	MediaPlayerCtrl m_Media;

	void AddMedia() //开启影音
	{
		// This check keeps repeated calls from adding a second player.
		if(m_Media != null){
			return;
		}
		m_Media = this.gameObject.AddComponent<MediaPlayerCtrl>();
		m_Media.m_bLoop = true; //循环播放
		m_Media.m_bAutoPlay = true; //自动播放
		m_Media.m_bSupportRockchip = true;
		m_Media.m_strFileName = "cocogirl.mp4"; //播放的文件
		m_Media.m_TargetMaterial = this.gameObject; //背景是当前电视背景
		m_Media.m_objResize = this.gameObject;
	}

	public void Play()
	{
		AddMedia();
		m_Media.Play();
	}

	public void Stop()
	{
		AddMedia();
		m_Media.Stop();
	}
}
