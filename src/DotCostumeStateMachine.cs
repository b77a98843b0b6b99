using UnityEngine;

/// <summary>
/// State of the Brilliant Disguise costume that the player wears. The costume is spawned on
/// its own (AtomicShield), so it follows the player itself; its state is the compass direction
/// of the player's heading (PlayerControl.lastHeading, units per second), AtRest below
/// restSpeed, and Dying once RemoveCostume is called, after which it lasts dyingTime seconds.
/// </summary>
public class DotCostumeStateMachine : MonoBehaviour
{
	public float maxSpeed = 20f;
	public float restSpeed = 1f;
	public float dyingTime = 1f;

	private PlayerControl _player;
	private DotCostumeState _state = DotCostumeState.AtRest;
	private DotCostumeState _reportedState = DotCostumeState.AtRest;
	private bool _reported = false;
	private float _normalizedSpeed;

	public DotCostumeState currentState
	{
		get { return _state; }
	}

	/// <summary>
	/// Speed as a fraction of maxSpeed (0 to 1).
	/// </summary>
	public float normalizedSpeed
	{
		get { return _normalizedSpeed; }
	}

	/// <summary>
	/// True when the state differs from the one seen at the previous call (and at the first call),
	/// so the reader sees each change once whatever order the scripts update in.
	/// </summary>
	public bool ChangedState()
	{
		bool changed = !_reported || _state != _reportedState;
		_reported = true;
		_reportedState = _state;
		return changed;
	}

	public void RemoveCostume()
	{
		if (_state == DotCostumeState.Dying)
		{
			return;
		}
		_state = DotCostumeState.Dying;
		_normalizedSpeed = 0f;
		Destroy(gameObject, dyingTime);
	}

	void Start()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player != null)
		{
			_player = player.GetComponent<PlayerControl>();
		}
	}

	void Update()
	{
		if (_state == DotCostumeState.Dying || _player == null)
		{
			return;
		}

		// Follow the player in the play plane, keeping our own depth.
		Vector3 pos = _player.transform.position;
		pos.z = transform.position.z;
		transform.position = pos;

		Vector3 heading = _player.lastHeading;
		heading.z = 0f;
		float speed = heading.magnitude;
		_normalizedSpeed = Mathf.Clamp01(speed / maxSpeed);

		if (speed < restSpeed)
		{
			_state = DotCostumeState.AtRest;
		}
		else
		{
			_state = StateForHeading(heading);
		}
	}

	/// <summary>
	/// The nearest of the eight compass directions; east is +x, north is +y.
	/// </summary>
	private static DotCostumeState StateForHeading(Vector3 heading)
	{
		float angle = Mathf.Atan2(heading.y, heading.x) * Mathf.Rad2Deg;
		int octant = Mathf.RoundToInt(angle / 45f);
		octant = ((octant % 8) + 8) % 8;
		switch (octant)
		{
			case 0: return DotCostumeState.East;
			case 1: return DotCostumeState.NorthEast;
			case 2: return DotCostumeState.North;
			case 3: return DotCostumeState.NorthWest;
			case 4: return DotCostumeState.West;
			case 5: return DotCostumeState.SouthWest;
			case 6: return DotCostumeState.South;
			default: return DotCostumeState.SouthEast;
		}
	}
}
