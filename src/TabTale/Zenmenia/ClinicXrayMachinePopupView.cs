/*
 * Popup for repairing X-ray bones: it subscribes to OnBoneRepaired on each
 * ClinicXRayBoneDragButton beneath it and plays a particle at each repaired button. Once
 * GameData.Instance.m_ClinicXrayFinishedChildItem holds three entries, it dispatches
 * XrayFinishSingnal true and closes. Closing by button or back press dispatches false.
 */
namespace TabTale.Zenmenia
{
    using strange.extensions.signal.impl;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class XrayFinishSingnal : Signal<bool> { }

    public class ClinicXrayMachinePopupView : CCPopupView 
	{
		private GameItemID mGameItemID;

		[Inject]
		public XrayFinishSingnal XrayFinishSingnal { get; set; }

		protected override void Init()
		{
			base.Init();
			mGameItemID = GameItemID.Clinic_Xray;

            foreach (ClinicXRayBoneDragButton xrayBtn in transform.GetComponentsInChildren<ClinicXRayBoneDragButton>())
            {
                xrayBtn.OnBoneRepaired += OnBoneRepaired;
            }
        }

        void OnBoneRepaired (ClinicXRayBoneDragButton tBtn)
        {
            // The particle is parented to the button and offset by -10 on z.
            CCLoad.LoadGameObject("particle_clinic_drag_finished", tBtn.transform, new Vector3(0, 0, -10f));
            // The popup never adds to this list itself; it only reads the count after each repair.
            if (GameData.Instance.m_ClinicXrayFinishedChildItem.Count == 3)
            {
				XrayFinishSingnal.Dispatch(true);
                ClosePopup();
            }
        }

		protected override void OnButtonClick(CCButton button)
		{
			switch (button.ButtonID)
			{
				case GameButtonID.Popup_Close:
					XrayFinishSingnal.Dispatch(false);
					break;
			}
			base.OnButtonClick(button);
		}

        public override bool OnBackButtonPress() {
			XrayFinishSingnal.Dispatch(false);
            return base.OnBackButtonPress();
        }
    }
}
