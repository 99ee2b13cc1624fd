/*
 * Shows a once-per-second HH:MM:SS countdown of the game data's unlock time, then requests a price
 * refresh, runs OnFinish and hides itself.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using TabTale;
using strange.extensions.mediation.impl;
using TabTale.Zenmenia;

public class DailySendCountDown : GameView
{
    [SerializeField]
    private Text m_CountDownText;

    private Time tCountDownNum;

    /// <summary>
    /// Starts as an empty delegate so it can be invoked without a null check.
    /// </summary>
    public Action OnFinish = ()=>{};

    [Inject]
    public GameData m_Data { get; set; }

    [Inject]
    public StoreUpdatePriceSignal m_RequestUpdatePriceSignal { get; set; }

    private void Start()
    {
        StartCoroutine(UpdateRemainingTimeLabel());
    }

    IEnumerator UpdateRemainingTimeLabel()
    {
        yield return new WaitForEndOfFrame();

        if (m_CountDownText == null)
            yield break;

        TimeSpan remainingTime = m_Data.UnlockRemainingTimeSpan;

        while (remainingTime.TotalSeconds > 0)
        {
            // Only the Hours component is shown, so 1 day 2 h 3 m 4 s displays as 02:03:04.
            m_CountDownText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", remainingTime.Hours, remainingTime.Minutes, remainingTime.Seconds);

            yield return new WaitForSeconds(1f);

            remainingTime = m_Data.UnlockRemainingTimeSpan;
        }

        m_RequestUpdatePriceSignal.Dispatch();
        OnFinish();
        this.gameObject.SetActive(false);
    }
}
