using System;
using UnityEngine;

/// <summary>
/// The start: does the host's part of Unity for a Classic game -- registers the scene and its
/// prefabs, loads it, tilts the device toward the pick-ups at 30 frames a second, and prints what
/// the game reports until it is over.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Engine.Reset();
        ClassicScene.Register();
        Application.LoadLevel("Classic");

        ScoreData score = GameObject.FindGameObjectWithTag("scoreKeeper").GetComponent<ScoreData>();
        PlayerControl player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        Messenger<GameType>.AddListener("GameSessionBegun", gt => Console.WriteLine("Session begun: " + gt));
        Messenger<GameObject>.AddListener("pickUp_collected", p => Console.WriteLine(Clock() + "picked up " + p.name));
        Messenger.AddListener("PlayerCrashedAndBurned", () => Console.WriteLine(Clock() + "crashed"));
        Messenger.AddListener("PlayerRevived", () => Console.WriteLine(Clock() + "revived"));
        Messenger.AddListener("GameHasEnded", () => Console.WriteLine(Clock() + "game over"));

        bool started = false;
        int lastScore = -1, lastCombo = 0, lastDots = 0;
        for (int frame = 0; frame < 30 * 600 && !(GameFlowControl.IsGameOver && ScreenShown() != null); frame++)
        {
            Input.acceleration = Tilt(player, frame);
            Engine.Step(1f / 30f);

            if (!started && GameFlowControl.GameHasStarted)
            {
                started = true;
                Console.WriteLine(Clock() + "3-2-1-GO: the wave spawner and pick-ups are in");
            }
            int dots = CollisionResolver.Instance.allEnemies.Length;
            if (dots > lastDots) Console.WriteLine(Clock() + (dots - lastDots) + " dot(s) spawned, " + dots + " in the arena");
            lastDots = dots;
            if (frame % 60 == 0 && player.IsAlive()) Console.WriteLine(Clock() + "player at " + player.transform.position);
            if (score.score != lastScore || score.currentCombo != lastCombo)
            {
                lastScore = score.score;
                lastCombo = score.currentCombo;
                Console.WriteLine(Clock() + "score " + score.score + ", score multiplier x" + score.currentCombo);
            }
        }
        Console.WriteLine("Final score: " + score.score + ", score multiplier x" + score.currentCombo + ", best trick combo x" + ComboMonitor.Instance.BestMultiplierValue);
        Console.WriteLine("The game ends on: " + (ScreenShown() ?? "(no screen)"));
    }

    /// <summary>
    /// What a player does: steers a crash to the revival target, dodges a dot close by, else tilts
    /// toward a pick-up that has dots near it, else wanders round in a circle. (0, 0.63, 0.92) is
    /// the device at rest in the regular grip; x tilts right, y up.
    /// </summary>
    static Vector3 Tilt(PlayerControl player, int frame)
    {
        Vector3 from = player.transform.position;
        GameObject target = Named("RevivalTarget(Clone)");
        if (player.playerState == PlayerState.Crashing && target != null)
        {
            Vector3 to = Flat(target.transform.position - from);
            return new Vector3(0.3f * to.normalized.x, 0.63f + 0.3f * to.normalized.y, 0.92f);
        }
        Vector3 way = new Vector3(Mathf.Sin(frame / 40f), Mathf.Cos(frame / 40f), 0f);
        GameObject[] dots = CollisionResolver.Instance.allEnemies;
        float nearest = float.MaxValue;
        foreach (GameObject pickUp in GameObject.FindGameObjectsWithTag("pickUp"))
        {
            Vector3 to = Flat(pickUp.transform.position - from);
            if (to.sqrMagnitude < nearest && Array.Exists(dots, d => Flat(d.transform.position - pickUp.transform.position).sqrMagnitude < 12f))
            {
                nearest = to.sqrMagnitude;
                way = to.normalized;
            }
        }
        foreach (GameObject dot in dots)
        {
            Vector3 away = Flat(from - dot.transform.position);
            if (away.sqrMagnitude < 4f) way = away.normalized;
        }
        return new Vector3(0.3f * way.x, 0.63f + 0.3f * way.y, 0.92f);
    }

    static Vector3 Flat(Vector3 v)
    {
        return new Vector3(v.x, v.y, 0f);
    }

    static string Clock()
    {
        return string.Format("[{0,6:0.0}s] ", Time.realtimeSinceStartup);
    }

    static string ScreenShown()
    {
        foreach (string screen in new[] { "UI_AwardScreen", "UI_GameOver" })
        {
            if (Named(screen + "(Clone)") != null) return screen;
        }
        return null;
    }

    static GameObject Named(string name)
    {
        return Array.Find(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == name);
    }
}
