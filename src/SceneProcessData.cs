/*
 * Tracks progress for one scene: a set of completed item ids with no duplicates, plus two integer
 * scores. CompleteTime is read from SceneCountData each time, so Clear resets the items and scores
 * but leaves that count unchanged.
 */
using strange.extensions.signal.impl;
using System.Collections.Generic;
using TabTale.Zenmenia;
public class SceneProcessData
{
    public GameSceneID sceneID;
    List<GameItemID> m_CompletedItems = new List<GameItemID>();


    public SceneProcessData(GameSceneID pID)
    {
        sceneID = pID;
    }

    public int SceneValue
    {
        get;
        set;
    }

    public int SceneValue_Unpick
    {
        get;
        set;
    }

    public int CompleteTime
    {
        get
        {
            return SceneCountData.Instance.Get(sceneID);
        }
    }

    public void AddItem(GameItemID ID)
    {
        // Adding an id that is already present does nothing, so IsItemCompleted depends only on
        // whether an id was added, not how often.
        if (!m_CompletedItems.Contains(ID))
        {
            m_CompletedItems.Add(ID);
        }
    }

    /// <param name="ID"></param>
    /// <returns>true如果此物品已经完之了. false 此物品还没完成.</returns>
    public bool IsItemCompleted(GameItemID ID)
    {
        return m_CompletedItems.Contains(ID);
    }

    public void Clear()
    {
        m_CompletedItems.Clear();
        SceneValue_Unpick = 0;
        SceneValue = 0;
    }
}
