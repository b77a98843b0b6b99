/*
 * Keeps the stack of open UI screens as a singleton created on first use. Screens load from
 * Resources, trying an -hd variant first on iPad, and each new one gets a z 0.5 lower than the
 * previous one. A new full screen sends every screen below it off and marks them covered, while a
 * popup leaves them up. Exits and removals uncover the screens below, down to the next full
 * screen. A delayed add stays inactive until its ScreenScheduler runs out on unscaled time, which
 * comes from an added IndependentTimeScale component.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenManager : MonoBehaviour
{
    public string startingScreenName;

    /// <summary>
    /// The two lists run in parallel, in the order screens were added; the last entry is the top
    /// screen.
    /// </summary>
    private List<GameObject> _gameObjects;
    private List<GameScreen> _screenObjects;

    /// <summary>
    /// The z given to the next added screen. Each add moves it by _zDirection and each removal
    /// moves it back, clamped at zero; for example, three adds give z 0, -0.5 and -1.0 and leave
    /// -1.5.
    /// </summary>
    private float _currentZOrder;
    private float _zDirection = -0.5f;

    private List<ScreenScheduler> _delayOnAdd;

    private static ScreenManager _instance = null;

    private IndependentTimeScale _timeScaler;

    /// <summary>
    /// The manager is created on first access on a new GameObject, and only this getter sets
    /// _instance. OnDisable clears it, so the next access builds a fresh, empty manager.
    /// </summary>
    public static ScreenManager instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject g = new GameObject();
                _instance = g.AddComponent<ScreenManager>();
                _instance.Initialize();
            }

            return _instance;
        }
    }

    public float realTimeDelta
    {
        get
        {
            return _timeScaler.realTimeDelta;
        }
    }

	// Use this for initialization
	void Start ()
    {
	}

    void OnDisable()
    {
        _instance = null;
    }

    private void Initialize()
    {
        _timeScaler = gameObject.AddComponent<IndependentTimeScale>();

        _gameObjects = new List<GameObject>();
        _screenObjects = new List<GameScreen>();
        _delayOnAdd = new List<ScreenScheduler>();
    }

    void Update()
    {
        // Finished schedulers are collected and removed after the loop, because removing them
        // inside the foreach would break the enumeration.
        List<ScreenScheduler> schedulersToRemove = new List<ScreenScheduler>();

        foreach (ScreenScheduler scheduler in _delayOnAdd)
        {
            if (scheduler.Update())
            {
                schedulersToRemove.Add(scheduler);
            }
        }

        foreach (ScreenScheduler scheduler in schedulersToRemove)
        {
            _delayOnAdd.Remove(scheduler);
        }
    }

    public GameObject AddScreen(string name, float delay)
    {
        // The screen is added and starts its transition straight away; the scheduler then
        // deactivates it, so its countdown waits until the delay ends.
        GameObject scrn = AddScreen(name);

        if (delay > 0.0f && scrn != null)
        {
            ScreenScheduler scheduler = new ScreenScheduler(scrn, delay);
            _delayOnAdd.Add(scheduler);
        }

        return scrn;
    }

    public GameObject AddScreen(string name)
    {
        // A failed load still passes null to AddScreen, which ignores it, and null is returned.
        GameObject gameObj = LoadScreenObject(name);
        AddScreen(gameObj);

        return gameObj;
    }

    public void AddScreen(GameObject gameObj)
    {
        if (gameObj)
        {
            Vector3 pos = gameObj.transform.position;
            pos.z = _currentZOrder;
            _currentZOrder += _zDirection;

            gameObj.transform.position = pos;

            // The root object must carry a GameScreen; LoadContent, OnAdd and SetState are called
            // on it in that order.
            GameScreen screenObj = gameObj.GetComponent<GameScreen>();
            _screenObjects.Add(screenObj);
            _gameObjects.Add(gameObj);

            screenObj.LoadContent();

            screenObj.OnAdd();
            screenObj.SetState(ScreenState.TransOn);

            if (!screenObj.isPopUp)
            {
                // Count - 1 skips the screen just added, which is last in the list.
                for (int i = 0; i < _screenObjects.Count - 1; ++i)
                {
                    GameScreen scrn = _screenObjects[i];
                    scrn.SetState(ScreenState.TransOff);
                    scrn.isCovered = true;
                }
            }
            else
            {
                for (int i = 0; i < _gameObjects.Count - 1; ++i)
                {
                    if (_gameObjects[i].renderer)
                    {
                    }
                }
            }
        }
    }

    public void RemoveAllScreens(bool transitionTopScreen)
    {
        // A copy is needed because RemoveScreen changes _screenObjects during the loop.
        List<GameScreen> removeList = new List<GameScreen>(_screenObjects);

        if (transitionTopScreen)
        {
            // With transitionTopScreen, the top screen exits with its animation and removes itself
            // later; the rest are destroyed at once.
            removeList[removeList.Count - 1].ExitScreen();
            removeList.RemoveAt(removeList.Count - 1);
        }

        foreach (GameScreen scrn in removeList)
        {
            RemoveScreen(scrn.gameObject, true);
        }
    }

    public void RemoveScreen(GameObject screen, bool transitionCoveredScreens)
    {
        GameScreen scrn = screen.GetComponent<GameScreen>();
        
        if(transitionCoveredScreens)
        {
            // This is done before the lists change, because it finds the screen by its index.
            TransitionCoveredScreens(screen);
        }
        
        _gameObjects.Remove(screen);
        _screenObjects.Remove(scrn);

        Destroy(screen);

        // Undoes one add's z step, for example taking -1.5 back to -1.0; it is clamped so z never
        // rises above zero.
        _currentZOrder -= _zDirection;
        if (_currentZOrder > 0.0f)
        {
            _currentZOrder = 0.0f;
        }

        Resources.UnloadUnusedAssets();
    }

    public void RemoveAllScreensExcept(GameObject screen)
    {
        List<GameObject> removals = new List<GameObject>();
        // Destroying happens in a second loop, because removing from _gameObjects inside its own
        // foreach would break the enumeration.
        foreach (GameObject g in _gameObjects)
        {
            if (g != screen)
            {
                GameScreen gs = g.GetComponent<GameScreen>();
                _screenObjects.Remove(gs);
                removals.Add(g);
                g.SetActive(false);
                Debug.Log("removing screen");
            }
        }

        foreach (GameObject g in removals)
        {
            GameObject.DestroyImmediate(g);
            _gameObjects.Remove(g);
        }

        // The next screen goes one step in front of the kept one.
        _currentZOrder = screen.transform.position.z + _zDirection;
    }

    public void PopScreen()
    {
        // Does nothing with no screens. Otherwise the top screen exits with its transition, and
        // GameScreen removes it once that is done.
        if (_screenObjects.Count > 0)
        {
            _screenObjects[_screenObjects.Count - 1].ExitScreen();
        }
    }

    public void TransitionCoveredScreens(GameObject screen)
    {
        GameScreen scrn = screen.GetComponent<GameScreen>();
        // A popup uncovers nothing, and a full screen uncovers others only if no full screen lies
        // above it.
        if (!scrn.isPopUp)
        {
            int screenIndex = _screenObjects.IndexOf(scrn);

            bool covered = true;
            for (int i = screenIndex + 1; i < _screenObjects.Count; ++i)
            {
                GameScreen covScrn = _screenObjects[i];
                if (!covScrn.isPopUp)
                {
                    covered = false;
                    break;
                }
            }

            if (covered)
            {
                // Walks downward, turning screens back on, and stops after the first full screen.
                // Example: with stack [A, B popup, C full, D leaving], only C returns; with [A
                // full, B popup, D leaving], both B and A return.
                for (int i = screenIndex - 1; i >= 0; --i)
                {
                    GameScreen newScrn = _screenObjects[i];
                    newScrn.gameObject.SetActive(true);
                    newScrn.SetState(ScreenState.TransOn);
                    newScrn.isCovered = false;

                    if (!newScrn.isPopUp)
                    {
                        break;
                    }
                }
            }
        }
    }

    public GameObject LoadScreenObject(string screenName)
    {
        string path;

        GameObject obj = null;

        // On iPad, GameUI/-hd/<name>-hd is tried first, with GameUI/<name> as the fallback.
        if (DeviceInfo.IsOniPad)
        {
            obj = LoadHDScreenObject(screenName);
            if (obj != null)
            {
                return obj;
            }
        }

        path = "GameUI/" + screenName;
        obj = Resources.Load(path) as GameObject;
        if (obj)
        {
            // Returns a new instance, not the loaded prefab.
            return Instantiate(obj) as GameObject;
        }

        return null;
    }

    private GameObject LoadHDScreenObject(string screenName)
    {
        string path;

        path = "GameUI/-hd/" + screenName + "-hd";
        GameObject obj = Resources.Load(path) as GameObject;
        if (obj)
        {
            return Instantiate(obj) as GameObject;
        }

        return null;
    }
}
