/*
 * Eases the game into slow motion and back with iTween, keeping the physics step tied to the time
 * scale.
 */
using UnityEngine;

public class SloMotionHandler : MonoBehaviour
{
	private static float fixedDelta = 1f/60f; // It's 60 freaking FPS!
	
	void Start()
	{}
	
	void Update()
	{}
	
	public void UpdateTimeScale(float newValue)
	{
		Time.timeScale = newValue;
		
		// Scaling the fixed step keeps physics at 60 steps per real second; at a scale of 0.4 the
		// step becomes about 0.0067.
		Time.fixedDeltaTime = fixedDelta*newValue;
	}
	
	public void StartSlowingDown()
    {
        // Tween callbacks are sent by name to the main camera's object, so they reach this
        // component only if it sits there. Because ignoretimescale is false, the tweens themselves
        // run on scaled time.
        iTween.ValueTo(Camera.main.gameObject, iTween.Hash(
        "from",Time.timeScale,
        "to", 0.4f,
        "time", 0.4f,
        "easetype", iTween.EaseType.easeOutExpo,
        "onupdate", "UpdateTimeScale",
        "onupdatetarget", Camera.main.gameObject,
        "ignoretimescale", false,
        "oncomplete", "FinishedSlowingDown",
        "oncompletetarget", Camera.main.gameObject
        ));
        
    }
	
    public void FinishedSlowingDown()
	{
		iTween.ValueTo(Camera.main.gameObject, iTween.Hash(
        "from",Time.timeScale,
        "to", 1,
        "time", 0.7f,
        "easetype", iTween.EaseType.easeInExpo,
        "onupdate", "UpdateTimeScale",
        "onupdatetarget", Camera.main.gameObject,
        "ignoretimescale", false,
		"delay", 0.2f
        ));
	}
	
}
