// Stand-in for NGUI's UICamera: answers whether an object is highlighted, as the host marks it; no input.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>Host setter: the object the pointer is over (none by default; cleared on Engine.Reset).</summary>
    public static GameObject highlightedObject;

    static UICamera()
    {
        Engine.Resetting += () => highlightedObject = null;
    }

    public static bool IsHighlighted(GameObject go)
    {
        return go != null && highlightedObject != null && highlightedObject == go;
    }
}
