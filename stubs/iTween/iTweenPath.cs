// Stand-in for iTween's iTweenPath: a component holding the nodes of a path; no editor drawing.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public List<Vector3> nodes = new List<Vector3>();
}
