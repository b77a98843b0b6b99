// Stand-in for UnityEngine.AnimationState: one clip's play state (time, wrap mode, enabled).
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationState
    {
        [SerializeField] private string m_Name;
        [SerializeField] private AnimationClip m_Clip;
        [SerializeField] private float m_Time;
        [SerializeField] private float m_NormalizedTime;
        [SerializeField] private WrapMode m_WrapMode = WrapMode.Default;
        [SerializeField] private bool m_Enabled;

        internal AnimationState(string name)
        {
            m_Name = name;
        }

        private AnimationState()
        {
        }

        public string name
        {
            get { return m_Name; }
        }

        public AnimationClip clip
        {
            get { return m_Clip; }
            internal set
            {
                m_Clip = value;
                if (value != null)
                    m_WrapMode = value.wrapMode;
            }
        }

        public float length
        {
            get { return m_Clip != null ? m_Clip.length : 0f; }
        }

        public float time
        {
            get { return m_Time; }
            set
            {
                m_Time = value;
                m_NormalizedTime = length > 0f ? value / length : 0f;
            }
        }

        public float normalizedTime
        {
            get { return length > 0f ? m_Time / length : m_NormalizedTime; }
            set
            {
                m_NormalizedTime = value;
                m_Time = length > 0f ? value * length : 0f;
            }
        }

        /// <summary>
        /// Read-only here and taken from the clip; Unity's AnimationState.wrapMode can also be set.
        /// </summary>
        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
        }

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }
}
