// Stand-in for UnityEngine.AnimationState: one clip's play state (time, speed, weight, enabled).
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
        [SerializeField] private float m_Speed = 1f;
        [SerializeField] private WrapMode m_WrapMode = WrapMode.Default;
        [SerializeField] private bool m_Enabled;
        [SerializeField] private float m_Weight;

        internal AnimationState(string name, AnimationClip clip)
        {
            m_Name = name;
            this.clip = clip;
        }

        private AnimationState()
        {
        }

        public string name
        {
            get { return m_Name; }
            set { m_Name = value; }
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

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; }
        }

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public float weight
        {
            get { return m_Weight; }
            set { m_Weight = value; }
        }
    }
}
