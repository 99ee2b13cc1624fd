/*
 * Supplies the sing scene's character animations, switching among idle, listen and say sets.
 * setSingAnimType picks which list GetNextAnimData draws a random clip from. PlayListen, PlaySay
 * and PlayEnd move the character through listen, say and idle in that order, and PlayEnd reads the
 * SayAnim that PlaySay last chose. All clips come from the GameData singleton, which Init reads
 * once.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using TabTale;

/// <summary>
/// Groups the clips played before, during and after a say; start or end may be null, and PlaySay
/// and PlayEnd then skip that step.
/// </summary>
public class SayAnim
{
	public CCAnimationData start;
	public CCAnimationData loop;
	public CCAnimationData end;

	public SayAnim(CCAnimationData pStart, CCAnimationData pLoop, CCAnimationData pEnd)
	{
		start = pStart;
		loop = pLoop;
		end = pEnd;
	}
}

public class GameSingAnimationData:ISceneAnimationData
{
	
	private List<CCAnimationData> m_basicData;
	private List<CCAnimationData> m_basicData_Listen;
	private List<CCAnimationData> m_basicData_Idle;

	private AnimType mAnimType;
	
	SayAnim[] SayAnimArr; 
	SayAnim curSayAnim;
	TabTale.Zenmenia.GameData data;
	
	public GameSingAnimationData()
	{
		Init();
	}
	
	private void Init()
	{
		mAnimType = AnimType.Idle;
		data = TabTale.Zenmenia.GameData.Instance;
		m_basicData_Listen = new List<CCAnimationData>()
		{
			data.CA_Sing_Listen_Loop
		};
		m_basicData_Idle = new List<CCAnimationData>()
		{
			data.CA_Basic_Standby_01

		};
		m_basicData = m_basicData_Idle;
		SayAnimArr = new SayAnim[]{
			new SayAnim(null, data.CA_Sing_01,null),
			new SayAnim(null, data.CA_Sing_03_loop, data.CA_Sing_03_end),
		};
	}
	
	#region ISceneAnimationData implementation

	public AnimType setSingAnimType
	{
		set{
			mAnimType = value;
			if(mAnimType == AnimType.Listen){
				m_basicData = m_basicData_Listen;
			}else if(mAnimType == AnimType.Say){
				// Unity's integer Random.Range excludes its upper bound, so with two entries this
				// yields index 0 or 1 with equal odds.
				curSayAnim = SayAnimArr[Random.Range(0, SayAnimArr.Length)];
				m_basicData = new List<CCAnimationData>()
				{
					curSayAnim.loop
				};
			}else{
				m_basicData = m_basicData_Idle;
			}
		}
	}
	
	public void PlayListen(CCCharacterAnimation pAnim)
	{
		setSingAnimType = AnimType.Listen;
		pAnim.PlayAnimation(TabTale.Zenmenia.GameData.Instance.CA_Sing_Listen_Start);
	}
	
	public IEnumerator PlaySay(CCCharacterAnimation pAnim)
	{
		// Auto-switching is off while the listen-end clip plays through StartPlay, and comes back
		// on only after the say animation is set.
		pAnim.SetAutoSwithEnable(false);
		yield return GameMainController.Instance.StartCoroutine(pAnim.StartPlay(TabTale.Zenmenia.GameData.Instance.CA_Sing_Listen_End));
		setSingAnimType = AnimType.Say;
		// Both entries of SayAnimArr have a null start, so this always takes the SwitchAnimation
		// branch, with m_basicData already holding only the chosen loop.
		if(curSayAnim.start != null){
			pAnim.PlayAnimation(curSayAnim.start);
		}else{
			pAnim.SwitchAnimation();
		}
		pAnim.SetAutoSwithEnable(true);
	}
	
	public IEnumerator PlayEnd(CCCharacterAnimation pAnim)
	{
		pAnim.SetAutoSwithEnable(false);
		if(curSayAnim.end != null){
			yield return GameMainController.Instance.StartCoroutine(pAnim.StartPlay(curSayAnim.end));
		}
		setSingAnimType = AnimType.Idle;
		pAnim.SwitchAnimation();
		pAnim.SetAutoSwithEnable(true);
	}
	

	public CCAnimationData GetNextAnimData()
	{
		int tValue = Random.Range(0, m_basicData.Count);
		return m_basicData[tValue];
	}

#endregion
	
	public CCAnimationData GetTouchData (CharacterPart part)
	{
		switch(part)
		{
		case CharacterPart.Body:
			return data.CA_Touch;
		case CharacterPart.Head:
			return data.CA_Hit_Head;
		case CharacterPart.Left_Foot:
			return data.CA_Hit_Foot_L;
		case CharacterPart.Right_Foot:
			return data.CA_Hit_Foot_R;
		}
		// Parts other than the four listed get null.
		return null;
	}

	
}
