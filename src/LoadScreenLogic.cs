/*
 * Loads scenes in two steps. LoadLevel announces "AboutToLoadLevel", removes every screen, shows
 * the loading prefab with a LoadScreenLogic that loads "EmptyLoadingScene" after 0.3 s, and stores
 * the real target in SceneLoader.TargetLevel. The SceneLoader in that scene calls
 * LoadLevelFromLoader, whose component loads the target on its first Update because its delay
 * starts at zero.
 */
using UnityEngine;

public class LoadScreenLogic : MonoBehaviour {

    public string levelToLoad = "UI_MainMenu";
    public GameObject blackOut;
    public bool useBlackOut;

    private float _delay;
    private bool _loading;

	void Start () {
	
	}

    void Load()
    {
        // An empty name never loads, and Update keeps checking each frame.
        if (levelToLoad != string.Empty)
        {
            GameStartUp.LoadLevelAsync(levelToLoad);
            _loading = true;
        }
    }

	void Update ()
	{
   	    _delay -= Time.deltaTime;
        // _loading makes sure each component starts only one load.
        if (_delay < 0 && !_loading)
            Load();
	}

    public static void LoadLevel(string levelName)
    {
        LoadLevel(levelName, false);
    }

    public static void LoadLevel(string levelName, bool blackOut)
    {
        Messenger.Invoke("AboutToLoadLevel");

        ScreenManager.instance.RemoveAllScreens(true);

        GameObject loadScreenObject = ScreenManager.instance.LoadScreenObject("LoadingPrefab");
        LoadScreenLogic logic = loadScreenObject.AddComponent<LoadScreenLogic>();
        logic.levelToLoad = "EmptyLoadingScene";
        logic._delay = .3f;

        SceneLoader.TargetLevel = levelName;
    }

    public static void LoadLevelFromLoader(string levelName)
    {
        GameObject loadScreenObject = new GameObject();
        LoadScreenLogic logic = loadScreenObject.AddComponent<LoadScreenLogic>();
        logic.levelToLoad = levelName;
    }
}
