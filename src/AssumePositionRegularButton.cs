/*
 * Clicking saves "regular" as the position preference and broadcasts "recalibrate".
 */
using UnityEngine;

public class AssumePositionRegularButton : MonoBehaviour
{
    void OnClick()
    {
        PlayerPrefs.SetString("positionPreference", "regular");
        Messenger.Invoke("recalibrate");
    }
}
