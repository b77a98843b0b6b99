/*
 * Runs a timed shield that sticks to a player, grows into view, spawns a costume object and keeps
 * the player invincible while it lasts. Start sets up the timer, costume, invincibility and music.
 * Update counts down, follows the player and passes the player's heading to the CatapultCollider
 * on the same object, then shrinks and retires the shield once the timer passes zero. The static
 * SHIELD_COUNT is shared by every shield, so the music parameter drops to zero only when the count
 * reaches zero.
 */
using UnityEngine;

public class AtomicShield : MonoBehaviour
{
	public UnityEngine.GameObject costumePrefab;
	public UnityEngine.GameObject pushPrefab;
	public float timeLeft = 10f;
	
	/// <summary>
	/// Number of live shields across all instances; raised in Start and lowered through
	/// DecrementShieldCount.
	/// </summary>
	public static int SHIELD_COUNT = 0;
	
	[HideInInspector]
	public PlayerControl followTarget;
	
	private float zOffset;

	private CatapultCollider catapulter;
	private float timeTilDeath;
	private GameObject costume;
	
	private KillCounter _counter;

	void Start()
	{
		this._counter = this.GetComponent< KillCounter >();
		// The KillCounter component must already be on this object, or this line throws.
		this._counter.DotKills = 1;

		this.timeTilDeath = this.timeLeft;

		this.catapulter = this.gameObject.GetComponent<CatapultCollider>();
		this.zOffset = this.gameObject.transform.position.z;
		
		// Starts at zero scale so the elastic tween grows it to full size over one second.
		this.gameObject.transform.localScale = Vector3.zero;
		iTween.ScaleTo( this.gameObject, 
							iTween.Hash( "scale", Vector3.one, 
										"time", 1, 
										"easetype", iTween.EaseType.easeOutElastic )
							);
		
		this.costume = UnityEngine.GameObject.Instantiate( this.costumePrefab,  this.gameObject.transform.position, Quaternion.identity ) as GameObject;
		AtomicShield.SHIELD_COUNT++;
		
		// Invincibility runs one second longer than the shield itself.
		this.followTarget.MakeInvincible( this.timeTilDeath + 1f );
		
		Fabric.EventManager.Instance.SetParameter( "music/all_themes", "BrilliantDisguiseVolume", 1f, null );
		Fabric.EventManager.Instance.PostEvent( "music/brilliant_disguise", Fabric.EventAction.PlaySound, null );
	}
	
	/// <summary>
	/// Adding timeLeft and then clamping to timeLeft always lands on exactly timeLeft. For example,
	/// with timeLeft 10 and 3 seconds remaining, 13 clamps back to 10, and invincibility is renewed
	/// for 11 seconds.
	/// </summary>
	public void ExtendTime()
	{
		this.timeTilDeath += this.timeLeft;
		this.timeTilDeath = Mathf.Clamp( this.timeTilDeath, 0f, this.timeLeft );
		this.followTarget.MakeInvincible( this.timeTilDeath + 1f );
	}
	
	void Update()
	{
		// Keeping the previous value makes the expiry branch run only on the frame the timer
		// crosses zero, not on every later frame.
		float before = this.timeTilDeath;
		this.timeTilDeath -= TimeManager.deltaTime;
		// The catapult uses this heading to decide whether a hit dot lies ahead of the shield and
		// so gets an extra push.
		this.catapulter.velocity = this.followTarget.lastHeading;
	
		Vector3 pos = this.followTarget.gameObject.transform.position;
		// Keeps the shield's own starting depth instead of taking the player's.
		pos.z = this.zOffset;
		this.transform.position = pos;
		
		if( this.timeTilDeath <= 0f && before > 0f )
		{
			this.followTarget.MakeInvincible( 2.5f );

			// Shrinks to zero; the tween's oncomplete callback is what destroys the object after
			// 2.5 seconds.
			iTween.ScaleTo( this.gameObject, 
							iTween.Hash( "scale", Vector3.zero, 
										"time", 2.5, 
										"easetype", iTween.EaseType.easeInBack,
										"oncomplete", "FinishedShrink",
										"oncompletetarget", this.gameObject )
							);
			this.costume.GetComponent< DotCostumeStateMachine >().RemoveCostume();
			AtomicShield.DecrementShieldCount();
			Messenger<GameObject>.Invoke("weaponFinished", this.gameObject);
		}
	}
	
	void FinishedShrink()
	{
		Destroy( this.gameObject );
	}
	
	public void CleanUp()
	{
		AtomicShield.DecrementShieldCount();
		if( this.costume != null )
		{
			this.costume.GetComponent< DotCostumeStateMachine >().RemoveCostume();
		}
		Destroy( this.gameObject );
	}
	
	public static void CleanUpAtomicShields()
	{
		GameObject[] shields = GameObject.FindGameObjectsWithTag("dotcostume");
		foreach( GameObject shield in shields )
		{
			shield.GetComponent<AtomicShield>().CleanUp();
		}
	}
	
	/// <summary>
	/// Clamps the shared count at zero, and at zero turns the costume music volume back to 0.
	/// </summary>
	protected static void DecrementShieldCount()
	{
		
		AtomicShield.SHIELD_COUNT --;
		if( AtomicShield.SHIELD_COUNT <= 0 )
		{
			Fabric.EventManager.Instance.SetParameter( "music/all_themes", "BrilliantDisguiseVolume", 0f, null );
			AtomicShield.SHIELD_COUNT = 0;
		}
	}

}
