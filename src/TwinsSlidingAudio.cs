/*
 * Plays eventName at once on the first PlayTwinsAudio call and after delay seconds on every later
 * call.
 */
using UnityEngine;

public class TwinsSlidingAudio : MonoBehaviour {

    public string eventName;
    public float delay;
    private bool playedOnce;

    public void PlayTwinsAudio()
    {
        if (!playedOnce)
        {
            _PlayAudio();
        }
        else
        {
            Invoke("_PlayAudio", delay);
        }
        playedOnce = true;

    }

    private void _PlayAudio()
    {
        Fabric.EventManager.Instance.PostEvent(eventName, Fabric.EventAction.PlaySound, gameObject);
    }

}
