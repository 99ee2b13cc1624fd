/*
 *  所有音效文件记录在该类中
 */



using UnityEngine;
using System.Collections.Generic;
using workspace.data.local;

/// <summary>
/// The singleton is built lazily. The constructor is public, though, so each new GameAudioData
/// builds its own copy of both tables.
/// </summary>
public class GameAudioData {
    private static GameAudioData _this;
    public static GameAudioData Instance
    {
        get
        {
            if (GameAudioData._this == null)
            {
                GameAudioData._this = new GameAudioData();
            }
            return GameAudioData._this;
        }
    }
    /// <summary>
    /// Holds effect names as bare resource names; CCSound's legacy path prefixes them with
    /// "Sounds/".
    /// </summary>
    private Dictionary<GameAudioType, string> mGameAudioData;
    /// <summary>
    /// Holds the background track for each scene that PlayBgMusic(GameSceneID) can look up.
    /// </summary>
    private Dictionary<GameSceneID, string> mBgAudioData;

    public GameAudioData()
    {
        InitAudioData();
        InitBgData();
    }

    private void InitBgData()
    {
        // Dictionary.Add throws on a repeated key, so listing a scene twice would make the
        // constructor fail. Several scenes may share one track name because only keys must be
        // unique.
        mBgAudioData = new Dictionary<GameSceneID, string>();

        mBgAudioData.Add(GameSceneID.CoverPage, "tallenor_puppy_party_cover_map_music");
        mBgAudioData.Add(GameSceneID.OpenAnim, "intro_music");

        mBgAudioData.Add(GameSceneID.Map, "tallenor_puppy_party_cover_map_music");
        mBgAudioData.Add(GameSceneID.Home, "tallenor_puppy_party_activities_music");
        mBgAudioData.Add(GameSceneID.Clinic,"tallenor_puppy_party_activities_music");
        mBgAudioData.Add(GameSceneID.HomePlay, "tallenor_puppy_party_activities_music");
        // The Party scene starts with the same track that Party_BgMusic_01 names.
        mBgAudioData.Add(GameSceneID.Party, "party_music_1");
        mBgAudioData.Add(GameSceneID.Feed, "tallenor_puppy_party_activities_music");
        mBgAudioData.Add(GameSceneID.Spa, "tallenor_puppy_party_activities_music");
        mBgAudioData.Add(GameSceneID.Dress, "tallenor_puppy_party_activities_music");
    }

    private void InitAudioData()
    {
        mGameAudioData = new Dictionary<GameAudioType, string>();

        // 按钮音效
        mGameAudioData.Add(GameAudioType.Button_Normal, "1.01");
        mGameAudioData.Add(GameAudioType.Button_Category, "1.02");
        mGameAudioData.Add(GameAudioType.Button_Item, "1.03");
        mGameAudioData.Add(GameAudioType.Button_Photo, "1.04");
        mGameAudioData.Add(GameAudioType.Gift_Open, "1.05");
        mGameAudioData.Add(GameAudioType.Gift_Star_Drop, "1.06");
        mGameAudioData.Add(GameAudioType.Button_StarTouch, "1.07");
        mGameAudioData.Add(GameAudioType.Button_Complete, "1.08");

        // -----小屋-----
        mGameAudioData.Add(GameAudioType.Home_Model_Click, "1.01");
        mGameAudioData.Add(GameAudioType.Home_Model_Putdown, "1.11");
        mGameAudioData.Add(GameAudioType.Home_Gift_Look, "2.44");
        mGameAudioData.Add(GameAudioType.Home_Gift_Falldown, "1.13");
        mGameAudioData.Add(GameAudioType.Home_Gift_Click_1, "1.14");
        mGameAudioData.Add(GameAudioType.Home_Gift_Click_2, "1.15");

        // -----Party-----
        mGameAudioData.Add(GameAudioType.Party_Caidai, "6.01");
        mGameAudioData.Add(GameAudioType.Party_Bubble, "6.02");
        mGameAudioData.Add(GameAudioType.Party_Star, "6.03");
        mGameAudioData.Add(GameAudioType.Party_Fangk, "6.04");
        mGameAudioData.Add(GameAudioType.Button_Partybulid_Category, "6.05");
        mGameAudioData.Add(GameAudioType.Button_Partybulid_Item, "6.06");
        mGameAudioData.Add(GameAudioType.Button_Partyplay_Item, "6.07");
        // These music entries can also be played as background music through
        // PlayBgMusic(GameAudioType), which looks them up here.
        mGameAudioData.Add(GameAudioType.Party_BgMusic_01, "party_music_1");
        mGameAudioData.Add(GameAudioType.Party_BgMusic_02, "party_music_2");
        mGameAudioData.Add(GameAudioType.Party_BgMusic_03, "party_music_3");
        mGameAudioData.Add(GameAudioType.Party_BgMusic_04, "party_music_4");

        mGameAudioData.Add(GameAudioType.Party_BgMusic_05, "tallenor_puppy_party_cover_map_music");
        mGameAudioData.Add(GameAudioType.Party_BgMusic_06, "tallenor_puppy_party_activities_music");
    }

    /// <summary>
    /// A type with no entry yields an empty string instead of a KeyNotFoundException. The legacy
    /// Play skips that value, while the SoundManager paths pass it on unchanged.
    /// </summary>
    public string GetAudioName(GameAudioType pType)
    {
        if (mGameAudioData.ContainsKey(pType))
        {
            return mGameAudioData[pType];
        }

        return string.Empty;
    }

    /// <summary>
    /// A scene ID not added in InitBgData yields an empty string, which PlayBgMusic still sends to
    /// SoundManager after stopping the current music.
    /// </summary>
    public string GetBgName(GameSceneID ID)
    {
        if (mBgAudioData.ContainsKey(ID))
        {
            return mBgAudioData[ID];
        }

        return string.Empty;
    }
}
