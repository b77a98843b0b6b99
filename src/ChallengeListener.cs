/*
 * Turns challenge messages into on-screen notices. Each "ChallengeSent" or "ChallengeCompleted"
 * message adds a "UI_ChallengeSent" screen, writes text into its ChallengeMessage labels and logs
 * an event. Subscriptions run from Awake to OnDestroy, so notices still appear while the component
 * is disabled.
 */
using UnityEngine;

public class ChallengeListener : MonoBehaviour
{
	void Awake()
	{
		Messenger.AddListener( "ChallengeSent", new Callback( OnChallengeSent ) );
		Messenger<string>.AddListener( "ChallengeCompleted", new Callback<string>( OnChallengeCompleted ) );
	}

	void OnDestroy()
	{
		// Removing through a new delegate works because delegates compare equal when their target
		// and method match.
		Messenger.RemoveListener( "ChallengeSent", new Callback( OnChallengeSent ) );
		Messenger<string>.RemoveListener( "ChallengeCompleted", new Callback<string>( OnChallengeCompleted ) );
	}

	void Test()
	{
		Messenger<string>.Invoke( "ChallengeCompleted", "SampleRider beat your score!" );
	}
	
	void OnChallengeSent()
	{
		GameObject go = ScreenManager.instance.AddScreen( "UI_ChallengeSent" );
		ChallengeMessage msg = go.GetComponent<ChallengeMessage>();
		msg.SetMessage( "Challenge Sent" );

		// Only the sent notice sets a two-second TimedDismiss delay. The screen must carry both
		// components, or GetComponent returns null and the next line throws.
		TimedDismiss timeout = go.GetComponent<TimedDismiss>();
		timeout.delay = 2.0f;
		SocialGamingManager.logEvent( "challengeSent", false );
	}

	void OnChallengeCompleted(string msg)
	{
		GameObject go = ScreenManager.instance.AddScreen( "UI_ChallengeSent" );
		ChallengeMessage challengeMessage = go.GetComponent<ChallengeMessage>();
		challengeMessage.SetMessage( msg );

		SocialGamingManager.logEvent( "challengeCompleted", false );
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
