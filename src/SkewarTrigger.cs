/*
 * Unlocks award 48 when targetCount "SkewerComboTriggered" messages arrive less than gapTime
 * apart. Each message refills the countdown, and Update resets the count once the countdown runs
 * out. With gapTime 1, messages at 0, 0.5 and 1.2 seconds unlock the award; messages at 0 and 1.5
 * do not.
 */
using UnityEngine;

public class SkewarTrigger : MonoBehaviour
{
	public int targetCount = 3;
	public float gapTime = 1.0f;
	float _countDown;
	int _count;
	
	// Use this for initialization
	void Start ()
	{
		_count = 0;
		_countDown = 0;
	}
	
	void OnEnable()
	{
		Messenger.AddListener( "SkewerComboTriggered", OnSkewer );
	}

	void OnDisable()
	{
		Messenger.RemoveListener( "SkewerComboTriggered", OnSkewer );
	}


	void OnSkewer()
	{
		_count += 1;
		_countDown = gapTime;
		if ( _count == targetCount )
			AwardListener.UnlockAward( 48 );
	}

	// Update is called once per frame
	void Update ()
	{
		_countDown -= TimeManager.deltaTime;
		if ( _countDown <= 0 )
		{
			_count = 0;
			_countDown = 0;
		}
	}
}
