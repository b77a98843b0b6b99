// Stand-in for UnityEngine.HingeJoint: holds the hinge angle the host sets; no physics joint.
using System;

namespace UnityEngine
{
    public class HingeJoint : Component
    {
        [SerializeField] private float m_Angle;

        // Set by the host in place of the physics solver.
        public float angle
        {
            get { return m_Angle; }
            set { m_Angle = value; }
        }
    }
}
