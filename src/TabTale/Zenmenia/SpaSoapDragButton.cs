/*
 * Soap drag tool for the spa scene: dragging its trigger point over preset colliders spawns soap
 * popups, and once enough are finished the item is marked done. Start records one SpaSoapPopupData
 * per child BoxCollider of m_BoxColliderParent. CreatePopup grows a popup, marks its entry
 * finished and calls AllSoapPopupFinish, which also fades the SpaWaterTracescontrol stain in step
 * with progress. An entry flips showing back to false when its popup goes away, so that collider
 * can sprout a new one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


namespace TabTale.Zenmenia
{
	public class SpaSoapDragButton: GameItemBaseDragButton
	{
		[SerializeField] private Sprite 	m_DragIcon;
		[SerializeField] private Sprite[] 	m_Popup;
		public Transform 	m_PopupParent;
		public Transform 	m_BoxColliderParent;
		private Image 		mIcon;
		private Sprite		mOriginIcon;
		List<SpaSoapPopupData>		mSoapPopupStatus;
		private List<BoxCollider>  mBoxCollider;
		private SpaWaterTracescontrol m_SpaWaterCtrl;

		protected override void Start()
		{
			base.Start();
			mIcon = transform.GetComponent<Image>();
			mOriginIcon = mIcon.sprite;
			mSoapPopupStatus = new List<SpaSoapPopupData>();

			foreach(var item in new List<BoxCollider>(m_BoxColliderParent.GetComponentsInChildren<BoxCollider>()))
			{
				// Each entry starts as finished when the item already is, leaving no progress to
				// track.
				mSoapPopupStatus.Add(new SpaSoapPopupData(item, hasFinished));
			}
			m_SpaWaterCtrl = GameMainController.SceneManagerRoot.GetComponentInChildren<SpaWaterTracescontrol>();
		}

		protected override void OnPressDown ()
		{
			base.OnPressDown ();
			if(!hasFinished)
			{	
				Vector3 tTargetPos = Vector3.zero;
				foreach(var item in mSoapPopupStatus)
				{
					// Guides toward the first unfinished collider; if every entry is finished, the
					// target stays at Vector3.zero.
					if(!item.finished)
					{
						tTargetPos = item.collider.transform.position;
						break;
					}
				}
				GameSpaSceneManager.guide.ShowFinger(startPos, tTargetPos);
				GameSpaSceneManager.guide.ShowTip(tTargetPos, GuideArrowType.Up);
			}
		}

		protected override void OnPressUp ()
		{
			base.OnPressUp ();
			GameSpaSceneManager.guide.Hide();
		}
		
		protected override void OnCCDragStart(PointerEventData eventData)
		{
			base.OnCCDragStart(eventData);
			mIcon.sprite = m_DragIcon;
			mIcon.SetNativeSize();	
		}
		
		protected override void OnCCDragMove(PointerEventData eventData)
		{
			base.OnCCDragMove(eventData);
			foreach (var item in mSoapPopupStatus)
			{
				if(!item.showing)
				{
					Vector3 tWorld =  CCCollider.GetColliderPos(GameMainController.UICamera, item.collider, CCTool.GetUIToScreenPos(m_TriggerPoint.position));
					// A zero result is taken as a miss. Popups still spawn after the item has
					// finished; only the pulse below is skipped then.
					if(tWorld != Vector3.zero)
					{
						item.showing = true;
						StartCoroutine(CreatePopup(item, item.collider.transform.position));
					}
				}
			}
			if(hasFinished)
				return;
			List<GameItemIDColliderObject> gameItemObjList = CCCollider.GetComponents<GameItemIDColliderObject>(GameMainController.UICamera, CCTool.GetUIToScreenPos(m_TriggerPoint.position));
			foreach(var item in gameItemObjList)
			{
				if(item.m_GameItemID == GameItemID.spa_soap)
				{
					// Popups are spa_soap items too, so touching one pulses it; the scale check
					// skips one already mid-pulse.
					if(item.transform.localScale.x == 1f)
						StartCoroutine(ScaleSoapCollider(item.gameObject));
				}
			}
		}
		
		protected override void OnCCDragEnd(PointerEventData eventData)
		{
			base.OnCCDragEnd (eventData);
			GameSpaSceneManager.guide.Hide();
		}
		
		private IEnumerator ScaleSoapCollider(GameObject pGo)
		{
			CCAction.ScaleTo(pGo, Vector3.one * 1.3f, 0.3f, LeanTweenType.linear);
			yield return new WaitForSeconds(0.3f);
			// The popup may have been destroyed during the 0.3 second grow.
			if(pGo != null)
				CCAction.ScaleTo(pGo, Vector3.one * 1f, 0.3f, LeanTweenType.linear);
		}

		public override void MoveBackFinish ()
		{
			base.MoveBackFinish ();
			mIcon.sprite = mOriginIcon;
			mIcon.SetNativeSize();			
		}

		
		private Sprite GetPopupSprite()
		{
			return m_Popup.GetRandomItem<Sprite>();
		}
		
		private IEnumerator CreatePopup(SpaSoapPopupData pItem, Vector3 pPos)
		{
			CCSound.Play("4.02");
			GameSpaSceneManager.guide.Hide();
			GameObject tGo = new GameObject();
			tGo.transform.parent = m_PopupParent;
			tGo.name = "popup";
			tGo.transform.position = pPos;
			tGo.transform.localScale = Vector3.zero;
			Image tImage = tGo.AddComponent<Image>();
			tImage.sprite = GetPopupSprite();
			tImage.SetNativeSize();
			BoxCollider tBoxCollider= tGo.AddComponent<BoxCollider>();
			// The collider matches the sprite's pixel size, so the pulse check in OnCCDragMove can
			// hit the whole popup.
			tBoxCollider.size = new Vector3(tImage.sprite.rect.width, tImage.sprite.rect.height, 0.1f);
			GameItemIDColliderObject gameItem = tGo.AddComponent<GameItemIDColliderObject>();
			gameItem.m_GameItemID = GameItemID.spa_soap;
			CCAction.ScaleTo(tGo, Vector3.one, 0.4f, LeanTweenType.linear);
			yield return new WaitForSeconds(0.4f);
			pItem.finished = true;
			if(AllSoapPopupFinish() && !hasFinished)
			{
				SetFinishStatus();
				StopDrag();
			}
			
			float tTime = 0f;
			// Waits 20 seconds of frame time; if the popup is destroyed elsewhere meanwhile, the
			// entry is freed at once.
			while(tTime < 20f)
			{
				if(tGo == null)
				{
					pItem.showing = false;
					yield break;
				}
				tTime += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
			CCAction.ScaleTo(tGo, Vector3.zero, 1f, LeanTweenType.linear);
			yield return new WaitForSeconds(1f);
			pItem.showing = false;
			if(tGo == null) yield break;
			Destroy(tGo);
		}
		
		public bool AllSoapPopupFinish()
		{
			int count = 0;
			foreach(var item in mSoapPopupStatus)
			{
				if(!item.finished){
					count++;
				}
			}
			// Stain alpha equals the unfinished share: with 8 colliders and 6 unfinished it is
			// 0.75. At 3 or fewer left the item counts as done, and setting waterMatAlpha last
			// also swaps the renderers to the water arrays at zero alpha.
			m_SpaWaterCtrl.stainMatAlpha = ((float)count /(float)mSoapPopupStatus.Count) ;
			if(count <= 3){
				m_SpaWaterCtrl.waterMatAlpha = 0f;
				return true;
			}
			else 
				return false;
		}
	}

	public class SpaSoapPopupData
	{
		public BoxCollider collider;
		public bool showing;
		public bool finished;

		public SpaSoapPopupData(BoxCollider pCollider, bool pFinish)
		{
			showing = false;
			collider = pCollider;
			finished = pFinish;
		}
	}
}
