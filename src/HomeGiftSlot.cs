/*
 * Holds, for one character, a table from scene IDs to the gift item tags tied to that scene. The
 * constructor fills the table for Character_1 to Character_4. For any other ID mGiftDict stays
 * null and every lookup fails. GetEnableGift draws a random tag for a scene. GetGiftSceneID and
 * GetIndex work the other way, from a tag back to its scene and its 1-based place in that scene's
 * list. Within one character's table each tag appears in only one list, so the reverse lookup is
 * unambiguous.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeGiftSlot
{
    GameCharacterID mCharacterID;
    Dictionary<GameSceneID, List<HomeItemTag>> mGiftDict;

    public HomeGiftSlot(GameCharacterID ID)
    {
        mCharacterID = ID;
        InitSlot();
    }

    void InitSlot()
    {
        switch (mCharacterID)
        {
            case GameCharacterID.Character_1:
                InitSlot1();
                break;
            case GameCharacterID.Character_2:
                InitSlot2();
                break;
            case GameCharacterID.Character_3:
                InitSlot3();
                break;
            case GameCharacterID.Character_4:
                InitSlot4();
                break;
        }
    }

    void AddItemTag(GameSceneID ID, params HomeItemTag[] tags)
    {
        // Dictionary.Add throws on a repeated scene ID, so each scene may be registered only once
        // per table; every InitSlotN creates the dictionary before its first call here.
        mGiftDict.Add(ID, new List<HomeItemTag>(tags));
    }

    #region 初始化插槽

    /// <summary>
    /// Character_1's Dress list has four tags, while every other list in the four tables has three.
    /// </summary>
    void InitSlot1()
    {
        mGiftDict = new Dictionary<GameSceneID, List<HomeItemTag>>();
        AddItemTag(GameSceneID.Dress, HomeItemTag.Home_01_Photoframe, HomeItemTag.Home_01_Lamp, HomeItemTag.Home_01_Window, HomeItemTag.Home_01_Bed);
        AddItemTag(GameSceneID.Feed, HomeItemTag.Home_01_Vase, HomeItemTag.Home_01_Sofa, HomeItemTag.Home_01_Chair);
        AddItemTag(GameSceneID.HomePlay, HomeItemTag.Home_01_Toy, HomeItemTag.Home_01_TV, HomeItemTag.Home_01_Stacker);
        AddItemTag(GameSceneID.Singroom, HomeItemTag.Home_01_Radio, HomeItemTag.Carpet_01, HomeItemTag.Home_01_Bookshelf);
        AddItemTag(GameSceneID.Clinic, HomeItemTag.Home_01_Clock, HomeItemTag.Home_01_Minitrain, HomeItemTag.Carpet_02);
        AddItemTag(GameSceneID.Spa, HomeItemTag.Home_01_Dart, HomeItemTag.Home_01_Rocker, HomeItemTag.Home_01_Fireplace);
    }

    void InitSlot2()
    {
        mGiftDict = new Dictionary<GameSceneID, List<HomeItemTag>>();
        AddItemTag(GameSceneID.Dress, HomeItemTag.Home_02_Lamp, HomeItemTag.Home_02_Window, HomeItemTag.Home_02_Bed);
        AddItemTag(GameSceneID.Feed, HomeItemTag.Home_02_Chair, HomeItemTag.Home_02_Vase, HomeItemTag.Home_02_Sofa);
        AddItemTag(GameSceneID.HomePlay, HomeItemTag.Home_02_Toy, HomeItemTag.Home_02_Hat, HomeItemTag.Home_02_TV);
        AddItemTag(GameSceneID.Singroom, HomeItemTag.Carpet_01, HomeItemTag.Home_02_Radio, HomeItemTag.Home_02_Bookshelf);
        AddItemTag(GameSceneID.Clinic, HomeItemTag.Home_02_Ball, HomeItemTag.Carpet_02, HomeItemTag.Home_02_Clock);
        AddItemTag(GameSceneID.Spa, HomeItemTag.Home_02_Photoframe, HomeItemTag.Home_02_Wheelbarrow, HomeItemTag.Home_02_Fireplace);
    }

    void InitSlot3()
    {
        mGiftDict = new Dictionary<GameSceneID, List<HomeItemTag>>();
        AddItemTag(GameSceneID.Dress, HomeItemTag.Home_03_BedsideTable, HomeItemTag.Home_03_Bed, HomeItemTag.Home_03_Lamp);
        AddItemTag(GameSceneID.Feed, HomeItemTag.Home_03_Vase, HomeItemTag.Home_03_Chair, HomeItemTag.Home_03_Sofa);
        AddItemTag(GameSceneID.HomePlay, HomeItemTag.Home_03_Toy, HomeItemTag.Home_03_Photoframe, HomeItemTag.Home_03_Window);
        AddItemTag(GameSceneID.Singroom, HomeItemTag.Carpet_01, HomeItemTag.Home_03_Radio, HomeItemTag.Home_03_Cello);
        AddItemTag(GameSceneID.Clinic, HomeItemTag.Carpet_02, HomeItemTag.Home_03_Clock, HomeItemTag.Home_03_Bookshelf);
        AddItemTag(GameSceneID.Spa, HomeItemTag.Home_03_Globe, HomeItemTag.Home_03_TV, HomeItemTag.Home_03_Fireplace);
    }

    void InitSlot4()
    {
        mGiftDict = new Dictionary<GameSceneID, List<HomeItemTag>>();
        AddItemTag(GameSceneID.Dress, HomeItemTag.Home_04_Bed, HomeItemTag.Home_04_BedsideTable, HomeItemTag.Home_04_Lamp);
        AddItemTag(GameSceneID.Feed, HomeItemTag.Home_04_Clock, HomeItemTag.Home_04_Vase, HomeItemTag.Home_04_Sofa);
        AddItemTag(GameSceneID.HomePlay, HomeItemTag.Home_04_Toy, HomeItemTag.Home_04_Window, HomeItemTag.Home_04_Photoframe);
        AddItemTag(GameSceneID.Singroom, HomeItemTag.Home_04_Guitar, HomeItemTag.Carpet_01, HomeItemTag.Home_04_Radio);
        AddItemTag(GameSceneID.Clinic, HomeItemTag.Home_04_Chair, HomeItemTag.Home_04_Bookshelf, HomeItemTag.Carpet_02);
        AddItemTag(GameSceneID.Spa, HomeItemTag.Home_04_TV, HomeItemTag.Home_04_Mirror, HomeItemTag.Home_04_Fireplace);
    }

    #endregion

    public HomeItemTag GetEnableGift(GameSceneID SceneID)
    {
        List<HomeItemTag> tags;
        try
        {
            // A scene with no entry, such as GameSceneID.None, throws here and falls through to
            // the random-scene fallback below.
            tags = mGiftDict[SceneID];
        }
        catch (System.Exception)
        {
            // Random.Range with integers excludes the upper bound, so with six scenes RandomValue
            // is 0 to 5 and always a valid index into the key list.
            int RandomValue = UnityEngine.Random.Range(0, mGiftDict.Keys.Count);
            GameSceneID RandomSceneID = new List<GameSceneID>(mGiftDict.Keys)[RandomValue];
            tags = mGiftDict[RandomSceneID];
        }
        // Each stored list holds at least three tags, so Range(0, tags.Count) always yields a
        // valid index.
        int randomIndex = UnityEngine.Random.Range(0, tags.Count);
        return tags[randomIndex];
    }

    public int GetIndex(HomeItemTag tag)
    {
        GameSceneID sceneID = GetGiftSceneID(tag);
        var tags = mGiftDict[sceneID];
        // The result is 1-based: for Character_1, Home_01_Bed is fourth in the Dress list, so the
        // result is 4. A tag not in the table gives GameSceneID.None, which has no entry, so the
        // lookup above throws.
        return tags.IndexOf(tag) + 1;
    }

    public GameSceneID GetGiftSceneID(HomeItemTag tag)
    {
        foreach (var item in mGiftDict)
        {
            if (item.Value.Contains(tag))
            {
                return item.Key;
            }
        }
        // None is the result for a tag that appears in none of this character's lists.
        return GameSceneID.None;
    }
}
