// Stand-in for NGUI's UIAtlas: holds its pixel size and the atlas it is replaced by.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [SerializeField] float mPixelSize = 1f;
    [SerializeField] UIAtlas mReplacement;

    /// <summary>The replacement's pixel size when one is set, else this atlas's own.</summary>
    public float pixelSize
    {
        get { return mReplacement != null ? mReplacement.pixelSize : mPixelSize; }
    }

    /// <summary>The atlas this one stands for (a reference atlas); one that leads back here clears it.</summary>
    public UIAtlas replacement
    {
        get { return mReplacement; }
        set
        {
            for (UIAtlas a = value; a != null; a = a.mReplacement)
            {
                if (a == this) { value = null; break; }
            }
            mReplacement = value;
        }
    }
}
