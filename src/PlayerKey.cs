/// <summary>
/// Gathers string constants by feature. Some are saved-data keys for home, daily gift, launch-count
/// and first-visit flags. Others are popup, prefab and particle names for the clinic, spa, feed and
/// party scenes, plus store panel and localization keys. CCBehavior stores the launch count under
/// UB_LuanchTimes. Some constant names are spelled differently from their values (DailyPersentTime
/// holds "DailyPresentTime"), and lookups use the value.
/// </summary>
public class PlayerKey
{
    #region DayGiftCard
    public const string HomeData_Gift = "HomeData_Gift";
    public const string HomeData_Button = "HomeData_Button";
    public const string HomeData_Scene = "HomeData_Scene";
    public const string GameItem_Count = "GameItem_Count";
    public const string HomeData_Character = "HomeData_Character";
    public const string DailyPersentTime = "DailyPresentTime";
    public const string DailyPersentShowed = "DailyPresentShowed";
    public const string FirstEnterGameProcess = "FirstEnterGameProcess";
    public const string ProcessDailyCard = "ProcessDailyCard";
    #endregion
    #region SCENE_CLINIC
    public const string Clinic_CheckPopup = "clinic_check_popup";

    public const string Clinic_XrayPopup001 = "RepairBone001";

    public const string Clinic_XrayPopup002 = "RepairBone002";

    public const string Clinic_XrayPopup003 = "RepairBone003";

    public const string Spa_CheckPopup = "spa_check_popup";

    public const string Clinic_FindWorm = "findworm_pupup";

    public const string Clinic_Scary001 = "clinic_scary001";

    public const string Clinic_Scary002 = "clinic_scary002";

    public const string Clinic_Scary003 = "clinic_scary003";

    public const string Clinic_Thron001 = "clinic_thron001";

    public const string Clinic_Thron002 = "clinic_thron002";

    public const string Clinic_Thron003 = "clinic_thron003";

    public const string Clinic_Doudou = "clinic_doudou";

    #endregion

    #region SPA
    public const string SPA_Brush001 = "SPA_Leaf_01";

    public const string SPA_Brush002 = "SPA_Leaf_02";

    public const string SPA_Brush003 = "SPA_Leaf_03";

    public const string SPA_Brush004 = "SPA_Leaf_04";

    public const string SPA_FinishParticle = "SPAFinsishStar";

    public const string SPA_Stain = "spa_stain";

    public const string SPA_WaterTraces = "spa_water_traces";
    #endregion

    #region FEED
                    // 喜欢的食物：
    public const string Feed_Like_01 = "feed_like_01";

    public const string Feed_Like_02 = "feed_like_02";

    public const string Feed_Like_03 = "feed_like_03";

    public const string Feed_Like_04 = "feed_like_04";

    public const string Feed_Like_05 = "feed_like_05";

    public const string Feed_Like_06 = "feed_like_06";

    public const string Feed_Like_07 = "feed_like_07";

    public const string Feed_Like_08 = "feed_like_08";

    public const string Feed_Like_09 = "feed_like_09";

    public const string Feed_Like_10 = "feed_like_10";

    // 不喜欢的食物：
    public const string Feed_Unlike_01 = "feed_unlike_01";

    public const string Feed_Unlike_02 = "feed_unlike_02";

    public const string Feed_Unlike_03 = "feed_unlike_03";

    public const string Feed_Unlike_04 = "feed_unlike_04";

    public const string Feed_Unlike_05 = "feed_unlike_05";

    public const string Feed_Unlike_06 = "feed_unlike_06";

    public const string Feed_Unlike_07 = "feed_unlike_07";

    public const string Feed_Unlike_08 = "feed_unlike_08";

    public const string Feed_Unlike_09 = "feed_unlike_09";

    public const string Feed_Unlike_10 = "feed_unlike_10";
    #endregion

    #region 玩法奖励
    /// <summary> 按钮玩法类：点击按钮或者渐隐 </summary>
    public const string Home_Button_Item = "Home_Button_Item";
    /// <summary> 背景玩法类：拖拽或点击场景中特定的位置 </summary>
    public const string Home_Button_Bg = "Home_Button_Bg";
    /// <summary> 礼物盒玩法类：拖拽礼物盒或点击礼物盒 </summary>
    public const string Home_Button_Gift = "Home_Button_Gift";
    /// <summary> 角色玩法类：拖拽或点击角色 </summary>
    public const string Home_Button_Character = "Home_Button_Character"; 
    /// <summary> 首页点击礼物盒效果 </summary>
    public const string Home_Gift_Effect = "home_gift_effect";
    /// <summary> 首页UI主节点tag </summary>
    public const string Home_GiftRoot_Tag = "Canvas_Gift";
    /// <summary> 第一次点击礼物盒提示引导 </summary>
    public const string Home_Gift_Guide = "Home_Gift_Guide";
    #endregion

    public const string ProcessBar_MoveStar = "UI_ProcessBar_MoveStar";

    public const string ProcessBar_Score = "JumpScore";

    #region COMMON
    public const string Common_Prompt_Popup = "Prompt_Popup";
    public const string Common_Scene_Gift = "scene_gift_canvas";
    #endregion

    #region PLAYER
    public const string Player_Prefabs = "player";
    #endregion

    #region DRESS
    public const string Dress_Item = "dress_item";
    public const string Dress_Save = "dress_save";
    #endregion

    #region Invitation

    public const string Party_PhotoShot = "party_photo_shot";

    public const string party_Particle_Bubble = "Particle_bubble_01";

    public const string party_Particle_Caidai = "CongratulationParticleParent";

    public const string party_Particle_Fangk = "particle_suipian_01";

    public const string party_Particle_Star = "particle_xingxing_01";
    #endregion

    #region Particle
	public const string Particle_spa_drag_finished = "particle_spa_drag_finished";
	public const string Particle_clinic_drag_finished = "particle_clinic_drag_finished";
	public const string particle_clinic_clip_drag_finished = "particle_clinic_clip_drag_finished";
	public const string Particle_xray_drag_finished = "particle_xray_drag_finished";
	public const string Particle_play_shakehead = "particle_play_shakehead";
	public const string Particle_play_frog = "particle_frog_01";
    #endregion

    #region Store
    public const string Store_Name_NoAds = "txt_store_msg_noads";
    public const string Store_Name_Ads_Removed = "txt_store_ads_removed";
    public const string Store_txt_Unlocked = "txt_store_product_unlocked";

    public const string Store_MainStore = "Panel_MainStore";

    public const string Store_MiniStore = "Panel_MiniStore";

    public const string Store_SceneLock = "Panel_SceneLock";

    public const string Store_ButtonState = "ItemButtonState";

    public const string Store_PopupKey = "store";
    #endregion

    #region Prompt
    public const string Sing_Prompt = "SingPrompt";
    #endregion

    #region Daily Gift
    public const string DailyGiftCard = "DailyGiftCard";
    #endregion

    #region Rate Us
    public const string RateUsPopup = "RateUsPopup";
    #endregion 

    #region Unibill Store
    public const string UB_LuanchTimes = "GameLuanchTimes";
    public const string UB_MapEntryCount = "UB_MapEntryCount";
    public const string UB_MapFirstEntry = "UB_MapFirstEntry";
    public const string UB_FirstPartyInvitationOpen = "UB_First_Party_Invitation_Open";
    public const string UB_FirstPartyInvitationClick = "UB_First_Party_Invitation_Click";

    public const string UB_FirstParty = "First_Scene_Entry_PartyDesign_Progrssion";

    public const string UB_SecondParty = "First_Scene_Entry_PartyDesign_Progrssion";

    public const string UB_HomePromptGuide = "UB_HomePromptGuide";
    #endregion
}
