/*
 * Popup where the player taps worms: each tap records the worm's child ID once in
 * gameData.m_ClinicWormFinishedChildItem, and five distinct IDs count as success. Each exit
 * reports through FindWormFinishSignal, with true when five are recorded and false otherwise,
 * whether the exit is the fifth tap, the close button or the back button.
 */
namespace TabTale.Zenmenia
{
    using strange.extensions.signal.impl;
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using System.Collections.Generic;

    public class FindWormFinishSignal : Signal<bool> { }

	public class ClinicFindWormPopupView : CCPopupView 
	{
        [SerializeField]
        private Image m_ImageBG;

		[Inject]
		public FindWormFinishSignal findWormFinishSingnal { get; set; }

		protected override void Init()
		{
			base.Init();

			// Only active ClinicWromManager children are subscribed, since GetComponentsInChildren
			// is called without includeInactive.
			foreach (ClinicWromManager obj in new List<ClinicWromManager>(transform.GetComponentsInChildren<ClinicWromManager>()))
			{
				obj.onClick += OnWromClicked;
			}
            m_ImageBG.color = GameData.Instance.CurRoleSkinColor();
		}

		protected override void OnButtonClick(CCButton button)
		{
			switch (button.ButtonID)
			{
				case GameButtonID.Popup_Close:
					if (m_MainCtrl.gameData.m_ClinicWormFinishedChildItem.Count == 5)
					{
						findWormFinishSingnal.Dispatch(true);
					}
					else
					{
                        findWormFinishSingnal.Dispatch(false);
					}
					break;
			}
			base.OnButtonClick(button);
		}

		private void OnWromClicked(GameItemChildID pID)
		{
			CCSound.Play("5.10");
			// Duplicates are ignored, so tapping one worm twice does not count toward five; for
			// example, IDs A, A, B leave a count of 2.
			if (!m_MainCtrl.gameData.m_ClinicWormFinishedChildItem.Contains(pID))
			{
				m_MainCtrl.gameData.m_ClinicWormFinishedChildItem.Add(pID);
			}

			if (m_MainCtrl.gameData.m_ClinicWormFinishedChildItem.Count == 5)
			{
				findWormFinishSingnal.Dispatch(true);
				ClosePopup();
			}
		}

        public override bool OnBackButtonPress()
        {
            if (m_MainCtrl.gameData.m_ClinicWormFinishedChildItem.Count == 5)
            {
				findWormFinishSingnal.Dispatch(true);
            }
            else
            {
				findWormFinishSingnal.Dispatch(false);
            }

            return base.OnBackButtonPress();
        }
    }
}
