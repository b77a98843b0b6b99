using UnityEngine;

/// <summary>
/// After delay seconds, centres the scroll view on targetPage once, then disables itself.
/// </summary>
public class HelpMenuIntro : MonoBehaviour {
	public GameObject targetPage;
	public float delay = 0.4f;
	
	UICenterOnChild _centerManager;
	float _timeLeft;
	IndependentTimeScale _timeScaler;
	
	void Start ()
	{
		_timeScaler = gameObject.AddComponent<IndependentTimeScale>();
		_timeLeft = delay;
		_centerManager = gameObject.GetComponent<UICenterOnChild>();
	}
	
	void MoveToPage1 ()
	{
		_centerManager.CenterTo(targetPage.transform);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Counts down with the added IndependentTimeScale's realTimeDelta.
		_timeLeft -= _timeScaler.realTimeDelta;
		if(_timeLeft < 0.0f)
		{
			MoveToPage1();
			// Disabling stops Update, so the centring happens only once.
			enabled = false;
		}
			
	}
}
