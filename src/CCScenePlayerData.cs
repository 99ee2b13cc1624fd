/*
 * Animation data for the player that answers every request, including touches on any part, with
 * the one standby clip set through SetStanbyData.
 */
using UnityEngine;

public class CCScenePlayerData : ISceneAnimationData
{
    public CharacterAniStatus mStatus;

    public CCAnimationData Basic_StandBy;

    public CCAnimationData GetNextAnimData()
    {
            return Basic_StandBy;
    }

    public CCAnimationData GetTouchData(CharacterPart part)
    { 
        return Basic_StandBy;
    }

    public void SetStanbyData(CCAnimationData pStandbyNormal)
    {
        Basic_StandBy = pStandbyNormal;
    }
}
