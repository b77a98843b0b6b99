using UnityEngine;

/// <summary>
/// One entry of a GameObjectToggler: the object to toggle, how long after enable, and whether
/// it has fired yet.
/// </summary>
[System.Serializable]
public class GameObjectEnablerHelper
{
	public GameObject target;
	public float delay;
	public bool triggered;

	public GameObjectEnablerHelper()
	{
		target = null;
		delay = 0;
		triggered = false;
	}
}
