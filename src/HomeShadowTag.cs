/*
 * Holds a shadow bone and the body's renderer bounds, captured once at Start from the skinned mesh
 * if one exists, otherwise from MeshRender.
 */
using TabTale;
using UnityEngine;


public class HomeShadowTag: MonoBehaviour {
	public GameObject ShadowBone;
	public SkinnedMeshRenderer m_SkinnedMeshRender;
	public MeshRenderer MeshRender;

	public Bounds BodyBounds;

	void Start() {
		if(m_SkinnedMeshRender == null)
			m_SkinnedMeshRender = GetComponentInChildren<SkinnedMeshRenderer>();
		if(m_SkinnedMeshRender != null)
			BodyBounds = m_SkinnedMeshRender.bounds;
		else
			BodyBounds = MeshRender.bounds;
	}
}
