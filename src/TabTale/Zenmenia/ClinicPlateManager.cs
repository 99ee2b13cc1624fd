/*
 * Plate that catches thorns in the clinic scene. It starts off-screen with no thorns showing.
 * ShowPlate clears old thorns and slides the plate in; ShowThorn reveals the thorn for a child id
 * and then slides it out. CheckInPlate hit-tests a UI position against the plate's box collider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace TabTale.Zenmenia
{
  public class ClinicPlateManager : MonoBehaviour
  {
    public GameObject thornFirst;
    public GameObject thornSecond;
    public GameObject thornThird;

    void Awake()
    {

      thornFirst.SetActive(false);
      thornSecond.SetActive(false);
      thornThird.SetActive(false);

      // x -180 is the hidden position; ShowPlate tweens to 180 and HiddlePlate tweens back to
      // -180.
      transform.localPosition = new Vector3(-180, -150, 0);
    }


    public void ShowThorn(GameItemChildID pID)
    {

      if (pID == GameItemChildID.thron_001)
      {
        thornFirst.SetActive(true);
      }
      else if (pID == GameItemChildID.thron_002)
      {
        thornSecond.SetActive(true);
      }
      else if (pID == GameItemChildID.thron_003)
      {
        thornThird.SetActive(true);
      }

      // The plate slides back out of view once the thorn is on it.
      StartCoroutine(HiddlePlate());
    }



    public void ShowPlate()
    {

      // The thorns dropped earlier are hidden again.
      thornFirst.SetActive(false);
      thornSecond.SetActive(false);
      thornThird.SetActive(false);

      CCAction.MoveLocalX(gameObject, 180, 0.3f);
    }

    public IEnumerator HiddlePlate()
    {
      // Waits 0.2 s before tweening out. The coroutine ends at about 0.4 s, before the 0.3 s tween
      // has finished.
      yield return new WaitForSeconds(0.2f);
      CCAction.MoveLocalX(gameObject, -180, 0.3f);
      yield return new WaitForSeconds(0.2f);
    }

    public bool CheckInPlate(Vector3 pPos)
    {

      // The UI position is converted to a screen point and cast through the UI camera. The result
      // is true only when the hit lands on this plate's own transform.
      if (CCCollider.GetColliderHit(GameMainController.UICamera, transform.GetComponent<BoxCollider>(), CCTool.GetUIToScreenPos(pPos)).transform == transform)
      {
        return true;
      }

      return false;

    }
  }
}
