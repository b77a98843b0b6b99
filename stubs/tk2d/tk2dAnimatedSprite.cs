// Stand-in for 2D Toolkit's tk2dAnimatedSprite: holds whether it plays and its current frame; no frames advance.
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
    bool _playing;
    int _frame;

    public bool isPlaying { get { return _playing; } }

    public int CurrentFrame { get { return _frame; } }

    public void Play()
    {
        _playing = true;
    }

    public void StopAndResetFrame()
    {
        _playing = false;
        _frame = 0;
    }
}
