/*
 * Implements the tap-to-open gift button. StartPlay turns the button off for 0.5 seconds. The
 * first time ever, it then shows a touch guide and stores the Home_Gift_Guide flag so the guide is
 * not shown again. Each tap replays the gift animation, advances m_TouchIndex, swaps the sprite
 * and lights the matching particle system. After a tap that does not open the gift, the guide is
 * shown again 5 seconds later. Once the index reaches the sprite count, the open is recorded and
 * reported, and onOpenFinish runs once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using TabTale.Zenmenia;
public class HomeGiftOpenButton : CCButton
{
	[Inject]
	public GameRecordStateModel record { get; set; }
    [SerializeField]
    private Sprite[] m_Sprites;
	[SerializeField]
	private Image m_image;

	/// <summary>
	/// Defaults to an empty action, so invoking it with no handler set does nothing.
	/// </summary>
	public System.Action onOpenFinish = 
		new Action(() => {
		return;		
	});

    private int m_TouchIndex = 0;
    private Coroutine m_OpenCoroutine;
    private bool isOpened = false;
    private HomeGiftEffect m_giftEffect;
    [SerializeField]
    private ParticleSystem[] m_ParticleArray;
    private Coroutine m_GuideCoroutine;
    private bool m_GuideEnable;
    private CCGuideManager m_guide;
    protected override void Start()
    {
        base.Start();
        m_giftEffect = GetComponentInParent<HomeGiftEffect>();
    }

    public void StartPlay()
    {
        m_OpenCoroutine = StartCoroutine(DelayEnable());
    }

    

    protected override void OnButtonClick()
    {
        base.OnButtonClick();
        if (isOpened)
            return;

        if (m_guide != null)
        {
            m_guide.Hide();
            if (m_GuideCoroutine != null)
                StopCoroutine(m_GuideCoroutine);
        }
        m_giftEffect.PlayGiftClick();
        m_TouchIndex++;
        // m_Sprites[0] is the starting look. With three sprites, the first two taps show sprites 1
        // and 2, and the third tap opens the gift. m_ParticleArray needs at least as many entries
        // as m_Sprites.
        if (m_TouchIndex < m_Sprites.Length)
        {
            m_image.sprite = m_Sprites[m_TouchIndex];
            m_ParticleArray[m_TouchIndex].gameObject.SetActive(true);

            CCFlurry.Count("Gift_Tap", "Taps", m_TouchIndex);

            if (m_GuideEnable)
                m_GuideCoroutine = StartCoroutine(DelayGuide());

            if (m_TouchIndex == 1)
                CCSound.Play(GameAudioType.Home_Gift_Click_1);
            else if (m_TouchIndex == 2)
                CCSound.Play(GameAudioType.Home_Gift_Click_2);
        }
        // isOpened stops later taps from counting the open again.
        if (!isOpened && m_TouchIndex >= m_Sprites.Length)
        {
			record.HomeGiftOpened += 1;
            CCFlurry.Count("Gift_Opened", "Count", record.HomeGiftOpened);
            CCFlurry.Count("Gift_Tap", "Taps", 3);
            onOpenFinish.Invoke();
			isOpened = true;            
        }
    }

    private IEnumerator DelayEnable()
    {
        enabled = false;
        yield return new WaitForSeconds(0.5f);
        enabled = true;
        bool guided = record.GetBool("Home_Gift_Guide");
        if (guided == false)
        {
            m_GuideEnable = true;
            m_guide = CCGuideManager.Create(transform);
            m_guide.ShowTouch(m_image.transform.position);
            record.SetData("Home_Gift_Guide", true);
        }
            
    }

    private IEnumerator DelayGuide()
    {
        yield return new WaitForSeconds(5);
        m_guide.ShowTouch(m_image.transform.position);
    }

}
