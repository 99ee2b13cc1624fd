/*
 * Keeps a static handle to the last awakened GameSignal so code without injection can dispatch the
 * progress bar signal, and turns rewarded-ad readiness events into a rewarded-video button
 * refresh.
 */
using UnityEngine;

using TabTale.Zenmenia;
using TabTale;

public class GameSignal : GameView
{
    static private GameSignal _this;
    public static GameSignal Instance
    {
        get { return _this; }
    }

    protected override void Awake()
    {
        base.Awake();
        // Each Awake overwrites the handle; Instance stays null until one has awoken.
        _this = this;
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        rewardedAdReadySignal.AddListener(RvReadyEvent);
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        rewardedAdReadySignal.RemoveListener(RvReadyEvent);
    }

    [Inject]
    public ProcessBarAddSignal m_ProcessBarAddSignal { get; set; }
    public void ProcessBarAdd(int star)
    {
        m_ProcessBarAddSignal.Dispatch(star);
    }


    [Inject]
    public RewardedAdReadySignal rewardedAdReadySignal { get; set; }
    [Inject]
    public UpdateRvButtonSignal refreshRvSignal { get; set; }
    private void RvReadyEvent(bool isReady)
    {
        // The isReady value is not passed on; every readiness change triggers the same refresh.
        refreshRvSignal.Dispatch();
    }

}
