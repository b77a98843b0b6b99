// Stand-in for NGUI's UIRoot: holds the manual height the UI is laid out for.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}
