// Stand-in for NGUI's IgnoreTimeScale: measures unscaled time between calls from Time.realtimeSinceStartup.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
    float mRealTimeDelta = 0f;
    float mLastTime = 0f;

    /// <summary>Unscaled seconds measured by the last UpdateRealTimeDelta call.</summary>
    public float realTimeDelta { get { return mRealTimeDelta; } }

    /// <summary>Starts the unscaled timer from now.</summary>
    protected virtual void OnEnable()
    {
        ResetTimer();
    }

    /// <summary>Measures the unscaled time since the previous call (or since the timer started) and returns it.</summary>
    protected float UpdateRealTimeDelta()
    {
        float now = Time.realtimeSinceStartup;
        mRealTimeDelta = Mathf.Max(0f, now - mLastTime);
        mLastTime = now;
        return mRealTimeDelta;
    }

    /// <summary>Restarts the measurement so the next delta starts from now (this game's addition).</summary>
    protected void ResetTimer()
    {
        mLastTime = Time.realtimeSinceStartup;
        mRealTimeDelta = 0f;
    }
}
