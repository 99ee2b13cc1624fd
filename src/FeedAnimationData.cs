/*
 * Supplies the feed scene's idle animation sequence. A pose clip plays first, then 3 or 4 basic
 * standby clips follow before the next pose. Touches on any body part return the same touch clip.
 */
using UnityEngine;
using System.Collections.Generic;
using TabTale;

public class FeedAnimationData : ISceneAnimationData
{
    TabTale.Zenmenia.GameData data;
    List<CCAnimationData> m_basicData;
    List<CCAnimationData> m_PoseData;

    /// <summary>
    /// Starts at 0, so the first call returns a pose clip.
    /// </summary>
    int random_count = 0;

    public FeedAnimationData()
    {
        Init();
    }

    void Init()
    {
        data = TabTale.Zenmenia.GameData.Instance;
        m_basicData = new List<CCAnimationData>() 
        { 
            data.CA_Feed_Standby_02, 
        };
        m_PoseData = new List<CCAnimationData>()
        {
            data.CA_Feed_Standby,
        };

    }

    public CCAnimationData GetNextAnimData()
    {
        if (random_count <= 0)
        {
            // Integer Random.Range excludes its upper bound, so this yields 3 or 4. With 3, the
            // next three calls return basic clips and the fourth returns a pose again.
            random_count = Random.Range(3, 5);
            int index = Random.Range(0, m_PoseData.Count);
            return m_PoseData[index];
        }
        else
        {
            random_count--;
            int index = Random.Range(0,m_basicData.Count);
            return m_basicData[index];
        }
    }

    public CCAnimationData GetTouchData(CharacterPart part)
    {
        return data.CA_Feed_Touch;
    }
}
