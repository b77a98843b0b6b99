// Stand-in for NGUI's UIScrollBar: holds its scroll value (0 to 1); no drawing.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    [SerializeField] float mScroll = 0f;

    public float scrollValue
    {
        get { return mScroll; }
        set { mScroll = Mathf.Clamp01(value); }
    }
}
