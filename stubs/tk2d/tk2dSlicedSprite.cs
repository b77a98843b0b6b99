// Stand-in for 2D Toolkit's tk2dSlicedSprite: holds its dimensions and colour; no drawing.
using UnityEngine;

public class tk2dSlicedSprite : tk2dBaseSprite
{
    [SerializeField] Vector2 _dimensions = new Vector2(50f, 50f);

    public Vector2 dimensions
    {
        get { return _dimensions; }
        set { _dimensions = value; }
    }
}
