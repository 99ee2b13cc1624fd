/*
 * Cover page scene. On start it places the main character, ties its shadow to the main bone with a
 * fixed offset, and plays the cover animation. On end it hides the more-apps panel and restores
 * the character position and the shadow offset saved at start. The back button runs the default
 * action, and a Scene_Back click is counted under Cover_Page before the base handling.
 */
using System;
using UnityEngine;
using Vectrosity;
using strange.extensions.signal.impl;
using TabTale.Zenmenia;

namespace TabTale.Zenmenia
{
  public class GameCoverPageManager : CCSceneBase
  {
    /// <summary>
    /// Holds the shadow offset from before the cover page changed it. PlayEnd puts it back, so
    /// PlayStart must have run first.
    /// </summary>
    private float tShadowOffsetY;

    [Inject]
    public ShowOrHideMoreAppsSignal moreAppsSignal { get; set; }
    [Inject]
    public SoundManager soundManager { get; set; }

    protected override void PlayStart()
    {
      base.PlayStart();

      m_CharacterManager.MainCharacter.transform.position = Vector3.zero;
      m_CharacterManager.MainCharacter.Shadow.ResetRootOffset();
      m_CharacterManager.MainCharacter.Shadow.SetFollowRootTrans(m_CharacterManager.MainCharacter.Bone.MainBone.transform);
      tShadowOffsetY = m_CharacterManager.MainCharacter.Shadow.OffsetY;
      m_CharacterManager.MainCharacter.Shadow.OffsetY = -2.3f;
      // The y of -2.30 matches the shadow offset set just above.
      m_CharacterManager.MainCharacter.transform.localPosition = new Vector3(1.01f, -2.30f, -0.03f);
      
      m_CharacterManager.MainCharacter.Animation.PlayAnimation(m_MainController.gameData.CA_CoverPage);
      CCBehavior.SetSceneState("From_Other", "cover_page");
    }

    protected override void PlayEnd()
    {
      moreAppsSignal.Dispatch(false);
      m_CharacterManager.MainCharacter.transform.localPosition = Vector3.zero;
      m_CharacterManager.MainCharacter.Shadow.OffsetY = tShadowOffsetY;
      base.PlayEnd();

    }

    protected override bool OnBackButtonPress()
    {
      backButtonService.DefaultBackButtonAction();
      // Returning true reports the back press as handled.
      return true;
    }

    protected override void OnButtonClick(CCButton button)
    {
      switch (button.ButtonID)
      {
        case GameButtonID.Scene_Back:
          CCFlurry.Count("Cover_Page", "Clicks", "Play");
          break;
      }
      base.OnButtonClick(button);
    }
  }
}
