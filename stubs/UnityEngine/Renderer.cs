// Stand-in for UnityEngine's Renderer, MeshRenderer and SkinnedMeshRenderer (engine stand-in: materials and bounds, nothing drawn).
namespace UnityEngine
{
    public class Renderer : Component
    {
        // Replaced, never changed in place, so a copy made by Instantiate does not share changes.
        private Material[] m_Materials;
        private bool m_HasBounds;
        private Bounds m_Bounds;

        public Material[] sharedMaterials
        {
            get { return (Material[])Shared().Clone(); }
            set { m_Materials = (Material[])value.Clone(); }
        }

        /// This renderer's own copies of its materials (made on first read, as Unity does).
        public Material[] materials
        {
            get
            {
                Material[] mats = (Material[])Shared().Clone();
                for (int i = 0; i < mats.Length; i++)
                {
                    if (mats[i] != null && mats[i].m_Owner != this)
                    {
                        mats[i] = new Material(mats[i]);
                        mats[i].name += " (Instance)";
                        mats[i].m_Owner = this;
                    }
                }
                m_Materials = mats;
                return (Material[])mats.Clone();
            }
            set { m_Materials = (Material[])value.Clone(); }
        }

        public Material material
        {
            get
            {
                Material[] mats = materials;
                return mats.Length > 0 ? mats[0] : null;
            }
            set
            {
                Material[] mats = (Material[])Shared().Clone();
                if (mats.Length == 0)
                {
                    mats = new Material[1];
                }
                mats[0] = value;
                m_Materials = mats;
            }
        }

        /// A box the size of the object's scale at its position, unless the host set one.
        public Bounds bounds
        {
            get { return m_HasBounds ? m_Bounds : new Bounds(transform.position, transform.lossyScale); }
            set
            {
                m_Bounds = value;
                m_HasBounds = true;
            }
        }

        // A renderer nobody gave materials has one blank material.
        private Material[] Shared()
        {
            if (m_Materials == null)
            {
                Material blank = new Material();
                blank.name = "Default-Material";
                m_Materials = new Material[] { blank };
            }
            return m_Materials;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        private Transform[] m_Bones = new Transform[0];

        public Transform[] bones
        {
            get { return m_Bones; }
            set { m_Bones = value; }
        }
    }
}
