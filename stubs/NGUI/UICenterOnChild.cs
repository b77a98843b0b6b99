// Stand-in for NGUI's UICenterOnChild (with this game's CenterTo): centres a child by moving this object at once.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    GameObject mCenteredObject;

    /// <summary>The object last centred by CenterTo (none until then).</summary>
    public GameObject centeredObject { get { return mCenteredObject; } }

    /// <summary>
    /// Makes target the centred object and moves this transform so the target's position lands on
    /// the parent's origin along x and y (the world origin when there is no parent).
    /// </summary>
    public void CenterTo(Transform target)
    {
        if (target == null) return;

        Transform t = transform;
        Vector3 offset = t.parent != null ? t.parent.InverseTransformPoint(target.position) : target.position;
        Vector3 pos = t.localPosition;
        pos.x -= offset.x;
        pos.y -= offset.y;
        t.localPosition = pos;

        mCenteredObject = target.gameObject;
    }
}
