// Stand-in for UnityEngine.Renderer: holds enabled and its materials (instanced on first use of material/materials, as Unity does); no drawing.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Material[] m_Materials = new Material[0];
        // True once this renderer's materials are its own copies (never copied by Instantiate).
        [NonSerialized] private bool instanced;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        // Never null: a renderer without a material gets a new one.
        public Material material
        {
            get
            {
                Instance();
                if (m_Materials.Length == 0 || m_Materials[0] == null)
                    SetFirst(new Material());
                return m_Materials[0];
            }
            set
            {
                Instance();
                SetFirst(value);
            }
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return (Material[])m_Materials.Clone();
            }
            set
            {
                m_Materials = value != null ? (Material[])value.Clone() : new Material[0];
                instanced = true;
            }
        }

        private void SetFirst(Material value)
        {
            if (m_Materials.Length == 0)
                m_Materials = new Material[1];
            m_Materials[0] = value;
        }

        // Replaces shared materials by copies the first time this renderer's own materials are asked for.
        private void Instance()
        {
            if (instanced)
                return;
            for (int i = 0; i < m_Materials.Length; i++)
            {
                if (m_Materials[i] != null)
                    m_Materials[i] = new Material(m_Materials[i]);
            }
            instanced = true;
        }
    }
}
