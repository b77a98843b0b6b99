/*
 * Logs a main-menu view event once when the menu starts.
 */
using UnityEngine;

public class MainMenuLogic : MonoBehaviour { 

    void Start()
    {
        SocialGamingManager.logEvent("view_MainMenu", false);
    }
}
