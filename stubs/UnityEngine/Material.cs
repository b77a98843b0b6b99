// Stand-in for UnityEngine.Material: holds its colours by property name and its main texture offset/scale; no shader.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private const string MainColor = "_Color";

        private Dictionary<string, Color> colors = new Dictionary<string, Color>();
        [SerializeField] private Vector2 m_MainTextureOffset = Vector2.zero;
        [SerializeField] private Vector2 m_MainTextureScale = Vector2.one;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            m_MainTextureOffset = source.m_MainTextureOffset;
            m_MainTextureScale = source.m_MainTextureScale;
        }

        public Color color
        {
            get { return GetColor(MainColor); }
            set { SetColor(MainColor, value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return m_MainTextureOffset; }
            set { m_MainTextureOffset = value; }
        }

        public Vector2 mainTextureScale
        {
            get { return m_MainTextureScale; }
            set { m_MainTextureScale = value; }
        }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        // A colour never set reads back as Unity's default white for "_Color", else clear black.
        public Color GetColor(string propertyName)
        {
            Color value;
            if (colors.TryGetValue(propertyName, out value))
                return value;
            return propertyName == MainColor ? Color.white : new Color(0f, 0f, 0f, 0f);
        }

        // Nothing is drawn; the pass is always "ready".
        public bool SetPass(int pass)
        {
            return true;
        }
    }
}
