using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Every test starts from an empty world and empty PlayerPrefs.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
    }

    /// <summary>A new object under parent at the given local position.</summary>
    public static GameObject Child(GameObject parent, string name, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject go = ClassicScene.Make(name, null, parent);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>Steps frames of 1/30 s for the given seconds.</summary>
    public static void Run(float seconds)
    {
        for (float t = 0f; t < seconds - 1e-4f; t += 1f / 30f) Engine.Step(1f / 30f);
    }
}
