/*
 * A lazily created singleton that stores an integer for each scene in the record model under the
 * scene name plus "_Finish_Status", so Spa uses "Spa_Finish_Status". Add reads the value and
 * writes it back plus one.
 */
using UnityEngine;
using TabTale.Zenmenia;

public class SceneCountData  {
	private static SceneCountData _this;
	
	public GameRecordStateModel m_Record { get;set;}
	
	static string keySuffix = "_Finish_Status";
	
	public SceneCountData(){
		m_Record = CCTool.GetInstance<GameRecordStateModel>();
	}

	public int Get(GameSceneID pSceneID){
		return m_Record.GetInt(GetKey(pSceneID));
	}

	public void Add(GameSceneID pSceneID){
		m_Record.SetData(GetKey(pSceneID),m_Record.GetInt(GetKey(pSceneID))+1);
	}

	private string GetKey(GameSceneID pSceneID){
		return pSceneID.ToString () +keySuffix;
	}
	
	public static SceneCountData Instance{
		get{
			if(_this == null){
				_this = new SceneCountData();
			}
			return _this;
		}
	}
}
