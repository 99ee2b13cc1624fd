// Stand-in for UnityEngine's Material (engine stand-in: colours and textures recorded by property name).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        // Replaced, never changed in place, so a copy made by Instantiate does not share changes.
        private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private Shader m_Shader;
        private Texture m_MainTexture;
        private Vector2 m_MainTextureOffset;
        // The renderer that made this copy through Renderer.material(s).
        internal Renderer m_Owner;

        public Material()
        {
        }

        public Material(Shader shader)
        {
            m_Shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            name = source.name;
            m_Colors = source.m_Colors;
            m_Shader = source.m_Shader;
            m_MainTexture = source.m_MainTexture;
            m_MainTextureOffset = source.m_MainTextureOffset;
        }

        public Shader shader
        {
            get { return m_Shader; }
            set { m_Shader = value; }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return m_MainTexture; }
            set { m_MainTexture = value; }
        }

        public Vector2 mainTextureOffset
        {
            get { return m_MainTextureOffset; }
            set { m_MainTextureOffset = value; }
        }

        /// White for a colour never set.
        public Color GetColor(string name)
        {
            Color c;
            return m_Colors.TryGetValue(name, out c) ? c : Color.white;
        }

        public void SetColor(string name, Color value)
        {
            Dictionary<string, Color> colors = new Dictionary<string, Color>(m_Colors);
            colors[name] = value;
            m_Colors = colors;
        }

        /// "_Color" and "_MainTex" always; any other property once a colour was set under its name.
        public bool HasProperty(string name)
        {
            return name == "_Color" || name == "_MainTex" || m_Colors.ContainsKey(name);
        }
    }
}
