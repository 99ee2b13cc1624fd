/*
 * A tappable guide character that appears at the left edge of the camera view and plays one
 * animation. CreateCharacrter adds a trigger collider, places the object, spawns the character and
 * then hides it. Show reactivates the object and runs StartShow, which accepts touches only while
 * the animation plays. Touch is polled by its caller; a hit selects this character and enters the
 * Home scene.
 */
using System.Collections;
using TabTale;
using TabTale.Zenmenia;
using UnityEngine;
using strange.extensions.mediation.impl;
public class HomeSelectGuide : GameView
{
	private const float CharacterPos_Z = 1.6f;

	private const float offset_X = -0.283f;

	private GameCharacterID m_CharacterID;

	private CCCharacterAnimation m_AnimPlayer;

	private Collider m_Collider;

	private bool EnableTouch;

	[Inject]
	public CCCharacterManager m_CharacterManager
	{
		get;
		set;
	}

	public HomeSelectGuide()
	{
	}

	public void CreateCharacrter(GameCharacterID ID)
	{
		this.m_CharacterID = ID;
		BoxCollider boxCollider = base.gameObject.AddComponent<BoxCollider>();
		boxCollider.center = new Vector3(0.5f, 0.25f, 0f);
		boxCollider.size = new Vector3(0.4f, 0.5f, 0.1f);
		boxCollider.isTrigger = true;
		this.m_Collider = boxCollider;
		// x is the camera's x, minus half the scene width at depth 1.6, plus -0.283; for example,
		// with the camera at 0 and a width of 4, x is -2.283.
		float x = Camera.main.transform.position.x - CCTool.GetSceneSize(CharacterPos_Z).x / 2f + offset_X;
		base.gameObject.transform.position = new Vector3(x, 0f, CharacterPos_Z);
		CCCharacterControl character = CCCharacterControl.CreateCharacter(ID, base.transform);
		this.m_AnimPlayer = character.Animation;
		character.Shadow.SetFollowRootTrans(character.Bone.MainBone.transform);
		character.Shadow.followY = false;
		// Stays hidden until Show, though the character and collider already exist.
		base.gameObject.SetActive(false);
	}

	public void Show()
	{
		base.gameObject.SetActive(true);
		base.StartCoroutine(this.StartShow());
	}

	private IEnumerator StartShow()
	{
		this.EnableTouch = true;
		yield return base.StartCoroutine(this.m_AnimPlayer.StartPlay(TabTale.Zenmenia.GameData.Instance.CA_Home_Tianboli));
		// Touches stop counting once the animation ends, and the character is hidden.
		this.EnableTouch = false;
		base.gameObject.SetActive(false);
		yield break;
	}

	public bool Touch()
	{
		if (!this.EnableTouch)
		{
			return false;
		}
		if (CCCollider.IsTouchCollider(this.m_Collider))
		{
			// A hit hides the guide, makes its ID the current character and switches to the Home
			// scene.
			base.gameObject.SetActive(false);
			this.m_CharacterManager.SetCharacter(this.m_CharacterID);
			GameMainController.EnterScene(GameSceneID.Home);
			return true;
		}
		return false;
	}
}
