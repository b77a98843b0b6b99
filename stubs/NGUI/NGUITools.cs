// Stand-in for NGUI's NGUITools: holds the UI sound volume (1 by default and after Engine.Reset).
public static class NGUITools
{
    static float mSoundVolume = 1f;

    static NGUITools()
    {
        UnityEngine.Engine.Resetting += () => mSoundVolume = 1f;
    }

    public static float soundVolume
    {
        get { return mSoundVolume; }
        set { mSoundVolume = value; }
    }
}
