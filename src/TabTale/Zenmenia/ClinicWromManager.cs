/*
 * Clickable worm in the clinic scene. It cycles its sprite frames and wanders to random points
 * within a radius until clicked. Then it plays one of three sounds, shows its dead sprite and
 * reports its child id through onClick. Worms already recorded as finished in GameData are
 * deactivated in Awake. A kill flag ends both loops and ignores any later clicks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using Vectrosity;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

namespace TabTale.Zenmenia {
  [RequireComponent(typeof(Image))]
  public class ClinicWromManager : MonoBehaviour, IPointerClickHandler {
    [SerializeField]
    private Sprite[] m_WromSpriteArr;
    [SerializeField]
    private Sprite m_DieSprite;
    [SerializeField]
    private float m_SpritePlaySpeed = 8f;
    private Image wromImage;

    [SerializeField]
    private float m_MoveTime = 2f;
    [SerializeField]
    private float m_MoveRadius = 200f;

    public Action<GameItemChildID> onClick = delegate { };

    [SerializeField]
    private GameItemChildID m_ClinicWormID;



    void Awake() {
      // Deactivating here also keeps Start, and with it both coroutines, from running.
      if (GameData.Instance.m_ClinicWormFinishedChildItem.Contains(m_ClinicWormID)) {
        gameObject.SetActive(false);
      }
      wromImage = transform.GetComponent<Image>();
      if (m_WromSpriteArr.Length > 0) {
        wromImage.sprite = m_WromSpriteArr[0];
        wromImage.SetNativeSize();
      }

      // Keeps the 1 / speed delay in PlaySprite from dividing by zero.
      m_SpritePlaySpeed = m_SpritePlaySpeed != 0 ? m_SpritePlaySpeed : 1;

      // The starting point is random within the move radius around the parent's origin, up to 200
      // units away by default.
      transform.localPosition = Random.insideUnitCircle * m_MoveRadius;
    }
    void Start() {
      if (m_WromSpriteArr.Length > 0) {
        // PlaySprite is started by name so that WormDesrory can stop it by name.
        StartCoroutine("PlaySprite");
        StartCoroutine(PlayMove());
      }
    }



    private bool mIsKilled;

    public void OnPointerClick(PointerEventData eventData) {
      if (mIsKilled) {
        return;
      }
      mIsKilled = true;

      // Stops the current movement tween so the worm dies where it was clicked.
      CCAction.Stop(gameObject);
      StartCoroutine(WormDesrory());
    }

    private IEnumerator PlaySprite() {

      // Frame 0 is set in Awake, so cycling starts at frame 1 (0 for a single frame) and wraps to 0
      // at the end; the default 8 gives 0.125 s per frame.
      int tIndex = 1 < m_WromSpriteArr.Length ? 1 : 0;
      while (!mIsKilled) {
        yield return new WaitForSeconds(1 / m_SpritePlaySpeed);
        wromImage.sprite = m_WromSpriteArr[tIndex];
        tIndex++;
        tIndex = tIndex < m_WromSpriteArr.Length ? tIndex : 0;
      }
    }

    public IEnumerator PlayMove() {
      while (!mIsKilled) {
        // Each leg lasts 0.5 to 1.5 times m_MoveTime, which is 1 to 3 s by default. The next leg
        // starts when the tween is due to end.
        float tTime = (Random.value + 0.5f) * m_MoveTime;
        CCAction.MoveLocal(gameObject, Random.insideUnitCircle * m_MoveRadius, tTime);
        yield return new WaitForSeconds(tTime);
      }
    }

    private IEnumerator WormDesrory() {

      // With int arguments the upper bound is excluded, so tRan is 1, 2 or 3, one sound each.
      int tRan = Random.Range(1, 4);
      if (tRan == 1) {
        CCSound.Play("5.14");
      }
      else if (tRan == 2) {
        CCSound.Play("5.15");
      }
      else {
        CCSound.Play("5.16");
      }

      StopCoroutine("PlaySprite");
      yield return new WaitForEndOfFrame();
      wromImage.sprite = m_DieSprite;
      wromImage.SetNativeSize();

      onClick(m_ClinicWormID);
    }


  }
}
