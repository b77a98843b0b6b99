using UnityEngine;

/// <summary>
/// Read-only queries about the device, all worked out from Screen.width, Screen.height and
/// Screen.dpi, so they follow the screen whichever way round it is held.
/// Rules used here:
///  - AspectRatio is the long side over the short side (960x640 gives 1.5).
///  - StandardAspectRatio is 3:2; a screen is wide when its aspect ratio is above that.
///  - A three-inch screen has a diagonal under 4 inches (unknown dpi, 0, counts as not).
///  - An iPad is 4:3-ish: an aspect ratio under 1.4.
///  - Retina means a short side of at least 640 pixels.
///  - Low graphics: fewer pixels than 800x480. Low shader graphics (no full-screen image
///    effects): fewer pixels than 960x640.
/// </summary>
public static class DeviceInfo
{
	private const float ThreeInchScreenMaxDiagonal = 4.0f;
	private const float iPadMaxAspectRatio = 1.4f;
	private const int RetinaMinShortSide = 640;
	private const int LowGraphicsMinPixels = 800 * 480;
	private const int LowShaderGraphicsMinPixels = 960 * 640;

	private static int LongSide
	{
		get { return Mathf.Max(Screen.width, Screen.height); }
	}

	private static int ShortSide
	{
		get { return Mathf.Min(Screen.width, Screen.height); }
	}

	private static int PixelCount
	{
		get { return Screen.width * Screen.height; }
	}

	public static float StandardAspectRatio
	{
		get { return 1.5f; }
	}

	/// <summary>
	/// Long side over short side; a screen with no size yet reports the standard ratio.
	/// </summary>
	public static float AspectRatio
	{
		get
		{
			if (ShortSide <= 0)
			{
				return StandardAspectRatio;
			}
			return (float)LongSide / (float)ShortSide;
		}
	}

	public static bool IsWideScreen
	{
		get { return AspectRatio > StandardAspectRatio; }
	}

	public static bool IsOnThreeInchScreen
	{
		get
		{
			if (Screen.dpi <= 0f)
			{
				return false;
			}
			float w = Screen.width;
			float h = Screen.height;
			float diagonalInches = Mathf.Sqrt(w * w + h * h) / Screen.dpi;
			return diagonalInches < ThreeInchScreenMaxDiagonal;
		}
	}

	public static bool IsOniPad
	{
		get { return AspectRatio < iPadMaxAspectRatio; }
	}

	public static bool IsRetina
	{
		get { return ShortSide >= RetinaMinShortSide; }
	}

	public static bool IsLowGraphics
	{
		get { return PixelCount < LowGraphicsMinPixels; }
	}

	public static bool IsLowShaderGraphics
	{
		get { return PixelCount < LowShaderGraphicsMinPixels; }
	}
}
