/*
 * Keeps the home screen's item and gift state in one lazily created shared object: a fixed table
 * from each item tag to its prefab and icon names, a bar of owned items per character, gifts
 * waiting to be handed out, gifts already given to each character, and the set of characters ever
 * unlocked. Construction assigns the saved record first so that every load step can read it, then
 * builds the tables and loads gifts, bars and characters in that order. Each call that changes
 * state writes its part back to the record as a JSON string under its own key. Gift choice,
 * character unlocking and gift counts all read the bar stored for Character_1, and several calls
 * find the current character through GameData.CurCharaterID.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using TabTale;
using TabTale.Zenmenia;
using LitJson;

public class HomeData
{
	/// <summary>
	/// Created on first access to Instance and never reset here.
	/// </summary>
	private static HomeData mInstance = null;
	/// <summary>
	/// Its keys also form the pool that GetSortList and the random gift pick draw from.
	/// </summary>
	private Dictionary<HomeItemTag, HomeIconData>  mHomeData = null;// 房间Tag数据,用来表达礼物能否放下

	
	/// <summary>
	/// Has entries only for Character_1 to Character_4, so lookups by GameData.CurCharaterID throw
	/// KeyNotFoundException for any other current ID.
	/// </summary>
	private Dictionary<GameCharacterID,HomeGiftSlot> mGiftDict;
	
	/// <summary>
	/// Gifts already sent, per character; built with an empty list for every GameCharacterID value,
	/// so indexing by any enum value succeeds.
	/// </summary>
	private Dictionary<GameCharacterID,List<GameSceneID>> m_CharacterGiftData;
	/// <summary>
	/// Pending gifts not yet sent to a character, kept in arrival order with duplicates allowed.
	/// </summary>
	private List<GameSceneID> m_NewGiftData;
	
	/// <summary>
	/// One bar per GameCharacterID value, but the item operations here only use the Character_1
	/// entry.
	/// </summary>
	private Dictionary<GameCharacterID,HomeBarData> m_BarData;
	public  List<GameCharacterID> m_SaveCharater; // 整个游戏历史解锁过的角色。
	/// <summary>
	/// record must be assigned before the init calls because each loader reads from it;
	/// InitGiftData and InitButtonData create their containers before loading into them.
	/// </summary>
	private HomeData()
	{
		record = CCTool.GetInstance<GameRecordStateModel>();
		InitHomeDict();
		InitButtonDict();
		
		InitGiftData();
		InitButtonData();
		LoadCharacterData();
	}
	
	/// <summary>
	/// The first read constructs the object, which runs every load from the record.
	/// </summary>
	public static HomeData Instance
	{
		get {
			if(mInstance == null){
				mInstance = new HomeData();
			}
			return mInstance;
		}
	}
	
	[Inject]
	public GameRecordStateModel record{get;set;}
	
	/// <summary>
	/// Returns a fresh copy of the table's keys, so callers can change the list without touching
	/// the table.
	/// </summary>
	public List<HomeItemTag> GetSortList()
	{
		List<HomeItemTag> list = new List<HomeItemTag>();
		foreach(HomeItemTag tag in mHomeData.Keys){
			list.Add(tag);
		}
		return list;
	}
	
	public static bool IsBgItem(HomeItemTag tag)
	{
		// Tests the enum name text: Wall_03 and Floor_05 give true, while Carpet_01 and
		// Home_02_Bed give false.
		if(tag.ToString().Contains("Wall_")||tag.ToString().Contains("Floor_")){
			return true;
		}
		return false;
	}
	
	public static string GetHomeScreenShotFileName(){
		return "HomeScreenShot_1.png";
	}
	
	public static bool IsCarpetItem(HomeItemTag tag)
	{
		if(tag == HomeItemTag.Carpet_01 || tag == HomeItemTag.Carpet_02 || tag == HomeItemTag.Floor_02){
			return true;
		}
		return false;
	}
	
	
	
	private void InitButtonData()
	{
		// An empty bar is made for each character first, so LoadButtonData can index m_BarData by
		// every enum value without checking.
		m_BarData = new Dictionary<GameCharacterID, HomeBarData>();
		Array IDS = Enum.GetValues(typeof(GameCharacterID));
		foreach(GameCharacterID id in IDS){
			HomeBarData data=new HomeBarData();
			m_BarData.Add(id,data);
		}
		LoadButtonData();
	}
	
	private void InitHomeDict()
	{
		mGiftDict = new Dictionary<GameCharacterID, HomeGiftSlot>();
		mGiftDict.Add(GameCharacterID.Character_1, new HomeGiftSlot(GameCharacterID.Character_1));
		mGiftDict.Add(GameCharacterID.Character_2, new HomeGiftSlot(GameCharacterID.Character_2));
		mGiftDict.Add(GameCharacterID.Character_3, new HomeGiftSlot(GameCharacterID.Character_3));
		mGiftDict.Add(GameCharacterID.Character_4, new HomeGiftSlot(GameCharacterID.Character_4));
	}
	
	private void InitGiftData()
	{
		// Every character gets an empty list before LoadGiftData fills it.
		m_NewGiftData = new List<GameSceneID>();
		m_CharacterGiftData = new Dictionary<GameCharacterID,List<GameSceneID>>();
		Array IDS = Enum.GetValues(typeof(GameCharacterID));
		foreach(GameCharacterID id in IDS){
			m_CharacterGiftData.Add(id,new List<GameSceneID>());
		}
		LoadGiftData();
	}
	
	private void InitAdd(Dictionary<HomeItemTag, HomeIconData> dict,HomeItemTag tag,string prefabs,string icon)
	{
		dict.Add(tag, new HomeIconData(prefabs, icon));
	}
	
	private void InitButtonDict()
	{
		// Prefab and icon names are kept apart because they can differ; for example,
		// Home_01_Photoframe uses the prefab home_01_photo_01 but the icon home_01_photoframe_01.
		// Dictionary.Add throws on a repeated tag, so each tag may appear only once here.
		Dictionary<HomeItemTag, HomeIconData> dict=new Dictionary<HomeItemTag, HomeIconData>();
		mHomeData = dict;	
		InitAdd(dict, HomeItemTag.Home_01_Bed, "home_01_bed_01", "home_01_bed_01");
		InitAdd(dict, HomeItemTag.Home_01_Bookshelf, "home_01_bookshelf_01", "home_01_bookshelf_01");
		InitAdd(dict, HomeItemTag.Home_01_Chair, "home_01_chair_01", "home_01_chair_01");
		InitAdd(dict, HomeItemTag.Home_01_Clock, "home_01_clock_01", "home_01_clock_01");		
		InitAdd(dict, HomeItemTag.Home_01_Dart, "home_01_dart_01", "home_01_dart_01");
		InitAdd(dict, HomeItemTag.Home_01_Fireplace, "home_01_fireplace_01", "home_01_fireplace_01");
		InitAdd(dict, HomeItemTag.Home_01_Lamp, "home_01_lamp_01", "home_01_lamp_01");
		InitAdd(dict, HomeItemTag.Home_01_Minitrain, "home_01_minitrain_01", "home_01_minitrain_01");
		InitAdd(dict, HomeItemTag.Home_01_Photoframe, "home_01_photo_01", "home_01_photoframe_01");
		InitAdd(dict, HomeItemTag.Home_01_Radio, "home_01_radio_01", "home_01_radio_01");
		InitAdd(dict, HomeItemTag.Home_01_Rocker, "home_01_rocker_01", "home_01_rocker_01");
		InitAdd(dict, HomeItemTag.Home_01_Sofa, "home_01_sofa_01", "home_01_sofa_01");
		InitAdd(dict, HomeItemTag.Home_01_Stacker, "home_01_stacker_01", "home_01_stacker_01");
		InitAdd(dict, HomeItemTag.Home_01_Toy, "home_01_toys_01", "home_01_toys_01");
		InitAdd(dict, HomeItemTag.Home_01_TV, "home_01_TV_01", "home_01_tv_01");
		InitAdd(dict, HomeItemTag.Home_01_Vase, "home_01_vase_01", "home_01_vase_01");
		InitAdd(dict, HomeItemTag.Home_01_Window, "home_01_window_01", "home_01_window_01");
	
		InitAdd(dict, HomeItemTag.Home_02_Ball, "home_02_ball_01", "home_02_ball_01");
		InitAdd(dict, HomeItemTag.Home_02_Bed, "home_02_bed_01", "home_02_bed_01");
		InitAdd(dict, HomeItemTag.Home_02_Bookshelf, "home_02_bookshelf_01", "home_02_bookshelf_01");
		InitAdd(dict, HomeItemTag.Home_02_Chair, "home_02_chair_01", "home_02_chair_01");
		InitAdd(dict, HomeItemTag.Home_02_Clock, "home_02_clock_01", "home_02_clock_01");		
		InitAdd(dict, HomeItemTag.Home_02_Fireplace, "home_02_fireplace_01", "home_02_fireplace_01");
		InitAdd(dict, HomeItemTag.Home_02_Hat, "home_02_hat_01", "home_02_hat_01");
		InitAdd(dict, HomeItemTag.Home_02_Lamp, "home_02_lamp_01", "home_02_lamp_01");
		InitAdd(dict, HomeItemTag.Home_02_Photoframe, "home_02_photo_01", "home_02_photoframe_01");			
		InitAdd(dict, HomeItemTag.Home_02_Radio, "home_02_radio_01", "home_02_radio_01");
		InitAdd(dict, HomeItemTag.Home_02_Sofa, "home_02_sofa_01", "home_02_sofa_01");				
		InitAdd(dict, HomeItemTag.Home_02_Toy, "home_02_toys_01", "home_02_toys_01");
		InitAdd(dict, HomeItemTag.Home_02_TV, "home_02_TV_01", "home_02_tv_01");		
		InitAdd(dict, HomeItemTag.Home_02_Vase, "home_02_vase_01", "home_02_vase_01");		
		InitAdd(dict, HomeItemTag.Home_02_Wheelbarrow, "home_02_wheelbarrow_01", "home_02_wheelbarrow_01");		
		InitAdd(dict, HomeItemTag.Home_02_Window, "home_02_window_01", "home_02_window_01");
		
		InitAdd(dict, HomeItemTag.Home_03_Bed, "home_03_bed_01", "home_03_bed_01");
		InitAdd(dict, HomeItemTag.Home_03_BedsideTable, "home_03_bedsidetable_01", "home_03_bedside_table_01");		
		InitAdd(dict, HomeItemTag.Home_03_Bookshelf, "home_03_bookshelf_01", "home_03_bookshelf_01");
		InitAdd(dict, HomeItemTag.Home_03_Cello, "home_03_cello_01", "home_03_cello_01");
		InitAdd(dict, HomeItemTag.Home_03_Fireplace, "home_03_fireplace_01", "home_03_fireplace_01");		
		InitAdd(dict, HomeItemTag.Home_03_Globe, "home_03_globe_01", "home_03_globe_01");		
		InitAdd(dict, HomeItemTag.Home_03_Lamp, "home_03_lamp_01", "home_03_lamps_01");
		InitAdd(dict, HomeItemTag.Home_03_Photoframe, "home_03_photo_01", "home_03_photoframe_01");		
		InitAdd(dict, HomeItemTag.Home_03_Radio, "home_03_radio_01", "home_03_radio_01");
		InitAdd(dict, HomeItemTag.Home_03_Sofa, "home_03_sofa_01", "home_03_sofa_01");				
		InitAdd(dict, HomeItemTag.Home_03_Toy, "home_03_toys_01", "home_03_toy_01");		
		InitAdd(dict, HomeItemTag.Home_03_TV, "home_03_TV_01", "home_03_TV_01");
		InitAdd(dict, HomeItemTag.Home_03_Vase, "home_03_vase_01", "home_03_vase_01");		
		InitAdd(dict, HomeItemTag.Home_03_Window, "home_03_window_01", "home_03_window_01");	
			
		InitAdd(dict, HomeItemTag.Home_04_Bed, "home_04_bed_01", "home_04_bed_01");
		InitAdd(dict, HomeItemTag.Home_04_BedsideTable, "home_04_bedsidetable_01", "home_04_bedside_table_01");		
		InitAdd(dict, HomeItemTag.Home_04_Bookshelf, "home_04_bookshelf_01", "home_04_bookshelf_01");
		InitAdd(dict, HomeItemTag.Home_04_Chair, "home_04_chair_01", "home_04_chair_01");
		InitAdd(dict, HomeItemTag.Home_04_Clock, "home_04_clock_01", "home_04_clock_01");		
		InitAdd(dict, HomeItemTag.Home_04_Fireplace, "home_04_fireplace_01", "home_04_fireplace_01");		
		InitAdd(dict, HomeItemTag.Home_04_Guitar, "home_04_guitar_01", "home_04_guitar_01");		
		InitAdd(dict, HomeItemTag.Home_04_Lamp, "home_04_lamp_01", "home_04_lamp_01");
		InitAdd(dict, HomeItemTag.Home_04_Mirror, "home_04_mirror_01", "home_04_mirror_01");
		InitAdd(dict, HomeItemTag.Home_04_Photoframe, "home_04_photo_01", "home_04_photofarme_01");		
		InitAdd(dict, HomeItemTag.Home_04_Radio, "home_04_radio_01", "home_04_radio_01");
		InitAdd(dict, HomeItemTag.Home_04_Sofa, "home_04_sofa_01", "home_04_sofa_01");				
		InitAdd(dict, HomeItemTag.Home_04_Toy, "home_04_toys_01", "home_04_toys_01");		
		InitAdd(dict, HomeItemTag.Home_04_TV, "home_04_TV_01", "home_04_TV_01");
		InitAdd(dict, HomeItemTag.Home_04_Vase, "home_04_vase_01", "home_04_vase_01");		
		InitAdd(dict, HomeItemTag.Home_04_Window, "home_04_window_01", "home_04_window_01");	

		InitAdd(dict, HomeItemTag.Wall_01, "home_01_wallpaper_01", "home_01_wallpaper_01");
		InitAdd(dict, HomeItemTag.Wall_02, "home_01_wallpaper_02", "home_01_wallpaper_02");		
		InitAdd(dict, HomeItemTag.Wall_03, "home_02_wallpaper_01", "home_02_wallpaper_01");
		InitAdd(dict, HomeItemTag.Wall_04, "home_02_wallpaper_02", "home_02_wallpaper_02");
		InitAdd(dict, HomeItemTag.Wall_05, "home_03_wallpaper_01", "home_03_wallpaper_01");		
		InitAdd(dict, HomeItemTag.Wall_06, "home_03_wallpaper_02", "home_03_wallpaper_02");
		InitAdd(dict, HomeItemTag.Wall_07, "home_04_wallpaper_01", "home_04_wallpaper_01");
		InitAdd(dict, HomeItemTag.Wall_08, "home_04_wallpaper_02", "home_04_wallpaper_02");		
			
		InitAdd(dict, HomeItemTag.Floor_01, "home_01_floor_02", "home_01_floor_02");
		InitAdd(dict, HomeItemTag.Floor_02, "home_01_floor_01", "home_01_floor_01");		
		InitAdd(dict, HomeItemTag.Floor_03, "home_02_floor_01", "home_02_floor_01");
		InitAdd(dict, HomeItemTag.Floor_04, "home_02_floor_02", "home_02_floor_02");
		InitAdd(dict, HomeItemTag.Floor_05, "home_03_floor_01", "home_03_floor_01");		
		InitAdd(dict, HomeItemTag.Floor_06, "home_03_floor_02", "home_03_floor_02");
		InitAdd(dict, HomeItemTag.Floor_07, "home_04_floor_01", "home_04_floor_01");
		InitAdd(dict, HomeItemTag.Floor_08, "home_04_floor_02", "home_04_floor_02");	
		
		InitAdd(dict, HomeItemTag.Carpet_01, "home_01_carpet_01", "home_01_carpet_01");
		InitAdd(dict, HomeItemTag.Carpet_02, "home_01_carpet_02", "home_01_carpet_02");	
	}
	
	public string GetButtonName(HomeItemInfo info)
	{
		return GetButtonName(info.tag);
	}
	
	public string GetButtonName(HomeItemTag tag)
	{	
		// A tag missing from the table is logged and yields an empty string rather than throwing.
		// For example, Home_02_TV gives "button/home_02_tv_01".
		if (!mHomeData.ContainsKey(tag)) {
			Debug.LogError(tag);
			return string.Empty;
		}
		var item = mHomeData[tag];		
		return string.Format("button/{0}", item.IconName);
	}
	
	public string GetPrefabsName(HomeItemTag tag)
	{	
		// Same lookup as GetButtonName, but it returns the raw prefab name with no folder prefix.
		if (!mHomeData.ContainsKey(tag)) {
			Debug.LogError("222 "+tag);
			return string.Empty;
		}
		return mHomeData[tag].PrefabsName;
	}
	
	public string GetPrefabsName(HomeItemInfo info)
	{
		return GetPrefabsName(info.tag);
	}
	
	
	/// 关于礼物盒界面的内容
	/// 关于礼物的内容
	public List<GameSceneID> GetGiftList(GameCharacterID ID)
	{
		// Returns the stored list itself, so a caller's changes alter the in-memory state but are
		// not saved until the gift data is saved again.
		return m_CharacterGiftData[ID];
	}
	
	public void AddGift(GameSceneID sceneID)
	{
		// Queues the gift and saves at once; the same scene can be queued more than once.
		m_NewGiftData.Add(sceneID);
		SaveGiftData();
	}
	
	
	public bool NewGiftEnable()
	{
		return m_NewGiftData.Count > 0;
	}
	
	public GameSceneID NewGiftType()
	{
		// Throws when nothing is pending, so check NewGiftEnable first.
		return m_NewGiftData[0];
	}
	
	public void SendGift(GameCharacterID ID)
	{
		// Moves every pending gift onto the given character's list in order, then empties the
		// pending list and saves once.
		List<GameSceneID> list = m_CharacterGiftData[ID];
		foreach(GameSceneID sceneID in m_NewGiftData){
			list.Add(sceneID);
		}
		m_NewGiftData.Clear();
		SaveGiftData();
	}
	
	public void RemoveGift(GameSceneID sceneID)
	{
		// Acts only on the current character. List.Remove drops just the first match, and nothing
		// is saved when the scene is absent.
		var list = m_CharacterGiftData[GameData.CurCharaterID];
		if(!list.Contains(sceneID)){
			return ;
		}
		list.Remove(sceneID);
		SaveGiftData();
	}
	
	private void SaveGiftData()
	{		
		JsonData jsdata = new JsonData();
		JsonData jslist = new JsonData();
		// A JsonData becomes an array only once Add is called on it. An empty list therefore
		// leaves jslist as a non-array, which is then stored as a string that the IsArray check in
		// LoadGiftData skips.
		foreach(GameSceneID id in m_NewGiftData){
			jslist.Add(id.ToString());
		}
		if(!jslist.IsArray){ //如果是空数组或者不是数组就意味着创建一个Null的字段，保存JSON串
			jslist = string.Empty;
		}
		jsdata["newgift"] = (jslist);
		foreach(KeyValuePair<GameCharacterID,List<GameSceneID>> pair in m_CharacterGiftData){
			GameCharacterID characterID = pair.Key;
			List<GameSceneID> list = pair.Value;
			JsonData jslist2 = new JsonData();
			foreach(GameSceneID sceneID in list){
				jslist2.Add(sceneID.ToString());
			}
			if(!jslist2.IsArray){ //如果是空数组或者不是数组就意味着创建一个Null的字段，保存JSON串
				jslist2 =string.Empty;
			}
			// Each character's list is written under the enum's integer value as text, the same
			// key LoadGiftData looks for.
			string key = ((int)characterID).ToString();
			jsdata[key] = (jslist2);
		}	
		// The whole gift state goes into one string, so pending and sent lists are always saved
		// together.
		record.SetData("HomeData_Gift",jsdata.ToJson());
	}
	
	private void LoadGiftData()
	{
		// Enum.Parse throws on a stored name that no longer matches a GameSceneID member. Pending
		// gifts are replaced only when their key exists, while each character's list is cleared
		// first even if its key is absent.
		string jsString = record.GetString("HomeData_Gift");
		JsonData  jsdata = JsonMapper.ToObject(jsString);
		if(CCTool.JSContainsKey(jsdata,"newgift")){
			m_NewGiftData.Clear();
			JsonData jslist = jsdata["newgift"];
			if(jslist.IsArray){ //如果是空数组或者不是数组就意味着创建一个Null的字段，保存JSON串
				for(int i=0;i<jslist.Count;i++){
					string sceneName = jslist[i].ToString();
					GameSceneID sceneID = (GameSceneID)System.Enum.Parse (typeof(GameSceneID), sceneName);
					m_NewGiftData.Add(sceneID);
				}
			}
		}
		
		Array IDS = Enum.GetValues(typeof(GameCharacterID));
		foreach(GameCharacterID id in IDS){
			var list = m_CharacterGiftData[id];
			list.Clear();
			string key = ((int)id).ToString();
			 
			if(CCTool.JSContainsKey(jsdata,key)){
				JsonData jslist = jsdata[key];
				if(!jslist.IsArray){ //如果是空数组或者不是数组就意味着创建一个Null的字段，保存JSON串
					continue;
				}				
				
				for(int i=0;i<jslist.Count;i++){
					string sceneName = jslist[i].ToString();
					GameSceneID sceneID = (GameSceneID)System.Enum.Parse (typeof(GameSceneID), sceneName);
					list.Add(sceneID);
				}
			}
		}
	}
	
	
	private void LoadButtonData()
	{
		// Bars whose key is missing keep the defaults made in InitButtonData; present entries are
		// handed as they are to HomeBarData.Init.
		string jsString = record.GetString("HomeData_Button");
		
		JsonData jsdata = JsonMapper.ToObject(jsString);
		Array IDS = Enum.GetValues(typeof(GameCharacterID));
		foreach(GameCharacterID id in IDS){
			HomeBarData barData = m_BarData[id];
			string key = ((int)id).ToString();
			
			JsonData jslist;
			if(CCTool.JSContainsKey(jsdata,key)){
				jslist = jsdata[key];
				barData.Init(jslist);
			}
		}
	}
	
	public void SaveButtonData()
	{
		// Writes every bar, including ones never changed, under the same integer-text keys that
		// LoadButtonData reads.
		JsonData jsdata = new JsonData();
		
		foreach(KeyValuePair<GameCharacterID,HomeBarData> pair in m_BarData){
			GameCharacterID characterID = pair.Key;
			HomeBarData data = pair.Value;
			JsonData jslist = data.ToJSData();
			string key = ((int)characterID).ToString();
			jsdata[key] = (jslist);
		}	
		record.SetData("HomeData_Button",jsdata.ToJson());
	}
	
	public void LoadCharacterData()
	{
		// Character_1 is always added first, so it counts as unlocked even with no save. Stored
		// names go through AddCharacter, which drops duplicates and saves after each new one; a
		// missing or non-array save leaves only Character_1.
		m_SaveCharater = new List<GameCharacterID>();		
		m_SaveCharater.Add(GameCharacterID.Character_1);
		string jsString = record.GetString("HomeData_Character");
		
		JsonData jsdata = JsonMapper.ToObject(jsString);
		if(!jsdata.IsArray){
			return;
		}
		for(int i=0;i<jsdata.Count;i++){			
			JsonData jsData = jsdata[i];
			GameCharacterID id = CCTool.GetEnmu<GameCharacterID>(jsData.ToString());
			AddCharacter(id);
		}
	}
	
	public void AddCharacter(GameCharacterID ID)
	{
		// Saves only when the ID is new, so repeated calls change nothing.
		if(!m_SaveCharater.Contains(ID)){
			m_SaveCharater.Add(ID);
			SaveCharacterData();
		}
	}
	
	public bool IsAllCharacterReleased()
	{
		// Because AddCharacter never adds duplicates and the list starts with Character_1, a count
		// of 4 means all four characters listed in GetEnableCharacter are present.
		if(m_SaveCharater.Count == 4){
			return true;
		}
		return false;
	}
	
	public void SaveCharacterData()
	{
		// Stores names rather than integer values as a JSON array; LoadCharacterData reads them
		// back in the same order.
		JsonData jsdata = new JsonData();
		foreach(GameCharacterID id in m_SaveCharater){
			jsdata.Add(id.ToString());
		}
		record.SetData("HomeData_Character",jsdata.ToJson());
	}
	
	public void AddButtonItem(HomeItemTag tag,HomeColor color)
	{
		// None is ignored; any other item goes into the Character_1 bar with a count of 1, and the
		// bars are saved right away.
		if(tag == HomeItemTag.None){
			return;
		}
		
		HomeBarData barData = m_BarData[GameCharacterID.Character_1];
		barData.AddItem(tag,color,1);
		SaveButtonData();
	}
	
	public HomeBarData GetBarData(GameCharacterID ID)
	{
		return m_BarData[GameCharacterID.Character_1];
	}
	
	public HomeItemTag GetEnableGift() //随便获取一个Tag
	{
		// Prefers three fixed starter items in order, each chosen if the Character_1 bar has none
		// of it in Color_1. Otherwise it picks at random among tags with no bar entry at all. If
		// every tag has an entry, it picks a random tag that is neither wall nor floor, and such
		// tags always exist since the table holds many Home_ items.
		HomeBarData barData = m_BarData[GameCharacterID.Character_1];
		if(barData.GetItemCount(HomeItemTag.Home_01_Rocker,HomeColor.Color_1)==0){
			return HomeItemTag.Home_01_Rocker;
		}
		if(barData.GetItemCount(HomeItemTag.Home_01_TV,HomeColor.Color_1)==0){
			return HomeItemTag.Home_01_TV;
		}
		if(barData.GetItemCount(HomeItemTag.Wall_03,HomeColor.Color_1)==0){
			return HomeItemTag.Wall_03;
		}
		
		List<HomeItemTag> fullList = Instance.GetSortList();
		List<HomeItemTag> list = new List<HomeItemTag>();
		foreach(HomeItemTag tag in fullList){
			HomeItemCount count = barData.GetItemData(tag);
			if(count == null){
				list.Add(tag);
			}
		}
		
		if(list.Count == 0){
			List<HomeItemTag> lastList = new List<HomeItemTag>();
			foreach(HomeItemTag tag in fullList){
				if(!IsBgItem(tag)){
					lastList.Add(tag);
				}
			}
			// UnityEngine.Random.Range with int arguments excludes the upper bound, so the index
			// is always a valid position.
			int index2 = UnityEngine.Random.Range(0,lastList.Count);
			return lastList[index2];
		}else{			
			int index = UnityEngine.Random.Range(0,list.Count);
			return list[index];
		}
	}
	
	/// <summary>
	/// 找到一个合适的礼物。
	/// </summary>
	/// <returns>The enable gift.</returns>
	public HomeItemTag GetEnableGift(GameSceneID SceneID) //随便获取一个Tag
	{
		// Delegates to the current character's slot, so the result depends on
		// GameData.CurCharaterID as well as on the scene.
		HomeGiftSlot slot = mGiftDict[GameData.CurCharaterID];
		return slot.GetEnableGift(SceneID);
	}
	
	public HomeColor GetEnableColor(GameSceneID SceneID)
	{
		// SceneID does not affect the result. A uniformly random HomeColor value is returned, and
		// every value can occur because the int Range excludes its upper bound.
		Array arry = Enum.GetValues(typeof(HomeColor));
		int index = UnityEngine.Random.Range(0,arry.Length);
		return (HomeColor)arry.GetValue(index);
	}
	
	public int GetIndex(HomeItemTag tag)
	{
		HomeGiftSlot slot = mGiftDict[GameData.CurCharaterID];
		return slot.GetIndex(tag);
	}
	
	public string GetGiftName(HomeItemTag Tag)
	{
		// Builds "<character>_<slot index>_<tag name>"; for example, if CCEnum.Get returns "A" and
		// the slot index is 2, Home_01_TV gives "A_2_Home_01_TV".
		HomeGiftSlot slot = Instance.mGiftDict[GameData.CurCharaterID];
		int index = slot.GetIndex(Tag);
		string ch =CCEnum.Get(GameData.CurCharaterID);
		
		return string.Format("{0}_{1}_{2}",ch,index,Tag.ToString());
	}
	
	public GameSceneID GetGiftSceneID(HomeItemTag Tag)
	{
		HomeGiftSlot slot = Instance.mGiftDict[GameData.CurCharaterID];
		return slot.GetGiftSceneID(Tag);
	}
	
	public GameCharacterID GetEnableCharacter()
	{
		// Exactly 4 items in the Character_1 bar forces Character_3, matching the first band in
		// GetCharacterEnable. Otherwise it picks at random among the four characters not yet
		// unlocked, or returns None when all are unlocked.
		int itemCount=m_BarData[GameCharacterID.Character_1].GetCount();
		if(itemCount == 4){
			return GameCharacterID.Character_3;
		}
		List<GameCharacterID> list = new List<GameCharacterID>(){
			GameCharacterID.Character_1,GameCharacterID.Character_2,GameCharacterID.Character_3,GameCharacterID.Character_4
		};
		foreach(GameCharacterID id in m_SaveCharater){
			list.Remove(id);
		}
		if(list.Count == 0){
			return GameCharacterID.None;
		}
		int index = UnityEngine.Random.Range(0,list.Count);
		return list[index];
	}

	// 是否满足解锁这个角色的条件，如果能够解锁，就能使用这个礼物了。
	public bool GetCharacterEnable()
	{
		if(IsAllCharacterReleased()){ //如果四个角色都解锁了，则所有礼物都解锁了
			return false;
		}
		// The bar count decides which unlock is due: 4 to 23 items needs Character_3 still locked,
		// 24 to 47 needs exactly two unlocked, and 48 or more needs exactly three. For example, 30
		// items with two unlocked gives true, 30 items with three gives false, and fewer than 4
		// items always gives false.
		int itemCount=m_BarData[GameCharacterID.Character_1].GetCount();
		if(itemCount >= 4 && itemCount < 24) {
			if(!m_SaveCharater.Contains(GameCharacterID.Character_3)){
				return true;
			}
		}else if(itemCount >= 24 && itemCount < 48){
			if(m_SaveCharater.Count == 2){
				return true;
			}
		}else if(itemCount >= 48){
			if(m_SaveCharater.Count == 3){
				return true;
			}
		}
		return false;
	}
	
	
	public static Sprite CreateGiftSprite(GameSceneID ID)
	{
		string path;
		// Any scene not listed falls back to the same sprite as Singroom.
		switch(ID){
		case GameSceneID.HomePlay:
			path = "home_gift_home";
			break;
		case GameSceneID.Feed:
			path = "home_gift_food";
			break;
		case GameSceneID.Clinic:
			path = "home_gift_clinic";
			break;
		case GameSceneID.Dress:
			path = "home_gift_dress";
			break;
		case GameSceneID.Singroom:
			path = "home_gift_sing";
			break;
		case GameSceneID.Spa:
			path = "home_gift_bathroom";
			break;
		default:
			path = "home_gift_sing";
			break;
		}
		return CCLoad.LoadSprite(path);
	}
	
	
	public static void FlurryGiftOpen(HomeItemTag tag)
	{
		// All three reporters resolve the scene and gift name through the current character's
		// slot, so their output follows GameData.CurCharaterID at call time. A scene name of "Spa"
		// gives the event "Gift_<Spa>_Unlocked", with the angle brackets kept literally.
		GameSceneID id = Instance.GetGiftSceneID(tag);
		string sceneName=GameData.Instance.GetSceneName(id);
		
		string eventName = string.Format("Gift_<{0}>_Unlocked",sceneName);
		string giftName = Instance.GetGiftName(tag);
		CCFlurry.Count(eventName,"Gift_Number",giftName);
	}
	
	public static void FlurryGiftUse(HomeItemTag tag)
	{
		// Uses the same lookups as FlurryGiftOpen, but with a fixed event name and the scene name
		// as the parameter key.
		GameSceneID id = Instance.GetGiftSceneID(tag);
		string sceneName=GameData.Instance.GetSceneName(id);
		string giftName = Instance.GetGiftName(tag);
		CCFlurry.Count("Gifts_Used",sceneName,giftName);
	}
	
	public static void FlurryGiftRemove(HomeItemTag tag)
	{
		GameSceneID id = Instance.GetGiftSceneID(tag);
		string sceneName=GameData.Instance.GetSceneName(id);
		string giftName = Instance.GetGiftName(tag);
		CCFlurry.Count("Gifts_Removed",sceneName,giftName);
	}
	
	public static Color GetColor(AssetColorType pTargetColorType)
	{	
		// Channels are written on a 0 to 255 scale and divided by 255 to fit the 0 to 1 range of
		// Unity's Color. Default yields white with alpha 0, while any unlisted value yields
		// Color.clear.
		Color tmpColor = Color.white;
		switch(pTargetColorType){
		case AssetColorType.Color_Blue:
			tmpColor = new Color(0f,30f/255,255f/255,1);
			break;
		case AssetColorType.Color_Red:
			tmpColor = new Color(252f/255,18f/255,43f/255,1);
			break;
		case AssetColorType.Color_Green:
			tmpColor = new Color(15f/255,255f/255,45f/255,1);
			break;
		case AssetColorType.Color_Purple:
			tmpColor = new Color(147f/255,18f/255,252f/255,1);
			break;
		case AssetColorType.Color_Yellow:
			tmpColor = new Color(150f/255,50f/255,0f/255,1);
			break;
		case AssetColorType.Default:
			tmpColor.a = 0;
			break;
		default:
			tmpColor = Color.clear;
			break;
		}
		return tmpColor;
	}
	
	public int GetGiftCount()
	{
		// Counts each bar item plus each unlocked character beyond the always-present Character_1;
		// for example, 10 items and 3 characters give 12.
		int itemCount = m_BarData[GameCharacterID.Character_1].GetCount();		
		int characterCount = m_SaveCharater.Count - 1;
		return itemCount + characterCount;
	}
	
}
