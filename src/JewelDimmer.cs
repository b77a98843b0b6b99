/*
 * Tints a UISprite between dimTint and undimTint and tracks whether it is lit. It turns lit when
 * "OnMainMenuChanged" reports its targetItem as centered and dims for any other object. Buttons
 * read IsLit to decide whether a click does anything.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class JewelDimmer : MonoBehaviour {
    public GameObject targetItem;
    public bool startDimmed;

    public Color dimTint;
    public Color undimTint;

    private UISprite _sprite;
    private bool _isLit = false;

    #region Lifecycle
    void Awake()
    {
        Messenger<GameObject>.AddListener("OnMainMenuChanged", OnItemChange);
    }

    void OnDestroy()
    {
        Messenger<GameObject>.RemoveListener("OnMainMenuChanged", OnItemChange);
    }
    #endregion
 
    #region Events
    private void OnItemChange(GameObject newlyActiveObject)
    {
        //undim if is target Item
        if (newlyActiveObject == targetItem && !IsLit())
        {
            Undim();
        }
        else if(newlyActiveObject != targetItem && IsLit())
        {
            Dim();
        }
    }
    #endregion

    void Start () {
        // Starts lit so that a startDimmed jewel actually runs Dim and gets the dim tint.
        _isLit = true;

        // _sprite is set here in Start, so Dim and Undim need Start to have run.
        _sprite = GetComponent<UISprite>();

        if (startDimmed)
        {
            Dim();
        }
	}

	void Update () {
	
	}

    #region Helpers
    public void Dim()
    {
        _isLit = false;
        _sprite.color = dimTint;
    }

    public void Undim()
    {
        _isLit = true;
        _sprite.color = undimTint;
    }

    public bool IsLit()
    {
        return _isLit;
    }
    #endregion
}
