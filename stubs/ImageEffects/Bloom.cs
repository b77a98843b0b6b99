// Stand-in for the Standard Assets Bloom image effect: a component switched on and off; no rendering.
using UnityEngine;

public class Bloom : MonoBehaviour
{
}
