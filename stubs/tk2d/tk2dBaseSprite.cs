// Stand-in for 2D Toolkit's tk2dBaseSprite: holds its colour; no drawing.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] Color _color = Color.white;

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }
}
