/*
 * A rate-us popup with an "ask again" toggle. Sure reports Rate with true, and Close reports Close
 * with the current toggle value.
 */
using UnityEngine;
using TabTale;

public class RateUsPopupView : CCPopupView {
	private bool mAskStatus;
	[SerializeField]
	private GameObject m_AskTrue;
	[SerializeField]
	private GameObject m_AskFalse;

	[Inject]
	public IRateUsService rateUsService{get;set;}
	
	private RateUsService mRateUsService;

	protected override void OnRegister ()
	{
		base.OnRegister ();
		// Assigning through the setter makes the two toggle objects match the initial false state.
		this.askStatus = this.mAskStatus;
		this.mRateUsService = (RateUsService)rateUsService;
	}

    protected override void OnButtonClick(CCButton button)
    {
		switch(button.ButtonID){
			case GameButtonID.Popup_Sure:
				mRateUsService.DialogResultEvent(RateUsDialogResult.Rate,true);
				ClosePopup();
				break;
			case GameButtonID.Popup_Close:
				mRateUsService.DialogResultEvent(RateUsDialogResult.Close,this.mAskStatus);
				ClosePopup();
				break;
			case GameButtonID.RateUs_Ask:
				this.askStatus = !this.mAskStatus;
				break;
			default:
				base.OnButtonClick(button);
				break;
		}
    }

	/// <summary>
	/// The setter keeps the two toggle objects in step with the flag, showing exactly one of them.
	/// </summary>
	private bool askStatus{
		get{return mAskStatus;}
		set{
			mAskStatus = value;
			this.m_AskTrue.SetActive(value);
			this.m_AskFalse.SetActive(!value);
		}
	}
}
