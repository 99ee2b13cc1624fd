/*
 * A signal and a command pair; the command opens the rate-us popup unless the rate-us service is
 * set to never show.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using TabTale;
public class GameShowRateUsSignal:Signal{
}
public class GameShowRateUsCommand:Command{
	[Inject]
	public IModalityManager modalityManager{get;set;}
	[Inject]
	public IRateUsService rateUsService{get;set;}
	[Inject]
	public GameMainController m_MainCtrl {get;set;}
	public override void Execute(){
		// Requires the injected service to be the concrete RateUsService.
		RateUsService temp_service = (RateUsService)rateUsService;
		if(!temp_service.NeverShow){
			m_MainCtrl.ShowPopup("RateUsPopup");
		}
	}
}
