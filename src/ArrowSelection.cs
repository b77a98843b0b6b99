/*
 * Slides this object sideways so it lines up with the button for a position choice: "regular",
 * "topdown" or "custom". Start uses the saved preference, defaulting to "regular", and MoveTo can
 * be called again later. Only the local x is tweened, over half a second, toward the chosen
 * button's local x.
 */
using UnityEngine;

public class ArrowSelection : MonoBehaviour 
{
    public GameObject regularButton;
    public GameObject topDownButton;
    public GameObject customButton;
    // Use this for initialization
    void Start () 
    {
        string positionPref = PlayerPrefs.GetString("positionPreference", "regular");

        MoveTo(positionPref);
    }
    
    // Update is called once per frame
    void Update () 
    {
    
    }

    public void MoveTo(string position)
    {
        // A string that matches none of the three branches leaves the object where it is.
        if(position == "regular")
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", regularButton.transform.localPosition.x, "islocal", true, "time", .5f));
        }
        else if(position == "topdown")
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", topDownButton.transform.localPosition.x, "islocal", true, "time", .5f));
        }
        else if(position == "custom")
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", customButton.transform.localPosition.x, "islocal", true, "time", .5f));
        }
    }
}
