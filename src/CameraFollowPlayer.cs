/*
 * Moves the camera after a followed object using a dead zone. Each frame FollowPlayer measures how
 * far the object's edge has left the innerBounds box centred on the camera and eases toward it,
 * then CapMovement shifts the camera so its orthographic view stays inside the world boundary.
 * FocusOnObject swaps in another target for a span of real time, and a coroutine then hands
 * control back to the player. Start must find the Player and worldBounds tags first; without a
 * Player the component turns itself off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraFollowPlayer : MonoBehaviour
{
	/// <summary>
	/// Only width and height are used; the box is always centred on the camera's current position.
	/// </summary>
	public Rect innerBounds;

	public bool lockY;

	private WorldBoundary boundary;

	private PlayerControl player;

	private GameObject playerToFollow;

	/// <summary>
	/// Scales the per-frame lerp fraction: 3 at 60 frames per second closes about 5% of the gap
	/// each frame.
	/// </summary>
	public float followDampening = 3f;

	private Vector3 _origPos;

	private GameObject _tempObject;

	private float _focusTime;

	[HideInInspector]
	public bool ignoreTimeScale;

	private void Awake()
	{
		this._origPos = base.gameObject.transform.position;
	}

	private void CapMovement()
	{
		Vector3 position = base.gameObject.transform.position;
		// Half extents of the view: orthographic size 5 and aspect 1.5 give 7.5 by 5.
		float cameraWidth = this.GetCameraWidth() / 2f;
		float cameraHeight = this.GetCameraHeight() / 2f;
		// The left clamp runs before the right one, so if the view is wider than the boundary the
		// right clamp decides; vertically the bottom clamp decides.
		if (position.x - cameraWidth < this.boundary.Left)
		{
			position.x = this.boundary.Left + cameraWidth;
		}
		if (position.x + cameraWidth > this.boundary.Right)
		{
			position.x = this.boundary.Right - cameraWidth;
		}
		if (!this.lockY)
		{
			if (position.y + cameraHeight > this.boundary.Top)
			{
				position.y = this.boundary.Top - cameraHeight;
			}
			if (position.y - cameraHeight < this.boundary.Bottom)
			{
				position.y = this.boundary.Bottom + cameraHeight;
			}
		}
		base.gameObject.transform.position = position;
	}

	private void FollowPlayer(float dt)
	{
		float halfWidth = this.innerBounds.width / 2f;
		float halfHeight = this.innerBounds.height / 2f;
		Vector3 playerPosition = this.playerToFollow.transform.position;
		Vector3 position = base.gameObject.transform.position;
		float playerRadius = this.player.playerRadius;
		Vector3 leftOffset = Vector3.zero;
		// Each offset is how far the player's edge sits past that side: half width 2, camera x 0,
		// player x 3 and radius 0.5 give a right offset of 3 - 1.5 = 1.5.
		if (playerPosition.x - playerRadius < position.x - halfWidth)
		{
			leftOffset = playerPosition - new Vector3(position.x - halfWidth + playerRadius, playerPosition.y, playerPosition.z);
		}
		Vector3 rightOffset = Vector3.zero;
		if (playerPosition.x + playerRadius > position.x + halfWidth)
		{
			rightOffset = playerPosition - new Vector3(position.x + halfWidth - playerRadius, playerPosition.y, playerPosition.z);
		}
		Vector3 topOffset = Vector3.zero;
		Vector3 bottomOffset = Vector3.zero;
		if (!this.lockY)
		{
			if (playerPosition.y + playerRadius > position.y + halfHeight)
			{
				topOffset = playerPosition - new Vector3(playerPosition.x, position.y + halfHeight - playerRadius, playerPosition.z);
			}
			if (playerPosition.y - playerRadius < position.y - halfHeight)
			{
				bottomOffset = playerPosition - new Vector3(playerPosition.x, position.y - halfHeight + playerRadius, playerPosition.z);
			}
		}
		Vector3 offset = leftOffset + rightOffset + topOffset + bottomOffset;
		// Lerp clamps its fraction to one, so a large dt or dampening snaps onto the target rather
		// than overshooting.
		base.gameObject.transform.position = Vector3.Lerp(position, position + offset, this.followDampening * dt);
	}

	public void FocusOnObject(GameObject obj, float time)
	{
		this._tempObject = obj;
		this.playerToFollow = obj;
		// A dt of 1/followDampening makes the lerp fraction exactly one, so the camera jumps at
		// once to frame the new target.
		this.FollowPlayer(1f / this.followDampening);
		this.CapMovement();
		this._focusTime = time;
		// The coroutine counts real time, so the focus lasts the same span even while the game is
		// slowed.
		base.StartCoroutine(this.UpdateFocus());
	}

	private float GetAspectRatio()
	{
		return Camera.main.aspect;
	}

	private float GetCameraHeight()
	{
		return Camera.main.orthographicSize * 2f;
	}

	private float GetCameraWidth()
	{
		return this.GetCameraHeight() * this.GetAspectRatio();
	}

	private void OnAwardScreen()
	{
		// Returns to the position recorded in Awake; disabling also unsubscribes through
		// OnDisable.
		base.gameObject.transform.position = this._origPos;
		base.enabled = false;
	}

	private void OnDisable()
	{
		Messenger.RemoveListener("awardScreenEntered", new Callback(this.OnAwardScreen));
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.black;
		Gizmos.DrawWireCube(base.gameObject.transform.position, new Vector3(this.GetCameraWidth(), this.GetCameraHeight(), 1f));
		Gizmos.color = new Color(0.5764706f, 0.99607843f, 1f, 1f);
		Gizmos.DrawWireCube(base.gameObject.transform.position, new Vector3(this.innerBounds.width, this.innerBounds.height, 1f));
	}

	private void OnEnable()
	{
		Messenger.AddListener("awardScreenEntered", new Callback(this.OnAwardScreen));
	}

	public void ShakeCam()
	{
		iTween.PunchRotation(base.gameObject, Vector3.up * 6f, 2f);
	}

	private void Start()
	{
		this.ignoreTimeScale = false;
		this.playerToFollow = GameObject.FindGameObjectWithTag("Player");
		if (this.playerToFollow == null)
		{
			base.enabled = false;
			return;
		}
		this.player = this.playerToFollow.GetComponent<PlayerControl>();
		this.boundary = GameObject.FindGameObjectWithTag("worldBounds").GetComponent<WorldBoundary>();
	}

	private IEnumerator UpdateFocus()
	{
		float endTime = Time.realtimeSinceStartup + this._focusTime;
		while (Time.realtimeSinceStartup < endTime)
		{
			yield return 0;
		}
		this.playerToFollow = this.player.gameObject;
		this._tempObject = null;
		this.ignoreTimeScale = false;
	}

	private void Update()
	{
		if (!base.enabled)
		{
			return;
		}
		float deltaTime = TimeManager.deltaTime;
		if (this.ignoreTimeScale)
		{
			// Unscaled frame time keeps the camera moving at normal pace when ignoreTimeScale is
			// set.
			deltaTime = ScreenManager.instance.realTimeDelta;
		}
		this.FollowPlayer(deltaTime);
		this.CapMovement();
	}
}
