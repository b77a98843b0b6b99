using UnityEngine;

/// <summary>
/// Clears all award progress when this object starts.
/// </summary>
public class AwardDataResetter : MonoBehaviour 
{
    // Use this for initialization
    void Start () 
    {
        AwardManager.instance.ResetAllAwards();
	}
    
    // Update is called once per frame
    void Update () 
    {
	}
}
