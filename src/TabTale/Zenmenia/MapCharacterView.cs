/*
 * Shows one map entry: a pet in an idle animation chosen by the entry's scene and, for Home, a
 * cached screenshot as background. Clicking its enter button dispatches SelectHomeSignal with the
 * scene id. A locked scene shows its countdown object and turns on the collider object, and this
 * is recomputed whenever the store price-update signal fires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TabTale.Zenmenia;
using UnityEngine.UI;

namespace TabTale.Zenmenia
{
	// ReSharper disable once CheckNamespace
	public class SelectHomeSignal : strange.extensions.signal.impl.Signal<GameSceneID>{}

	public class MapCharacterView : GameView {
		[SerializeField]
		private Image m_Backgroud;
		[SerializeField]
		private GameObject m_Collider;
		[SerializeField]
		private Transform m_CharacterParent;
		[SerializeField]
		private GameCharacterID m_CharacterID;
		[SerializeField]
		private GameSceneID m_SceneID;
		[SerializeField]
		private GameObject m_CountDownObj;
		public Transform m_StopPos;
		public Transform m_TopPos;

		[Inject]
		public GameMainController m_MainControl{ get; set; }
		[Inject]
		public CCCharacterManager m_CharacterManager{get;set;}
		[Inject]
		public GameData m_GameData{get;set;}
		[Inject]
		public SelectHomeSignal m_SelectHomeSignal{ get; set; }
		[Inject]
		public StoreUpdatePriceSignal m_RequestUpdatePriceSignal{get;set;}

		public GameCharacterID CharacterID
		{
			get{return m_CharacterID;}
		}
		
		public GameSceneID SceneID
		{
			get{return m_SceneID;}
		}

		bool EnterEnable;

		protected override void AddListeners()
		{
			base.AddListeners();
			m_RequestUpdatePriceSignal.AddListener(SetEnterEnable);
			CCButton[] buttons = GetComponentsInChildren<CCButton>();
			foreach(CCButton btn in buttons)
			{
				// Every child button goes to OnButtonClick, which acts only on Map_EnterHome.
				btn.onClick = OnButtonClick;
			}

		}
		
		protected override void RemoveListeners()
		{
			m_RequestUpdatePriceSignal.RemoveListener(SetEnterEnable);
			base.RemoveListeners();
		}
		
		protected override void Start()
		{
			base.Start();
			SetEnterEnable();
			InitName();
			if(m_SceneID == GameSceneID.Home)
			{
				StartCoroutine(LoadBackground());
			}
			StartCoroutine(LoadCharacter());
		}

		void SetEnterEnable()
		{
			// The collider object is active only while the scene is locked, together with the
			// countdown.
			EnterEnable = !m_MainControl.IsSceneLocked(m_SceneID);
			if(m_CountDownObj != null)
			{
				m_CountDownObj.SetActive(!EnterEnable);
			}
			m_Collider.SetActive(!EnterEnable);
		}

		void InitName()
		{
		}

		void OnButtonClick(CCButton button)
		{
			switch(button.ButtonID)
			{
			case GameButtonID.Map_EnterHome:
				m_SelectHomeSignal.Dispatch(m_SceneID);
				break;
			}
		}

		/// <summary>
		/// Only the Home entry calls this; without a cached screenshot file the background stays as
		/// it is.
		/// </summary>
		IEnumerator LoadBackground()
		{
			string fileName = HomeData.GetHomeScreenShotFileName();
			string path = Application.temporaryCachePath + "/" + fileName;
			if(System.IO.File.Exists(path)) {
				
				yield return StartCoroutine(m_MainControl.LoadTexture(fileName,(ptexture)=>{
				    Rect rec = new Rect(0, 0, ptexture.width, ptexture.height);
				    Sprite sprite = Sprite.Create(ptexture, rec, new Vector2(0.5f, 0.5f));
					m_Backgroud.sprite = sprite;
					m_Backgroud.SetNativeSize();
					m_Backgroud.transform.localPosition = new Vector3(0.6f,0.5f,0);
					// Scales the sprite to 250 by 168 units whatever the texture's size; a 500 by
					// 336 texture gives 0.5 on both axes.
					float scaleX = 250f/ptexture.width;
					float scaleY = 168f/ptexture.height;
					
					m_Backgroud.transform.localScale = new Vector3(scaleX,scaleY,0.1f);
				}));
			}
		}

		public IEnumerator LoadCharacter()
		{
			// Builds a silent, dressed character for this entry; scenes without their own
			// animation data use the Home data.
			CCCharacterControl character  = CCCharacterControl.CreateCharacter(m_CharacterID, m_CharacterParent);
			character.Animation.SetSoundEnable(false);
			character.transform.localPosition = new Vector3(0,0,3.57f);
			m_CharacterManager.SetDress(character, m_CharacterID);

			switch(m_SceneID)
			{
			case GameSceneID.Clinic:
				character.Animation.SetAnimationData(new ClinicAnimationData());
				break;
			case GameSceneID.Spa:
				character.Animation.SetAnimationData(new SPAAnimationData());
				break;
			case GameSceneID.Feed:
				character.Animation.SetAnimationData(new FeedAnimationData());
				character.transform.localEulerAngles = new Vector3(0,-37,0);
				break;
			default:
				character.Animation.SetAnimationData(new HomeAnimationData());
				break;
			}
			character.Animation.SwitchAnimation();

			// Puts the character on the same layer as its parent.
			character.SetLayer(m_CharacterParent.gameObject.layer);

			yield return new WaitForEndOfFrame();
		}

	}
}
