/*
 * Plain data pairing character animation data with an item name.
 */
using UnityEngine;

public class CCButtonAniData
{
	public CCAnimationData charactor_data;
	public string itemName;
}
