using UnityEngine;
using UnityEngine.UI;

namespace TabTale.Zenmenia{
	[RequireComponent(typeof(AppModalView))]
	public class GameCheckPopupView : CCPopupView {
		private float procress;
		private float procressNum;

		public Text ProcressText;
		public Image ProcressImage;

		/// <summary>
		/// Each checklist item is an equal share. With 4 items and 3 finished, the fill is 0.75 and
		/// the text shows 75%. With no items, the bar and text are left untouched.
		/// </summary>
		protected override void Init (){
			base.Init ();
			GameCheckListItem[] items = transform.GetComponentsInChildren<GameCheckListItem>();
			if(items.Length == 0)return;
			procressNum = 1f/items.Length;
			for(int i = 0;i<items.Length;i++){
				SetItem(items[i]);
			}
			this.ProcressImage.fillAmount = this.procress;
			// The summed shares drift (three of ten give 0.3000001), so they are rounded to a
			// hundredth of a percent before rounding up.
			ProcressText.text = Mathf.CeilToInt(Mathf.Round(this.procress * 10000) / 100).ToString() + "%";
		}

		private void SetItem(GameCheckListItem pItem){
			if(m_MainCtrl.gameData.GetCurSceneItemFinish(pItem.ItemID) == false){
				// Unfinished items stay in the list with their image hidden.
				pItem.transform.GetComponent<Image>().enabled = false;
			}else{
				procress += procressNum;
			}
		}
	}
}
