/*
 * Drives a 0–100 progress bar for the current scene: value queued through PlayStar is split into
 * chunks, each chunk becomes a star object, and a star's value is added to the bar when its
 * EndMoveEvent calls AddStatusValue. NeedAddStatusValue holds value not yet spawned, and
 * mListStars holds spawned stars that are still listed. Crossing from below 100 to 100 or more
 * runs SetComplete once. Start restores the saved value and replays saved unpicked value as stars,
 * and the save signal writes the current state back into mProcessData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TabTale;
using TabTale.Zenmenia;
using UnityEngine;
using UnityEngine.UI;

public class GameProcessBarManager : GameView
{
  [SerializeField]
  public Text label_Value;

  [SerializeField]
  private bool m_AutoSendGift = true;

  [SerializeField]
  private GameObject Effect_Complete;

  [SerializeField]
  private GameObject Tittle_Star;

  [SerializeField]
  private GameObject MoveStarPrefabs;

  [SerializeField]
  private Image slider;

  [SerializeField]
  private GameObject StarTempRoot;

  [SerializeField]
  private GameObject ScoreRoot;
  /// <summary>
  /// Value still waiting to become stars: PlayStar adds to it, StartPlayStar draws it down, and
  /// GetUnusedStar counts it for saving.
  /// </summary>
  private int NeedAddStatusValue;
  private SceneProcessData mProcessData;
  public Action onFinish = () => { };

  [SerializeField]
  private bool AutoSave = true;

  private String mStarParticleName = "Particle_Star_ProcessBar";

  /// <summary>
  /// Five slot positions 120 apart; GetRandomIndex picks an index into this array and treats a
  /// star's KeyIndex as the slot it holds.
  /// </summary>
  private Vector3[] mStatusValueObjsPos =
  {
    new Vector3 (-240f, -5f), new Vector3 (-120f, -5f), new Vector3 (0f, -5f),
    new Vector3 (120f, -5f), new Vector3 (240f, -5f)
  };

  private List<GameMoveStar> mListStars = new List<GameMoveStar> ();

  public bool IgnoreGameState;

  private Coroutine mStarCoroutine;

  public event Action onProcessFinished;

  private bool IsPlayStar;

  private Vector3 StarInitPos = new Vector3(0,300,0);

  [Inject]
  public ProcessBarAddSignal m_AddSignal{ get; set; }

  [Inject]
  public SceneProcessSaveSignal m_ProcessSave{ get; set;}

  public bool autoSendGift {
    set{ m_AutoSendGift = value; }
  }

  public int StatusValue { get; set; }

  [Inject]
  public GameData m_GameData { get; set; }
  protected override void AddListeners ()
  {
    base.AddListeners ();
    m_AddSignal.AddListener (PlayStar);
    m_ProcessSave.AddListener (SaveProcess);
  }

  protected override void RemoveListeners ()
  {
    m_AddSignal.RemoveListener (PlayStar);
    m_ProcessSave.RemoveListener (SaveProcess);
    base.RemoveListeners ();
  }

  protected override void Start ()
  {
    base.Start ();
    if (AutoSave)
    {
      loadStatus ();
    }
  }

  private void Update ()
  {

    // Pressing S queues 10 points of stars.
    if (CCInput.GetKeyDown (KeyCode.S))
    {
      PlayStar (10);
    }
  }

  private bool lockstate = false;
  /// <summary>
  /// Restores the saved value directly with no animation, then queues the saved unpicked value so
  /// it falls again as stars.
  /// </summary>
  private void loadStatus ()
  {
    mProcessData = m_GameData.GetSceneProcessData (m_GameData.CurSceneID);
    StatusValue = mProcessData.SceneValue;
    SetStatusValue ();
    PlayStar (mProcessData.SceneValue_Unpick);
  }

  /// <summary>
  /// Clamps before display, so 95 plus 8 shows "100/100" with a full fill; after the clamp, any
  /// value of 100 or more turns the complete effect on.
  /// </summary>
  private void SetStatusValue ()
  {
    if (StatusValue >= 100)
      StatusValue = 100;
    label_Value.text = string.Format ("{0}/100", StatusValue);
    slider.fillAmount = StatusValue / 100f;
    if (StatusValue == 100)
    {
      Effect_Complete.SetActive (true);
    }
    else
    {
      Effect_Complete.SetActive (false);
    }
  }

  /// <summary>
  /// Sets the value without stars; completion runs only on crossing from below 100, so setting 100
  /// twice does not repeat it.
  /// </summary>
  public void SetValue (int value)
  {
    int lastStatusValue = StatusValue;
    StatusValue = value;
    SetStatusValue ();
    if (lastStatusValue < 100 && StatusValue >= 100)
    {
      StartCoroutine (SetComplete ());
    }
  }

  /// <summary>
  /// Receives one star's value when that star finishes moving, then plays the title tween, shows
  /// the jumping score and checks for the crossing to 100.
  /// </summary>
  private void AddStatusValue (int pAddValue)
  {
    int Initiale = StatusValue;
    StatusValue += pAddValue;
    SetStatusValue ();

    StartCoroutine (StarItweenScale ());
    GameJumpScore.Create (pAddValue, ScoreRoot.transform);
    if (Initiale < 100 && StatusValue >= 100)
    {
      StartCoroutine (SetComplete ());
    }
  }
  /// <summary>
  /// Logs the event first, then, unless IgnoreGameState is set, waits frame by frame until the
  /// scene is in Play before marking it Complete, counting the scene, calling onFinish and
  /// optionally sending a gift.
  /// </summary>
  private IEnumerator SetComplete ()
  {
    SendCompleteFlurry ();
    if (!IgnoreGameState)
    {
      while (GameMainController.SceneStaus != SceneStatus.Play)
      {
        yield return new WaitForEndOfFrame ();
      }
    }
    GameMainController.SceneStaus = SceneStatus.Complete;
    SceneCountData.Instance.Add (GameData.Instance.CurSceneID);
    onFinish ();
    if (m_AutoSendGift)
    {
      SceneSendGift.Create ();
    }
  }

  private IEnumerator StarItweenScale ()
  {

    // The full bar gets the gift sound instead of the normal one.
    if (StatusValue == 100)
    {
      CCSound.Play (GameAudioType.Gift_Effect);
    }
    else
    {
      CCSound.Play (GameAudioType.Button_Complete);
    }
    LeanTween.scale (Tittle_Star, new Vector3 (1.1f, 1.1f, 1), 0.15f).setEase (LeanTweenType.easeOutQuad);
    yield return new WaitForSeconds (0.15f);
    LeanTween.scale (Tittle_Star, new Vector3 (1, 1, 1), 0.15f).setEase (LeanTweenType.easeOutQuad);
  }
  public bool IsProcessFinished
  {
    get{ return StatusValue == 100; }
  }
  /// <summary>
  /// Single-room chunks: the whole remainder if it is 8 or less, otherwise 7, so 20 falls as 7, 7
  /// and 6.
  /// </summary>
  protected int SingRoomRandomStarValue (int mAllValue)
  {
    if (mAllValue <= 0)
    {
      return 0;
    }
    else
    {
      if (mAllValue <= 8)
      {
        return mAllValue;
      }
      else
      {
        return 7;
      }
    }
  }
  /// <summary>
  /// Integer Random.Range excludes its maximum, so 5–8 yields 4 up to n−1 and more than 8 yields
  /// 4–7; for 10, a first chunk of 6 leaves 4, which falls whole.
  /// </summary>
  protected int RandomStarValue (int mAllValue)
  {
    if (mAllValue <= 0)
    {
      return 0;
    }
    else
    {
      if (mAllValue <= 4)
      {
        return mAllValue;
      }
      else
      {
        if (mAllValue <= 8)
        {
          return UnityEngine.Random.Range (4, mAllValue);
        }
        else
        {
          return UnityEngine.Random.Range (4, 8);
        }
      }
    }
  }

  /// <summary>
  /// Restarting is lossless because the pending value lives in NeedAddStatusValue, not in the
  /// coroutine.
  /// </summary>
  public void PlayStar (int value)
  {
    if (mStarCoroutine != null)
      StopCoroutine (mStarCoroutine);
    mStarCoroutine = StartCoroutine (StartPlayStar (value));
  }
  private IEnumerator StartPlayStar (int allStarProfit)
  {

    // A negative value lowers the pending total, and nothing spawns while the total is zero or
    // less.
    NeedAddStatusValue += allStarProfit;
    if (NeedAddStatusValue <= 0)
    {
      IsPlayStar = false;
      yield break;
    }
    IsPlayStar = true;
    while (NeedAddStatusValue > 0)
    {
      int curStarProfit;
      if (m_GameData.CurSceneID == GameSceneID.Singroom)
        curStarProfit = SingRoomRandomStarValue (NeedAddStatusValue);
      else
        curStarProfit = RandomStarValue (NeedAddStatusValue);
      NeedAddStatusValue -= curStarProfit;
      CreatDropStar (curStarProfit);
      // Stars are spawned 0.4 seconds apart.
      yield return new WaitForSeconds (0.4f);
    }
    IsPlayStar = false;
  }
  /// <summary>
  /// Places the star at a slot with up to 30 units of horizontal jitter, gives it the title star's
  /// world position as a target, and wires StartMoveEvent to drop it from mListStars.
  /// </summary>
  protected void CreatDropStar (int starValue)
  {
    int index = GetRandomIndex ();
    Vector3 Pos = mStatusValueObjsPos [index];
    Pos += new Vector3 (UnityEngine.Random.Range (-30f, 30f), 0, 0);
    Vector3 Tpos = Tittle_Star.transform.position;
    GameObject starObject = Instantiate (MoveStarPrefabs);
    starObject.transform.parent = StarTempRoot.transform;
    starObject.SetActive (true);
    starObject.transform.localScale = Vector3.one;
    starObject.transform.localPosition = StarInitPos;
    GameMoveStar mGameMoveStar = starObject.GetComponent<GameMoveStar> ();
    mGameMoveStar.init (Pos, Tpos, starValue, index);
    mGameMoveStar.StartMoveEvent = RemoveStar;
    mGameMoveStar.EndMoveEvent = AddStatusValue;
    mListStars.Add (mGameMoveStar);
  }

  /// <summary>
  /// Prefers a slot held by no listed star; when all five are taken, it picks a random listed star,
  /// calls MoveToEnd on it and reuses its slot.
  /// </summary>
  private int GetRandomIndex ()
  {
    int index = 0;
    List<int> randList = new List<int> {
      0,
      1,
      2,
      3,
      4
    };
    foreach (GameMoveStar star in mListStars)
    {
      if (randList.Contains (star.KeyIndex))
      {
        randList.Remove (star.KeyIndex);
      }
    }

    int randListCount = randList.Count;
    if (randListCount == 0)
    {
      int starIndex = UnityEngine.Random.Range (0, mListStars.Count);
      index = mListStars [starIndex].KeyIndex;
      mListStars [starIndex].MoveToEnd ();
    }
    else
    {
      index = randList [UnityEngine.Random.Range (0, randListCount)];
    }
    return index;
  }

  public void RemoveStar (GameMoveStar pStar)
  {
    if (mListStars.Contains (pStar))
    {
      mListStars.Remove (pStar);
    }
  }

  /// <summary>
  /// Waits until spawning stops, then sends every listed star to its end through a copy, so changes
  /// to mListStars during the loop cannot break the foreach.
  /// </summary>
  public IEnumerator PlayAllFinish ()
  {
    while (IsPlayStar)
    {
      yield return new WaitForEndOfFrame ();
    }
    List<GameMoveStar> tempListStars = new List<GameMoveStar> (mListStars.ToArray ());

    int count = mListStars.Count;
    if (count == 0)
    {
      yield break;
    }
    else
    {
      foreach (GameMoveStar item in tempListStars)
      {
        item.MoveToEnd ();
      }
      yield return new WaitForSeconds (1.5f);
    }
  }

  private void SaveProcess ()
  {
    // mProcessData is only loaded when AutoSave is set, so saving is skipped without it.
    if (!AutoSave)
    {
      return;
    }
    // A full bar resets both the value and the saved data instead of storing 100.
    if (StatusValue >= 100)
    {
      StatusValue = 0;
      mProcessData.Clear ();
    }
    else
    {
      mProcessData.SceneValue = StatusValue;
      mProcessData.SceneValue_Unpick = GetUnusedStar ();
    }
  }

  /// <summary>
  /// Adds the unspawned value to the value of every GameMoveStar under the UI camera that is not
  /// yet added, whether or not it is in mListStars.
  /// </summary>
  private int GetUnusedStar ()
  {
    int count = NeedAddStatusValue;
    var stars = GameMainController.UICamera.GetComponentsInChildren<GameMoveStar> ();
    foreach (var star in stars)
    {
      if (!star.isAdded)
      {
        count += star.m_StatusValue;
      }
    }

    return count;
  }

  public void InitState ()
  {
    StatusValue = 0;
    SetStatusValue ();
    // Setting Play here lets a waiting SetComplete proceed.
    GameMainController.SceneStaus = SceneStatus.Play;
  }

  private void SendCompleteFlurry ()
  {
    // The event name is the scene's name followed by "_completed".
    CCFlurry.CountWithLuanchInfo (string.Format ("{0}_completed", CCFlurry.SceneName (m_GameData.CurSceneID)));
  }
}
