using UnityEngine;

public class NoddleUVAnim : MonoBehaviour 
{
	SkinnedMeshRenderer tSkinnedMeshRenderer;
	public float m_offset  = 0.05f;
	Vector2 tV2;
	// Use this for initialization
	void Start () 
	{
		tSkinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Adds m_offset to V every frame, so scroll speed follows frame rate. Reading .material
		// gives a per-renderer material instance.
		tSkinnedMeshRenderer.material.mainTextureOffset = new Vector2(0,tSkinnedMeshRenderer.material.mainTextureOffset.y + m_offset); 
	}
}
