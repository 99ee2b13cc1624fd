/*
 * Map entry point for the party scene. It sends the clicks of every child CCButton to
 * OnButtonClick and switches the entry between its enabled and disabled looks. A Map_Party click
 * enters the party scene, and Map_PartyTime does nothing.
 */
namespace TabTale.Zenmenia
{
    using UnityEngine;
    using UnityEngine.UI;

    public class MapPartyView : GameView
    {
        [SerializeField]
        private Image m_Backgroud;
        [SerializeField]
        private Text m_TextTime;
        [SerializeField]
        private Image m_TimeBackgroud;
        [SerializeField]
        private GameObject m_Collider;


        [Inject]
        public GameMainController m_MainControl { get; set; }


        protected override void AddListeners()
        {
            base.AddListeners();

            // Assigns onClick rather than adding to it, so each child button's handler is
            // replaced. Only children present at this point are hooked.
            CCButton[] listButton = GetComponentsInChildren<CCButton>();
            foreach (CCButton t in listButton)
            {
                t.onClick = OnButtonClick;
            }
        }

                
        protected override void Start()
        {
            base.Start();
            // The entry starts in the enabled look.
            SetEnterEnable(true);
        }

        public void SetTime(string time)
        {
            m_TextTime.text = time;
        }

        public void SetEnterEnable(bool enable)
        {
            // Enabled uses alpha 255 and hides the collider and the time panel. Disabled uses
            // alpha 150 and shows both, with the time text set through SetTime.
            int alphaValue = enable ? 255 : 150;
            CCDark.SetImage(m_Backgroud, alphaValue);
            m_Collider.SetActive(!enable);
            m_TimeBackgroud.gameObject.SetActive(!enable);
        }

        
        public void OnButtonClick(CCButton button)
        {
            switch (button.ButtonID)
            {
                case GameButtonID.Map_Party:
                    GameMainController.EnterScene(GameSceneID.Party);
                    break;
                case GameButtonID.Map_PartyTime:
                    break;
            }
        }
    }
}
