// Stand-in for Prime31 Play Game Services' GPGManager: the static events the service answers through.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GPGManager
{
    public static event Action<string> authenticationSucceededEvent;
    public static event Action licenseCheckFailedEvent;
    public static event Action<List<GPGScore>> loadScoresSucceededEvent;

    static GPGManager()
    {
        Engine.Resetting += () =>
        {
            authenticationSucceededEvent = null;
            licenseCheckFailedEvent = null;
            loadScoresSucceededEvent = null;
        };
    }

    internal static void RaiseAuthenticationSucceeded(string playerId)
    {
        if (authenticationSucceededEvent != null)
        {
            authenticationSucceededEvent(playerId);
        }
    }

    internal static void RaiseLicenseCheckFailed()
    {
        if (licenseCheckFailedEvent != null)
        {
            licenseCheckFailedEvent();
        }
    }

    internal static void RaiseLoadScoresSucceeded(List<GPGScore> scores)
    {
        if (loadScoresSucceededEvent != null)
        {
            loadScoresSucceededEvent(scores);
        }
    }
}
