// Stand-in for 2D Toolkit's tk2dAnimatedSprite: a sprite whose frames are never drawn or advanced.
public class tk2dAnimatedSprite : tk2dSprite
{
    public void Play()
    {
    }

    public void StopAndResetFrame()
    {
    }
}
