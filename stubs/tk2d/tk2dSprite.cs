// Stand-in for 2D Toolkit's tk2dSprite: a sprite that holds its colour; no drawing.
using UnityEngine;

public class tk2dSprite : tk2dBaseSprite
{
}
