/*
 * Counts a More Apps click in Flurry under the Map or Cover_Page label, and records nothing in any
 * other scene.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System;

namespace TabTale.Zenmenia
{
	public class MoreAppFlurry : GameView 
	{
		[Inject]
		public GameData gameData { get; set; }
		
		public void OnClick()
		{
			if(gameData.CurSceneID == GameSceneID.Map)
			{
				CCFlurry.Count("Map", "Clicks","More_Apps");
			}
			else if(gameData.CurSceneID == GameSceneID.CoverPage)
			{
				CCFlurry.Count("Cover_Page", "Clicks","More_Apps");
			}
			
		}
		
	}
}
