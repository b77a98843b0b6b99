// Stand-in for GoKit's GoTweenConfig: collects the properties, delay, iterations and loop type of a tween.
using System.Collections.Generic;
using UnityEngine;

public class GoTweenConfig
{
    internal readonly List<AbstractTweenProperty> tweenProperties = new List<AbstractTweenProperty>();
    internal float delay;
    internal int iterations = 1;

    public GoLoopType loopType = GoLoopType.RestartFromBeginning;

    // Runs the tween on unscaled time (for the game's GoKit*Component wrappers).
    public bool isTimeScaleIndependent;

    public GoTweenConfig addTweenProperty(AbstractTweenProperty tweenProp)
    {
        tweenProperties.Add(tweenProp);
        return this;
    }

    public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
    {
        return addTweenProperty(new ScaleTweenProperty(endValue, isRelative));
    }

    public GoTweenConfig setDelay(float seconds)
    {
        delay = seconds;
        return this;
    }

    // Every ease runs linearly here.
    public GoTweenConfig setEaseType(GoEaseType easeType)
    {
        return this;
    }

    // -1 repeats forever.
    public GoTweenConfig setIterations(int iterations)
    {
        this.iterations = iterations;
        return this;
    }

    public GoTweenConfig setIterations(int iterations, GoLoopType loopType)
    {
        this.iterations = iterations;
        this.loopType = loopType;
        return this;
    }
}
