/*
 * Holds the game's shared configuration and progress state in one lazily created object, reached
 * through the static Instance property. Init fills lookup tables for scenes, roles, audio, star
 * values, item counts, button animations and dress colours, and must run before any lookup,
 * because those dictionaries stay null until their Init step runs. Item counts and the
 * daily-present timer are read from and written to the injected recordStateModel under string
 * keys. Most other state (temporary releases, scene progress, phone message, rate-us scenes) lives
 * only in memory on this instance. Scene star values depend on the completion count kept in each
 * scene's SceneProcessData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.command.api;
using LitJson;

namespace TabTale.Zenmenia {

    /// <summary>
    /// Lookup tables and mutable game state, shared through the static Instance property rather
    /// than being passed around.
    /// </summary>
    public class GameData {

        /// <summary>
        /// Each field bundles a clip name, a second string id (string.Empty in many entries) and a
        /// Unity WrapMode; other code reads these fields directly, so renaming a field breaks its
        /// callers.
        /// </summary>
        public CCAnimationData CA_Basic_Pose_01 = new CCAnimationData("pose_01", "2.03", WrapMode.Once);
        public CCAnimationData CA_Basic_Pose_02 = new CCAnimationData("pose_02", "2.04", WrapMode.Once);
        public CCAnimationData CA_Basic_Pose_03 = new CCAnimationData("pose_03", "2.05", WrapMode.Once);
        public CCAnimationData CA_Basic_Pose_04 = new CCAnimationData("pose_04", "2.06", WrapMode.Once);
        public CCAnimationData CA_Basic_Pose_05 = new CCAnimationData("pose_05", "2.07", WrapMode.Once);

        /// <summary>
        /// Entries built with string.Empty as the second argument carry no id for that slot, unlike
        /// their neighbours.
        /// </summary>
        public CCAnimationData CA_Basic_Standby_01 = new CCAnimationData("standby_01", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Basic_Standby_02 = new CCAnimationData("standby_02", "2.08", WrapMode.Once);

        public CCAnimationData CA_Hit_Head = new CCAnimationData("hit_head", "2.01", WrapMode.Once);
        public CCAnimationData CA_Hit_Foot_L = new CCAnimationData("hit_foot_l", "2.01", WrapMode.Once);
        public CCAnimationData CA_Hit_Foot_R = new CCAnimationData("hit_foot_r", "2.01", WrapMode.Once);
        public CCAnimationData CA_Touch = new CCAnimationData("touch", "2.02", WrapMode.Once);
        /// <summary>
        /// WrapMode.Loop makes the clip repeat until something else replaces it, while
        /// WrapMode.Once plays it a single time.
        /// </summary>
        public CCAnimationData CA_Walk = new CCAnimationData("walk", string.Empty, WrapMode.Loop);
        public CCAnimationData CA_CoverPage = new CCAnimationData("f", string.Empty, WrapMode.Loop);

        public CCAnimationData CA_SPA_Touch = new CCAnimationData("spa_dianji", "2.01", WrapMode.Once);
        public CCAnimationData CA_SPA_Shuaitou = new CCAnimationData("spa_shuaitou", string.Empty, WrapMode.Once);
        public CCAnimationData CA_SPA_Standby01 = new CCAnimationData("spa_standby01", "2.11", WrapMode.Once);
        public CCAnimationData CA_SPA_Standby02 = new CCAnimationData("spa_standby02", "2.12", WrapMode.Once);
        public CCAnimationData CA_SPA_Xizao = new CCAnimationData("spa_xizao", "2.10", WrapMode.Loop);
        public CCAnimationData CA_SPA_Win = new CCAnimationData("spa_shengli_start", "2.13", WrapMode.Once);
        public CCAnimationData CA_SPA_Win_Loop = new CCAnimationData("spa_shengli_loop", string.Empty, WrapMode.Loop);

        public CCAnimationData CA_Clinic_Chiyao = new CCAnimationData("hospital_chiyao", "2.14", WrapMode.Once);
        public CCAnimationData CA_Clinic_Touch = new CCAnimationData("hospital_dianji", "2.01", WrapMode.Once);
        public CCAnimationData CA_Clinic_Pain01 = new CCAnimationData("hospital_pain01", "2.16", WrapMode.Once);
        public CCAnimationData CA_Clinic_Pain02 = new CCAnimationData("hospital_pain02", "2.16", WrapMode.Once);
        public CCAnimationData CA_Clinic_Smile = new CCAnimationData("hospital_smile", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Clinic_Standby01 = new CCAnimationData("hospital_standby01", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Clinic_Standby02 = new CCAnimationData("hospital_standby02", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Clinic_win = new CCAnimationData("hospital_win", "2.17", WrapMode.Loop);

        public CCAnimationData CA_Feed_Standby     = new CCAnimationData("feed_standby", "2.33", WrapMode.Once);
        public CCAnimationData CA_Feed_Standby_02  = new CCAnimationData("feed_standby_02", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Feed_01 = new CCAnimationData("feed_01", "2.34", WrapMode.Once);
        public CCAnimationData CA_Feed_02 = new CCAnimationData("feed_02", "2.35", WrapMode.Once);
        public CCAnimationData CA_Feed_03 = new CCAnimationData("feed_03", "2.36", WrapMode.Once);
        /// <summary>
        /// Several feed entries share a clip name: CA_Feed_04 uses "feed_03", and CA_Feed_05
        /// through CA_Feed_08 all use "feed_04", so changing one clip affects all of them.
        /// </summary>
        public CCAnimationData CA_Feed_04 = new CCAnimationData("feed_03", "2.37", WrapMode.Once);
        public CCAnimationData CA_Feed_05 = new CCAnimationData("feed_04", "2.37", WrapMode.Once);
        public CCAnimationData CA_Feed_06 = new CCAnimationData("feed_04", "2.37", WrapMode.Once);
        public CCAnimationData CA_Feed_07 = new CCAnimationData("feed_04", "2.37", WrapMode.Once);
        public CCAnimationData CA_Feed_08 = new CCAnimationData("feed_04", "2.37", WrapMode.Once);
        public CCAnimationData CA_Feed_09 = new CCAnimationData("feed_05", "2.38", WrapMode.Once);
        public CCAnimationData CA_Feed_10 = new CCAnimationData("feed_06", "2.39", WrapMode.Once);
        public CCAnimationData CA_Feed_Unlike_01 = new CCAnimationData("feed_buxihuan_01", "2.40", WrapMode.Once);
        public CCAnimationData CA_Feed_Unlike_02 = new CCAnimationData("feed_buxihuan_02", "2.41", WrapMode.Once);
        public CCAnimationData CA_Feed_Unlike_03 = new CCAnimationData("feed_buxihuan_03", "2.42", WrapMode.Once);
        public CCAnimationData CA_Feed_Unlike_04 = new CCAnimationData("feed_buxihuan_04", "2.43", WrapMode.Once);
        public CCAnimationData CA_Feed_XianJie = new CCAnimationData("feed_xianjie_win", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Feed_Touch = new CCAnimationData("feed_hit_head", "2.01", WrapMode.Once);

        public CCAnimationData CA_Sing_01 = new CCAnimationData("sing_01", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Sing_02 = new CCAnimationData("sing_02", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Sing_02_start = new CCAnimationData("sing_02_start", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Sing_02_loop = new CCAnimationData("sing_02_loop", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Sing_02_end = new CCAnimationData("sing_02_end", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Sing_03 = new CCAnimationData("sing_03", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Sing_03_start = new CCAnimationData("sing_03_start", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Sing_03_loop = new CCAnimationData("sing_03_loop", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Sing_03_end = new CCAnimationData("sing_03_end", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Sing_Listen = new CCAnimationData("sing_listen", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Sing_Listen_Start = new CCAnimationData("sing_listen_start", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Sing_Listen_Loop = new CCAnimationData("sing_listen_loop", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Sing_Listen_End = new CCAnimationData("sing_listen_end", string.Empty, WrapMode.Once);

        public CCAnimationData CA_Open_01 = new CCAnimationData("f1", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Open_02 = new CCAnimationData("f2", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Open_03 = new CCAnimationData("f3", string.Empty, WrapMode.Once);


        public CCAnimationData CA_Dress_Look_Hair = new CCAnimationData("look_hair", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Dress_Look_Dress = new CCAnimationData("look_dress", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Dress_Look_Shoe = new CCAnimationData("look_shoe", string.Empty, WrapMode.Once);

        /// <summary>
        /// Uses WrapMode.Loop, so the clip keeps repeating for as long as it is left playing.
        /// </summary>
        public CCAnimationData CA_Home_Drag = new CCAnimationData("home_move", "2.09", WrapMode.Loop);
        public CCAnimationData CA_Home_Tianboli = new CCAnimationData("home_tianboli", string.Empty, WrapMode.Once);
    
        public CCAnimationData CA_Home_In = new CCAnimationData("home_in", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Home_Out = new CCAnimationData("home_out", string.Empty, WrapMode.Once);
        /// <summary>
        /// Shares the "homeplay_win" clip and id with CA_Homeplay_Win but uses WrapMode.Once,
        /// whereas the other one loops.
        /// </summary>
        public CCAnimationData CA_Home_Win = new CCAnimationData("homeplay_win", "2.31", WrapMode.Once);

        public CCAnimationData CA_Homeplay_Baozhi = new CCAnimationData("homeplay_baozhi", "2.20", WrapMode.Once);
        public CCAnimationData CA_Homeplay_Juanzhi = new CCAnimationData("homeplay_juanzhi", "2.21", WrapMode.Once);
        public CCAnimationData CA_Homeplay_Juanzhi_Start = new CCAnimationData("homeplay_juanzhi_start", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Homeplay_Juanzhi_Loop = new CCAnimationData("homeplay_juanzhi_loop", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Homeplay_Juanzhi_End = new CCAnimationData("homeplay_juanzhi_end", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Homeplay_Penhu = new CCAnimationData("homeplay_penhu", "2.19", WrapMode.Once);
        public CCAnimationData CA_Homeplay_Phone_01 = new CCAnimationData("homeplay_phone01", "2.22", WrapMode.Once);
        public CCAnimationData CA_Homeplay_Phone_02 = new CCAnimationData("homeplay_phone02", "2.23", WrapMode.Once);
        public CCAnimationData CA_Homeplay_Shouyinji = new CCAnimationData("homeplay_shouyinji", "2.24", WrapMode.Once);
        public CCAnimationData CA_Homeplay_Skate = new CCAnimationData("homeplay_skate", "2.18", WrapMode.Once);
        public CCAnimationData CA_Homeplay_TV_01 = new CCAnimationData("homeplay_tv01", "2.25", WrapMode.Once);
        public CCAnimationData CA_Homeplay_TV_02 = new CCAnimationData("homeplay_tv02", "2.26", WrapMode.Once);
        public CCAnimationData CA_Homeplay_Xiezi = new CCAnimationData("homeplay_xiezi", "2.27", WrapMode.Once);
        public CCAnimationData CA_Homeplay_Pose_01 = new CCAnimationData("homeplay_dazhaohu01", "2.28", WrapMode.Once);
        public CCAnimationData CA_Homeplay_Pose_02 = new CCAnimationData("homeplay_dazhaohu02", "2.29", WrapMode.Once);
        public CCAnimationData CA_Homeplay_Smile = new CCAnimationData("homeplay_smile", "2.30", WrapMode.Once);
        public CCAnimationData CA_Homeplay_Win = new CCAnimationData("homeplay_win", "2.31", WrapMode.Loop);

        public CCAnimationData CA_Party_In_01 = new CCAnimationData("party_doorbell_01_in", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Party_In_02 = new CCAnimationData("party_doorbell_02_in", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Party_In_03 = new CCAnimationData("party_doorbell_03_in", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Party_In_04 = new CCAnimationData("party_doorbell_04_in", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Party_Out_01 = new CCAnimationData("party_doorbell_01_out", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Party_Out_02 = new CCAnimationData("party_doorbell_02_out", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Party_Out_03 = new CCAnimationData("party_doorbell_03_out", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Party_Out_04 = new CCAnimationData("party_doorbell_04_out", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Party_04 = new CCAnimationData("party_doorbell_04", "2.32", WrapMode.Once);
        public CCAnimationData CA_Party_Prepare_01 = new CCAnimationData("party_01_prepare", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Party_Prepare_02 = new CCAnimationData("party_02_prepare", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Party_Prepare_03 = new CCAnimationData("party_03_prepare", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Party_Prepare_04 = new CCAnimationData("party_04_prepare", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Party_Dazhaohu_01 = new CCAnimationData("party_dazhaohu01", "2.28", WrapMode.Once);
        public CCAnimationData CA_Party_Dazhaohu_02 = new CCAnimationData("party_dazhaohu02", "2.29", WrapMode.Once);
        public CCAnimationData CA_Party_Dance_01 = new CCAnimationData("party_dance_01", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Party_Dance_02 = new CCAnimationData("party_dance_02", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Party_Dance_03 = new CCAnimationData("party_dance_03", string.Empty, WrapMode.Once);
        public CCAnimationData CA_Party_Dance_04 = new CCAnimationData("party_dance_04", string.Empty, WrapMode.Once);


        public CCAnimationData CA_Gift_Start = new CCAnimationData("gift_start", string.Empty, WrapMode.Once);
        /// <summary>
        /// The middle step of the start/loop/end gift sequence is the only one that loops, and the
        /// only one that has an id.
        /// </summary>
        public CCAnimationData CA_Gift_Loop = new CCAnimationData("gift_loop", "2.44", WrapMode.Loop);
        public CCAnimationData CA_Gift_End = new CCAnimationData("gift_end", string.Empty, WrapMode.Once);

        /// <summary>
        /// Names of items released for the session that have no count entry; AddTempRelease fills
        /// it and IsTempReleased reads it, and nothing in this class saves it.
        /// </summary>
        private List<string> m_ReleaseItemList = new List<string>();
        /// <summary>
        /// Star value of each item, filled by InitStarData and read by GetItemStar; items not
        /// listed count as 0.
        /// </summary>
        private Dictionary<GameItemID, int> m_ItemStar;
        /// <summary>
        /// For each scene, a list of (state, values) pairs that GetSceneStar indexes by how many
        /// times the scene has been completed.
        /// </summary>
        private Dictionary<GameSceneID, List<SceneStarValue>> m_SceneStarValue;

        private static string mItemPrefix = "game_item_id_";

        /// <summary>
        /// Maps an animation name to a single string id; it is null until InitAudioData runs.
        /// </summary>
        Dictionary<string, string> dicCharacterAnimAudio;
        /// <summary>
        /// Rebuilds the table from scratch, so calling it again replaces the old table instead of
        /// throwing on duplicate keys.
        /// </summary>
        void InitAudioData()
        {
            dicCharacterAnimAudio = new Dictionary<string, string>();

            dicCharacterAnimAudio.Add("clothes01", "2.01");
            dicCharacterAnimAudio.Add("clothes02", "2.02");
            dicCharacterAnimAudio.Add("clothes03", "2.03");
            dicCharacterAnimAudio.Add("clothes04", "2.04");
            dicCharacterAnimAudio.Add("clothes05", "2.05");
            dicCharacterAnimAudio.Add("photo01", "2.06");
            dicCharacterAnimAudio.Add("photo02", "2.07");
            dicCharacterAnimAudio.Add("photo03", "2.08");

            dicCharacterAnimAudio.Add("face_happylook", "2.21");
            dicCharacterAnimAudio.Add("face_sing", "2.22");
            dicCharacterAnimAudio.Add("face_no", "2.23");
            dicCharacterAnimAudio.Add("face_look", "2.24");
            dicCharacterAnimAudio.Add("face_see", "2.25");
            dicCharacterAnimAudio.Add("face_hi", "2.26");
            dicCharacterAnimAudio.Add("face_perfume", "2.27");
            dicCharacterAnimAudio.Add("face_stream", "2.28");
            dicCharacterAnimAudio.Add("face_pain", "2.29");
            dicCharacterAnimAudio.Add("face_nod", "2.30");
        }

        /// <summary>
        /// Returns a new list with one element when the name is known and an empty list otherwise,
        /// so callers can iterate without checking for null.
        /// </summary>
        public List<string> GetCharacterAnimAudioList(string pTargetAnimName)
        {
            List<string> list = new List<string>();
            if (dicCharacterAnimAudio.ContainsKey(pTargetAnimName))
            {
                list.Add(dicCharacterAnimAudio[pTargetAnimName]);
            }

            return list;
        }

        /// <summary>
        /// Returns string.Empty for an unknown animation name, so callers can test with
        /// string.IsNullOrEmpty instead of catching KeyNotFoundException.
        /// </summary>
        public string GetCharacterAnimAudio(string pTargetAnimName)
        {
            return dicCharacterAnimAudio.ContainsKey(pTargetAnimName) ? dicCharacterAnimAudio[pTargetAnimName] : string.Empty;
        }



        /// <summary>
        /// Maps a dress-part key such as "dress_007" to five colour codes; the legend in
        /// InitDressColorData gives the meaning of each code.
        /// </summary>
        private Dictionary<string, int[]> mDressColorConfig;

        /// <summary>
        /// Every array starts with code 0, so slot 0 is always the no-colour choice and slots 1 to
        /// 4 hold that item's four colours.
        /// </summary>
        private void InitDressColorData()
        {
            mDressColorConfig = new Dictionary<string, int[]>();

            /**
                  0 : no
                  1 : red
                  2 : blue
                  3 : green
                  4 : yellow
                  5 : purple
                  6 : powder
                  7 : young
                  8 : natural
             * */

            // bottom
            mDressColorConfig.Add("bottom_008", new int[] { 0, 1, 5, 6, 8 });
            mDressColorConfig.Add("bottom_006", new int[] { 0, 6, 2, 3, 8 });
            mDressColorConfig.Add("bottom_001", new int[] { 0, 1, 4, 6, 7 });
            mDressColorConfig.Add("bottom_004", new int[] { 0, 2, 5, 4, 8 });
            mDressColorConfig.Add("bottom_007", new int[] { 0, 5, 7, 4, 2 });
            mDressColorConfig.Add("bottom_002", new int[] { 0, 1, 6, 5, 3 });
            mDressColorConfig.Add("bottom_005", new int[] { 0, 5, 1, 3, 8 });
            mDressColorConfig.Add("bottom_003", new int[] { 0, 1, 2, 3, 8 });

            // choker
            mDressColorConfig.Add("choker_011", new int[] { 0, 3, 5, 8, 2 });
            mDressColorConfig.Add("choker_006", new int[] { 0, 6, 5, 3, 7 });
            mDressColorConfig.Add("choker_012", new int[] { 0, 6, 5, 7, 4 });
            mDressColorConfig.Add("choker_010", new int[] { 0, 5, 7, 2, 4 });
            mDressColorConfig.Add("choker_003", new int[] { 0, 5, 2, 3, 4 });
            mDressColorConfig.Add("choker_009", new int[] { 0, 6, 2, 7, 8 });
            mDressColorConfig.Add("choker_007", new int[] { 0, 6, 8, 5, 7 });
            mDressColorConfig.Add("choker_002", new int[] { 0, 6, 1, 2, 7 });
            mDressColorConfig.Add("choker_008", new int[] { 0, 2, 5, 7, 4 });
            mDressColorConfig.Add("choker_005", new int[] { 0, 5, 2, 7, 4 });
            mDressColorConfig.Add("choker_004", new int[] { 0, 1, 5, 6, 7 });
            mDressColorConfig.Add("choker_001", new int[] { 0, 1, 2, 5, 6 });

            // headdress
            mDressColorConfig.Add("headdress_010", new int[] { 0, 5, 8, 1, 2 });
            mDressColorConfig.Add("headdress_002", new int[] { 0, 1, 6, 2, 3 });
            mDressColorConfig.Add("headdress_011", new int[] { 0, 8, 6, 2, 5 });
            mDressColorConfig.Add("headdress_003", new int[] { 0, 1, 5, 7, 2 });
            mDressColorConfig.Add("headdress_012", new int[] { 0, 4, 6, 5, 7 });
            mDressColorConfig.Add("headdress_001", new int[] { 0, 1, 5, 7, 2 });
            mDressColorConfig.Add("headdress_004", new int[] { 0, 6, 2, 7, 4 });
            mDressColorConfig.Add("headdress_006", new int[] { 0, 1, 6, 5, 4 });
            mDressColorConfig.Add("headdress_008", new int[] { 0, 1, 6, 5, 2 });
            mDressColorConfig.Add("headdress_007", new int[] { 0, 6, 5, 2, 8 });
            mDressColorConfig.Add("headdress_005", new int[] { 0, 2, 6, 7, 4 });
            mDressColorConfig.Add("headdress_009", new int[] { 0, 1, 6, 2, 3 });

            // dress
            mDressColorConfig.Add("dress_001", new int[] { 0, 2, 6, 8, 5 });
            mDressColorConfig.Add("dress_003", new int[] { 0, 1, 2, 3, 6 });
            mDressColorConfig.Add("dress_004", new int[] { 0, 6, 1, 3, 5 });
            mDressColorConfig.Add("dress_012", new int[] { 0, 3, 4, 5, 7 });
            mDressColorConfig.Add("dress_009", new int[] { 0, 1, 6, 8, 7 });
            mDressColorConfig.Add("dress_008", new int[] { 0, 1, 5, 3, 2 });
            mDressColorConfig.Add("dress_010", new int[] { 0, 1, 3, 6, 8 });
            mDressColorConfig.Add("dress_005", new int[] { 0, 6, 2, 7, 8 });
            mDressColorConfig.Add("dress_011", new int[] { 0, 7, 5, 6, 8 });
            mDressColorConfig.Add("dress_002", new int[] { 0, 6, 2, 3, 1 });
            mDressColorConfig.Add("dress_006", new int[] { 0, 5, 4, 7, 2 });
            mDressColorConfig.Add("dress_007", new int[] { 0, 1, 5, 8, 6 });

            // glass
            mDressColorConfig.Add("glass_004", new int[] { 0, 1, 5, 4, 2 });
            mDressColorConfig.Add("glass_005", new int[] { 0, 6, 5, 3, 4 });
            mDressColorConfig.Add("glass_001", new int[] { 0, 2, 8, 4, 7 });
            mDressColorConfig.Add("glass_009", new int[] { 0, 6, 2, 3, 4 });
            mDressColorConfig.Add("glass_006", new int[] { 0, 1, 6, 2, 7 });
            mDressColorConfig.Add("glass_012", new int[] { 0, 5, 3, 1, 2 });
            mDressColorConfig.Add("glass_010", new int[] { 0, 2, 3, 4, 5 });
            mDressColorConfig.Add("glass_007", new int[] { 0, 5, 3, 4, 6 });
            mDressColorConfig.Add("glass_011", new int[] { 0, 1, 7, 6, 2 });
            mDressColorConfig.Add("glass_008", new int[] { 0, 1, 2, 3, 4 });
            mDressColorConfig.Add("glass_003", new int[] { 0, 1, 2, 7, 6 });
            mDressColorConfig.Add("glass_002", new int[] { 0, 6, 8, 7, 4 });

            // shoes
            mDressColorConfig.Add("shoes_011", new int[] { 0, 6, 5, 7, 8 });
            mDressColorConfig.Add("shoes_001", new int[] { 0, 6, 7, 5, 3 });
            mDressColorConfig.Add("shoes_009", new int[] { 0, 1, 2, 7, 8 });
            mDressColorConfig.Add("shoes_002", new int[] { 0, 1, 6, 2, 7 });
            mDressColorConfig.Add("shoes_003", new int[] { 0, 5, 3, 2, 4 });
            mDressColorConfig.Add("shoes_008", new int[] { 0, 1, 6, 5, 7 });
            mDressColorConfig.Add("shoes_004", new int[] { 0, 6, 5, 2, 7 });
            mDressColorConfig.Add("shoes_005", new int[] { 0, 1, 5, 7, 4 });
            mDressColorConfig.Add("shoes_007", new int[] { 0, 1, 6, 3, 8 });
            mDressColorConfig.Add("shoes_010", new int[] { 0, 6, 3, 7, 2 });
            mDressColorConfig.Add("shoes_012", new int[] { 0, 6, 2, 7, 4 });
            mDressColorConfig.Add("shoes_006", new int[] { 0, 5, 3, 4, 8 });

            // top
            mDressColorConfig.Add("top_002", new int[] { 0, 5, 1, 2, 8 });
            mDressColorConfig.Add("top_004", new int[] { 0, 7, 5, 2, 6 });
            mDressColorConfig.Add("top_006", new int[] { 0, 1, 5, 2, 8 });
            mDressColorConfig.Add("top_008", new int[] { 0, 6, 5, 7, 1 });
            mDressColorConfig.Add("top_005", new int[] { 0, 1, 3, 5, 6 });
            mDressColorConfig.Add("top_003", new int[] { 0, 1, 5, 7, 2 });
            mDressColorConfig.Add("top_007", new int[] { 0, 1, 3, 5, 7 });
            mDressColorConfig.Add("top_001", new int[] { 0, 1, 5, 2, 6 });
        }

        /// <summary>
        /// pIndex is a zero-based slot into the five-element array. With "top_002" and pIndex 2,
        /// the array { 0, 5, 1, 2, 8 } gives 1, which becomes "dressup_color_red". An index outside
        /// 0..4 on a known key throws IndexOutOfRangeException.
        /// </summary>
        public string ChangeColorBtnSpriteName(string pName, int pIndex)
        {
            int value = 0;
            // An unknown key leaves value at 0, so the method returns "dressup_color_none" instead
            // of failing.
            if (mDressColorConfig.ContainsKey(pName))
            {
                value = mDressColorConfig[pName][pIndex];
            }

            // Codes follow the legend in InitDressColorData; code 8 maps to
            // "dressup_color_naturals", and any code outside 0..8 falls back to none.
            switch (value)
            {
                case 0:
                    return "dressup_color_none";
                case 1:
                    return "dressup_color_red";
                case 2:
                    return "dressup_color_blue";
                case 3:
                    return "dressup_color_green";
                case 4:
                    return "dressup_color_yellow";
                case 5:
                    return "dressup_color_purple";
                case 6:
                    return "dressup_color_powder";
                case 7:
                    return "dressup_color_young";
                case 8:
                    return "dressup_color_naturals";
                default:
                    return "dressup_color_none";
            }
        }

        /// <summary>
        /// Same lookup as the string overload, but it builds the key from the item and takes a
        /// one-based colorIndex.
        /// </summary>
        public string ChangeColorBtnSpriteName(CCDressItemData data, int colorIndex)
        {
            // Converts the one-based colorIndex to an array slot: colorIndex 1 reads slot 0, which
            // is code 0 in every configured array. Passing 0 gives slot -1 and throws for known
            // keys.
            colorIndex--;
            int value = 0;
            // Builds the key from the type text and the index padded to three digits with D3; if
            // the type text is "dress" and m_index is 7, the key is "dress_007", and colorIndex 2
            // then reads { 0, 1, 5, 8, 6 }[1] = 1, which is red.
            string pName = string.Format("{0}_{1:D3}", CCEnum.Get(data.m_DressType, 0), data.m_index);
            if (mDressColorConfig.ContainsKey(pName))
            {
                value = mDressColorConfig[pName][colorIndex];
            }

            switch (value)
            {
                case 0:
                    return "dressup_color_none";
                case 1:
                    return "dressup_color_red";
                case 2:
                    return "dressup_color_blue";
                case 3:
                    return "dressup_color_green";
                case 4:
                    return "dressup_color_yellow";
                case 5:
                    return "dressup_color_purple";
                case 6:
                    return "dressup_color_powder";
                case 7:
                    return "dressup_color_young";
                case 8:
                    return "dressup_color_naturals";
                default:
                    return "dressup_color_none";
            }
        }

        /// <summary>
        /// Same key building and one-based index as ChangeColorBtnSpriteName(CCDressItemData, int),
        /// but it returns the enum value, so the two methods must keep the same code-to-colour
        /// order.
        /// </summary>
        public CCColorType GetDressColorType(CCDressItemData data, int index)
        {
            index--;
            string pName = string.Format("{0}_{1:D3}", CCEnum.Get(data.m_DressType, 0), data.m_index);

            int value = 0;
            if (mDressColorConfig.ContainsKey(pName))
            {
                value = mDressColorConfig[pName][index];
            }

            switch (value)
            {
                case 0:
                    return CCColorType.None;
                case 1:
                    return CCColorType.Red;
                case 2:
                    return CCColorType.Blue;
                case 3:
                    return CCColorType.Green;
                case 4:
                    return CCColorType.Yellow;
                case 5:
                    return CCColorType.Purple;
                case 6:
                    return CCColorType.Powder;
                case 7:
                    return CCColorType.Young;
                case 8:
                    // Code 8 becomes CCColorType.Orange here, while the sprite overloads map the
                    // same code to the "naturals" sprite.
                    return CCColorType.Orange;
                default:
                    return CCColorType.None;
            }
        }






        /// <summary>
        /// InitItemCount reads recordStateModel, so that model must be injected before this runs;
        /// the other three steps only fill tables in memory.
        /// </summary>
        private void InitConsumeData()
        {
            InitStarData();
            InitStoreData();
            InitItemCount();
            InitDressItemLock();
        }

        /// <summary>
        /// Replaces both star tables; Dictionary.Add would throw if an ID or scene were listed
        /// twice.
        /// </summary>
        private void InitStarData()
        {
            m_ItemStar = new Dictionary<GameItemID, int>();

            //clinic
            m_ItemStar.Add(GameItemID.Clinic_Clip, 14);
            m_ItemStar.Add(GameItemID.Clinic_Spary, 14);
            m_ItemStar.Add(GameItemID.Clinic_Xray, 20);
            m_ItemStar.Add(GameItemID.Clinic_Temp, 8);
            m_ItemStar.Add(GameItemID.Clinic_Heart, 8);
            m_ItemStar.Add(GameItemID.Clinic_Inject, 8);
            m_ItemStar.Add(GameItemID.Clinic_Pill, 8);
            m_ItemStar.Add(GameItemID.Clinic_Zoom, 20);

            //spa
            m_ItemStar.Add(GameItemID.spa_brush, 16);
            m_ItemStar.Add(GameItemID.spa_soap, 25);
            m_ItemStar.Add(GameItemID.spa_nozzle, 25);
            m_ItemStar.Add(GameItemID.spa_towel, 18);
            m_ItemStar.Add(GameItemID.spa_perfume, 16);

            m_SceneStarValue = new Dictionary<GameSceneID, List<SceneStarValue>>();
            // GameSceneID.None works as the fallback table for scenes that have no entry of their
            // own in GetSceneStar, and it only holds a Released row.
            m_SceneStarValue.Add(GameSceneID.None, new List<SceneStarValue> 
                { 
                new SceneStarValue( SceneStarState.Released ,new int[] { 13, 9, 6, 4 } )
                });

            // Clinic has separate rows for each SceneStarState; GetSceneStar takes the first row
            // whose state matches.
            m_SceneStarValue.Add(GameSceneID.Clinic, new List<SceneStarValue> 
                { 
                new SceneStarValue( SceneStarState.Released ,new int[] { 17, 13, 10 , 5} ),
                new SceneStarValue( SceneStarState.RV ,new int[] { 35, 25, 20 , 18} ),
                new SceneStarValue( SceneStarState.Reward ,new int[] {50,35,25 , 20 } ),
                });

            m_SceneStarValue.Add(GameSceneID.CoverPage, new List<SceneStarValue> 
                { 
                 new SceneStarValue( SceneStarState.Released ,new int[] { 25, 20, 17 , 17 }),
                });
        }


        /// <summary>
        /// Lists, for each dress type, the item indexes that GetDressItemLockStatus reports as
        /// locked; types not listed have no locked items.
        /// </summary>
        private void InitDressItemLock()
        {
            m_DressItemLock = new Dictionary<DressType, List<int>>();
            m_DressItemLock.Add(DressType.Top, new List<int> { 2, 4, 6, 7, 8 });
            m_DressItemLock.Add(DressType.Bottom, new List<int> { 2, 4, 6, 7, 8 });
            m_DressItemLock.Add(DressType.Choker, new List<int> { 2, 4, 6, 7, 8, 10, 11, 12 });
            m_DressItemLock.Add(DressType.Glass, new List<int> { 2, 4, 6, 7, 8, 10, 11, 12 });
            m_DressItemLock.Add(DressType.Headdress, new List<int> { 2, 4, 6, 7, 8, 9, 11, 12 });
            m_DressItemLock.Add(DressType.Shoes, new List<int> { 2, 4, 6, 7, 8, 10, 11, 12 });
            m_DressItemLock.Add(DressType.Tattoo, new List<int> { 2, 4, 6, 7, 8, 10, 11, 12 });
            m_DressItemLock.Add(DressType.Dress, new List<int> { 2, 4, 6, 7, 8, 10, 11, 12 });
        }

        /// <summary>
        /// Only the AllItems product is configured, so GetItemPruductID returns AllItems for these
        /// IDs and None for everything else.
        /// </summary>
        private void InitStoreData()
        {            
            m_StoreSlot = new Dictionary<GameProductID, List<GameItemID>>();
            m_StoreSlot.Add(GameProductID.AllItems, new List<GameItemID> {                
                GameItemID.Homeplay_Xiezi,
                GameItemID.Homeplay_Phone,
                GameItemID.Homeplay_Baozhi,
                GameItemID.Homeplay_Penhu,
                GameItemID.Homeplay_Juanzhi,
                GameItemID.Feed_001 ,
                GameItemID.Feed_002 ,
                GameItemID.Feed_003 ,
                GameItemID.Feed_004 ,
                GameItemID.Feed_005 ,
                GameItemID.Feed_006 ,
                GameItemID.Feed_007 ,
                GameItemID.Feed_008 ,
                GameItemID.Feed_009 
                });
        }

        /// <summary>
        /// Item counts keyed by GameItemID.ToString() text, persisted by SaveCount under
        /// "GameItem_Count".
        /// </summary>
        Dictionary<string, int> m_ItemCountDic;
        /// <summary>
        /// Product-to-items table searched by GetItemPruductID.
        /// </summary>
        Dictionary<GameProductID, List<GameItemID>> m_StoreSlot;
        /// <summary>
        /// Filled by InitDressItemLock, and null until then.
        /// </summary>
        Dictionary<DressType, List<int>> m_DressItemLock;


        /// <summary>
        /// Writes the whole count table as a JSON array of "name,count" strings; AddItemCount calls
        /// it after each change.
        /// </summary>
        void SaveCount()
        {

            int index = 0;

            JsonData createDictionary = new JsonData();

            foreach (var p in m_ItemCountDic)
            {
                // For example, Feed_004 with count 1 becomes the string "Feed_004,1", which
                // InitItemCount later splits back at the comma.
                string changed = string.Format("{0},{1}", p.Key.ToString(), p.Value.ToString());
                createDictionary.Add(changed);


                ++index;
            }

            // Replaces the stored value under "GameItem_Count" with the JSON text of the array.
            recordStateModel.SetData("GameItem_Count", createDictionary.ToJson());
            
        }

        /// <summary>
        /// Seeds the nine feed items with their starting counts; only these keys ever become
        /// countable, because AddItemCount ignores unknown names.
        /// </summary>
        void InitDefalutCount()
        {
            // Clearing first lets Add run even if the dictionary already has entries.
            m_ItemCountDic.Clear();
            m_ItemCountDic.Add(GameItemID.Feed_001.ToString(), 0);
            m_ItemCountDic.Add(GameItemID.Feed_002.ToString(), 0);
            m_ItemCountDic.Add(GameItemID.Feed_003.ToString(), 0);
            m_ItemCountDic.Add(GameItemID.Feed_004.ToString(), 1);
            m_ItemCountDic.Add(GameItemID.Feed_005.ToString(), 1);
            m_ItemCountDic.Add(GameItemID.Feed_006.ToString(), 1);
            m_ItemCountDic.Add(GameItemID.Feed_007.ToString(), 0);
            m_ItemCountDic.Add(GameItemID.Feed_008.ToString(), 1);
            m_ItemCountDic.Add(GameItemID.Feed_009.ToString(), 0);
        }

        ///items count
        public void InitItemCount()
        {          
            // Starts from an empty dictionary, so whatever was loaded before is discarded.
            m_ItemCountDic = new Dictionary<string, int>();
            string countStr = recordStateModel.GetString("GameItem_Count");

            // JsonMapper.ToObject parses whatever is stored; the check below treats any result
            // that is not a JSON array as having no saved data.
            JsonData gdJson = JsonMapper.ToObject(countStr);

            // With no saved array, the default counts are installed and written back at once, so
            // the next load finds an array.
            if(!gdJson.IsArray)
            {
                InitDefalutCount();
                SaveCount();
                return;
            }

            int count = gdJson.Count;
            for (int i = 0; i < count; ++i)
            {
                // Each element is a JSON string, so ToJson returns it wrapped in quotes, and the
                // quotes are stripped before splitting.
                string name = gdJson[i].ToJson();
                name = name.Replace("\"", string.Empty);
                string[] name2Count = name.Split(',');
                // Entries without exactly one comma are skipped instead of stopping the load.
                if (name2Count.Length != 2)
                    continue;
                // int.Parse throws FormatException if the count part is not an integer.
                int count2 = int.Parse(name2Count[1]);
                // Dictionary.Add throws ArgumentException if the same name appears twice in the
                // saved array.
                m_ItemCountDic.Add(name2Count[0], count2);
            }
        }

        /// <summary>
        /// Returns the first product whose list contains the ID, in the dictionary's enumeration
        /// order, or GameProductID.None if no list contains it.
        /// </summary>
        public GameProductID GetItemPruductID(GameItemID ID)
        {
            foreach (var p in m_StoreSlot)
            {
                if (p.Value.Contains(ID))
                {
                    return p.Key;
                }
            }
            return GameProductID.None;
        }

        /// <summary>
        /// Items without a configured star value give 0.
        /// </summary>
        public int GetItemStar(GameItemID ID)
        {
            if (m_ItemStar.ContainsKey(ID))
                return m_ItemStar[ID];
            return 0;
        }

        /// <summary>
        /// Uses the enum name as the key, the same text used by the count table and the release
        /// list.
        /// </summary>
        public void AddTempRelease(GameItemID ID)
        {
            AddTempRelease(ID.ToString());
        }

        /// <summary>
        /// Countable items gain one unit, which is persisted. Any other name goes into the
        /// in-memory release list, at most once.
        /// </summary>
        public void AddTempRelease(string pStr)
        {
            if (m_ItemCountDic.ContainsKey(pStr))
            {               
                AddItemCount(pStr, 1);          
            }
            else
            {
                if (!m_ReleaseItemList.Contains(pStr))
                {
                    m_ReleaseItemList.Add(pStr);
                }
            }
        }

        /// <summary>
        /// Only checks the in-memory release list; countable items never appear there, because
        /// AddTempRelease routes them to AddItemCount.
        /// </summary>
        public bool IsTempReleased(GameItemID ID)
        {
            return m_ReleaseItemList.Contains(ID.ToString());
        }

        public bool IsTempReleased(string pStr)
        {
            return m_ReleaseItemList.Contains(pStr);
        }

        /// <summary>
        /// Uses the scene's completion count as an index into the matching row's values, clamped to
        /// the last value. For Clinic in the Released state, { 17, 13, 10, 5 } with 1 completion
        /// gives 13, and 6 completions clamp to index 3 and give 5.
        /// </summary>
        public int GetSceneStar(GameSceneID ID, SceneStarState _state = SceneStarState.Released)
        {
            // The completion count is read through Instance and before the fallback below, so an
            // unknown scene still gets its own SceneProcessData created with count 0.
            int scTime = Instance.GetSceneProcessData(ID).CompleteTime;
            // Scenes without a star table use the None table.
            if(!m_SceneStarValue.ContainsKey(ID))
            {
                ID = GameSceneID.None;
            }
            // The first row with the requested state wins; if no row matches, as with RV on the
            // None table, the method returns 0.
            foreach (var p in m_SceneStarValue[ID])
            {
                if (p.state == _state)
                {
                    int count = p.starValue.Count;
                    // Clamping keeps the index inside the array, so repeat completions stay at the
                    // last, lowest value.
                    if (scTime >= count)
                    {
                        scTime = count - 1;
                    }
                    return p.starValue[scTime];
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns -1 for names that have no count entry, which callers can tell apart from a real
        /// count of 0.
        /// </summary>
        public int GetItemCount(string pStr)
        {
            if (m_ItemCountDic.ContainsKey(pStr))
            {
                return m_ItemCountDic[pStr];
            }
            return -1;
        }

        /// <summary>
        /// Only existing names are changed; an unknown name is ignored without any error or save.
        /// </summary>
        public void AddItemCount(string pStr, int count)
        {
            if (m_ItemCountDic.ContainsKey(pStr))
            {
                // Clamps at zero: a count of 1 with count -3 stores 0.
                count = Mathf.Max(0, m_ItemCountDic[pStr] + count);
                m_ItemCountDic[pStr] = count;

                // Persists the whole table on every change so the stored data always matches
                // memory.
                SaveCount();
            }
        }

        /// <summary>
        /// Returns true only when the type has a lock list and that list holds pIndex.
        /// </summary>
        public bool GetDressItemLockStatus(DressType pType, int pIndex)
        {
            if (m_DressItemLock.ContainsKey(pType) && m_DressItemLock[pType].Contains(pIndex))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Number of hours used to offset the stored daily-present time in both
        /// GetDailyPresentStartTime and SetDailyPresentStartTime.
        /// </summary>
        float mDailyTimeCount = 6;
        public double giftTime = 6;

        /// <summary>
        /// Returns the stored unlock time, and creates one when none is stored. A missing or
        /// unparsable value gives DateTime.Now, which leaves almost no remaining time.
        /// </summary>
        DateTime GetDailyPresentStartTime()
        {
            string time = recordStateModel.GetString("DailyPresentTime");
            // On first use, the stored time is set 6 hours in the past, so UnlockRemainingTimeSpan
            // is negative and the present can be unlocked at once.
            if (string.IsNullOrEmpty(time))
            {
                DailyPresentMessageHasShowed = false;
                // ToString("G") writes the current culture's general date/time text, which
                // TryParse below reads back under the same culture.
                string setTime = DateTime.Now.AddHours(- mDailyTimeCount).ToString("G");
                recordStateModel.SetData("DailyPresentTime", setTime);
            }

            time = recordStateModel.GetString("DailyPresentTime");

            // The value is read again after the possible write, so both the first-run path and the
            // normal path go through the same parsing.
            if (string.IsNullOrEmpty(time))
            {
                return DateTime.Now;
            }
            DateTime temp;
            // Text that no longer parses, for example after a culture change, is treated as "now"
            // instead of throwing.
            if (!DateTime.TryParse(time, out temp))
            {
                return DateTime.Now;
            }
            return temp;
        }

        /// <summary>
        /// Sets the unlock time 6 hours ahead and resets the shown flag, so DailyPresentCanUnlocked
        /// stays false for the next 6 hours.
        /// </summary>
        public void SetDailyPresentStartTime()
        {
            DailyPresentMessageHasShowed = false;
            string setTime = DateTime.Now.AddHours(mDailyTimeCount).ToString("G");
            recordStateModel.SetData("DailyPresentTime", setTime);
        }

        /// <summary>
        /// Backed by the "DailyPresentShowed" bool in recordStateModel, not by a field, so it keeps
        /// its value across sessions.
        /// </summary>
        public bool DailyPresentMessageHasShowed
        {
            get
            {
                return recordStateModel.GetBool("DailyPresentShowed");
            }
            set
            {
                // Writes happen only on a real change, so setting the same value twice neither
                // saves again nor reports again.
                bool hasShow = recordStateModel.GetBool("DailyPresentShowed");
                if (hasShow == value)
                {
                    return;
                }
                recordStateModel.SetData("DailyPresentShowed", value);
                // The CCFlurry.Count event is sent only on a change from false to true.
                if (value)
                {
                    CCFlurry.Count("Party_Scene_Unlocked", new object[] { "unlocked", "unlocked" });
                }
            }
        }

        /// <summary>
        /// True once the stored unlock time is now or in the past; GetDailyPresentStartTime may
        /// write a default time the first time this is read.
        /// </summary>
        public bool DailyPresentCanUnlocked
        {
            get
            {
                if (UnlockRemainingTimeSpan.TotalSeconds > 0)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Stored unlock time minus now: positive while waiting, zero or negative once unlocked,
        /// for example 2 hours left right after a reset made 4 hours ago.
        /// </summary>
        public TimeSpan UnlockRemainingTimeSpan
        {
            get
            {
                DateTime time = GetDailyPresentStartTime();
                // Each read calls DateTime.Now again, so two reads in a row give slightly
                // different spans.
                TimeSpan timeSpan = time - DateTime.Now;
                return timeSpan;
            }

        }

        /// <summary>
        /// Backing field for Instance, created on first access and never replaced in this class.
        /// </summary>
        static GameData _this;

        /// <summary>
        /// Supplied by injection through the [Inject] attribute; the count and daily-present
        /// members depend on it being set.
        /// </summary>
        [Inject]
        public GameRecordStateModel recordStateModel { get; set; }



        /// <summary>
        /// Creates the object with new on first access, so Init still has to be called before the
        /// tables can be used.
        /// </summary>
        public static GameData Instance
        {
            get
            {
                if (_this == null)
                {
                    _this = new GameData();
                }
                return _this;
            }
        }

        /// <summary>
        /// The order matters here: initItemsData copies the CA_ animation fields into button data,
        /// and InitConsumeData loads saved counts through recordStateModel.
        /// </summary>
        public void Init()
        {
            InitSceneData();
            InitRoleData();
            InitMesssageData();
            InitAudioData();
            InitConsumeData();
            initItemsData();
            InitDressColorData();
        }

        /// <summary>
        /// Plain flags whose meaning is set by callers; this class only stores them.
        /// </summary>
        public bool AppIsNewInstalled  { set;get; }
        public static bool TestMode = false;

        /// <summary>
        /// Per-scene progress, created lazily by GetSceneProcessData and emptied by
        /// ClearSceneProcessData.
        /// </summary>
        public Dictionary<GameSceneID, SceneProcessData> m_SceneProcessData = new Dictionary<GameSceneID, SceneProcessData>();

          
#region GameCharacter

        /// <summary>
        /// Starts as Character_1; LikeEat and CurRoleSkinColor read it through this field or
        /// CurCharaterID.
        /// </summary>
        GameCharacterID m_CurCharaterID = GameCharacterID.Character_1;

        public GameCharacterID m_SaveCharaterID;

        /// <summary>
        /// Static wrapper that forwards to Instance, so it reads and writes the singleton's value.
        /// </summary>
        public static GameCharacterID CurCharaterID
        {
            set { Instance.m_CurCharaterID = value; }
            get { return Instance.m_CurCharaterID; }
        }
#endregion

#region GameScene

        GameSceneID m_CurSceneID;

        /// <summary>
        /// While no scene has been set, each read tries to resolve the ID from the loaded Unity
        /// level name.
        /// </summary>
        public GameSceneID CurSceneID
        {
            get 
            {
                
                // A level name that is not in targetSceneName resolves to None again, so the
                // lookup repeats on every read until a known scene is loaded or a value is set.
                if(m_CurSceneID == GameSceneID.None)
                {
                    m_CurSceneID = GetSceneID(Application.loadedLevelName);
                }

                return m_CurSceneID;
            }

            set { m_CurSceneID = value; }
        }

        public GameSceneID lastSceneId { set; get; }

        Dictionary<GameSceneID, string> targetSceneName;

        public List<GameItemChildID> m_ClinicXrayFinishedChildItem;
        public List<GameItemChildID> m_ClinicWormFinishedChildItem;

        /// <summary>
        /// Maps scene IDs to Unity level names; Map uses the level named "HomeSelect" and Singroom
        /// uses "Sing".
        /// </summary>
        private void InitSceneData()
        {
            targetSceneName = new Dictionary<GameSceneID, string>();
            targetSceneName.Add(GameSceneID.CoverPage, "CoverPage");
            targetSceneName.Add(GameSceneID.Map, "HomeSelect");
            targetSceneName.Add(GameSceneID.Home, "Home");
            targetSceneName.Add(GameSceneID.Clinic, "Clinic");
            targetSceneName.Add(GameSceneID.Spa, "Spa");
            targetSceneName.Add(GameSceneID.Singroom, "Sing");
            targetSceneName.Add(GameSceneID.HomePlay, "HomePlay");
            targetSceneName.Add(GameSceneID.Dress, "Dress");
            targetSceneName.Add(GameSceneID.Feed, "Feed");
            targetSceneName.Add(GameSceneID.Party, "Party");
            targetSceneName.Add(GameSceneID.OpenAnim, "OpenAnim");
        }

        /// <summary>
        /// Unknown IDs return the CoverPage level name instead of throwing.
        /// </summary>
        public string GetSceneName(GameSceneID pTargetSceneId)
        {
            if (!targetSceneName.ContainsKey(pTargetSceneId))
            {
                pTargetSceneId = GameSceneID.CoverPage;
            }
            return targetSceneName[pTargetSceneId];
        }

        /// <summary>
        /// Reverse lookup by linear search; unknown names give GameSceneID.None, for example
        /// "HomeSelect" gives Map.
        /// </summary>
        public GameSceneID GetSceneID(string name)
        {
            foreach (var p in targetSceneName)
            {
                if (p.Value == name)
                {
                    return p.Key;
                }
            }
            return GameSceneID.None;
        }

        /// <summary>
        /// Drops all progress, so later lookups start over from a new SceneProcessData with no
        /// completions.
        /// </summary>
        public void ClearSceneProcessData()
        {
            m_SceneProcessData.Clear();
        }

        /// <summary>
        /// Creates the entry on first request, so this method never returns null and never throws
        /// for a new ID.
        /// </summary>
        public SceneProcessData GetSceneProcessData(GameSceneID ID)
        {
            if (!m_SceneProcessData.ContainsKey(ID))
            {
                m_SceneProcessData.Add(ID, new SceneProcessData(ID));
            }
            return m_SceneProcessData[ID];
        }

        /// <summary>
        /// Reads progress for CurSceneID, so it may resolve the scene from the loaded level first.
        /// </summary>
        public bool GetCurSceneItemFinish(GameItemID pID)
        {
            return GetSceneProcessData(CurSceneID).IsItemCompleted(pID);
        }

        public void SetCurSceneItemFinish(GameItemID pID)
        {
            GetSceneProcessData(CurSceneID).AddItem(pID);
        }

        /// <summary>
        /// Writes into SceneValue, creating the scene's entry if needed.
        /// </summary>
        public void SetStatusCount(GameSceneID ID, int Count)
        {
            GetSceneProcessData(ID).SceneValue = Count;
        }
#endregion

#region GameData

        /// <summary>
        /// Button animation data keyed by item, filled by initItemsData and read by
        /// GetButtonAniData.
        /// </summary>
        Dictionary<GameItemID, CCButtonAniData> mButtonAniData = new Dictionary<GameItemID, CCButtonAniData>();
        Dictionary<GameItemID, CCButtonAniData> mBedRoomAniData = new Dictionary<GameItemID, CCButtonAniData>();

        // Phone

        PhoneMsgType _CurMsg;

        /// <summary>
        /// Only mButtonAniData is cleared before refilling, which keeps a second Init call from
        /// throwing on duplicate keys there.
        /// </summary>
        void initItemsData()
        {
            mButtonAniData.Clear();

            initFeedItemsData();
            InitHomeplayItemsData();
        }

        /// <summary>
        /// Returns null for items that have no button animation, so callers must check the result.
        /// </summary>
        public CCButtonAniData GetButtonAniData(GameItemID pID)
        {
            if (mButtonAniData.ContainsKey(pID))
            {
                return mButtonAniData[pID];
            }
            return null;
        }

        /// <summary>
        /// Each entry links an item name string to one of the CA_Homeplay animation fields, using
        /// the values those fields hold when this runs.
        /// </summary>
        private void InitHomeplayItemsData()
        {
            //bedroom@baozhi(报纸)
            CCButtonAniData tempData = new CCButtonAniData();
            tempData.itemName = "homeplay@baozhi";
            tempData.charactor_data = CA_Homeplay_Baozhi;

            mButtonAniData.Add(GameItemID.Homeplay_Baozhi, tempData);

            //bedroom@juanzhi（卷纸）
            tempData = new CCButtonAniData();
            tempData.itemName = "homeplay@juanzhi";
            tempData.charactor_data = CA_Homeplay_Juanzhi;

            mButtonAniData.Add(GameItemID.Homeplay_Juanzhi, tempData);

            //bedroom@penhu（喷壶）
            tempData = new CCButtonAniData();
            tempData.itemName = "homeplay@penhu";
            tempData.charactor_data = CA_Homeplay_Penhu;

            mButtonAniData.Add(GameItemID.Homeplay_Penhu, tempData);

            //bedroom@phone01（电话-本尼）
            tempData = new CCButtonAniData();
            tempData.itemName = "homeplay@phone01";
            tempData.charactor_data = CA_Homeplay_Phone_01;

            mButtonAniData.Add(GameItemID.Homeplay_Phone_01, tempData);

            //bedroom@phone02（电话-艾丽斯）
            tempData = new CCButtonAniData();
            tempData.itemName = "homeplay@phone02";
            tempData.charactor_data = CA_Homeplay_Phone_02;

            mButtonAniData.Add(GameItemID.Homeplay_Phone_02, tempData);

            //bedroom@shouyinji (手茵机)
            tempData = new CCButtonAniData();
            tempData.itemName = "homeplay@shouyinji";
            tempData.charactor_data = CA_Homeplay_Shouyinji;

            mButtonAniData.Add(GameItemID.Homeplay_Shouyinji, tempData);

            //bedroom@skate (滑板)
            tempData = new CCButtonAniData();
            tempData.itemName = "homeplay@skate";
            tempData.charactor_data = CA_Homeplay_Skate;

            mButtonAniData.Add(GameItemID.Homeplay_Skate, tempData);


            //bedroom@tv01(tv-1)
            tempData = new CCButtonAniData();
            tempData.itemName = "homeplay@tv01";
            tempData.charactor_data = CA_Homeplay_TV_01;

            mButtonAniData.Add(GameItemID.Homeplay_TV_01, tempData);

            //bedroom@tv02(tv-2)
            tempData = new CCButtonAniData();
            tempData.itemName = "homeplay@tv02";
            tempData.charactor_data = CA_Homeplay_TV_02;

            mButtonAniData.Add(GameItemID.Homeplay_TV_02, tempData);

            //bedroom@xiezi(拖鞋)
            tempData = new CCButtonAniData();
            tempData.itemName = "homeplay@xiezi";
            tempData.charactor_data = CA_Homeplay_Xiezi;

            mButtonAniData.Add(GameItemID.Homeplay_Xiezi, tempData);
        }

        /// <summary>
        /// Only Feed_003 and Feed_006 get button animations; other feed items return null from
        /// GetButtonAniData.
        /// </summary>
        private void initFeedItemsData()
        {
            AddAniData(GameItemID.Feed_003, "feed_like_03", CA_Feed_03);
            AddAniData(GameItemID.Feed_006, "feed_like_06", CA_Feed_06);
        }

        /// <summary>
        /// Dictionary.Add throws if the ID already has data, so each ID may be added only once per
        /// fill.
        /// </summary>
        private void AddAniData(GameItemID ID,string itemName,CCAnimationData data)
        {
            CCButtonAniData tempData = new CCButtonAniData();
            tempData.itemName = itemName;
            tempData.charactor_data = data;

            mButtonAniData.Add(ID, tempData);        
        }

        /// <summary>
        /// Resets the pending phone message to None.
        /// </summary>
        private void InitMesssageData()
        {
            _CurMsg = PhoneMsgType.None;
        }

        /// <summary>
        /// True while a message is pending; reading it does not consume the message.
        /// </summary>
        public bool hasMsg
        {
            get
            {
                return _CurMsg != PhoneMsgType.None;
            }
        }

        /// <summary>
        /// The setter keeps the larger value, except inside the 100..199 band, where any value
        /// replaces another value from the same band.
        /// </summary>
        public PhoneMsgType curMsg
        {
            get
            {
                return _CurMsg;
            }

            set
            {
                // When both the new and the current value lie in 100..199 inclusive, the new one
                // always wins: 150 followed by 120 gives 120.
                if (Mathf.Clamp((int)value, 100, 199) == (int)value
                    && Mathf.Clamp((int)_CurMsg, 100, 199) == (int)_CurMsg)
                {
                    _CurMsg = value;
                }
                else
                {
                    // Otherwise a smaller numeric value is ignored: if the current value is 210,
                    // setting 150 leaves 210, while setting 230 stores 230.
                    if ((int)_CurMsg <= (int)value)
                    {
                        _CurMsg = value;
                    }
                }
            }
        }

        /// <summary>
        /// Reading this returns the pending message and resets it to None, so a second read gets
        /// None.
        /// </summary>
        public PhoneMsgType useCurMsg
        {
            get
            {
                PhoneMsgType requestMsg = _CurMsg;
                _CurMsg = PhoneMsgType.None;
                return requestMsg;
            }
        }

        /// <summary>
        /// Distinct scenes counted toward the rate-us limit of three, held only in memory.
        /// </summary>
        List<GameSceneID> RateusSceneList = new List<GameSceneID>();
        int rateusSceneNumberLimit = 3;
        /// <summary>
        /// True once three different scenes have been added.
        /// </summary>
        public bool FinishRateusShowedLimit()
        {
            if (RateusSceneList.Count >= rateusSceneNumberLimit)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adding a scene twice counts once.
        /// </summary>
        public void AddRateusSceneList(GameSceneID pSceneID)
        {
            if (RateusSceneList.Contains(pSceneID))
            {
                return;
            }
            RateusSceneList.Add(pSceneID);
        }

        public void ClearRateusLimitData()
        {
            RateusSceneList.Clear();
        }

        /// <summary>
        /// Current role, defaulting to Ada.
        /// </summary>
        GameCharacterTypes mCurRole = GameCharacterTypes.Ada;
        public GameCharacterTypes curRole
        {
            get
            {
                return mCurRole;
            }
            set
            {
                mCurRole = value;
            }
        }

        /// <summary>
        /// With pIsCur false, picks a random role that is neither Ada nor the current role.
        /// </summary>
        public string CurRoleName(bool pIsCur)
        {
            if (pIsCur)
            {
                return mCurRole.ToString();
            }
            else
            {
                // Starting at Ada makes the loop run at least once.
                GameCharacterTypes otherRole = GameCharacterTypes.Ada;
                while (otherRole == GameCharacterTypes.Ada || otherRole == mCurRole)
                {
                    // The int overload of Random.Range excludes the upper bound, so candidates are
                    // the enum values 1 to 4.
                    otherRole = (GameCharacterTypes)UnityEngine.Random.Range(1, 5);
                }

                return otherRole.ToString();
            }
        }


        /// <summary>
        /// Gives a colour for Character_2 to Character_4 from 0–255 components and falls back to
        /// the last colour for Character_1 and any other ID.
        /// </summary>
        public Color CurRoleSkinColor()
        {
            switch (CurCharaterID)
            {
                case GameCharacterID.Character_2:
                    return CCTool.Color255To1(139, 129, 108, 255);

                case GameCharacterID.Character_3:
                    return CCTool.Color255To1(246, 220, 220, 255);

                case GameCharacterID.Character_4:
                    return CCTool.Color255To1(217, 187, 173, 255);
            }

            return CCTool.Color255To1(212, 190, 167, 255);
        }

        /// <summary>
        /// Fills all role tables; the role lookups below depend on this having run.
        /// </summary>
        private void InitRoleData()
        {
            InitDesignDressData();
            InitDesignfaceliftFata();
            InitDesignColorInfos();
            InitMegaMapping();
            InitUnLikeEat();
        }

        /// <summary>
        /// Foods each character refuses; LikeEat looks up the current character here.
        /// </summary>
        Dictionary<GameCharacterID, List<GameItemID>> mUnlikeEat;

        void InitUnLikeEat()
        {
            mUnlikeEat = new Dictionary<GameCharacterID, List<GameItemID>>();
            mUnlikeEat.Add(GameCharacterID.Character_1, new List<GameItemID>
            {                
                GameItemID.Feed_001,
                GameItemID.Feed_008,
                GameItemID.Feed_009
            });
            mUnlikeEat.Add(GameCharacterID.Character_2, new List<GameItemID>
            {
                GameItemID.Feed_002,                
                GameItemID.Feed_004,
                 GameItemID.Feed_007               
            });
            mUnlikeEat.Add(GameCharacterID.Character_3, new List<GameItemID>
            {               
                GameItemID.Feed_008,
                GameItemID.Feed_009
            });
            mUnlikeEat.Add(GameCharacterID.Character_4, new List<GameItemID>
            {
                GameItemID.Feed_001,                
                GameItemID.Feed_002,               
                GameItemID.Feed_004,
                GameItemID.Feed_007
            });
        }

        /// <summary>
        /// Throws KeyNotFoundException if the current character has no entry; listed foods return
        /// false, and everything else returns true.
        /// </summary>
        public bool LikeEat(GameItemID pID)
        {
            if (mUnlikeEat[m_CurCharaterID].Contains(pID))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// An unknown role logs an error and returns an empty array instead of null.
        /// </summary>
        public string[] GameDesignDressInfos(GameCharacterTypes pTypes)
        {
            if (mGameDesignDressInfos.ContainsKey(pTypes))
            {
                 return mGameDesignDressInfos[pTypes];
            }
            else
            {
                Debug.LogError("can't find " + pTypes);
            }

            return new string[0];
        }

        /// <summary>
        /// Searches the default outfits of every role, so a part used by any role counts as
        /// default.
        /// </summary>
        public bool IsDefaultDress(string pDressId)
        {
            foreach (var pair in mGameDesignDressInfos)
            {
                for (int i = 0; i < pair.Value.Length; i++)
                {
                    if (pair.Value[i] == pDressId)
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Default part names for each role, used by GameDesignDressInfos and IsDefaultDress.
        /// </summary>
        Dictionary< GameCharacterTypes, string[]> mGameDesignDressInfos;
        void InitDesignDressData()
        {
            mGameDesignDressInfos = new Dictionary<GameCharacterTypes, string[]>();

            mGameDesignDressInfos.Add(GameCharacterTypes.Ada, new string[]{
            "model_basic_001_body_001",
            "model_basic_001_head_001",
            "model_makeup_001_eyelash_001",
            "model_makeup_001_eyebrow_017",
            "model_makeup_001_eyecolor_017",
            "dressup_hair_item_016",
            "dressup_shoes_item_005",
            "dressup_tops_item_006",
            "dressup_bottoms_item_007"
            });

            mGameDesignDressInfos.Add(GameCharacterTypes.Bella, new string[]{
            "model_basic_001_body_001",
            "model_basic_001_head_001",
            "model_makeup_001_eyelash_001",
            "model_makeup_001_eyebrow_016",
            "model_makeup_001_eyecolor_004",
            "dressup_hair_item_003",
            "dressup_shoes_item_022",
			"dressup_dress_item_006"
            });

            mGameDesignDressInfos.Add(GameCharacterTypes.Kelly, new string[]{			        
                "model_basic_001_body_001",
                "model_basic_001_head_001",
                "model_makeup_001_eyelash_001",
                "model_makeup_001_eyebrow_010",
                "model_makeup_001_eyecolor_016",
                "dressup_hair_item_011",
                "dressup_shoes_item_019",		
		        "dressup_dress_item_018"
            });

            mGameDesignDressInfos.Add(GameCharacterTypes.Regina, new string[]{
            "model_basic_001_body_001",
            "model_basic_001_head_001",
            "model_makeup_001_eyelash_001",
            "model_makeup_001_eyebrow_004",
            "model_makeup_001_eyecolor_003",
            "dressup_hair_item_007",
            "dressup_shoes_item_002",
			"dressup_dress_item_009"
            });

        }


        /// <summary>
        /// For each role, three-element float arrays for each face part type, read by
        /// GameDesignFaceliftInfos.
        /// </summary>
        Dictionary<GameCharacterTypes, Dictionary<RoleMegaTypes, float[]>> mGameDesignFaceliftInfos;

        /// <summary>
        /// An unknown role logs an error and returns a new empty dictionary.
        /// </summary>
        public Dictionary<RoleMegaTypes, float[]> GameDesignFaceliftInfos(GameCharacterTypes pTypes)
        {
            if (mGameDesignFaceliftInfos.ContainsKey(pTypes))
            {
                 return mGameDesignFaceliftInfos[pTypes];
            }
            else
            {
                Debug.LogError("can't find " + pTypes);
            }

            return new Dictionary<RoleMegaTypes,float[]>();
        }

        /// <summary>
        /// Ada's arrays are all zeros; each other role puts 100 in a different one of the three
        /// slots, and every part type of a role uses the same array.
        /// </summary>
        void InitDesignfaceliftFata()
        {
            mGameDesignFaceliftInfos = new Dictionary<GameCharacterTypes, Dictionary<RoleMegaTypes, float[]>>();

            Dictionary<RoleMegaTypes, float[]> temp = null;

            temp = new Dictionary<RoleMegaTypes,float[]>();           
            temp.Add(RoleMegaTypes.Head, new float[3]{0f,0f,0});
            temp.Add(RoleMegaTypes.Eyecolor, new float[3]{0f,0f,0});
            temp.Add(RoleMegaTypes.Eyebrow, new float[3]{0f,0f,0});
            temp.Add(RoleMegaTypes.Eyelash, new float[3]{0f,0f,0});
            mGameDesignFaceliftInfos.Add(GameCharacterTypes.Ada, temp);

            temp = new Dictionary<RoleMegaTypes, float[]>();
            temp.Add(RoleMegaTypes.Head, new float[3] { 100f, 0f, 0 });
            temp.Add(RoleMegaTypes.Eyecolor, new float[3] { 100f, 0f, 0 });
            temp.Add(RoleMegaTypes.Eyebrow, new float[3] { 100f, 0f, 0 });
            temp.Add(RoleMegaTypes.Eyelash, new float[3] { 100f, 0f, 0 });
            mGameDesignFaceliftInfos.Add(GameCharacterTypes.Bella, temp);
           
            temp = new Dictionary<RoleMegaTypes, float[]>();
            temp.Add(RoleMegaTypes.Head, new float[3] { 0f, 100f, 0 });
            temp.Add(RoleMegaTypes.Eyecolor, new float[3] { 0f, 100f, 0 });
            temp.Add(RoleMegaTypes.Eyebrow, new float[3] { 0f, 100f, 0 });
            temp.Add(RoleMegaTypes.Eyelash, new float[3] { 0f, 100f, 0 });
            mGameDesignFaceliftInfos.Add(GameCharacterTypes.Kelly, temp);

            temp = new Dictionary<RoleMegaTypes, float[]>();
            temp.Add(RoleMegaTypes.Head, new float[3] { 0f, 0f, 100f });
            temp.Add(RoleMegaTypes.Eyecolor, new float[3] { 0f, 0f, 100f });
            temp.Add(RoleMegaTypes.Eyebrow, new float[3] { 0f, 0f, 100f });
            temp.Add(RoleMegaTypes.Eyelash, new float[3] { 0f, 0f, 100f });
            mGameDesignFaceliftInfos.Add(GameCharacterTypes.Regina, temp);
        }

        /// <summary>
        /// Two skin tables per role, one as a Color and one as texture paths for Body and Head.
        /// </summary>
        Dictionary<GameCharacterTypes, Color> mGameDesignColorInfosByColor;
        Dictionary<GameCharacterTypes, Dictionary<RoleMegaTypes, string>> mGameDesignColorInfosByTexture;

        public Color GameDesignSkinColorByColor(GameCharacterTypes pType)
        {
            if (mGameDesignColorInfosByColor.ContainsKey(pType))
            {
                return mGameDesignColorInfosByColor[pType];
            }
            else
            {
                Debug.LogError("can't find");
            }

            return Color.white;
        }

        /// <summary>
        /// Unlike the other role lookups, an unknown role here returns null after logging, so
        /// callers must check for null.
        /// </summary>
        public Dictionary<RoleMegaTypes, string> GameDesignSkinColorByTexture(GameCharacterTypes pType)
        {
            if (mGameDesignColorInfosByTexture.ContainsKey(pType))
            {
                return mGameDesignColorInfosByTexture[pType];
            }
            else
            {
                Debug.LogError("can't find");
            }
            // Returns null rather than an empty dictionary.
            return null;          
        }

        void InitDesignColorInfos()
        {
            mGameDesignColorInfosByColor = new Dictionary<GameCharacterTypes, Color>();
            mGameDesignColorInfosByColor.Add (GameCharacterTypes.Ada,Color.black);
            mGameDesignColorInfosByColor.Add(GameCharacterTypes.Bella, Color.red);
            mGameDesignColorInfosByColor.Add(GameCharacterTypes.Kelly, Color.green);
            mGameDesignColorInfosByColor.Add(GameCharacterTypes.Regina, Color.blue);

            mGameDesignColorInfosByTexture = new Dictionary<GameCharacterTypes, Dictionary<RoleMegaTypes, string>>();
            Dictionary<RoleMegaTypes, string> temp = null;

            temp = new Dictionary<RoleMegaTypes, string>();
            temp.Add(RoleMegaTypes.Body, "Skin/body_000");
            temp.Add(RoleMegaTypes.Head, "Skin/head_000");
            mGameDesignColorInfosByTexture.Add(GameCharacterTypes.Ada, temp);

            temp = new Dictionary<RoleMegaTypes, string>();
            temp.Add(RoleMegaTypes.Body, "Skin/body_001");
            temp.Add(RoleMegaTypes.Head, "Skin/head_001");
            mGameDesignColorInfosByTexture.Add(GameCharacterTypes.Bella, temp);

            temp = new Dictionary<RoleMegaTypes, string>();
            temp.Add(RoleMegaTypes.Body, "Skin/body_002");
            temp.Add(RoleMegaTypes.Head, "Skin/head_002");
            mGameDesignColorInfosByTexture.Add(GameCharacterTypes.Kelly, temp);

            temp = new Dictionary<RoleMegaTypes, string>();
            temp.Add(RoleMegaTypes.Body, "Skin/body_003");
            temp.Add(RoleMegaTypes.Head, "Skin/head_003");
            mGameDesignColorInfosByTexture.Add(GameCharacterTypes.Regina, temp);
        }

        /// <summary>
        /// Name prefixes for the face part types; Body has no entry.
        /// </summary>
        Dictionary<RoleMegaTypes, string> mMegaMapping;

        /// <summary>
        /// Returns the prefix lowercased, for example "head_" for Head; Body and other unmapped
        /// types log an error and return string.Empty.
        /// </summary>
        public string MegaMapping(RoleMegaTypes pType)
        {
            if (mMegaMapping.ContainsKey(pType))
            {
                return mMegaMapping[pType].ToLower();
            }
            else
            {
                Debug.LogError("can't find");
            }

            return string.Empty;
        }
        void InitMegaMapping()
        {
            mMegaMapping = new Dictionary<RoleMegaTypes, string>();
            mMegaMapping.Add(RoleMegaTypes.Head, "head_");
            mMegaMapping.Add(RoleMegaTypes.Eyecolor, "eyecolor_");
            mMegaMapping.Add(RoleMegaTypes.Eyebrow, "eyebrow_");
            mMegaMapping.Add(RoleMegaTypes.Eyelash, "eyelash_");
        }

        #endregion


        /// <summary>
        /// Returns true for every ID; the argument is not read.
        /// </summary>
        public bool IsRoleReleased(GameCharacterID ID)
        {
            return true;
        }

    }
}
