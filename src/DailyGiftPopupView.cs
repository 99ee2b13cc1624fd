/*
 * Popup offering a daily gift that, when confirmed, sends the player to the party scene. Start
 * marks the message as shown and, on its first appearance in a run, hides the later button. Clicks
 * close the popup, and only after the delayed close does a confirmed choice dispatch the scene
 * change. First-open and first-click analytics events are each sent once, guarded by flags saved
 * in the game record.
 */
using System;
using UnityEngine;
using TabTale.Zenmenia;


public class DailyGiftPopupView : CCPopupView
{
    [SerializeField]
    private GameObject m_LaterBtn;

    [SerializeField]
    private GameObject m_GoBtn;

    private bool mIsSureColse = false;

    [Inject]
    public SelectHomeSignal m_SlectSignal { get; set; }

    protected override void Start()
    {
        base.Start();
        m_MainCtrl.gameData.DailyPresentMessageHasShowed = true;
        AddOpenFlurry();

        // hasShowedFirstProcessDaily is set here, so only the first showing per controller
        // lifetime loses the later button and moves the go button.
        if (!m_MainCtrl.hasShowedFirstProcessDaily)
        {
            m_MainCtrl.hasShowedFirstProcessDaily = true;
            m_LaterBtn.SetActive(false);
            m_GoBtn.transform.localPosition = new Vector3(-45, 0, 0);
        }
    }

    protected override void OnButtonClick(CCButton button)
    {
        switch (button.ButtonID)
        {
            case GameButtonID.Popup_Sure:
                // Remembered so that OnDelayClose, which runs after the close, knows to navigate.
                mIsSureColse = true;
                ClosePopup();
                AddClickFlurry("GoNow");
                break;
            case GameButtonID.Popup_Close:
                ClosePopup();
                AddClickFlurry("Close");
                break;
        }
    }

    public override void OnDelayClose()
    {
        base.OnDelayClose();
        if (mIsSureColse)
        {
            m_SlectSignal.Dispatch(GameSceneID.Party);
            CCBehavior.SetSceneState("From_Other", "Party");
            CCFlurry.Count("Scene_Entry", 
                new object[] { "From_Other", "Party", "Session_Number", CCBehavior.SessionNumber });

            GameMapSelectManager.IsMapClickEnter = false;

        }
    }

    private void AddOpenFlurry()
    {
        if (!m_MainCtrl.gameRecord.GetBool("UB_First_Party_Invitation_Open"))
        {
            m_MainCtrl.gameRecord.SetData("UB_First_Party_Invitation_Open", true);
            CCFlurry.CountWithLuanchInfo("First_Party_Invitation_Open");
        }
    }

    private void AddClickFlurry(string buttonName)
    {
        if (!m_MainCtrl.gameRecord.GetBool("UB_First_Party_Invitation_Click"))
        {
            m_MainCtrl.gameRecord.SetData("UB_First_Party_Invitation_Click", true);
            CCFlurry.CountWithLuanchInfo("First_Party_Invitation_Click",
                new object[] { "Clicked", buttonName });
        }

    }

}
