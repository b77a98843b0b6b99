// Stand-in for NGUI's UISlider: holds its value (0 to 1); no drawing.
using UnityEngine;

public class UISlider : IgnoreTimeScale
{
    [SerializeField] float rawValue = 1f;

    public float sliderValue
    {
        get { return rawValue; }
        set { rawValue = Mathf.Clamp01(value); }
    }
}
