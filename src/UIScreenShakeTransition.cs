using UnityEngine;

/// <summary>
/// Asks for a camera shake of the 2D UI layer once after a delay.
/// </summary>
public class UIScreenShakeTransition : MonoBehaviour
{
    public float amount;
    public float time;
    public float delay;

    private float delayLeft;

	// Use this for initialization
	void Start () {
        delayLeft = delay;
	}
	
	// Update is called once per frame
	void Update ()
    {
        delayLeft -= TimeManager.deltaTime;
        if(delayLeft <= 0.0f)
        {
            Messenger<float, float, int>.Invoke("camShake", amount, time, LayerMask.NameToLayer("2D UI"));
            enabled = false;
        }
	}
}
