// Stand-in for NGUI's UIFilledSprite: holds its fill amount (0 to 1); no drawing.
using UnityEngine;

public class UIFilledSprite : UISprite
{
    [SerializeField] float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}
