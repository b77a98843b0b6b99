/*
 * Clicking saves "topdown" as the position preference and broadcasts "recalibrate".
 */
using UnityEngine;

public class AssumePositionTopDownButton : MonoBehaviour
{
    void OnClick()
    {
        PlayerPrefs.SetString("positionPreference", "topdown");
        Messenger.Invoke("recalibrate");
    }
}
