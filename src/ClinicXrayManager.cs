/*
 * Controls the clinic x-ray view. It holds an array of bone colliders, of which only those whose
 * child id matches are shown. The first CheckClinicItem call reveals the bones for the item being
 * checked, and each call hit-tests a screen point for the x-ray item. Start records the
 * background's world position so every check can snap the background back to it. PlayStar blinks a
 * star while a looping sound plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using TabTale.Zenmenia;

public class ClinicXrayManager : MonoBehaviour
{

    public Transform xRayBackground;
    [SerializeField]
    private GameItemIDColliderObject[] mBones;
    private Vector3 mBgOriginPos;
    [SerializeField]
    private GameObject Star;
    /// <summary>
    /// Set by the first CheckClinicItem call and never cleared in this class. Later checks
    /// therefore never change which bone is shown, even after HiddelBone has hidden them all.
    /// </summary>
    private bool isHiedBone;

    void Awake()
    {
        // Passing Non hides every bone whose child id is not Non.
        HiedBone(GameItemChildID.Non);
    }

    // Use this for initialization
    void Start()
    {

        xRayBackground.localPosition = Vector3.zero;
        mBgOriginPos = xRayBackground.position;
        Star.SetActive(false);
    }

    private void modifyBgPos()
    {

        xRayBackground.position = mBgOriginPos;
    }

    private void HiedBone(GameItemChildID pID)
    {

        foreach (GameItemIDColliderObject i in mBones)
        {

            if (i.m_ChildID != pID)
            {
                i.gameObject.SetActive(false);
            }
            else
            {
                i.gameObject.SetActive(true);
            }
        }
    }

    public bool CheckClinicItem(Vector3 pTarScreenPos, GameItemChildID pChildID)
    {
        xRayBackground.position = mBgOriginPos;

        if (!isHiedBone)
            HiedBone(pChildID);

        isHiedBone = true;

        // Returns true as soon as any collider under the point is tagged Clinic_Xray. The child id
        // passed in plays no part in this hit test.
        foreach (GameItemIDColliderObject comp in CCCollider.GetComponents<GameItemIDColliderObject>(GameMainController.UICamera,
          pTarScreenPos))
        {
            if (comp.m_GameItemID == GameItemID.Clinic_Xray)
            {
                return true;
            }
        }

        return false;
    }

    public void HiddelBone()
    {
        HiedBone(GameItemChildID.Non);

    }

    public IEnumerator PlayStar()
    {

        Star.SetActive(true);
        CCSound.Play(gameObject, "5.08", true);

        int tNum = 0;

        // Ten toggles 0.1 s apart give about one second of blinking. Because the count is even,
        // the star ends active, just as it started.
        while (tNum < 10)
        {

            Star.SetActive(!Star.activeSelf);

            tNum++;

            yield return new WaitForSeconds(0.1f);
        }

        CCSound.Stop(gameObject);
    }
}
