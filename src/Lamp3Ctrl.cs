/*
 * Flashes a lamp by cycling its second, third and fourth materials through two colour sets and
 * then clear. Each step is held for m_Speed seconds, and the coroutine restarts itself to loop.
 */
using UnityEngine;
using System.Collections;

public class Lamp3Ctrl : MonoBehaviour {

	[SerializeField]
	private Color[] m_LempColor;
	
	private Material[] mMaterials;
	
	[SerializeField]
	private float m_Speed = 0.25f;

	void Start () {
		// Renderer.materials hands back this renderer's own material instances, so recolouring
		// leaves shared assets alone; at least four are needed.
		mMaterials = transform.GetComponent<MeshRenderer>().materials;
		
		StartCoroutine(Play());
	}
	
	IEnumerator Play() {
		// m_LempColor needs six entries: indices 0-2 for the first step and 3-5 for the second.
		mMaterials[1].SetColor("_Discolor", m_LempColor[0]);
		mMaterials[2].SetColor("_Discolor", m_LempColor[1]);
		mMaterials[3].SetColor("_Discolor", m_LempColor[2]);
		
		yield return new WaitForSeconds(m_Speed);
		
		mMaterials[1].SetColor("_Discolor", m_LempColor[3]);
		mMaterials[2].SetColor("_Discolor", m_LempColor[4]);
		mMaterials[3].SetColor("_Discolor", m_LempColor[5]);
		
		yield return new WaitForSeconds(m_Speed);
		
		mMaterials[1].SetColor("_Discolor", Color.clear);
		mMaterials[2].SetColor("_Discolor", Color.clear);
		mMaterials[3].SetColor("_Discolor", Color.clear);
		
		yield return new WaitForSeconds(m_Speed);
		
		StartCoroutine(Play());
	}
}
