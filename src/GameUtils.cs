using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Small static helpers shared by the game's scripts.
/// </summary>
public static class GameUtils
{
	/// <summary>
	/// A colour from 0-255 channel values, fully opaque.
	/// </summary>
	public static Color ColorFromRGB(int r, int g, int b)
	{
		return new Color(r / 255f, g / 255f, b / 255f, 1f);
	}

	/// <summary>
	/// Number of line breaks ('\n') in the text; an empty or missing text has none.
	/// </summary>
	public static int CountNewLinesInText(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return 0;
		}
		int count = 0;
		foreach (char c in text)
		{
			if (c == '\n')
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Which side of the line from lineStart through lineEnd the point lies on, in the x/y plane:
	/// 1 when left (counter-clockwise), 0 when right, -1 when on the line (PlayerBankingControl
	/// banks left on 1, right on 0 and neither otherwise).
	/// </summary>
	public static int IsLeft2D(Vector3 point, Vector3 lineStart, Vector3 lineEnd)
	{
		float cross = (lineEnd.x - lineStart.x) * (point.y - lineStart.y)
					- (lineEnd.y - lineStart.y) * (point.x - lineStart.x);
		if (cross > 0f)
		{
			return 1;
		}
		if (cross < 0f)
		{
			return 0;
		}
		return -1;
	}

	/// <summary>
	/// Shuffles the list in place (Fisher-Yates, with UnityEngine.Random).
	/// </summary>
	public static void Shuffle<T>(List<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T temp = list[i];
			list[i] = list[j];
			list[j] = temp;
		}
	}
}
