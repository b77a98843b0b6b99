/*
 * Runs in the intermediate loading scene and starts loading the level stored in TargetLevel.
 */
using UnityEngine;

public class SceneLoader : MonoBehaviour
{
    public static string TargetLevel;

    public static string LastSceneLoaded
    {
        get { return TargetLevel; }
    }

    void Start()
    {
        LoadScreenLogic.LoadLevelFromLoader(TargetLevel);
    }

    void Update()
    {

    }
}
