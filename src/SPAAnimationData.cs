/*
 * Supplies spa animations: a uniformly random choice between two standby clips for idling, and a
 * single touch clip whatever part is touched.
 */
using System.Collections.Generic;
using TabTale.Zenmenia;
using UnityEngine;

public class SPAAnimationData : ISceneAnimationData 
{
	private List<CCAnimationData> m_basicData;

	public SPAAnimationData ()
	{
		Init();
	}

	private void Init()
	{
		GameData data = GameData.Instance;
		
		m_basicData = new List<CCAnimationData> (){
			data.CA_SPA_Standby01,
			data.CA_SPA_Standby02
		};
	}

	public CCAnimationData GetNextAnimData ()
	{
		// Random.Range with ints excludes the upper bound, so the index is 0 or 1.
		int index = Random.Range (0, m_basicData.Count);
		return m_basicData [index];
	}
    
	public CCAnimationData GetTouchData (CharacterPart part)
	{
		return GameData.Instance.CA_SPA_Touch;
	}
}
