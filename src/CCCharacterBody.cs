/*
 * Swaps the tattoo layer of a character body. The tattoo is a second material slot on the body's
 * skinned mesh renderer, filled with a texture from Resources, and removing it leaves only the
 * first slot.
 */
using UnityEngine;

public class CCCharacterBody : MonoBehaviour
{
    [SerializeField] GameObject Body;
    [SerializeField] GameObject Head;
    [SerializeField] GameObject Eyelash;
    [SerializeField] GameObject Ear;
    [SerializeField] GameObject Tail;
    [SerializeField] SkinnedMeshRenderer m_bodyMeshRenderer;

    public void SetTattoo(int index)
    {
        // Index 7 gives the Resources path tattoo/tattoo_007.
        string name=string.Format("tattoo/tattoo_{0:D3}",index);
        Texture texture=Resources.Load<Texture>(name);
        Material mat=null;
        Material[] mats=m_bodyMeshRenderer.materials;
        if(mats.Length>1)
            mat=mats[1];
        else{
            mat=new Material(Shader.Find("CUSTOM/Toon/Transparent_Cutout/HSVDiscolor"));
        }
        mat.mainTexture=texture;
        mat.color=Color.white;
        m_bodyMeshRenderer.materials=new Material[2]{mats[0],mat};
    }
    public void RemoveTatton()
    {
        Material[] mats = m_bodyMeshRenderer.materials;
        // Keeps only slot 0, so the renderer must already have at least one material.
        m_bodyMeshRenderer.materials=new Material[1]{mats[0]};
    }
}
