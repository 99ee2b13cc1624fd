/*
 * Implements a draggable home item that lies on the floor or hangs on the back wall. SetPosition
 * pins the candidate position to the plane that fits the item's drag type and clamps it to the
 * room bounds before moving the item. While the item is not locked, the collision callbacks keep
 * mCollisionList filled with overlapping drag objects under the same parent, skipping pairs that
 * IgnoreCollishType rules out. UpdateColor then tints the item and every drag object beneath it in
 * the hierarchy.
 */
using UnityEngine;

public class HomeDragItem : HomeDragBase
{
	public bool Platform_A;
	public bool Platform_B;
	public override void SetPosition(Vector3 pos)
	{
		if (itemDragType == DragType.Floor)
		{
			pos.y = 0;
			if (pos.x > Pos_Max_X)
				pos.x = Pos_Max_X;
			else if (pos.x < Pos_Min_X)
				pos.x = Pos_Min_X;

			pos.z = Mathf.Clamp(pos.z, Pos_Max_Z, Pos_Min_Z);
		}
		// Wall items keep their depth fixed at the wall. Their height is kept at zero or above,
		// and it is forced to zero when Enable_Height is false. For example, (5, -1, 2) with
		// Pos_Max_X 3 becomes (3, 0, Pos_Max_Z).
		if (itemDragType == DragType.Wall)
		{
			pos.z = Pos_Max_Z;

			if (pos.x > Pos_Max_X)
				pos.x = Pos_Max_X;
			else if (pos.x < Pos_Min_X)
				pos.x = Pos_Min_X;

			if (pos.y < 0)
				pos.y = 0;
			if (!Enable_Height)
				pos.y = 0;
		}
		transform.position = pos;
		UpdateActive();
	}

	public override void SetMoveState()
	{
		base.SetMoveState();
	}

	public override void SetLockState()
	{
		base.SetLockState();
	}

	/// <summary>
	/// A wall item and a floor item ignore each other unless the wall item has CollishWithFloor
	/// set. A carpet and a non-carpet always ignore each other, so carpets only block other
	/// carpets.
	/// </summary>
	private bool IgnoreCollishType(HomeDragBase other)
	{
		if (itemDragType == DragType.Wall && other.itemDragType == DragType.Floor && !CollishWithFloor)
			return true;
		if (other.itemDragType == DragType.Wall && itemDragType == DragType.Floor && !other.CollishWithFloor)
			return true;

		if (HomeData.IsCarpetItem(m_info.tag) && !HomeData.IsCarpetItem(other.m_info.tag))
			return true;
		if (HomeData.IsCarpetItem(other.m_info.tag) && !HomeData.IsCarpetItem(m_info.tag))
			return true;
		return false;
	}

	protected override void OnCollisionEnter(Collision collision)
	{
		if (moveState == MoveState.Lock)
			return;
		HomeDragBase other = collision.gameObject.GetComponent<HomeDragBase>();
		if (other == null)
			return;
		if (other.transform.parent != transform.parent)
			return;
		if (IgnoreCollishType(other))
			return;
		if (!mCollisionList.Contains(collision.gameObject))
			mCollisionList.Add(collision.gameObject);
		UpdateColor();
	}

	protected override void OnCollisionExit(Collision collision)
	{
		if (moveState == MoveState.Lock)
			return;
		HomeDragBase other = collision.gameObject.GetComponent<HomeDragBase>();
		if (other == null)
			return;
		if(other.transform.parent != transform.parent)
			return;
		// While IsColliderInside reports the other mesh collider, the entry stays in the list even
		// though contact has ended.
		if (IsColliderInside(other.MeshCollider))
			return;
		if (IgnoreCollishType(other))
			return;
		mCollisionList.Remove(collision.gameObject);
		UpdateColor();
	}

	protected override void UpdateColor()
	{
		// This includes the item itself and any props parented onto it, so a stacked group shares
		// one tint.
		HomeDragBase[] dragItems = GetComponentsInChildren<HomeDragBase>();
		if (moveState == MoveState.Lock)
		{
			foreach (var dragItem in dragItems)
				dragItem.SetNormalColor();
		}
		else
		{
			if (IsInCollision())
			{
				foreach (var dragItem in dragItems)
					dragItem.SetCollisionColor();
			}
			else
			{
				foreach (var dragItem in dragItems)
					dragItem.SetMoveColor();
			}
		}
	}
}
