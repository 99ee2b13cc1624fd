/*
 * Supplies the clinic character's animation clips from GameData: a standby pool for idle playback,
 * one touch clip for any touched part, and one win clip.
 */
using UnityEngine;
using System.Collections.Generic;
using TabTale.Zenmenia;

public class ClinicAnimationData : ISceneAnimationData
{
	private List<CCAnimationData> m_basicData = null;

	public ClinicAnimationData ()
	{
		Init ();
	}

	
	
	private void Init()
	{
		GameData gd = GameData.Instance;
        m_basicData = new List<CCAnimationData>() { gd.CA_Clinic_Standby01};
	}

	public CCAnimationData GetNextAnimData ()
	{
		// Random.Range with int arguments excludes the upper bound, so with the single standby
		// entry _id is always 0.
		int _id = Random.Range(0, m_basicData.Count);
		
		return m_basicData[_id];
	}

	public CCAnimationData GetTouchData (CharacterPart part)
	{
        return GameData.Instance.CA_Clinic_Touch;
	}

    public CCAnimationData GetWinData()
    {
        return GameData.Instance.CA_Clinic_win;
    }

}
