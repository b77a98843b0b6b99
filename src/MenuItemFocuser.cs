/*
 * A click centers the circle menu on targetItem unless it is already centered.
 */
using UnityEngine;

public class MenuItemFocuser : MonoBehaviour {

    public UICenterOnChildCircle childManager;
    public GameObject targetItem;

    #region Lifecycle
    void Start()
    {
    }

    void Update()
    {
    }
    #endregion

    void OnClick()
    {
        if (childManager.centeredObject != targetItem)
        {
            childManager.CenterTo(targetItem.transform);
        }
    }
}
