/*
 * Keeps the player's owned items as a map from item tag to per-colour counts, starting with one
 * Color_1 wall and one Color_1 floor. Purchases go through AddItem, lookups return null or zero
 * for unknown tags, and ToJSData and Init save and restore the map as a JSON array of tag and data
 * strings.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
//道具数据
public class HomeBarData {
	private Dictionary<HomeItemTag,HomeItemCount> m_data; //道具

	private HomeItemTag lastTag; //最近添加的道具

	public HomeBarData(){ //初始进来道具
		m_data = new Dictionary<HomeItemTag,HomeItemCount>();
		HomeItemCount count1 = new HomeItemCount();
		count1.Add(HomeColor.Color_1,1);
		m_data.Add(HomeItemTag.Wall_01,count1);

		HomeItemCount count2 = new HomeItemCount();
		count2.Add(HomeColor.Color_1,1);
		m_data.Add(HomeItemTag.Floor_01,count2);
	}

	public void AddItem(HomeItemTag tag,HomeColor color ,int num) //购买道具
	{
		if(!m_data.ContainsKey(tag)){
			m_data.Add(tag,new HomeItemCount());
		}
		var value = m_data[tag];
		value.Add(color,num);

		lastTag = tag;
	}

	public HomeItemCount GetItemData(HomeItemTag tag) //获取该道具的数量
	{
		if(m_data.ContainsKey(tag))
		{
			return m_data[tag];
		}
		return null;
	}
	public int GetItemCount(HomeItemTag tag, HomeColor color = HomeColor.Color_1)
	{
		var itemCount = GetItemData(tag);
		if(itemCount != null)
		{
			return itemCount.Get(color);
		}
		return 0;
	}
	public int GetItemCount(HomeItemInfo info) 
	{
		var itemCount = GetItemData(info.tag);
		if(itemCount != null)
		{
			return itemCount.Get(info.color);
		}
		return 0;
	}
	public JsonData ToJSData() //道具数据转成json
	{
		JsonData list = new JsonData();
		foreach (var item in m_data)
		{
			JsonData itemJson = new JsonData();
			itemJson["tag"] = item.Key.ToString();
			itemJson["data"] = item.Value.ToString();
			list.Add(itemJson);
		}
		// A JsonData with nothing added is not an array, so an empty map is saved as an empty
		// string, which Init then skips, keeping the current items.
		if(!list.IsArray){
			list = string.Empty;
		}
		return list;
	}
	public void Init(JsonData jsData) //从json获取道具数据
	{
		if(!jsData.IsArray){
			return;
		}
		m_data.Clear();
		for (int i = 0,len = jsData.Count; i < len; i++) {
			JsonData data = jsData[i];
			HomeItemTag tag = CCTool.GetEnmu<HomeItemTag>(data["tag"].ToString());
			HomeItemCount count = new HomeItemCount(data["data"].ToString());
			m_data.Add(tag,count);
		}
	}
	public int GetCount()
	{
		int total = 0;
		foreach (var item in m_data)
		{
			// Only Color_1 counts are summed; other colours are not included in the total.
			total += item.Value.Get(HomeColor.Color_1);
		}
		return total;
	}

	public HomeItemTag GetLastItem()
	{
		return lastTag;
	}
}
