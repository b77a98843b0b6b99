/*
 * Awake checks or clears the required checkbox, setting both its starting and its current state.
 * The box is checked only when the saved position preference, defaulting to "regular", equals
 * autoSelectName.
 */
using UnityEngine;

[RequireComponent(typeof(UICheckbox))]
public class AssumePositionAutoSelect : MonoBehaviour 
{
    public string autoSelectName;
	// Use this for initialization
	void Awake () 
    {
        string positionPref = PlayerPrefs.GetString("positionPreference", "regular");
        if(positionPref == autoSelectName)
        {
            GetComponent<UICheckbox>().startsChecked = true;
            GetComponent<UICheckbox>().isChecked = true;
        }
        else
        {
            GetComponent<UICheckbox>().startsChecked = false;
            GetComponent<UICheckbox>().isChecked = false;
        }

       
	}
	
	void Start () 
    {
	
	}

	// Update is called once per frame
	void Update () 
    {
	
	}
}
