/*
 * Keeps a shadow object at a fixed offset from the player, matching its local rotation. While
 * enabled, the component destroys the shadow on "PlayerDied".
 */
using UnityEngine;

public class PlayerShadow : MonoBehaviour
{
	public Vector3 offset;
	public GameObject player;

	void Start ()
	{
	}
	
	void OnEnable()
	{
        Messenger.AddListener("PlayerDied", PlayerDeleted);
	}
	
	void OnDisable()
	{
        Messenger.RemoveListener("PlayerDied", PlayerDeleted);
	}
	
	void PlayerDeleted()
	{
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Runs after Update, so the shadow follows the player's movement from the same frame.
	/// </summary>
	void LateUpdate ()
	{
		
		this.gameObject.transform.localRotation = player.transform.localRotation;
		
		this.gameObject.transform.position = player.transform.position + offset;
		
	}
}
