/*
 * Places a guide character for every playable character except the current one and, every 30
 * seconds, shows one of them at random. InitCharacter builds one HomeSelectGuide per remaining ID
 * and keys it by that ID. The SelectGuide coroutine picks from m_IDList and looks the pick up in
 * m_CharacterDict, so both must be built before it first wakes. The last guide shown is kept in
 * m_CurSelectGuide for Touch. StartGuide and StopGuide use m_guide as the running flag.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using TabTale;
using TabTale.Zenmenia;

public class HomeControlGuide : GameView {

    private List<GameCharacterID> m_IDList;
    private Dictionary<GameCharacterID, HomeSelectGuide> m_CharacterDict;
    private HomeSelectGuide m_CurSelectGuide;
    private Coroutine m_guide;
    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        InitCharacter();
        StartGuide();
    }

    private void InitCharacter()
    {
        m_IDList = new List<GameCharacterID>();
        m_IDList.Add(GameCharacterID.Character_1);
        m_IDList.Add(GameCharacterID.Character_2);
        m_IDList.Add(GameCharacterID.Character_3);
        m_IDList.Add(GameCharacterID.Character_4);
        // Removing the current character leaves three IDs. If the current ID is not one of the
        // four, nothing is removed and all four remain.
        m_IDList.Remove(GameData.CurCharaterID);

        m_CharacterDict = new Dictionary<GameCharacterID, HomeSelectGuide>();
        foreach (GameCharacterID ID in m_IDList)
        {
            var obj = new GameObject(CCEnum.Get(ID, 0));
            // Each guide is a child of the main camera, so it moves with the view.
            obj.transform.parent = Camera.main.transform;
            obj.name = ID.ToString();
            HomeSelectGuide guide = obj.AddComponent<HomeSelectGuide>();
            guide.CreateCharacrter(ID);
            m_CharacterDict.Add(ID, guide);
        }
    }

    private IEnumerator SelectGuide()
    {
        while (true)
        {
            float waitTime = 30;
            yield return new WaitForSeconds(waitTime);

            // The integer overload excludes the upper bound. With three IDs, index is 0, 1 or 2.
            int index = UnityEngine.Random.Range(0, m_IDList.Count);
            GameCharacterID ID = m_IDList[index];

            m_CharacterDict[ID].Show();
            m_CurSelectGuide = m_CharacterDict[ID];
        }
    }

    public void StartGuide()
    {
        // A non-null handle means the loop is already running, so a second call does not start a
        // duplicate loop.
        if (m_guide != null)
            return;
        m_guide = StartCoroutine(SelectGuide());
    }

    public void StopGuide()
    {
        // Expects StartGuide to have run since the last stop, since m_guide must not be null here.
        StopCoroutine(m_guide);
        m_guide = null;
        foreach (var guide in m_CharacterDict)
        {
            guide.Value.gameObject.SetActive(false);
        }
    }

    public bool Touch()
    {
        if (m_CurSelectGuide != null)
        {
            // Returns true only when the guide shown last reports that it used the tap.
            if (m_CurSelectGuide.Touch())
                return true;
        }
        return false;
    }
}
