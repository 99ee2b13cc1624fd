/*
 * Draggable bone for the x-ray scene. It rests at 0.7 scale and grows to full size while dragged.
 * As soon as it passes over a collider tagged with its own bone id, it tweens to targetPosition
 * and records the bone as finished in GameData. It then plays its sound, re-enables touch and
 * raises OnBoneRepaired. Bones already finished are placed at their target on Start and ignore any
 * drag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using UnityEngine.EventSystems;
using TabTale.Zenmenia;

namespace TabTale.Zenmenia
{
  public class ClinicXRayBoneDragButton : CCDragButton
  {

    public Action<ClinicXRayBoneDragButton> OnBoneRepaired = delegate { };
    public GameItemChildID boneID;
    public Vector3 targetPosition;
    private float originScale = 0.7f;
    private float targetScale = 1f;
    private bool repairFinish = false;

    protected override void Start()
    {
      base.Start();

      if (GameData.Instance.m_ClinicXrayFinishedChildItem.Contains(boneID))
      {
        repairFinish = true;
        transform.localScale = Vector3.one * targetScale;
        transform.localPosition = targetPosition;
      }
      else
      {
        transform.localScale = Vector3.one * originScale;
      }

    }

    protected override void OnButtonPress(bool press)
    {
      // Stores the world position at press time in the base class's startPos.
      if (press)
        startPos = transform.position;
    }

    /// <summary>
    /// A click only plays the sound named by m_SoundType.
    /// </summary>
    protected override void OnButtonClick()
    {
      CCSound.Play(m_SoundType);
    }

    protected override void OnCCDragStart(PointerEventData eventData)
    {
      if (repairFinish) return;
      base.OnCCDragStart(eventData);
      transform.localScale = Vector3.one * targetScale;
    }

    protected override void OnCCDragMove(PointerEventData eventData)
    {

      if (repairFinish) return;
      if (InMoveBack)
        return;
      if (!InDrag)
        return;
      // The pointer becomes a world point, and then dragOffset is applied in this transform's
      // local space.
      transform.position = GameMainController.TabtaleCamera.ScreenToWorldPoint((Vector3)eventData.position);
      transform.position = transform.TransformPoint(dragOffset);
      // The hit test uses the bone's screen position after the move. The first collider carrying a
      // matching child id starts the finish.
      foreach (GameItemIDColliderObject comp in CCCollider.GetComponents<GameItemIDColliderObject>(GameMainController.TabtaleCamera
        , GameMainController.TabtaleCamera.WorldToScreenPoint(transform.position)))
      {
        if (comp.m_ChildID == boneID)
        {
          // Started on the main controller, so the coroutine runs independently of this object's
          // active state.
          m_MainCtrl.StartCoroutine(OnFinish());
          break;
        }
      }

    }

    protected override void OnCCDragEnd(PointerEventData eventData)
    {
      if (repairFinish) return;
      transform.localScale = Vector3.one * originScale;
      base.OnCCDragEnd(eventData);
    }



    public void playEffect()
    {

    }


    private IEnumerator OnFinish()
    {

      CCAction.MoveLocal(gameObject, targetPosition, 0.05f);
      // Set before the first yield, so later drag moves and the drag end are ignored and a second
      // finish cannot start.
      repairFinish = true;

      GameData.Instance.m_ClinicXrayFinishedChildItem.Add(boneID);

      // Xray_001 and Xray_002 have their own sounds; any other id gets the third.
      if (boneID == GameItemChildID.Xray_001)
      {
        CCSound.Play("5.06");
      }
      else if (boneID == GameItemChildID.Xray_002)
      {
        CCSound.Play("5.11");
      }
      else
      {
        CCSound.Play("5.12");
      }
      yield return new WaitForEndOfFrame();

      playEffect();
      m_MainCtrl.SetTouchEnable(true);
      OnBoneRepaired(this);
    }

  }
}
