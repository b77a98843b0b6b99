// Stand-in for Prime31 Play Game Services' GPGManager: the static events the service answers through,
// raised on the next Engine.Step in the order asked for, as the service answers on a later frame.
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
        Engine.Later(() =>
        {
            if (authenticationSucceededEvent != null)
            {
                authenticationSucceededEvent(playerId);
            }
        });
    }

    internal static void RaiseLicenseCheckFailed()
    {
        Engine.Later(() =>
        {
            if (licenseCheckFailedEvent != null)
            {
                licenseCheckFailedEvent();
            }
        });
    }

    internal static void RaiseLoadScoresSucceeded(List<GPGScore> scores)
    {
        Engine.Later(() =>
        {
            if (loadScoresSucceededEvent != null)
            {
                loadScoresSucceededEvent(scores);
            }
        });
    }
}
