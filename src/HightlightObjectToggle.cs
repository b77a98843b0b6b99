/*
 * Shows the highlighted label and hides the plain one when OnActivate receives true, and the
 * reverse when it receives false.
 */
using UnityEngine;

public class HightlightObjectToggle : MonoBehaviour 
{
    public GameObject highlightedLabel;
    public GameObject label;

    void OnActivate(bool toggled)
    {
        if(toggled)
        {
            highlightedLabel.SetActive(true);
            label.SetActive(false);
        }
        else
        {
            highlightedLabel.SetActive(false);
            label.SetActive(true);
        }
    }
}
