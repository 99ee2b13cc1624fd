/*
 * Supplies the home scene's idle animation stream and its touch reactions from clips held by
 * GameData. GetNextAnimData plays one random pose, then a run of random standby clips, and
 * random_count carries the run length between calls.
 */
using System.Collections.Generic;
using TabTale.Zenmenia;

public class HomeAnimationData : ISceneAnimationData
{
	// Private
	List<CCAnimationData> m_basicData;
	List<CCAnimationData> m_PoseData;

	/// <summary>
	/// Counts the standby clips left before the next pose. It starts at 0, so the first call
	/// returns a pose.
	/// </summary>
	int random_count;

	public HomeAnimationData()
	{
		Init();
	}

	private void Init()
	{
		GameData data = GameData.Instance;
		m_basicData = new List<CCAnimationData>()
		{
			data.CA_Basic_Standby_01,
			data.CA_Basic_Standby_02,
		};

		m_PoseData = new List<CCAnimationData>()
		{
			data.CA_Basic_Pose_01,
			data.CA_Basic_Pose_02,
			data.CA_Basic_Pose_03,
			data.CA_Basic_Pose_04,
			data.CA_Basic_Pose_05,
		};
	}

	public CCAnimationData GetNextAnimData()
	{
		if(random_count <= 0)
		{
			// The integer Range excludes the upper bound, so this is 2 or 3. With 2, the next two
			// calls return standby clips and the third returns a pose.
			random_count = UnityEngine.Random.Range(2 , 4);
			int randIndex = UnityEngine.Random.Range(0 , m_PoseData.Count);
			return m_PoseData[randIndex];
		}
		else
		{
			random_count--;
			int randIndex = UnityEngine.Random.Range(0 , m_basicData.Count);
			return m_basicData[randIndex];
		}
	}

	public CCAnimationData GetTouchData(CharacterPart part)
	{
		GameData data = GameData.Instance;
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
		// Parts other than the four listed get no touch animation.
		return null;
	}
}
