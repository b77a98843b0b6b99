/*
 * Plays a piston's in and out sound events together: the first PlayPistonAudio call plays them at
 * once, and later calls play them after delay seconds. PlayPistonOut and PlayPistonIn schedule
 * single events through Invoke with their own delays.
 */
using UnityEngine;

public class PistonAudio : MonoBehaviour {

    public string outEvent;
    public string inEvent;
    public float delay;
    public float outDelay;
    public float inDelay;
    private bool playedOnce;

    public void PlayPistonAudio()
    {
        if (!playedOnce)
        {
            _PlayAudio();
        }
        else
        {
            Invoke("_PlayAudio", delay);
        }
        // Set after the check, so only the very first call skips the delay.
        playedOnce = true;
    }

    private void _PlayAudio()
    {
        Fabric.EventManager.Instance.PostEvent(inEvent, Fabric.EventAction.PlaySound, gameObject);
        Fabric.EventManager.Instance.PostEvent(outEvent, Fabric.EventAction.PlaySound, gameObject);
    }

    private void PlayPistonOut()
    {
        Invoke("_Out", outDelay);
    }

    private void PlayPistonIn()
    {
        Invoke("_In", inDelay);
    }

    private void _Out()
    {
        Fabric.EventManager.Instance.PostEvent(outEvent, Fabric.EventAction.PlaySound, gameObject);
    }
    private void _In()
    {
        Fabric.EventManager.Instance.PostEvent(inEvent, Fabric.EventAction.PlaySound, gameObject);
    }

}
