// Stand-in for the Standard Assets ColorCorrectionCurves image effect: a component switched on and off; no rendering.
using UnityEngine;

public class ColorCorrectionCurves : MonoBehaviour
{
}
