using System.Collections;
using UnityEngine;

/// <summary>
/// Plays CCAnimationData clips on the character's legacy Animation, with their sounds. When a clip
/// that plays once ends, the next idle clip of the scene's ISceneAnimationData follows, unless
/// automatic switching is off.
/// </summary>
public class CCCharacterAnimation : MonoBehaviour
{
    private Animation m_Animation;
    private ISceneAnimationData m_AnimData;
    private bool m_AutoSwitch = true;
    private bool m_SoundEnable = true;
    // Game time at which the current clip ends; never for a looping clip or none.
    private float m_EndTime = float.MaxValue;

    // The body is loaded after this component is added, so the Animation is looked up when needed.
    private Animation CharacterAnimation
    {
        get
        {
            if (m_Animation == null)
            {
                m_Animation = GetComponentInChildren<Animation>();
            }
            return m_Animation;
        }
    }

    void Update()
    {
        if (m_AutoSwitch && Time.time >= m_EndTime)
        {
            SwitchAnimation();
        }
    }

    public void SetAnimationData(ISceneAnimationData data)
    {
        m_AnimData = data;
    }

    public void SetAutoSwithEnable(bool enable)
    {
        m_AutoSwitch = enable;
    }

    public void SetSoundEnable(bool enable)
    {
        m_SoundEnable = enable;
    }

    /// <summary>
    /// Plays the scene's next idle clip; does nothing before SetAnimationData.
    /// </summary>
    public void SwitchAnimation()
    {
        m_EndTime = float.MaxValue;
        if (m_AnimData == null)
            return;
        PlayAnimation(m_AnimData.GetNextAnimData());
    }

    /// <summary>
    /// Plays the scene's reaction to a touch on that part, if it has one.
    /// </summary>
    public void PlayTouch(CharacterPart part)
    {
        if (m_AnimData == null)
            return;
        PlayAnimation(m_AnimData.GetTouchData(part));
    }

    public void PlayAnimation(CCAnimationData data)
    {
        if (data == null)
            return;

        Animation anim = CharacterAnimation;
        if (anim != null)
        {
            anim.Stop();
            anim.wrapMode = data.mWrapMode;
            anim.Play(data.AnimName);
        }
        m_EndTime = data.mWrapMode == WrapMode.Loop ? float.MaxValue : Time.time + GetLength(data);

        if (m_SoundEnable && !string.IsNullOrEmpty(data.Audio))
        {
            CCSound.Play(data.Audio);
        }
    }

    /// <summary>
    /// Plays the clip and ends when it has played once.
    /// </summary>
    public IEnumerator StartPlay(CCAnimationData data)
    {
        PlayAnimation(data);
        yield return new WaitForSeconds(GetLength(data));
    }

    public void Stop()
    {
        m_EndTime = float.MaxValue;
        Animation anim = CharacterAnimation;
        if (anim != null)
        {
            anim.Stop();
        }
    }

    private float GetLength(CCAnimationData data)
    {
        Animation anim = CharacterAnimation;
        return anim != null ? anim.GetClip(data.AnimName).length : 1f;
    }
}
