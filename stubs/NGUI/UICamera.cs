// Stand-in for NGUI's UICamera: there is no pointer here, so nothing is ever highlighted.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static bool IsHighlighted(GameObject go)
    {
        return false;
    }
}
