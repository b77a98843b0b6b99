// Stand-in for UnityEngine.ParticleSystem: holds its emission settings; emits nothing.

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField] private float m_EmissionRate = 10f;
        [SerializeField] private float m_StartLifetime = 5f;
        [SerializeField] private float m_StartSize = 1f;

        public float emissionRate
        {
            get { return m_EmissionRate; }
            set { m_EmissionRate = value; }
        }

        public float startLifetime
        {
            get { return m_StartLifetime; }
            set { m_StartLifetime = value; }
        }

        public float startSize
        {
            get { return m_StartSize; }
            set { m_StartSize = value; }
        }
    }
}
