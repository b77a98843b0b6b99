// Stand-in for NGUI's UIWidget: holds its colour; no drawing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] Color mColor = Color.white;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    /// <summary>Nothing is drawn, so there is no texture to match; snaps the widget to whole units.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        pos.x = Mathf.Round(pos.x);
        pos.y = Mathf.Round(pos.y);
        transform.localPosition = pos;
    }

    /// <summary>Nothing is drawn, so there is no geometry to rebuild.</summary>
    public virtual void MarkAsChanged()
    {
    }
}
