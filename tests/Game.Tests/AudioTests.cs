/*
 * Checks the game's audio components through the events they post to Fabric's EventManager, which
 * Take renders as one comma-separated string and then clears. The first test builds the audio
 * manager prefab, loads Menu, presses start into Classic and then pauses. At each stage it asserts
 * the posted events, the mixer preset, the custom timer and whether the SFX child is active. The
 * second test wires one of each trigger and steps 75 frames at 30 frames per second, making
 * scripted calls on chosen frames. It then compares a frame-tagged log of what each frame posted.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Fabric;

/// <summary>Audio.</summary>
public class AudioTests : GameTest
{
    /// <summary>
    /// Events land in this list in the order they are posted, and Take is the only place the tests
    /// empty it.
    /// </summary>
    static List<EventManager.PostedEvent> Posted { get { return EventManager.Instance.postedEvents; } }

    /// <summary>
    /// Each event becomes its name; unless the action is PlaySound, the action and any non-null
    /// parameter are appended. A PlaySound of music/theme stays music/theme, and a SetVolume with
    /// parameter 0 becomes volumeSFX_silencer SetVolume 0. An empty list gives an empty string.
    /// </summary>
    static string Take()
    {
        string s = string.Join(",", Posted.Select(e => e.eventName + (e.eventAction == EventAction.PlaySound ? "" : " " + e.eventAction + (e.parameter != null ? " " + e.parameter : ""))));
        // Clearing after each read makes every assertion see only what was posted since the
        // previous Take.
        Posted.Clear();
        return s;
    }

    [Fact]
    public void AudioManagerIsMadeOnceAndFollowsTheGameFromMenuToPause()
    {
        ClassicScene.Register();
        GameObject manager = Engine.Asset("AudioManager");
        // The tag is how the test finds the instantiated manager and later checks that only one
        // exists.
        manager.tag = "audioManager";
        ThemePlayer theme = manager.AddComponent<ThemePlayer>();
        theme.themesToPlay = new[] { "music/theme" };
        theme.dontDestroyOnLoad = true;
        AudioPoolSilencer silencer = manager.AddComponent<AudioPoolSilencer>();
        silencer.sfxChild = Child(manager, "sfx");
        silencer.levelsToDisableOn = new[] { 0 }; // "Classic", the first scene ClassicScene registers
        manager.AddComponent<AudioCustomTimer>();
        GameObject resetter = Engine.Asset("ThemeResetter");
        resetter.AddComponent<ThemePlayer>().themesToPlay = new[] { "music/restart" };
        Engine.AddScene("Menu", () =>
        {
            new GameObject("lazy").AddComponent<LazyLoadAudio>().audioPrefab = manager;
            new GameObject("mixer").AddComponent<SwapPreset>().to = "menu";
        });

        Application.LoadLevel("Menu");
        Run(0.1f);
        Assert.Equal("music/theme,volumeSFX_silencer SetVolume 0,volumeSFX_silencer SetVolume 1", Take());
        Assert.Equal("menu", GetDynamicMixer.Instance().currentPreset);
        GameObject audio = GameObject.FindGameObjectWithTag("audioManager");
        Assert.Same(audio.GetComponent<AudioCustomTimer>(), FabricManager.Instance.customTimer);
        Assert.Equal(Time.realtimeSinceStartup, FabricManager.Instance.customTimer.Get());

        // Start pressed on the grip screen: the theme is reset on the game scene's start.
        ScreenManager.instance.AddScreen("LoadingPrefab");
        UIState.Instance.LevelToLoad = "Classic";
        // With LevelToLoad set, the click is expected to post the SFX mute at once and deactivate
        // the SFX child before Classic has loaded.
        new GameObject("start").AddComponent<AssumePositionStartButton>().SendMessage("OnClick");
        Assert.Equal("volumeSFX_silencer SetVolume 0", Take());
        Assert.False(audio.GetComponent<AudioPoolSilencer>().sfxChild.activeSelf);
        while (Application.loadedLevelName != "Classic") Engine.Step(1f / 30f);
        // This second LazyLoadAudio points at the same prefab, and the Single assertion below
        // checks that loading Classic still leaves one tagged manager.
        new GameObject("lazy").AddComponent<LazyLoadAudio>().audioPrefab = manager;
        new GameObject("resetter").AddComponent<ThemeMusicResetter>().themeResetterPrefab = resetter;
        new GameObject("music").AddComponent<PauseAudioListener>().soundEventName = "music/game";
        // The two runs bracket the moment the silencer turns the SFX child back on: it is still
        // off 0.9 s into the scene and on by 1.1 s.
        Run(0.9f);
        Assert.False(audio.GetComponent<AudioPoolSilencer>().sfxChild.activeSelf);
        Run(0.2f);
        Assert.True(audio.GetComponent<AudioPoolSilencer>().sfxChild.activeSelf);
        Assert.Single(GameObject.FindGameObjectsWithTag("audioManager"));
        // Expected order in Classic: mute, the resetter's restart theme, then unmute.
        Assert.Equal("volumeSFX_silencer SetVolume 0,music/restart,volumeSFX_silencer SetVolume 1", Take());

        Run(3f);
        GameObject pause = GameObject.FindGameObjectWithTag("pauseTrigger");
        // Both pause messages go to the object tagged pauseTrigger. The Take after the next run
        // expects a PauseSound and then an UnpauseSound for the listener's music/game event.
        pause.SendMessage("OnApplicationPause", true);
        pause.SendMessage("OnApplicationPause", false);
        Run(3.1f);
        Assert.Equal("music/game PauseSound,music/game UnpauseSound", Take());
    }

    [Fact]
    public void TriggersPostTheirEventsWhenTheCodeSays()
    {
        // The boss starts inactive, so the random trigger keeps posting until the boss is shown on
        // frame 40. After that, the 1 s gap that produced the post on frame 30 produces nothing on
        // frame 60.
        GameObject silenceOn = new GameObject("boss");
        silenceOn.SetActive(false);
        LoopingTrigger loop = new GameObject("loop").AddComponent<LoopingTrigger>();
        loop.eventName = "loop";
        loop.offset = 0.5f;
        loop.silenceGap = 1f;
        RandomTrigger random = new GameObject("random").AddComponent<RandomTrigger>();
        random.eventName = "random";
        random.randomGapSecondsMin = random.randomGapSecondsMax = 1f;
        random.objectToSilenceOn = silenceOn;
        PistonAudio piston = new GameObject("piston").AddComponent<PistonAudio>();
        piston.inEvent = "in";
        piston.outEvent = "out";
        piston.delay = 0.4f;
        piston.outDelay = 0.2f;
        TwinsSlidingAudio twins = new GameObject("twins").AddComponent<TwinsSlidingAudio>();
        twins.eventName = "twins";
        twins.delay = 0.8f;
        BasicAudioTrigger monitored = new GameObject("monitored").AddComponent<BasicAudioTrigger>();
        monitored.eventName = "basic";
        GameObject monitor = new GameObject("monitor");
        // The monitor is kept inactive until scriptToMonitor is set, so its enable-time code runs
        // with its target in place. It posts hum on frame 1 because the monitored trigger is
        // enabled.
        monitor.SetActive(false);
        MonitorActivityTrigger activity = monitor.AddComponent<MonitorActivityTrigger>();
        activity.scriptToMonitor = monitored;
        activity.audioEvent = "hum";
        monitor.SetActive(true);
        MultiAudioTrigger multi = monitored.gameObject.AddComponent<MultiAudioTrigger>();
        multi.eventNames = new[] { "a", "b" };
        OnEnterTriggerAudio gate = new GameObject("gate").AddComponent<OnEnterTriggerAudio>();
        gate.audioEventName = "gate";
        // The gate's trigger sphere sits at the origin and the mover starts at x = 5, so moving
        // the mover onto it on frame 20 is what posts gate.
        gate.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        GameObject mover = new GameObject("mover");
        mover.transform.position = new Vector3(5f, 0f, 0f);
        mover.AddComponent<SphereCollider>();
        BeatVisualizer beat = new GameObject("beat").AddComponent<BeatVisualizer>();
        beat.audioSource = beat.gameObject.AddComponent<AudioSource>();
        beat.transform.localScale = Vector3.one * 2f;

        var log = new List<string>();
        // Frame k's step ends at k/30 s, and calls made in the switch run before that step, at
        // (k-1)/30 s. For example, PlayPistonOut on frame 10 runs at 0.3 s, and 0.3 plus the 0.2 s
        // outDelay is 0.5 s, the end of frame 15. The repeated piston call at 0 s plus its 0.4 s
        // delay lands on frame 12, and the repeated twins call plus 0.8 s lands on frame 24.
        for (int frame = 1; frame <= 75; frame++)
        {
            switch (frame)
            {
                case 1: piston.PlayPistonAudio(); piston.PlayPistonAudio(); twins.PlayTwinsAudio(); twins.PlayTwinsAudio(); break;
                case 10: piston.SendMessage("PlayPistonOut"); monitored.SendMessage("PlayFabricSound"); multi.SendMessage("PlayFabricMultiSound"); break;
                // Disabling the monitored trigger makes the monitor post hum StopSound, and
                // re-enabling it on frame 40 posts hum again.
                case 20: monitored.enabled = false; mover.transform.position = Vector3.zero; break;
                case 40: silenceOn.SetActive(true); monitored.enabled = true; break;
            }
            Engine.Step(1f / 30f);
            string posted = Take();
            // Only frames that posted anything enter the log, each prefixed with its frame number.
            if (posted != "") log.Add(frame + ":" + posted);
        }
        // Second piston/twins calls wait their delay; the loop plays when its offset runs out, then a
        // gap later; the random trigger stops once the boss shows; the hum follows its script.
        Assert.Equal("1:hum,in,out,twins 10:basic,a,b 12:in,out 15:out 16:loop 20:gate,hum StopSound 24:twins 30:random 40:hum 46:loop",
            string.Join(" ", log));
        // The visualizer's AudioSource never plays, and the scale set before the loop is expected
        // to be unchanged.
        Assert.Equal(Vector3.one * 2f, beat.transform.localScale);
    }
}
