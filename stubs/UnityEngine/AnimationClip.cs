// Stand-in for UnityEngine.AnimationClip: a named clip with a length and wrap mode; no curves.
using System;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        [SerializeField] private float m_Length;
        [SerializeField] private WrapMode m_WrapMode = WrapMode.Default;

        public float length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }

        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; }
        }
    }
}
