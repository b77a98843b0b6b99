// Stand-in for NGUI's UISprite: a widget that holds its colour; no drawing.
using UnityEngine;

public class UISprite : UIWidget
{
}
