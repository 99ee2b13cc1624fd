/*
 * Periodically recolors all child meshes with random palette colors while keeping each material's
 * alpha; Start gathers renderers once, then a coroutine recolors, waits m_Time seconds and
 * restarts itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomChangeMashColor : MonoBehaviour {
    private List<MeshRenderer> m_RenderList;
    [SerializeField] private Color[] m_Colors;
    /// <summary>
    /// When true, one color drawn per cycle is shared by all renderers; otherwise each renderer
    /// draws its own.
    /// </summary>
    [SerializeField] private bool m_RandomSameColor = true;
    [SerializeField] private float m_Time = 1.50f;

    // Use this for initialization
    void Start() {
        m_RenderList = new List<MeshRenderer>(transform.GetComponentsInChildren<MeshRenderer>());

        StartCoroutine(SetMeshColor());
    }

    IEnumerator SetMeshColor() { 
        Color tColor =  GetColor();
        foreach (MeshRenderer mesh in m_RenderList) {
            //如果不是颜色相同
            if (!m_RandomSameColor) tColor = GetColor();

            Material tMat = mesh.material;
            MatProperty tMatInfo = GetCurClor(tMat);
            // Materials with neither supported color property are skipped.
            if (tMatInfo == null) continue;
            //保留原始材质透明度
            tColor.a = tMatInfo.color.a;
            tMat.SetColor(tMatInfo.propertyName, tColor);
        }

        yield return new WaitForSeconds(m_Time);

        // Starting a fresh coroutine repeats the cycle indefinitely, and this one then ends.
        StartCoroutine(SetMeshColor());
    }

    Color GetColor() {
        // An empty palette yields Color.clear, whose alpha is then replaced by the material's.
        if (m_Colors.Length == 0) return Color.clear;
        return m_Colors[Random.Range(0, m_Colors.Length)];
    }

    MatProperty GetCurClor(Material pMat) {
        // _TintColor wins when a shader has both properties.
        if (pMat.HasProperty("_TintColor")) {
            return new MatProperty("_TintColor", pMat.GetColor("_TintColor"));
        } else if (pMat.HasProperty("_ConeColor")) {
            return new MatProperty("_ConeColor", pMat.GetColor("_ConeColor"));
        }
        return null;
    }
}
