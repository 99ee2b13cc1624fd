// The game's enums. Names are saved, parsed back and used as asset and analytics keys, so they
// keep their spelling. Where a value is read as a number or compared with a default field, the
// number is given.

public enum AnimType
{
    Idle,
    Listen,
    Say,
}

public enum AssetCategoryType
{
}

public enum AssetColorType
{
    Default,
    Color_Red,
    Color_Blue,
    Color_Green,
    Color_Yellow,
    Color_Purple,
}

/// <summary>
/// Numbered as the colour config values 0..8 in GameData (8, natural, is Orange).
/// </summary>
public enum CCColorType
{
    None = 0,
    Red = 1,
    Blue = 2,
    Green = 3,
    Yellow = 4,
    Purple = 5,
    Powder = 6,
    Young = 7,
    Orange = 8,
}

public enum CharacterAniStatus
{
}

public enum CharacterPart
{
    Non,
    Head,
    Body,
    Left_Foot,
    Right_Foot,
}

public enum DressType
{
    Top,
    Bottom,
    Choker,
    Glass,
    Headdress,
    Shoes,
    Tattoo,
    Dress,
}

public enum GameAudioType
{
    Button_Normal,
    Button_Category,
    Button_Item,
    Button_Photo,
    Gift_Open,
    Gift_Star_Drop,
    Button_StarTouch,
    Button_Complete,
    Gift_Effect,
    Character_Home_StartDrag,
    Home_Model_Click,
    Home_Model_Putdown,
    Home_Gift_Look,
    Home_Gift_Falldown,
    Home_Gift_Click_1,
    Home_Gift_Click_2,
    Party_Caidai,
    Party_Bubble,
    Party_Star,
    Party_Fangk,
    Button_Partybulid_Category,
    Button_Partybulid_Item,
    Button_Partyplay_Item,
    Party_BgMusic_01,
    Party_BgMusic_02,
    Party_BgMusic_03,
    Party_BgMusic_04,
    Party_BgMusic_05,
    Party_BgMusic_06,
}

/// <summary>
/// A button with no ID set reads the first value, so the first is Go_Next, which only the intro
/// scene handles.
/// </summary>
public enum GameButtonID
{
    Go_Next,
    Scene_Back,
    Scene_Check,
    Scene_Test,
    Grid_Prev,
    Grid_Next,
    Popup_Close,
    Popup_Sure,
    RateUs_Ask,
    Map_EnterHome,
    Map_Party,
    Map_PartyTime,
    Party_Start,
    Store_Gostore,
    Store_Ministore,
    Store_Restore,
    Store_God,
    Store_Reset,
}

/// <summary>
/// Character_n is n (saves use the number as key; MapGiftCarView indexes by n - 1). Null is the
/// default, "no character" (a gift effect made for an item keeps it); None, "none left to
/// unlock", is a different value because HomeData adds every value to its tables.
/// </summary>
public enum GameCharacterID
{
    Null = 0,
    Character_1 = 1,
    Character_2 = 2,
    Character_3 = 3,
    Character_4 = 4,
    None = 5,
}

/// <summary>
/// GameData.CurRoleName draws 1..4 and skips Ada, so the four roles are exactly 1..4.
/// </summary>
public enum GameCharacterTypes
{
    Ada = 1,
    Bella = 2,
    Kelly = 3,
    Regina = 4,
}

public enum GameItemChildID
{
    Non,
    Scary_001,
    Scary_002,
    Scary_003,
    Xray_001,
    Xray_002,
    Xray_003,
    thron_001,
    thron_002,
    thron_003,
}

/// <summary>
/// None and Null both stand for "no item" and are both compared with unset fields, so both are 0.
/// </summary>
public enum GameItemID
{
    None = 0,
    Null = None,

    Clinic_Clip,
    Clinic_Heart,
    Clinic_Inject,
    Clinic_Pill,
    Clinic_Spary,
    Clinic_Temp,
    Clinic_Xray,
    Clinic_Zoom,

    spa_brush,
    spa_nozzle,
    spa_perfume,
    spa_soap,
    spa_towel,

    Feed_001,
    Feed_002,
    Feed_003,
    Feed_004,
    Feed_005,
    Feed_006,
    Feed_007,
    Feed_008,
    Feed_009,
    Feed_010,

    Homeplay_Baozhi,
    Homeplay_Juanzhi,
    Homeplay_Penhu,
    Homeplay_Phone,
    Homeplay_Phone_01,
    Homeplay_Phone_02,
    Homeplay_Shouyinji,
    Homeplay_Skate,
    Homeplay_TV,
    Homeplay_TV_01,
    Homeplay_TV_02,
    Homeplay_Xiezi,

    Party_Bell,
    Party_Caidai,
    Party_Bubble,
    Party_Star,
    Party_Fangk,
}

public enum GameLanguage
{
    English,
    ChineseSimplified,
    ChineseTraditional,
    Japanese,
    Korean,
    Russia,
}

public enum GameProductID
{
    None,
    FullVersion,
    NoAds,
    AllItems,
    Spa,
    Clinic,
    Sing,
    Party,
}

/// <summary>
/// None is 0: GameData reads an unset scene as None.
/// </summary>
public enum GameSceneID
{
    None = 0,
    CoverPage,
    OpenAnim,
    Map,
    Home,
    HomePlay,
    Clinic,
    Spa,
    Singroom,
    Feed,
    Dress,
    Party,
}

public enum GuideArrowType
{
    Up,
    Left,
    Right,
}

public enum HomeColor
{
    Color_1,
}

/// <summary>
/// None is 0: a new HomeItemInfo has no tag.
/// </summary>
public enum HomeItemTag
{
    None = 0,

    Wall_01,
    Wall_02,
    Wall_03,
    Wall_04,
    Wall_05,
    Wall_06,
    Wall_07,
    Wall_08,

    Floor_01,
    Floor_02,
    Floor_03,
    Floor_04,
    Floor_05,
    Floor_06,
    Floor_07,
    Floor_08,

    Carpet_01,
    Carpet_02,

    Home_01_Bed,
    Home_01_Bookshelf,
    Home_01_Chair,
    Home_01_Clock,
    Home_01_Dart,
    Home_01_Fireplace,
    Home_01_Lamp,
    Home_01_Minitrain,
    Home_01_Photoframe,
    Home_01_Radio,
    Home_01_Rocker,
    Home_01_Sofa,
    Home_01_Stacker,
    Home_01_Toy,
    Home_01_TV,
    Home_01_Vase,
    Home_01_Window,

    Home_02_Ball,
    Home_02_Bed,
    Home_02_Bookshelf,
    Home_02_Chair,
    Home_02_Clock,
    Home_02_Fireplace,
    Home_02_Hat,
    Home_02_Lamp,
    Home_02_Photoframe,
    Home_02_Radio,
    Home_02_Sofa,
    Home_02_Toy,
    Home_02_TV,
    Home_02_Vase,
    Home_02_Wheelbarrow,
    Home_02_Window,

    Home_03_Bed,
    Home_03_BedsideTable,
    Home_03_Bookshelf,
    Home_03_Cello,
    Home_03_Chair,
    Home_03_Clock,
    Home_03_Fireplace,
    Home_03_Globe,
    Home_03_Lamp,
    Home_03_Photoframe,
    Home_03_Radio,
    Home_03_Sofa,
    Home_03_Toy,
    Home_03_TV,
    Home_03_Vase,
    Home_03_Window,

    Home_04_Bed,
    Home_04_BedsideTable,
    Home_04_Bookshelf,
    Home_04_Chair,
    Home_04_Clock,
    Home_04_Fireplace,
    Home_04_Guitar,
    Home_04_Lamp,
    Home_04_Mirror,
    Home_04_Photoframe,
    Home_04_Radio,
    Home_04_Sofa,
    Home_04_Toy,
    Home_04_TV,
    Home_04_Vase,
    Home_04_Window,
}

/// <summary>
/// GameItemID is an item keyed by its GameItemID, which ButtonStateControl checks as Item, so it
/// is the same value (feed and home-play badges lock by item).
/// </summary>
public enum ItemType
{
    Item = 0,
    GameItemID = Item,
    DressItem,
    DressItemColor,
    PartyItem,
}

public enum PartyCategory
{
    Audio,
    Ballon,
    Floor,
    Lighting,
    Music,
    Sofa,
    WallPaper,
}

public enum PartyStatus
{
    Desiger,
    Dance,
}

/// <summary>
/// Message values 100..199 form one group in GameData.curMsg; None is "no message".
/// </summary>
public enum PhoneMsgType
{
    None = 0,
}

public enum PhoneSenderType
{
}

/// <summary>
/// Show while a popup is open, Close once it is closing.
/// </summary>
public enum PopupStatus
{
    Show,
    Close,
}

public enum RoleMegaTypes
{
    Body,
    Head,
    Eyecolor,
    Eyebrow,
    Eyelash,
}

public enum SceneStarState
{
    Released,
    RV,
    Reward,
}

/// <summary>
/// Ready while a scene loads, Play when it takes input, Using while an item plays, Complete when
/// the progress bar is full.
/// </summary>
public enum SceneStatus
{
    Ready,
    Play,
    Using,
    Complete,
}

/// <summary>
/// The store a purchase came from. Global on purpose: TabTale.StoreType is another type (the app
/// store), and a global type wins in the files that import TabTale.
/// </summary>
public enum StoreType
{
    Main,
    ItemMini,
    ActivityMini,
}
