/*
 * Implements a small prop that can be dropped on the floor or on top of a HomeDragItem.
 * SetPosition flattens and clamps the drag point, then GetNearPos casts downward to find the
 * highest item surface under it. That surface is recorded in mTempParent, and SetFirePlacePosition
 * may then snap the prop onto a fireplace. The collision callbacks fill two lists:
 * ColliderItemList holds touched items and mCollisionList holds touched props. IsInCollision
 * combines both lists with the IsEnablePut rule. SetLockState uses that result to decide whether
 * the prop adopts mTempParent as its new parent or returns to its previous one.
 */
using UnityEngine;
using System.Collections.Generic;
using TabTale.Zenmenia;

public class HomeDragProps : HomeDragBase
{
	/// <summary>
	/// Prop_C lets the prop stand on Platform_A surfaces only. Prop_D allows Platform_A or
	/// Platform_B.
	/// </summary>
	public bool Prop_C = true;
	public bool Prop_D = false;
	private List<GameObject> ColliderItemList = new List<GameObject>();
	private Transform mTempParent;

	private Vector3 NearPos = Vector3.zero;

	public override void SetPosition(Vector3 pos)
	{
		pos.y = 0;
		pos.x = Mathf.Clamp(pos.x, Pos_Min_X, Pos_Max_X);
		pos.z = Mathf.Clamp(pos.z, Pos_Max_Z, Pos_Min_Z);
		pos = GetNearPos(pos);
		NearPos = pos;
		transform.position = pos;
		SetFirePlacePosition();

		UpdateActive();
	}

	public override void SetMoveState()
	{
		base.SetMoveState();
		if(m_Shadow != null)
			m_Shadow.gameObject.SetActive(true);
	}

	public override void SetLockState()
	{
		base.SetLockState();
		ColliderItemList.Clear();

		// A blocked drop returns the prop to its previous parent. A free drop makes the surface
		// found by GetNearPos the new lasting parent.
		if (IsInCollision())
			transform.parent = mParent;
		else if (mTempParent != null)
		{
			transform.parent = mTempParent;
			mParent = mTempParent;
		}
		else
			transform.parent = mParent;

		// GetNearPos turns off the convex setting on the surface under the prop, so every drag
		// collider is made convex again here.
		HomeDragBase[] dragItems = DefaultParent.GetComponentsInChildren<HomeDragBase>();
		foreach(var dragItem in dragItems)
			dragItem.MeshCollider.convex = true;

		//hide shadow when placed on other
		if (mParent.GetComponent<HomeDragBase>() != null) {
			if(m_Shadow != null)
				m_Shadow.gameObject.SetActive(false);
		}
	}

	protected override void OnCollisionEnter(Collision collision)
	{
		if (moveState == MoveState.Lock)
			return;
		AddColliderItem(collision.gameObject);
		var other = collision.gameObject.GetComponent<HomeDragProps>();
		if (other != null)
		{
			if (!mCollisionList.Contains(collision.gameObject))
				mCollisionList.Add(collision.gameObject);
		}

		UpdateColor();
	}

	protected override void OnCollisionExit(Collision collision)
	{
		if (moveState == MoveState.Lock)
			return;
		RemoveColliderItem(collision.gameObject);
		var other = collision.gameObject.GetComponent<HomeDragProps>();
		if (other != null)
		{
			if (!IsColliderInside(other.MeshCollider))
				mCollisionList.Remove(collision.gameObject);
		}

		UpdateColor();
	}

	private Vector3 GetNearPos(Vector3 pos)
	{
		var nearPos = pos;
		// The ray runs from 100 above to 100 below the point, which has y = 0. Only item hits
		// above the floor can raise nearPos.
		var startPos = pos + Vector3.up * 100;
		var endPos = pos + Vector3.down * 100;
		Debug.DrawLine(startPos, endPos);
		var hits = Physics.RaycastAll(startPos, Vector3.down, 200);
		if (hits == null || hits.Length == 0)
			return nearPos;

		Transform trans_parent = null;
		foreach(var hit in hits)
		{
			var item = hit.transform.GetComponent<HomeDragItem>();
			if (item == null)
				continue;
			// The highest item hit wins. For example, a shelf at y 1.2 beats a table at y 0.8, and
			// the prop lands at the shelf's hit point.
			if (hit.point.y > nearPos.y)
			{
				nearPos = hit.point;
				trans_parent = hit.transform;
			}
		}

		if (trans_parent != null)
		{
			var item = trans_parent.GetComponent<HomeDragItem>();
			if (item != null)
				item.MeshCollider.convex = false;			
		}
		// With no item below, the prop belongs to the default parent at floor height.
		if (trans_parent == null)
			trans_parent = mDefaultParent;

		mTempParent = trans_parent;

		return nearPos;
	}

	private void AddColliderItem(GameObject obj)
	{
		HomeDragItem item = obj.GetComponent<HomeDragItem>();
		if (item != null)
		{
			if (!ColliderItemList.Contains(obj))
				ColliderItemList.Add(obj);
		}
	}

	private void RemoveColliderItem(GameObject obj)
	{
		HomeDragItem item = obj.GetComponent<HomeDragItem>();
		if (item == null)
			return;
		ColliderItemList.Remove(obj);
	}

	public override bool IsInCollision()
	{
		if (mTempParent != null)
		{
			var item = mTempParent.GetComponent<HomeDragItem>();
			if (item != null && !IsEnablePut(item))
			{
				return true;
			}
		}
		//ignore fire place
		List<GameObject> touchedItems = new List<GameObject>(ColliderItemList.ToArray());
		if (mTempParent != null)
		{
			if (IsFirePlace(mTempParent.gameObject))
			{
				float XOff = Mathf.Abs(mTempParent.transform.position.x - transform.position.x);
				// A fireplace counts as an obstacle unless the prop is near its centre in x. That
				// means under 0.55 for Character_1 and under 0.5 for Character_4, and at any x for
				// Character_2 or Character_3. For example, with Character_1, a fireplace at x 2
				// and a prop at x 2.6 give XOff 0.6, so the drop is blocked.
				if ((GameData.CurCharaterID == GameCharacterID.Character_1 && XOff < 0.55f)
				    || (GameData.CurCharaterID == GameCharacterID.Character_4 && XOff < 0.5f))
					touchedItems.Remove(mTempParent.gameObject);
				if (GameData.CurCharaterID == GameCharacterID.Character_2 || GameData.CurCharaterID == GameCharacterID.Character_3)
				{
					touchedItems.Remove(mTempParent.gameObject);
				}
			}
			else
				touchedItems.Remove(mTempParent.gameObject);
		}
		if (touchedItems.Count != 0)
			return true;

		if (mCollisionList.Count != 0)
			return true;

		return false;
	}

	public void SetFirePlacePosition()
	{
		//character2,3 doesnot need fix fire place positon
		if (GameData.CurCharaterID == GameCharacterID.Character_2 || GameData.CurCharaterID == GameCharacterID.Character_3)
			return;
		
		// Props still at floor height are left alone.
		if (transform.position.y < 0.5f)
			return;
		Transform trans = transform.parent;
		if (mTempParent != null)
			trans = mTempParent;
		if (IsFirePlace(trans.gameObject))
		{
			// The prop keeps its own x and takes height from the fireplace. Character_1 adds
			// 0.938363 to y and 0.923757 / 4 ≈ 0.231 to z. Character_4 adds 3.351045 / 4 ≈ 0.838
			// to y and keeps the prop's z. Any other ID takes the fireplace's y and z unchanged.
			Vector3 pos = trans.transform.position;
			if (GameData.CurCharaterID == GameCharacterID.Character_1)
			{
				pos.y += 0.938363f;
				pos.z += 0.923757f / 4;
			}
			else if (GameData.CurCharaterID == GameCharacterID.Character_4)
			{
				pos.y += 3.351045f / 4;
				pos.z = transform.position.z;
			}
			pos.x = transform.position.x;
			transform.position = pos;
		}
	}

	private bool IsFirePlace(GameObject obj)
	{
		HomeDragItem item = obj.GetComponent<HomeDragItem>();
		if (item == null)
			return false;
		if (item.m_info.tag != HomeItemTag.Home_01_Fireplace)
			return false;

		return true;
	}

	public bool IsEnablePut(HomeDragItem parent)
	{
		// Surfaces that offer neither platform accept no props. For example, a prop with only
		// Prop_C on a Platform_B-only surface is refused.
		if (!parent.Platform_A && !parent.Platform_B)
			return false;

		if (Prop_C && parent.Platform_A)
			return true;

		if (Prop_D && parent.Platform_A)
			return true;
		if (Prop_D && parent.Platform_B)
			return true;
		
		return false;
	}

	private Vector3 GetParentPos()
	{
		// Aims a ray from the pointer, less the drag offset and held at the screen's bottom edge,
		// at the current surface's collider only. It needs mTempParent to be set, and it returns
		// Vector3.zero on a miss.
		Vector3 screenPos = Input.mousePosition - DragOffset;
		if (screenPos.y < 0)
			screenPos.y = 0;

		var ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		var collider = mTempParent.GetComponent<Collider>();
		if (collider.Raycast(ray, out hit, 1000.0f))
		{
			return hit.point;
		}
		return Vector3.zero;
	}
}
