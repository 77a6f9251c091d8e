/*
 * Checks which NE.Director handlers Lua runs as the game starts, pauses, gains focus, loses its
 * controller, quits and restarts, by reading the host's log through Director. Each test makes its
 * own TestHost, drives PlayerLoop, SimpleFacade or the host's frames, and compares the ordered
 * handler names. Per-frame handlers are filtered out unless a test counts frames.
 */
using System.Collections.Generic;
using Game;
using UnityEngine;
using Xunit;

/// <summary>
/// The director's lifecycle as the running game shows it in Lua: pause/focus, finish launching,
/// shutdown (destroy or quit) and restart.
/// </summary>
public class LifecycleTests
{
    /// <summary>The NE.Director handlers Lua has run, in order (per-frame ones left out unless asked).</summary>
    static List<string> Director(TestHost host, bool frames = false)
    {
        List<string> names = new List<string>();
        foreach (string line in host.Lines("[lua] NE.Director."))
        {
            // "NE.Director." is 12 characters, so this starts at the handler name and drops
            // everything from the first tab on: "[lua] NE.Director.OnUpdate\t1" gives "OnUpdate".
            string name = line.Substring(line.IndexOf("NE.Director.") + 12).Split('\t')[0];
            if (frames || (name != "OnUpdate" && name != "OnLateUpdate"))
                names.Add(name);
        }
        return names;
    }

    [Fact]
    public void PauseAndFocusReachLuaOnlyWhenTrue()
    {
        using (TestHost host = new TestHost())
        {
            // The two false calls add nothing to the log; only pause(true) and focus(true) show
            // up, as OnApplicationDidEnterBackground and OnApplicationWillEnterForeground. No
            // frame runs here, yet OnStartup and OnApplicationDidFinishLaunching are already
            // logged.
            PlayerLoop.SetApplicationPause(false);
            PlayerLoop.SetApplicationFocus(false);
            PlayerLoop.SetApplicationPause(true);
            PlayerLoop.SetApplicationFocus(true);
            Assert.Equal(new[] { "OnStartup", "OnApplicationDidFinishLaunching",
                "OnApplicationDidEnterBackground", "OnApplicationWillEnterForeground" }, Director(host));
        }
    }

    [Fact]
    public void FinishLaunchingFollowsStartupOnce()
    {
        using (TestHost host = new TestHost())
        {
            host.Frames(2);
            List<string> all = Director(host, true);
            Assert.Equal(new[] { "OnStartup", "OnApplicationDidFinishLaunching", "OnUpdate" }, all.GetRange(0, 3));
            // Two frames ran, so this shows the launch handler is not repeated per frame.
            Assert.Single(all, name => name == "OnApplicationDidFinishLaunching");
        }
    }

    [Fact]
    public void ShutdownRunsOnceAndTheFacadeIsMadeAgain()
    {
        using (TestHost host = new TestHost())
        {
            Object.Destroy(host.Controller);
            // Object.Destroy takes effect at the end of a frame, so frames must run before
            // OnShutdown is logged and before the Find check.
            host.Frames(2);
            Assert.Equal(new[] { "OnStartup", "OnApplicationDidFinishLaunching", "OnShutdown" }, Director(host));
            Assert.Null(GameObject.Find("MAIN_CONTROLLER"));

            // A new MAIN_CONTROLLER makes a new facade whose commands and managers work again.
            host.Start();
            // Five non-frame names: the first run's three, plus the new OnStartup and
            // OnApplicationDidFinishLaunching.
            host.RunUntil(() => Director(host).Count == 5);
            int updates = Director(host, true).Count;
            host.Frames(1);
            // One frame adds exactly two entries, OnUpdate and OnLateUpdate.
            Assert.Equal(updates + 2, Director(host, true).Count);
            Assert.True(SimpleFacade.Instance().IsCommandExists("NE.Director.OnUpdate"));

            // Quitting shuts the director down the same way.
            PlayerLoop.Shutdown();
            // Quitting logs the second OnShutdown without any frame being run.
            Assert.Equal(new[] { "OnStartup", "OnApplicationDidFinishLaunching", "OnShutdown",
                "OnStartup", "OnApplicationDidFinishLaunching", "OnShutdown" }, Director(host));
        }
    }

    [Fact]
    public void RestartupShutsDownAndStartsOnTheNextFrame()
    {
        using (TestHost host = new TestHost())
        {
            host.Frames(3);
            SimpleFacade.Instance().Restartup();
            int before = Director(host, true).Count;
            // Restartup only schedules the restart; nothing shuts down until the next frame.
            Assert.DoesNotContain("OnShutdown", Director(host));
            host.Frames(2);
            List<string> after = Director(host, true);
            // Keeps only what was logged after Restartup. The first frame runs the whole shutdown,
            // startup and launch before its own updates.
            after = after.GetRange(before, after.Count - before);
            Assert.Equal(new[] { "OnShutdown", "OnStartup", "OnApplicationDidFinishLaunching", "OnUpdate",
                "OnLateUpdate", "OnUpdate", "OnLateUpdate" }, after);
            // main.lua ran again: its frame count starts over.
            List<string> updates = host.Lines("NE.Director.OnUpdate");
            Assert.Equal(new[] { "[lua] NE.Director.OnUpdate\t1", "[lua] NE.Director.OnUpdate\t2" },
                updates.GetRange(updates.Count - 2, 2));
        }
    }
}
