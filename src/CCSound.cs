/*
 * Static front for game audio that turns enum values into resource names through GameAudioData and
 * hands them to a SoundManager fetched on first use. Background music goes to the Music layer and
 * effects go to the Main layer. SetSoundEnable mutes or unmutes every layer and records the choice
 * in a static flag. The older GameObject overloads skip SoundManager: they load clips from
 * Resources under "Sounds/" and play them on the object's own AudioSource, and they are the only
 * play path that checks the flag.
 */
using UnityEngine;
using workspace.data.local;
using System.Collections.Generic;
using TabTale;

public class CCSound
{
    private static bool m_SoundEnable = true;

    public SoundManager m_SoundManager;
    static CCSound _this;

    /// <summary>
    /// The SoundManager is looked up only when the instance is first created and then kept. If it
    /// was null at that moment, it is not looked up again.
    /// </summary>
    private static CCSound Instance
    {
        get
        {
            if (_this == null)
            {
                _this = new CCSound();
                _this.m_SoundManager = CCTool.GetInstance<SoundManager>();
            }
            return _this;
        }
    }

    public static void PlayBgMusic(GameSceneID ID)
    {
        PlayBgMusic(GameAudioData.Instance.GetBgName(ID));
    }

    public static void PlayBgMusic(GameAudioType Type)
    {
        PlayBgMusic(GameAudioData.Instance.GetAudioName(Type));
    }

    public static void PlayBgMusic(string musicName)
    {
        // Stopping the Music layer before playing leaves only the new track running.
        Instance.m_SoundManager.StopSoundLayer(SoundLayer.Music);
        List<string> soundList = new List<string>();
        soundList.Add(musicName);

        Instance.m_SoundManager.PlaySound(soundList, SoundLayer.Music, true);
    }

    public static void StopBgMusic()
    {
        Instance.m_SoundManager.StopSoundLayer(SoundLayer.Music);
    }



    public static void Play(GameAudioType Type)
    {
        Play(GameAudioData.Instance.GetAudioName(Type));
    }

    /// <summary>
    /// Unlike the legacy Play, an unmapped type is not filtered out here, so an empty name is
    /// passed on to SoundManager.
    /// </summary>
    public static void PlayTimedSound( GameAudioType Type , float timeToPlay)
    {
        string audioName = GameAudioData.Instance.GetAudioName(Type);

        List<string> soundList = new List<string>();
        soundList.Add(audioName);

        Instance.m_SoundManager.PlayTimedSound(soundList, SoundLayer.Main, timeToPlay);
    }

    /// <summary>
    /// Neither the enable flag nor an empty name is checked here; muting relies on SetSoundEnable
    /// having muted the layers.
    /// </summary>
    public static void Play(string musicName)
    {
        List<string> soundList = new List<string>();
        soundList.Add(musicName);

        Instance.m_SoundManager.PlaySound(soundList, SoundLayer.Main, false);
    }

    public static void SetSoundEnable(bool enable)
    {
        // The getter always creates an instance, so this guard returns only when no SoundManager
        // was obtained. In that case m_SoundEnable keeps its old value.
        if (Instance == null || Instance.m_SoundManager == null)
        {
            return;
        }

        if (enable)
            Instance.m_SoundManager.UnMuteAllLayers();
        else
            Instance.m_SoundManager.MuteAllLayers();

        m_SoundEnable = enable;
    }

    public static bool GetSoundEnable()
    {
        return m_SoundEnable;
    }

    #region 旧的方法

    public static void Play(GameObject pGameObject, GameAudioType pTargetType, bool pIsLoop = false)
    {
        Play(pGameObject, GameAudioData.Instance.GetAudioName(pTargetType), pIsLoop);
    }

    public static void Play(GameObject pGameObject, string pAudioName, bool pIsLoop = false)
    {
        // GetAudioName returns an empty string for unmapped types, so those calls play nothing.
        if (pAudioName == string.Empty)
        {
            return;
        }

        // 如果没有开启声音，则退出
        if (!GetSoundEnable())
        {
            return;
        }

        // For example, the name "1.01" is loaded as Resources path "Sounds/1.01".
        pAudioName = "Sounds/" + pAudioName;

        // 播放声音
        AudioSource source = pGameObject.GetComponent<AudioSource>();
        // The first call on an object adds an AudioSource, and it stays even if the clip then
        // fails to load.
        if (source == null)
        {
            source = pGameObject.AddComponent<AudioSource>();
        }

        // 加载声音文件
        AudioClip clip = Resources.Load(pAudioName, typeof(AudioClip)) as AudioClip;
        if (clip == null)
        {
            return;
        }

        if (source.clip != null && source.clip.name == clip.name)
        {
            // A clip of the same name that is already looping is left running untouched.
            if (source.loop == true)
            {
                return;
            }
            else
            {
                if (source.loop)
                {
                    source.loop = false;
                }
                else
                {
                    source.loop = true;
                    if (!source.isPlaying)
                    {
                        source.Play();
                    }
                }
            }
        }

        // 释放掉原有的资源
        if (source.clip != null)
        {
            // The previous clip is unloaded before the new one is assigned.
            Resources.UnloadAsset(source.clip);
            source.clip = null;
        }

        // 播放声音
        source.loop = pIsLoop;
        source.clip = clip;

        source.Play();
    }

    /// <summary>
    /// Clears the clip without unloading it and does nothing when the object has no AudioSource.
    /// </summary>
    public static void Stop(GameObject pGameObject)
    {
        AudioSource source = pGameObject.GetComponent<AudioSource>();

        if (source != null)
        {
            source.clip = null;
        }
    }

    #endregion
}
