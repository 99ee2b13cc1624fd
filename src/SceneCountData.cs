using UnityEngine;
using TabTale.Zenmenia;

/// <summary>
/// Per-scene counter stored in GameRecordStateModel under "&lt;scene&gt;_Finish_Status". For
/// example, Spa uses "Spa_Finish_Status".
/// </summary>
public class SceneCountData  {
	private static SceneCountData _this;
	
	public GameRecordStateModel m_Record { get;set;}
	
	static string meySuffix = "_Finish_Status";
	
	public SceneCountData(){
		m_Record = CCTool.GetInstance<GameRecordStateModel>();
	}

	public int Get(GameSceneID pSceneID){
		int temp_Count = m_Record.GetInt(GetKey(pSceneID));
		return temp_Count;
	}

	/// <summary>
	/// Reads then writes, so each call adds exactly one.
	/// </summary>
	public void Add(GameSceneID pSceneID){
		int temp_int = m_Record.GetInt(GetKey(pSceneID))+1;
		m_Record.SetData(GetKey(pSceneID),temp_int);
	}

	private string GetKey(GameSceneID pSceneID){
		return pSceneID.ToString () +meySuffix;
	}
	
	/// <summary>
	/// Created on first access and shared after that.
	/// </summary>
	public static SceneCountData Instance{
		get{
			if(_this == null){
				_this = new SceneCountData();
			}
			return _this;
		}
	}
}
