/*
 * A scene lock mask view that receives only the injected main controller.
 */
using UnityEngine;
using TabTale;

public class GameSceneLockMaskView : GameView {

	[Inject]
	public GameMainController m_MainCtrl {get;set;}
}
