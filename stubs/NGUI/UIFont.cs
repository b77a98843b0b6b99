// Stand-in for NGUI's UIFont: measures printed text from a fixed character width and line height; no glyphs.
using UnityEngine;

public class UIFont : MonoBehaviour
{
    public enum SymbolStyle
    {
        None,
        Uncolored,
    }

    /// <summary>Width of every printed character, in font units.</summary>
    const float characterWidth = 10f;

    /// <summary>Height of one printed line, in font units.</summary>
    const float lineHeight = 20f;

    [SerializeField] UIFont mReplacement;

    /// <summary>The font this one stands for (a reference font); one that leads back here clears it.</summary>
    public UIFont replacement
    {
        get { return mReplacement; }
        set
        {
            for (UIFont f = value; f != null; f = f.mReplacement)
            {
                if (f == this) { value = null; break; }
            }
            mReplacement = value;
        }
    }

    /// <summary>
    /// Size of the text as printed: width = characters on the longest line x characterWidth,
    /// height = lines x lineHeight. With encoding, colour codes ([rrggbb] and [-]) are not printed.
    /// A replacement font, when set, does the measuring.
    /// </summary>
    public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
    {
        if (mReplacement != null) return mReplacement.CalculatePrintedSize(text, encoding, symbolStyle);
        if (string.IsNullOrEmpty(text)) return Vector2.zero;

        int longest = 0;
        int current = 0;
        int lines = 1;
        for (int i = 0; i < text.Length; ++i)
        {
            char c = text[i];
            if (c == '\n')
            {
                ++lines;
                current = 0;
                continue;
            }
            if (c == '\r') continue;
            if (encoding && c == '[')
            {
                int skip = ColourCodeLength(text, i);
                if (skip > 0)
                {
                    i += skip - 1;
                    continue;
                }
            }
            ++current;
            if (current > longest) longest = current;
        }
        return new Vector2(longest * characterWidth, lines * lineHeight);
    }

    /// <summary>Length of the colour code starting at index, or 0 when there is none.</summary>
    static int ColourCodeLength(string text, int index)
    {
        if (index + 2 < text.Length && text[index + 1] == '-' && text[index + 2] == ']') return 3;
        if (index + 7 < text.Length && text[index + 7] == ']')
        {
            for (int i = index + 1; i < index + 7; ++i)
            {
                if (!System.Uri.IsHexDigit(text[i])) return 0;
            }
            return 8;
        }
        return 0;
    }
}
