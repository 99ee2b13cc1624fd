/*
 * Drives a draggable spa nozzle button that washes away soap and fills a water overlay. When a
 * drag starts it gathers every soap collider under the scene root, swaps to the drag icon, and
 * starts the spray particle, a bathing animation and a looping sound. On each move, soap under the
 * trigger point shrinks and is destroyed. Once the soap step is finished, touching the nozzle
 * target raises the water alpha until CheckFinish can complete. Ending a drag after the target was
 * touched plays a shake animation with timed particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TabTale.Zenmenia;

public class SpaNozzleDragButton : GameItemBaseDragButton
{
    public Sprite m_DragIcon;

    public ParticleSystem m_Particle;

    public ParticleSystem m_Anim_Particle;

    /// <summary>
    /// Seconds into the shake clip before the shake particle plays; End is time subtracted from the
    /// remaining clip. For a 3s clip, the particle plays at 0.8s and stops at 1.7s.
    /// </summary>
    [SerializeField] private float m_AnimParticle_Start = 0.8f;
    [SerializeField] private float m_AnimParticle_End = 1.3f;

    [SerializeField]
    private ParticleSystem m_Tail_Particle;

    /// <summary>
    /// Depth handed to ScreenToWorldPoint, so the spray sits this far in front of Camera.main.
    /// </summary>
    public float mParticleOriginZPos = 1.5f;

    [SerializeField]
    private Transform m_ColiderPoint;
    private UnityEngine.UI.Image mIcon;
    private Sprite mOriginIcon;

    private SpaWaterTracescontrol m_SpaWaterCtrl;

    private List<GameItemIDColliderObject> mSoapColliderObjs;

    protected override void Start()
    {
        base.Start();
        mIcon = GetComponent<UnityEngine.UI.Image>();
        mOriginIcon = mIcon.sprite;
        m_SpaWaterCtrl = GameMainController.SceneManagerRoot.GetComponentInChildren<SpaWaterTracescontrol>();
    }

    protected override void OnPressDown()
    {
        base.OnPressDown();
        if (!hasFinished)
        {
            GameSpaSceneManager.guide.ShowFinger(startPos, GameMainController.UICamera.ViewportToWorldPoint(new Vector2(0.5f, 0.5f)));
        }
    }

    protected override void OnPressUp()
    {
        base.OnPressUp();
        GameSpaSceneManager.guide.Hide();
    }

    protected override void OnCCDragStart(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnCCDragStart(eventData);
        // Rebuilt on every drag start. CheckFinish relies on this list: destroyed soap compares
        // equal to null, so completion waits until every entry is gone.
        mSoapColliderObjs = new List<GameItemIDColliderObject>();
        var objs = GameMainController.SceneManagerRoot.GetComponentsInChildren<GameItemIDColliderObject>();
        foreach (var obj in objs)
        {
            if (obj.m_GameItemID == GameItemID.spa_soap)
            {
                mSoapColliderObjs.Add(obj);
            }
        }

        mIcon.sprite = m_DragIcon;
        mIcon.SetNativeSize();

        m_Particle.transform.position = getParticlePosition;
        m_Particle.Play(true);

        if (null != mAnimCtrl)
        {
            mAnimCtrl.PlayAnimation(GameData.Instance.CA_SPA_Xizao);
        }

        CCSound.Play(gameObject, "4.03", true);
    }

    protected override void OnCCDragMove(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnCCDragMove(eventData);
        m_Particle.transform.position = getParticlePosition;

        foreach (var obj in CCCollider.GetComponents<GameItemIDColliderObject>(GameMainController.UICamera, CCTool.GetUIToScreenPos(m_TriggerPoint.position)))
        {
            if (obj.m_GameItemID == GameItemID.spa_soap)
            {
                // Disabling the collider stops later move events from hitting this soap again and
                // starting a second shrink coroutine.
                obj.GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(HiddleSoapPupup(obj.gameObject));
            }
        }

        foreach (var obj in CCCollider.GetComponents<GameItemIDColliderObject>(Camera.main, CCTool.GetUIToScreenPos(m_TriggerPoint.position)))
        {
            GameSpaSceneManager.guide.Hide();
            if (obj.m_GameItemID == GameItemID.spa_nozzle)
            {
                hasTouchDog = true;


                // Before the soap step is finished, touching the target only sets the shake flag
                // and adds no water.
                if (!m_MainCtrl.gameData.GetCurSceneItemFinish(GameItemID.spa_soap)) return;

                // Each move event over the target adds 0.02, so about 50 events take the alpha
                // from 0 to 1.
                m_SpaWaterCtrl.waterMatAlpha += 0.02f;

                if (m_SpaWaterCtrl.waterMatAlpha >= 1.0f)
                {
                    CheckFinish();
                }
            }
        }
    }

    protected override void OnCCDragEnd(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnCCDragEnd(eventData);
        m_Particle.Stop(true);

        // The shake plays only if the target was touched during this drag; the flag is cleared so
        // a later drag must touch it again.
        if (null != mAnimCtrl && hasTouchDog)
        {
            hasTouchDog = false;
            StartCoroutine(AnimParticle());
        }
        CCSound.Stop(gameObject);
    }


    bool hasTouchDog = false;
    IEnumerator AnimParticle()
    {
        mAnimCtrl.PlayAnimation(GameData.Instance.CA_SPA_Shuaitou);
        // The clip length drives both the tail pause and the shake particle window.
        float time = mAnimCtrl.GetComponentInChildren<Animation>().GetClip(GameData.Instance.CA_SPA_Shuaitou.AnimName).length;
        StartCoroutine(TailAnim(time));
        yield return new WaitForSeconds(m_AnimParticle_Start);

        m_Anim_Particle.Play();

        yield return new WaitForSeconds(time - m_AnimParticle_Start - m_AnimParticle_End);

        m_Anim_Particle.Stop();
    }

    IEnumerator TailAnim(float pTime)
    {
        // The tail particle stays off for the whole shake clip and resumes when it ends.
        m_Tail_Particle.Stop();

        yield return new WaitForSeconds(pTime);

        m_Tail_Particle.Play();
    }

    public override void MoveBackFinish()
    {
        base.MoveBackFinish();
        mIcon.sprite = mOriginIcon;
        mIcon.SetNativeSize();
    }

    Vector3 getParticlePosition
    {
        get
        {
            var screenPos = CCTool.GetUIToScreenPos(m_ColiderPoint.position);
            screenPos = new Vector3(screenPos.x, screenPos.y, mParticleOriginZPos);
            return Camera.main.ScreenToWorldPoint(screenPos);
        }
    }

    void CheckFinish()
    {
        // Finishes only once, and only after the soap step is done and every soap collected at
        // drag start has been destroyed.
        if (!m_MainCtrl.gameData.GetCurSceneItemFinish(GameItemID.spa_soap) || hasFinished) return;
        foreach (var item in mSoapColliderObjs)
        {
            if (null != item)
                return;
        }

        SetFinishStatus();
        m_Particle.Stop(true);
        // Ending the drag here stops the spray without waiting for the user to release.
        StopDrag();
    }

    IEnumerator HiddleSoapPupup(GameObject pGo)
    {
        if (pGo == null) yield break;
        CCAction.ScaleTo(pGo, Vector3.zero, 0.5f, LeanTweenType.linear);
        yield return new WaitForSeconds(0.5f);
        // The object may be destroyed by something else during the 0.5s scale, so it is checked
        // again.
        if (pGo == null) yield break;
        Destroy(pGo);
    }
}
