// Stand-in for GoKit's Go: a hidden, kept-across-scenes MonoBehaviour whose Update advances every added tween.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates its hidden host on the first addTween; Update then advances each listed tween and drops
/// any whose Unity target was destroyed.
/// </summary>
public class Go : MonoBehaviour
{
    static Go _instance;
    static readonly List<AbstractGoTween> _tweens = new List<AbstractGoTween>();

    static Go()
    {
        Engine.Resetting += () =>
        {
            _tweens.Clear();
            _instance = null;
        };
    }

    static void ensureInstance()
    {
        if (_instance != null)
            return;
        GameObject host = new GameObject("GoKit");
        _instance = host.AddComponent<Go>();
        DontDestroyOnLoad(host);
    }

    public static void addTween(AbstractGoTween tween)
    {
        ensureInstance();
        if (tween != null && !_tweens.Contains(tween))
            _tweens.Add(tween);
    }

    public static bool removeTween(AbstractGoTween tween)
    {
        return tween != null && _tweens.Remove(tween);
    }

    public static GoTween to(object target, float duration, GoTweenConfig config)
    {
        GoTween tween = new GoTween(target, duration, config);
        addTween(tween);
        return tween;
    }

    void Update()
    {
        // Callbacks may add, remove or restart tweens, so walk a copy.
        foreach (AbstractGoTween tween in _tweens.ToArray())
        {
            if (!_tweens.Contains(tween))
                continue;
            Object target = tween.tweenTarget as Object;
            if (tween.tweenTarget is Object && target == null)
            {
                _tweens.Remove(tween);
                continue;
            }
            tween.update(tween.isTimeScaleIndependent ? Time.unscaledDeltaTime : Time.deltaTime);
        }
    }
}
