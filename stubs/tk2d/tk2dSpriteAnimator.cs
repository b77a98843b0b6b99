// Stand-in for 2D Toolkit's tk2dSpriteAnimator: records the frame it is set to; no drawing.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    int _frame;

    public int CurrentFrame { get { return _frame; } }

    public void SetFrame(int currFrame)
    {
        _frame = currFrame;
    }
}
