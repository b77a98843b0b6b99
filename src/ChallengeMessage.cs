using UnityEngine;
using System.Collections.Generic;

public class ChallengeMessage : MonoBehaviour
{
	public List<UILabel> labels;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Every label in the list gets the same text; an empty list leaves the screen unchanged.
	/// </summary>
	public void SetMessage(string msg)
	{
		foreach ( UILabel label in labels )
		{
			label.text = msg;
		}

	}
}
