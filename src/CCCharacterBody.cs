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
        // Index is zero-padded to three digits, so 7 loads "tattoo/tattoo_007" from Resources.
        string name=string.Format("tattoo/tattoo_{0:D3}",index);
        Texture t=Resources.Load<Texture>(name);
        Material mat=null;
        Material[] mats=m_bodyMeshRenderer.materials;
        if(mats.Length>1)
            mat=mats[1];
        else{
            Shader sha=Shader.Find("CUSTOM/Toon/Transparent_Cutout/HSVDiscolor");
            mat=new Material(sha);
        }
        mat.mainTexture=t;
        mat.color=Color.white;
        // Slot 0 always stays the base body material and slot 1 holds the tattoo, reused if
        // present, so repeated calls keep exactly two materials.
        Material[] m=new Material[2]{mats[0],mat};
        m_bodyMeshRenderer.materials=m;
    }
    public void RemoveTatton()
    {
        Material[] mats = m_bodyMeshRenderer.materials;
        // Keeps only the base material, dropping any tattoo slot.
        Material[] m=new Material[1]{mats[0]};
        m_bodyMeshRenderer.materials=m;
    }
}
