// Stand-in for NGUI's UILabel: holds its text, font and colour; no drawing.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    [SerializeField] UIFont mFont;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public UIFont font
    {
        get { return mFont; }
        set { mFont = value; }
    }

    /// <summary>The text as printed: nothing wraps it here, so it is the text itself.</summary>
    public string processedText { get { return mText ?? ""; } }
}
