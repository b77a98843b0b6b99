/*
 * A pooled score orb. When enabled it grows in with an elastic tween, then drifts with friction
 * until the player comes within hookRadius. After that it is pulled straight in and shrinks as it
 * nears the player. Touching the player sends its multiplier to the combo score and a popup, then
 * returns it to the pool. If timeToLive runs out first, it shrinks away and is pooled on the next
 * Update. CreatePointonium takes an orb from the pool and sets its motion and colour.
 */
using System;
using UnityEngine;

public class Pointonium : MonoBehaviour
{
	public tk2dSprite sprite;

	public int multiplierValue = 1;

	public float timeToLive = 5f;

	public float hookRadius = 1.4f;

	public float collisionRadius = 1f;

	public float hookSpeed = 30f;

	public float shrinkRadius = 1.5f;

	[HideInInspector]
	public Vector3 velocity = Vector3.zero;

	[HideInInspector]
	public Vector3 friction = Vector3.zero;

	[HideInInspector]
	public GameObject markerLink;

	private GoTween _introTween;

	private GoTween _outroTween;

	private float _timeLeft;

	private bool _isHooked;

	private GameObject _player;

	private float _plrRadius;

	private bool _doingOutro;

	private bool _removeOnUpdate;

	private Vector3 _currentVelocity;

	private bool _doingIntro;

	private Color _origColor;

	private void Awake()
	{
		this._origColor = this.sprite.color;
	}

	public static int GetPointoniumValue(bool isLarge)
	{
		if (isLarge)
		{
			return 20;
		}
		return 1;
	}

	private void OnDisable()
	{
		Go.removeTween(this._introTween);
		Go.removeTween(this._outroTween);
		this.markerLink = null;
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(base.gameObject.transform.position, this.collisionRadius);
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(base.gameObject.transform.position, this.hookRadius);
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(base.gameObject.transform.position, this.shrinkRadius);
	}

	private void OnEnable()
	{
		this.sprite.color = this._origColor;
		this.multiplierValue = 1;
		this._doingIntro = true;
		this._isHooked = false;
		this._doingOutro = false;
		this._removeOnUpdate = false;
		// Every reuse from the pool starts fresh, with full colour, lifetime, scale and velocity.
		this._timeLeft = this.timeToLive;
		base.gameObject.transform.localScale = Vector3.one;
		this._currentVelocity = this.velocity;
		this.DoIntro();
	}

	private void DoIntro()
	{
		// Each tween is built once and kept after it completes (autoRemoveOnComplete false), so
		// later reuses only re-add and restart it; OnDisable removes both from Go.
		if (this._introTween == null)
		{
			ScaleTweenProperty scaleProperty = new ScaleTweenProperty(Vector3.one, false);
			GoTweenConfig tweenConfig = new GoTweenConfig();
			tweenConfig.addTweenProperty(scaleProperty);
			tweenConfig.setEaseType(GoEaseType.ElasticOut);
			this._introTween = new GoTween(base.gameObject.transform, 1f, tweenConfig, new Action<AbstractGoTween>(this.OnFinishIntro));
			this._introTween.autoRemoveOnComplete = false;
		}
		// Scale starts at zero so the tween grows the orb to full size over one second.
		base.gameObject.transform.localScale = Vector3.zero;
		Go.addTween(this._introTween);
		this._introTween.restart(false);
	}

	private void OnFinishIntro(AbstractGoTween tween)
	{
		this._doingIntro = false;
	}

	public void CancelIntro()
	{
		Go.removeTween(this._introTween);
		base.gameObject.transform.localScale = Vector3.one;
		this._doingIntro = false;
	}

	private void DoOutro()
	{
		if (this._outroTween == null)
		{
			ScaleTweenProperty scaleProperty = new ScaleTweenProperty(Vector3.zero, false);
			GoTweenConfig tweenConfig = new GoTweenConfig();
			tweenConfig.addTweenProperty(scaleProperty);
			tweenConfig.setEaseType(GoEaseType.BackIn);
			this._outroTween = new GoTween(base.gameObject.transform, 0.5f, tweenConfig, new Action<AbstractGoTween>(this.OnFinishOutro));
			this._outroTween.autoRemoveOnComplete = false;
		}
		Go.addTween(this._outroTween);
		this._doingOutro = true;
		this._outroTween.restart(false);
	}

	private void OnFinishOutro(AbstractGoTween tween)
	{
		this._removeOnUpdate = true;
	}

	private void Start()
	{
		this._player = GameObject.FindGameObjectWithTag("Player");
		this._plrRadius = this._player.GetComponent<PlayerControl>().playerRadius;
	}

	private void Update()
	{
		if (this._removeOnUpdate)
		{
			this.CleanUp();
			return;
		}
		if (this._doingIntro)
		{
			// While the intro runs the orb neither moves, ages nor can be collected.
			return;
		}
		this._timeLeft = this._timeLeft - TimeManager.deltaTime;
		if (this._timeLeft <= 0f && !this._doingOutro)
		{
			this.DoOutro();
		}
		if (!this._isHooked)
		{
			Vector3 position = base.gameObject.transform.position;
			Vector3 playerPosition = this._player.transform.position;
			// Once hooked the orb stays hooked; its drift and friction are zeroed so only DoPull
			// moves it.
			if ((position - playerPosition).sqrMagnitude <= this.hookRadius * this.hookRadius)
			{
				this._isHooked = true;
				this._currentVelocity.Set(0f, 0f, 0f);
				this.friction.Set(0f, 0f, 0f);
				this.OnHooked();
			}
		}
		else
		{
			this.DoPull();
		}
		Vector3 localPosition = base.gameObject.transform.localPosition;
		// Velocity is applied before friction, so this frame moves with the value left at the end
		// of the last frame.
		localPosition = localPosition + (this._currentVelocity * TimeManager.deltaTime);
		if (!this._isHooked)
		{
			this.ApplyFriction();
		}
		base.gameObject.transform.localPosition = localPosition;
		this.CheckCollision();
	}

	private void ApplyFriction()
	{
		if (Vector3.Dot(this.velocity, this._currentVelocity) > 0f)
		{
			this._currentVelocity = this._currentVelocity - this.friction;
			return;
		}
		this._currentVelocity.Set(0f, 0f, 0f);
	}

	private void DoPull()
	{
		Vector3 position = base.gameObject.transform.position;
		Vector3 toPlayer = this._player.transform.position - position;
		float distance = toPlayer.magnitude;
		// Scale follows distance inside shrinkRadius: with a radius of 1.5 and the orb 0.75 away
		// it is half size, and beyond shrinkRadius it stays full size.
		float scale = Mathf.Clamp(distance / this.shrinkRadius, 0f, 1f);
		base.gameObject.transform.localScale = new Vector3(scale, scale, scale);
		toPlayer = toPlayer.normalized * this.hookSpeed * TimeManager.deltaTime;
		position = position + toPlayer;
		base.gameObject.transform.position = position;
	}

	private void OnHooked()
	{
		if (base.transform.parent != null)
		{
			// Without a parent, localPosition equals world position, so the pull and the later
			// local update act in one space.
			base.transform.parent = null;
		}
		this.markerLink = null;
	}

	private void CheckCollision()
	{
		Vector3 position = base.gameObject.transform.position;
		Vector3 playerPosition = this._player.transform.position;
		float sqrMagnitude = (position - playerPosition).sqrMagnitude;
		// The collection distance is collisionRadius plus the player's radius read in Start.
		float hitDistance = this.collisionRadius + this._plrRadius;
		if (sqrMagnitude <= hitDistance * hitDistance)
		{
			this.AddPointonium();
			this.CleanUp();
		}
	}

	private void AddPointonium()
	{
		Messenger<int>.Invoke("scoredata_addCombo", this.multiplierValue);
		Messenger<string>.Invoke("genericPopOut", "x" + this.multiplierValue);
	}

	private void CleanUp()
	{
		ObjectPool.instance.PoolObject(base.gameObject);
	}

	public static GameObject CreatePointonium(bool large, Vector3 position, float timeToLive, Vector3 velocity, Vector3 friction)
	{
		GameObject orb;
		if (!large)
		{
			orb = ObjectPool.instance.GetObjectForType("Pointonium", false);
		}
		else
		{
			orb = ObjectPool.instance.GetObjectForType("Pointonium_large", false);
		}
		orb.transform.position = position;
		Pointonium pointonium = orb.GetComponent<Pointonium>();
		pointonium.multiplierValue = Pointonium.GetPointoniumValue(large);
		pointonium.timeToLive = timeToLive;
		pointonium._timeLeft = timeToLive;
		pointonium.velocity = velocity;
		pointonium._currentVelocity = velocity;
		pointonium.friction = friction;
		// This replaces the size-based value just set, so the orb is worth the current combo
		// multiplier; above one the sprite turns yellow.
		pointonium.multiplierValue = ComboMonitor.Instance.MultiplierValue;
		if (pointonium.multiplierValue <= 1)
		{
			pointonium.sprite.color = pointonium._origColor;
		}
		else
		{
			pointonium.sprite.color = Color.yellow;
		}
		return orb;
	}
}
