/*
 * Runs the home play mode, in which a hand panel slides in holding one item for the player to drag
 * onto the main character. ShowHand sets InPlay, hides the bar, lowers the process bar, moves the
 * camera closer and stops the prompt. It then starts InitPlayState, which walks the character to
 * the camera's x, slides the hand in and switches the status to Play. HideHand reverses these
 * steps, and RemovePlayState keeps touch disabled while the hand slides out. Items come from a
 * fixed list that GetNextItem walks in shuffled order, and a scene map lets GetSceneID find the
 * scene an item belongs to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TabTale;
using TabTale.Zenmenia;
using UnityEngine;
using strange.extensions.mediation.impl;
public class HomeControlPlay : GameView
{
	private enum PlayStatus
	{
		Ready,
		Play
	}

	/// <summary>
	/// Set in ShowHand but cleared only after the hand has slid out in RemovePlayState, so it stays
	/// true through the exit animation.
	/// </summary>
	public static bool InPlay;

	private HomeControlCharacter m_HomeCharacterControl;

	private HomeControlBar m_BarChontrol;

	private GameProcessBarManager m_ProcessBar;

	[SerializeField]
	private GameObject m_HandRoot;

	private HomePrompt m_prompt;

	private HomeControlPlay.PlayStatus m_status;

	private HomePromptDragButton m_DragButton;

	/// <summary>
	/// Only y and z are used as given, because ShowHand overwrites x with the camera's current x,
	/// so the camera zooms in without panning sideways.
	/// </summary>
	private Vector3 CameraNearPos = new Vector3(0f, 0.94f, 6.27f);

	/// <summary>
	/// Captured in ShowHand and restored by HideHand; it holds the zero vector until ShowHand has
	/// run.
	/// </summary>
	private Vector3 CameraPos;

	private Dictionary<GameSceneID, List<GameItemID>> m_SceneItemDict;

	private List<GameItemID> m_SortItemArray;

	/// <summary>
	/// -1 means the list has not been shuffled yet, and GetNextItem treats it the same as an
	/// exhausted list.
	/// </summary>
	private int m_Index = -1;

	[Inject]
	public GameMainController m_MainControl
	{
		get;
		set;
	}

	[Inject]
	public CCCharacterManager m_CharacterManager
	{
		get;
		set;
	}

	protected override void Awake()
	{
		base.Awake();
		// Built in Awake so that GetSceneID and GetNextItem have their tables before Start or any
		// later call.
		this.InitSortItem();
	}

	protected override void Start()
	{
		base.Start();
		this.m_HomeCharacterControl = (HomeControlCharacter)UnityEngine.Object.FindObjectOfType(typeof(HomeControlCharacter));
		this.m_BarChontrol = (HomeControlBar)UnityEngine.Object.FindObjectOfType(typeof(HomeControlBar));
		this.m_ProcessBar = (GameProcessBarManager)UnityEngine.Object.FindObjectOfType(typeof(GameProcessBarManager));
		// Local y 100 is the same spot HideHand tweens the bar back to; ShowHand lowers it to -70.
		this.m_ProcessBar.transform.localPosition = new Vector3(0f, 100f, 0f);
		CCButton[] buttons = base.GetComponentsInChildren<CCButton>();
		for (int i = 0; i < buttons.Length; i++)
		{
			CCButton button = buttons[i];
			// Replaces the handler on every child CCButton, and OnButtonClick then filters for
			// Popup_Close.
			button.onClick = new Action<CCButton>(this.OnButtonClick);
		}
		this.m_DragButton = base.GetComponentInChildren<HomePromptDragButton>();
		// The hand starts hidden at local x -250, which is the same x that MoveBackHand returns it
		// to.
		this.m_HandRoot.transform.localPosition = new Vector3(-250f, 0f, 0f);
		this.m_HandRoot.SetActive(false);
	}

	public void ShowHand()
	{
		HomeControlPlay.InPlay = true;
		base.StartCoroutine(this.m_BarChontrol.Hide());
		base.StartCoroutine(this.InitPlayState());
		CCAction.MoveLocalY(this.m_ProcessBar.gameObject, -70f, 0.3f, LeanTweenType.linear);
		this.CameraPos = Camera.main.transform.position;
		this.CameraNearPos.x = Camera.main.transform.position.x;
		CCAction.Move(Camera.main.gameObject, this.CameraNearPos, 0.3f, LeanTweenType.linear);
		if (this.m_prompt == null)
		{
			this.m_prompt = (HomePrompt)UnityEngine.Object.FindObjectOfType(typeof(HomePrompt));
		}
		// The prompt is looked up on the first ShowHand and cached; stopping it hides the bubble
		// while play mode is on.
		this.m_prompt.Stop();
	}

	private IEnumerator InitPlayState()
	{
		Vector3 position = this.m_CharacterManager.MainCharacter.transform.position;
		float offset = position.x - Camera.main.transform.position.x;
		// Example: with the character at x 3.5 and the camera at 3.2, the offset is 0.3, so the
		// character walks over; at 3.3 it stays put.
		if (Mathf.Abs(offset) > 0.2f)
		{
			this.m_HomeCharacterControl.StopMove();
			this.m_HomeCharacterControl.MoveTo(Camera.main.transform.position.x);
			while (this.m_HomeCharacterControl.InMove)
			{
				// Polls once per frame until HomeControlCharacter reports the walk has ended.
				yield return new WaitForEndOfFrame();
			}
		}
		this.m_HandRoot.SetActive(true);
		CCAction.MoveLocalX(this.m_HandRoot, 0f, 0.3f, LeanTweenType.linear);
		// Waits out the 0.3 s slide so that clicks stay ignored until the hand has arrived.
		yield return new WaitForSeconds(0.3f);
		this.m_status = HomeControlPlay.PlayStatus.Play;
		yield break;
	}

	public void HideHand()
	{
		// The status drops to Ready at once, so OnButtonClick ignores clicks during the exit.
		this.m_status = HomeControlPlay.PlayStatus.Ready;
		base.StartCoroutine(this.m_BarChontrol.Show());
		base.StartCoroutine(this.RemovePlayState());
		CCAction.Move(Camera.main.gameObject, this.CameraPos, 0.3f, LeanTweenType.linear);
		CCAction.MoveLocalY(this.m_ProcessBar.gameObject, 100f, 0.3f, LeanTweenType.linear);
	}

	public IEnumerator RemovePlayState()
	{
		this.m_MainControl.SetTouchEnable(false);
		// Yielding the nested coroutine waits for the whole 0.3 s slide before the hand is
		// deactivated.
		yield return base.StartCoroutine(this.MoveBackHand());
		this.m_HandRoot.SetActive(false);
		HomeControlPlay.InPlay = false;
		this.m_MainControl.SetTouchEnable(true);
		yield break;
	}

	/// <summary>
	/// Also started by HomePromptDragButton when the dragged item reaches the character, so the
	/// hand retracts before HideHand runs.
	/// </summary>
	public IEnumerator MoveBackHand()
	{
		CCAction.MoveLocalX(this.m_HandRoot, -250f, 0.3f, LeanTweenType.linear);
		yield return new WaitForSeconds(0.3f);
		yield break;
	}

	private void OnButtonClick(CCButton button)
	{
		// Clicks count only after the entry has finished and while no item is being dragged.
		if (this.m_status != HomeControlPlay.PlayStatus.Play)
		{
			return;
		}
		if (this.m_DragButton.InDragMove)
		{
			return;
		}
		GameButtonID buttonID = button.ButtonID;
		if (buttonID != GameButtonID.Popup_Close)
		{
			return;
		}
		this.HideHand();
	}

	public void SetPlayItem(GameItemID itemID)
	{
		this.m_DragButton.SetItemID(itemID);
	}

	private void InitSortItem()
	{
		this.m_SceneItemDict = new Dictionary<GameSceneID, List<GameItemID>>();
		this.m_SceneItemDict.Add(GameSceneID.Feed, new List<GameItemID>
		{
			GameItemID.Feed_003,
			GameItemID.Feed_006
		});
		this.m_SceneItemDict.Add(GameSceneID.HomePlay, new List<GameItemID>
		{
			GameItemID.Homeplay_Baozhi,
			GameItemID.Homeplay_Xiezi
		});
		this.m_SceneItemDict.Add(GameSceneID.Singroom, new List<GameItemID>
		{
			GameItemID.Homeplay_Shouyinji
		});
		this.m_SortItemArray = new List<GameItemID>
		{
			GameItemID.Feed_003,
			GameItemID.Feed_006,
			GameItemID.Homeplay_Baozhi,
			GameItemID.Homeplay_Xiezi,
			GameItemID.Homeplay_Shouyinji
		};
	}

	private void SortItemArray()
	{
		// Each round moves one randomly chosen remaining element into the new list, which yields a
		// uniform permutation; for five items the picks come from 5, 4, 3, 2 and then 1 choices.
		List<GameItemID> remaining = new List<GameItemID>(this.m_SortItemArray.ToArray());
		List<GameItemID> shuffled = new List<GameItemID>();
		while (remaining.Count != 0)
		{
			int index = UnityEngine.Random.Range(0, remaining.Count);
			shuffled.Add(remaining[index]);
			remaining.RemoveAt(index);
		}
		this.m_SortItemArray = new List<GameItemID>(shuffled.ToArray());
	}

	/// <summary>
	/// Returns the first scene whose list contains the item; an item found in no list falls back to
	/// Feed.
	/// </summary>
	public GameSceneID GetSceneID(GameItemID item)
	{
		foreach (KeyValuePair<GameSceneID, List<GameItemID>> current in this.m_SceneItemDict)
		{
			if (current.Value.Contains(item))
			{
				return current.Key;
			}
		}
		return GameSceneID.Feed;
	}

	public GameItemID GetNextItem()
	{
		// Example: after five calls the index is 5, which equals Count, so the sixth call
		// reshuffles and restarts at 0; each item appears once per round of five.
		if (this.m_Index == -1 || this.m_Index >= this.m_SortItemArray.Count)
		{
			this.SortItemArray();
			this.m_Index = 0;
		}
		GameItemID result = this.m_SortItemArray[this.m_Index];
		this.m_Index++;
		return result;
	}
}
