// Stand-in for 2D Toolkit's tk2dTextMesh: holds its text; no mesh is built.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] string _text = "";

    public string text
    {
        get { return _text; }
        set { _text = value ?? ""; }
    }

    /// <summary>Nothing is drawn, so there is no mesh to rebuild from the text.</summary>
    public void Commit()
    {
    }
}
