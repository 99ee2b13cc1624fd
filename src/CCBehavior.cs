/*
 * Keeps a static handle to this scene view, adds one to the injected record's DurationTime for
 * every 60 seconds the view runs, and raises a stored launch counter once in Start. The static
 * GameDuration property reads through that handle, so it needs Start to have run first.
 * SetSceneState stores the latest scene event and scene name in static fields for any caller to
 * read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using com.tabtale.realads;
using TabTale;
using TabTale.RealAds2;
using TabTale.Monetization;
using TabTale.Zenmenia;
using TabTale.AnalyticsSDK;
using strange.extensions.context.impl;
using strange.extensions.pool.api;
using UTools.Plugins;
using TabTale.AdRules2;

public class CCBehavior : GameView
{
    static CCBehavior _this;
    public static string m_SceneStateName = string.Empty;
    public static string m_SceneEnterEvent = string.Empty;
    static int m_GameLuanchTimes = 0;

    [Inject]
    public GameRecordStateModel m_record { get; set; }

    public static CCBehavior Instance
    {
        get { return _this; }
    }

    public static int GameDuration
    {
        get
        {
            return CCBehavior.Instance.m_record.DurationTime;
        }
    }

    public static int SessionNumber
    {
        get
        {
            return m_GameLuanchTimes;
        }
    }

    protected override void Start()
    {
        base.Start();

        _this = this;
        StartCoroutine(RecodeDuration());
        InitLuanchTimes();
    }

    IEnumerator RecodeDuration()
    {
        while (true)
        {
            // Each pass waits a full minute, so DurationTime counts whole minutes: after 150
            // seconds it has grown by 2.
            yield return new WaitForSeconds(60f);
            m_record.DurationTime += 1;
        }
    }

    void InitLuanchTimes()
    {
        // The stored count is read, incremented and written back, so a stored 4 becomes 5, and
        // SessionNumber returns 5 for the rest of the run.
        m_GameLuanchTimes = m_record.GetInt(PlayerKey.UB_LuanchTimes);
        m_GameLuanchTimes++;
        m_record.SetData(PlayerKey.UB_LuanchTimes, m_GameLuanchTimes);
    }

    public static void SetSceneState(string _event,string sceneName)
    {
        m_SceneEnterEvent = _event;
        m_SceneStateName = sceneName;
    }
}
