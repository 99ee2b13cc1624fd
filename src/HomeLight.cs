/*
 * Toggles a lamp: each SwitchLight call flips the on state, shows or hides LightObj and swaps the
 * material texture.
 */
using UnityEngine;

public class HomeLight : MonoBehaviour {

	public Texture TextLightOn;
	public Texture TextLightOff;
	public GameObject LightObj;
	MeshRenderer mRender;
	void Awake(){
		mRender = GetComponent<MeshRenderer>();
	}

	private bool LightEnable = false; //lamp 开启状态

	public void SwitchLight() //开关lamp
	{
		LightEnable = !LightEnable;
		LightObj.SetActive(LightEnable);
		if (LightEnable)
		{
			// Shared materials are edited, so every renderer using these materials changes too.
			foreach (var item in mRender.sharedMaterials)
			{
				item.mainTexture = TextLightOn;
			}
		}
		else
		{
			foreach (var item in mRender.sharedMaterials)
			{
				item.mainTexture = TextLightOff;
			}
		}
	}
}
