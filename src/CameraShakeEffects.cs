/*
 * Shakes its GameObject with iTween when a "camShake" message targets its layer, then settles it
 * back when the shake time runs out. ShakeCamera records the rest position and starts a tween that
 * ignores timescale, while Update counts down with the scaled Time.deltaTime. The
 * "ResetCamPosition" message moves the object straight back to the last recorded rest position.
 */
using UnityEngine;

public class CameraShakeEffects : MonoBehaviour
{

    public bool isUISpecificShake = false;
    private float shakeTimeLeft;
    private bool shaking;
    private Vector3 _originalPosition;
    private float _originalYPosition;

    // Use this for initialization
    void Start()
    {
        _originalPosition = gameObject.transform.position;
        _originalYPosition = _originalPosition.y;
    }

    void OnEnable()
    {
        Messenger<float, float, int>.AddListener("camShake", MessageShake);
        Messenger.AddListener("ResetCamPosition", ResetPosition);
    }

    void OnDisable()
    {
        Messenger<float, float, int>.RemoveListener("camShake", MessageShake);
        Messenger.RemoveListener("ResetCamPosition", ResetPosition);
    }

    void ResetPosition()
    {
        gameObject.transform.position = _originalPosition;
    }

    void MessageShake(float amount, float time, int layer)
    {
        // layer is compared with this GameObject's layer index, so one message shakes only the
        // objects on that layer.
        if ( gameObject.layer == layer )
        {
            ShakeCamera(amount, time);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The countdown keeps falling while idle; only the shaking flag decides whether the settle
        // step runs.
        shakeTimeLeft -= Time.deltaTime;
        if (shakeTimeLeft <= 0f && shaking)
        {
            // The long tween is stopped early; non-UI objects then get a short 0.1-amount,
            // 0.2-second shake that tails off the motion under the same name.
            iTween.StopByName(gameObject, "shake_cam");
            if (!isUISpecificShake)
            {
                _Shake(0.1f, 0.2f);
            }
            shaking = false;
            Vector3 pos = gameObject.transform.position;
            if (isUISpecificShake)
            {
                pos = _originalPosition;
            }
            else
            {
                pos.y = _originalPosition.y;
            }
            
            // This overrides both branches' y with the height captured in Start, so only x and z
            // come from the branch: current for non-UI, rest position for UI.
            pos.y = _originalYPosition;
            gameObject.transform.position = pos;
        }
    }

    public void ShakeCamera(float amount, float time)
    {
        shakeTimeLeft = time;
        // The rest position is captured again on every shake, but not mid-shake, where the
        // position is already offset.
        if (!shaking) _originalPosition = gameObject.transform.position;
        shaking = true;

        // The tween runs for time * 2 while the countdown uses time, so Update cuts it off about
        // halfway.
        iTween.ShakePosition(gameObject, iTween.Hash("x", amount, "y", amount, "time", time * 2, "name", "shake_cam", "ignoretimescale", true));
    }
    
    private void _Shake(float amount, float time)
    {
        iTween.ShakePosition(gameObject, iTween.Hash("x", amount, "y", amount, "time", time, "name", "shake_cam", "ignoretimescale", true));
    }
}
