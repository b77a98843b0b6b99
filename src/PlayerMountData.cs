/*
 * Holds the player's tip and tail mount objects and its mesh for other components to use.
 */
using UnityEngine;

public class PlayerMountData : MonoBehaviour
{
	public GameObject tipMount;
	public GameObject tailMount;
	public GameObject playerMesh;
	
	void Start ()
	{
	}

	void Update ()
	{
	
	}
}
