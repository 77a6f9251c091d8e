/*
 * Checks the launch path end to end: unpacking the packaged archives into the data folder, the
 * version rule that decides whether that folder is wiped, reading the env file, restoring damaged
 * files from the codebak folder, and routing commands and queued events to Lua. Most tests start
 * the game through TestHost; those built with TestHost(false) call the GameConfigure steps
 * themselves. Relaunch resets the player loop and starts again on the same folder, so a test can
 * compare a first run with a second. Results are read from captured log lines and from the files
 * left on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using FairyGUI;
using Game;
using LorbeTro;
using UnityEngine;
using Xunit;
using Environment = LorbeTro.Environment;
using Version = LorbeTro.Version;

/// <summary>Issue 2: the launch chain, the version and env rules, the codebak check, dispatch and the event queue.</summary>
public class StartupTests
{
    /// <summary>
    /// Log text that appears when unpacking finishes; its absence after a relaunch shows nothing
    /// was unpacked again.
    /// </summary>
    const string Unpacked = "资源解包完成";

    /// <summary>Starts the game again on the same data folder, as a second run of the program does.</summary>
    static void Relaunch(TestHost host)
    {
        PlayerLoop.Reset();
        host.Log.Clear();
        host.Start();
    }

    /// <summary>
    /// Writes a one-entry list in the form path|md5|size|0 plus an empty codebakcomplete.txt
    /// marker. Only the size varies, so tests can make it match the backup's real length or not.
    /// The codebak folder must already exist.
    /// </summary>
    static void WriteCodebakList(string dataPath, string file, long listedSize)
    {
        string root = Path.Combine(dataPath, "codebak");
        File.WriteAllText(Path.Combine(root, "codebak.txt"), file + "|md5|" + listedSize + "|0\n");
        File.WriteAllText(Path.Combine(root, "codebakcomplete.txt"), "");
    }

    /// <summary>
    /// Searches the root's children from the topmost down and returns, as a button, the first
    /// direct child with that name; returns null when no child component has one.
    /// </summary>
    static GButton MessageBoxButton(string name)
    {
        GRoot root = GRoot.inst;
        for (int i = root.numChildren - 1; i >= 0; i--)
        {
            GComponent panel = root.GetChildAt(i).asCom;
            GObject child = panel == null ? null : panel.GetChild(name);
            if (child != null)
                return child.asButton;
        }
        return null;
    }

    [Fact]
    public void Launch_UnpacksOnceThenLuaStartsAndRunsEveryFrame()
    {
        using (TestHost host = new TestHost())
        {
            // Each marker must be found later in the log than the one before; a missing marker
            // gives FindIndex -1, which fails at > last even for the first one, since last starts
            // at -1.
            string[] order = { "检查本地外部数据目录下的资源文件", Unpacked, "[lua] NE.Director.OnStartup\tGame\t127.0.0.1\t30010" };
            int last = -1;
            foreach (string text in order)
            {
                int at = host.Log.FindIndex(line => line.Contains(text));
                Assert.True(at > last, text);
                last = at;
            }
            // Each archive's entries move the extract panel's bar on their own.
            Assert.Equal(new[] { "50/100", "100/100", "50/100", "100/100" },
                host.Lines("[ui] progress_bar: ").ConvertAll(line => line.Substring(line.LastIndexOf(' ') + 1)));
            // Files the unpack and update setup leave in the data folder; conf.zip itself is not
            // left behind.
            foreach (string file in new[] { "update.txt", "need_update.txt", "res_version.txt", "assets.txt", "version.txt", "conf/envconf.txt", "agentres/notice.txt" })
                Assert.True(File.Exists(Path.Combine(host.DataPath, file)), file);
            Assert.False(File.Exists(Path.Combine(host.DataPath, "conf.zip")));
            Assert.Equal(4, File.ReadAllLines(Path.Combine(host.DataPath, "update.txt")).Length);
            Assert.Equal(new[] { "agentres/ui/common.unity3d|751388caff8963a2d6101bb257949979|35|1" }, File.ReadAllLines(Path.Combine(host.DataPath, "need_update.txt")));
            Assert.Equal("1|", File.ReadAllText(Path.Combine(host.DataPath, "res_version.txt")));
            Assert.Equal("1.0.1.20240601.a", File.ReadAllText(Path.Combine(host.DataPath, "version.txt")).Trim());
            Assert.Equal(1280, Environment.DESIGN_RESOLUTION_WIDTH);

            int updates = host.Lines("NE.Director.OnUpdate").Count, lateUpdates = host.Lines("NE.Director.OnLateUpdate").Count;
            // Each frame calls OnUpdate and OnLateUpdate exactly once.
            host.Frames(3);
            Assert.Equal(updates + 3, host.Lines("NE.Director.OnUpdate").Count);
            Assert.Equal(lateUpdates + 3, host.Lines("NE.Director.OnLateUpdate").Count);

            // A file no package knows about: if the relaunch wiped or re-unpacked the folder, it
            // would be gone.
            File.WriteAllText(Path.Combine(host.DataPath, "kept.txt"), "");
            Relaunch(host);
            Assert.Empty(host.Lines(Unpacked));
            Assert.Empty(host.Lines("[ui] progress_bar"));
            Assert.True(File.Exists(Path.Combine(host.DataPath, "kept.txt")));
        }
    }

    [Fact]
    public void LuaBundleMode_ScriptsComeFromTheFrameworkBundlesInTheDataFolder()
    {
        using (TestHost host = new TestHost())
        {
            // An Assets folder without Lua/, so the bundles are the only source of the scripts.
            string assets = Path.Combine(host.DataPath, "assets");
            // Copies every asset file except those under /Lua/; the test looks for '/' separators.
            foreach (string file in Directory.GetFiles(TestHost.AssetsPath, "*", SearchOption.AllDirectories))
                if (!file.Contains("/Lua/"))
                {
                    string copy = assets + file.Substring(TestHost.AssetsPath.Length);
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(file, copy);
                }
            // Packs the two scripts into bundles in the data folder, each stored under a .bytes
            // name.
            TestHost.Bundle(host.DataPath + "/nova.unity3d", "nova.lua.bytes", File.ReadAllBytes(TestHost.AssetsPath + "/Lua/nova/nova.lua"));
            TestHost.Bundle(host.DataPath + "/lua_base.unity3d", "main.lua.bytes", File.ReadAllBytes(TestHost.AssetsPath + "/Lua/main.lua"));
            string env = Path.Combine(host.DataPath, "conf", "envconf.txt");
            // The data copy of the env file is the one that is read, so switching the flag there
            // turns bundle mode on.
            File.WriteAllText(env, File.ReadAllText(env).Replace("LuaBundleMode=0", "LuaBundleMode=1"));
            // Pointing the app at the trimmed copy leaves the bundles as the only place the Lua
            // scripts can come from.
            Application.dataPath = assets;
            Relaunch(host);
            Assert.True(Environment.LUA_BUNDLE_MODE);
            // Relaunch cleared the log, so exactly one startup line shows that the scripts loaded
            // from the bundles ran.
            Assert.Single(host.Lines("[lua] NE.Director.OnStartup"));
        }
    }

    /// <summary>
    /// extracted is the data folder's version.txt (null: none written), streams the StreamingAssets
    /// text, and check turns the unpack check on. kept says whether kept.txt survives, and revise
    /// is the expected APPLICATION_REVISE, the third version field: 5 for 1.0.5, 3 for 1.0.3, and 0
    /// when the check is off.
    /// </summary>
    [Theory]
    // No extracted version.txt: wiped, the packaged version applies.
    [InlineData(null, "1.0.1.20240601.a", true, false, 1)]
    // Resources newer than the extracted data: wiped.
    [InlineData("1.0.0.20240101.a", "1.0.1.20240601.a", true, false, 1)]
    // Extracted data as new or newer: kept, its own version applies.
    [InlineData("1.0.5.20250101.b", "1.0.1.20240601.a", true, true, 5)]
    // StreamingAssets newer than Resources and the extracted data: wiped, StreamingAssets' applies.
    [InlineData("1.0.2.20240701.a", "1.0.3.20240801.a", true, false, 3)]
    // StreamingAssets newer than Resources but not than the extracted data: kept.
    [InlineData("1.0.3.20240801.a", "1.0.3.20240801.a", true, true, 3)]
    // No StreamingAssets text: Resources alone is compared.
    [InlineData("1.0.0.20240101.a", "", true, false, 1)]
    // An extracted version.txt that can't be read: wiped.
    [InlineData("1.0", "1.0.1.20240601.a", true, false, 1)]
    // Without the unpack check nothing is wiped.
    [InlineData("1.0.0.20240101.a", "1.0.1.20240601.a", false, true, 0)]
    public void VersionCheck_KeepsOrWipesTheDataFolder(string extracted, string streams, bool check, bool kept, int revise)
    {
        using (TestHost host = new TestHost(false))
        {
            File.WriteAllText(Path.Combine(host.DataPath, "kept.txt"), "");
            if (extracted != null)
                File.WriteAllText(Path.Combine(host.DataPath, "version.txt"), extracted + "\n");
            // Set directly instead of loaded by the coroutine, so each case chooses the
            // StreamingAssets text.
            GameConfigure.Instance.mAssetStreamsVersionText = streams;
            // Compares the versions and wipes the folder when the rule calls for it; kept.txt
            // shows which happened.
            GameConfigure.Instance.ReadVersionTxt(check);
            Assert.Equal(kept, File.Exists(Path.Combine(host.DataPath, "kept.txt")));
            Assert.Equal(revise, Version.APPLICATION_REVISE);
        }
    }

    [Fact]
    public void VersionCheck_StreamingAssetsVersionIsKeptForTheCheck()
    {
        using (TestHost host = new TestHost())
        {
            GameConfigure.Instance.mAssetStreamsVersionText = "stale";
            // Runs the coroutine on the controller's GameController; one frame is enough for it to
            // store the StreamingAssets version text.
            host.Controller.GetComponent<GameController>().StartCoroutine(GameConfigure.Instance.GetVersionFromAssetStreams());
            host.Frames(1);
            // The stale value is replaced; Trim allows for a trailing newline.
            Assert.Equal("1.0.1.20240601.a", GameConfigure.Instance.mAssetStreamsVersionText.Trim());
        }
    }

    [Fact]
    public void EnvFile_DataCopyWinsAndOnlyPlainKeyValueLinesCount()
    {
        using (TestHost host = new TestHost(false))
        {
            GameConfigure conf = GameConfigure.Instance;
            // With no data copy yet, values come from the packaged env file.
            conf.SetEngineProperty();
            Assert.Equal("127.0.0.1", Environment.GetGlobalEnv("LoginServerAddress"));

            Directory.CreateDirectory(Path.Combine(host.DataPath, "conf"));
            // The data copy now replaces the packaged file completely, so LoginServerAddress,
            // absent from it, reads as null.
            File.WriteAllLines(Path.Combine(host.DataPath, "conf", "envconf.txt"), new[]
            {
                "[mode]", "# FrameRate=99", "  FrameRate = 45 ", "FrameRate=50", "ResourceAuthenticationUrl=http://127.0.0.1/?a=b", "LoginServerPort=4000",
            });
            conf.SetEngineProperty();
            // Section and '#' lines are skipped, spaces around key and value are trimmed, and the
            // first FrameRate line wins over the later 50.
            Assert.Equal(45, Application.targetFrameRate);
            Assert.Equal("45", Environment.GetGlobalEnv("FrameRate"));
            Assert.Null(Environment.GetGlobalEnv("# FrameRate"));
            // Only the first '=' splits a line, so the '=' in the URL's query stays in the value.
            Assert.Equal("http://127.0.0.1/?a=b", Environment.GetGlobalEnv("ResourceAuthenticationUrl"));
            Assert.Null(Environment.GetGlobalEnv("LoginServerAddress"));
            // A missing address becomes an empty string, while the port parses to the int 4000.
            Assert.Equal("", Environment.LOGIN_SERVER_ADDRESS);
            Assert.Equal(4000, Environment.LOGIN_SERVER_PORT);
        }
    }

    [Fact]
    public void Codebak_DamagedFileIsRestoredFromItsBackupUnlessTheBackupIsOff()
    {
        using (TestHost host = new TestHost())
        {
            string target = Path.Combine(host.DataPath, "conf", "readme.txt");
            string backup = Path.Combine(host.DataPath, "codebak", "conf", "readme.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(backup));
            File.WriteAllText(backup, "the good copy");
            // The listed size 13 is the length of 'the good copy', so the backup is accepted and
            // copied over the damaged file.
            WriteCodebakList(host.DataPath, "conf/readme.txt", 13);
            File.WriteAllText(target, "damaged");
            Relaunch(host);
            Assert.Equal("the good copy", File.ReadAllText(target));

            // A backup whose size isn't the listed one is not trusted: startup goes on without it.
            WriteCodebakList(host.DataPath, "conf/readme.txt", 99);
            File.WriteAllText(target, "damaged");
            Relaunch(host);
            Assert.Equal("damaged", File.ReadAllText(target));
            // This log line, written once, marks the rejected backup.
            Assert.Single(host.Lines("游戏备份的代码有问题了"));
        }
    }

    [Theory]
    [InlineData("confirm", false)]
    [InlineData("cancel", true)]
    public void Codebak_FileThatCannotBeRestoredShowsTheBoxAndEitherButtonQuits(string button, bool targetIsAFolder)
    {
        using (TestHost host = new TestHost())
        {
            string target = Path.Combine(host.DataPath, "conf", "readme.txt");
            // A backup that is a link: the list gives the link's own size, a copy gives the linked
            // file. Or a target that is a folder, which no copy can replace.
            string backup = Path.Combine(host.DataPath, "codebak", "conf", "readme.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(backup));
            // Creating the symbolic link needs permission for links on the test machine.
            File.CreateSymbolicLink(backup, Path.Combine(TestHost.AssetsPath, "Resources", "conf", "envconf.txt"));
            if (targetIsAFolder)
            {
                File.Delete(target);
                Directory.CreateDirectory(target);
            }
            WriteCodebakList(host.DataPath, "conf/readme.txt", new FileInfo(backup).Length);

            // Resets without clearing the log, unlike Relaunch, so the startup count below
            // includes the first launch.
            PlayerLoop.Reset();
            int startups = host.Lines("NE.Director.OnStartup").Count;
            host.Start(); // returns at once: the first launch's OnStartup is in the log
            // Runs frames until the message box text appears, then two more, so any startup that
            // followed would have had time to run.
            host.RunUntil(() => host.Has("[ui] content: "));
            host.Frames(2);
            Assert.Equal(new[] { "[ui] content: 檢測到檔損壞，請重登遊戲。" }, host.Lines("[ui] content: "));
            // Startup stops at the message box, so there is no new OnStartup line.
            Assert.Equal(startups, host.Lines("NE.Director.OnStartup").Count);
            // The target is gone by the time the box shows, whether it was a file or a folder.
            Assert.False(File.Exists(target));
            Assert.False(Application.isQuitRequested);

            // Either button requests quit and closes the box.
            MessageBoxButton(button).onClick.Call();
            Assert.True(Application.isQuitRequested);
            Assert.Null(UIHandler.Instance().FindUI<MsgboxPanel>());
        }
    }

    [Fact]
    public void Dispatch_RegisteredCommandRunsUnknownIsDroppedRemovedNoLongerRuns()
    {
        using (TestHost host = new TestHost())
        {
            Facade facade = SimpleFacade.Instance();
            // ObjectLoadedCommand passes the pair's key and value to Lua as the two arguments.
            facade.RegisterCommand("Test.ObjectLoaded", typeof(ObjectLoadedCommand));
            facade.SendMessageCommand("Test.ObjectLoaded", new KeyValuePair<int, object>(4, "box"));
            Assert.Equal(new[] { "[lua] NE.ObjectHandler.OnObjectWasAwakened\t4\tbox" }, host.Lines("OnObjectWasAwakened"));

            int logged = host.Log.Count;
            // A name with no registered command adds no log line at all.
            facade.SendMessageCommand("NE.Director.OnNothing", null);
            Assert.Equal(logged, host.Log.Count);

            int updates = host.Lines("NE.Director.OnUpdate").Count, lateUpdates = host.Lines("NE.Director.OnLateUpdate").Count;
            // Removing OnUpdate stops its calls, while OnLateUpdate still runs every frame.
            facade.RemoveCommand("NE.Director.OnUpdate");
            host.Frames(2);
            Assert.False(facade.IsCommandExists("NE.Director.OnUpdate"));
            Assert.Equal(updates, host.Lines("NE.Director.OnUpdate").Count);
            Assert.Equal(lateUpdates + 2, host.Lines("NE.Director.OnLateUpdate").Count);
        }
    }

    [Fact]
    public void EventQueue_EventsFromOtherThreadsReachLuaOnTheMainThreadNextFrame()
    {
        using (TestHost host = new TestHost())
        {
            ObjectManager objects = SimpleFacade.Instance().ObjectManager;
            int main = Thread.CurrentThread.ManagedThreadId;
            List<int> threads = new List<int>();
            // Records the thread of each log message that names OnObjectWasAwakened, to show every
            // Lua call runs on the main thread.
            Application.LogCallback onLog = (text, stack, type) => { if (text.Contains("OnObjectWasAwakened")) threads.Add(Thread.CurrentThread.ManagedThreadId); };
            Application.logMessageReceived += onLog;
            try
            {
                Thread[] raisers = new Thread[2];
                for (int t = 0; t < raisers.Length; t++)
                {
                    string name = "t" + t;
                    // Each thread raises ids 0 to 99 tagged with its own name; name is declared
                    // inside the loop, so each lambda keeps its own.
                    raisers[t] = new Thread(() => { for (int i = 0; i < 100; i++) objects.AddEvent(i, name); });
                }
                Array.ForEach(raisers, thread => thread.Start());
                Array.ForEach(raisers, thread => thread.Join());
                // The events are only queued; nothing reaches Lua before a frame runs.
                Assert.Empty(host.Lines("OnObjectWasAwakened"));

                host.Frames(1);
                Assert.Equal(200, host.Lines("OnObjectWasAwakened").Count);
                for (int t = 0; t < raisers.Length; t++)
                {
                    // Each thread's lines keep the order it raised them in, however the two
                    // threads interleaved.
                    List<string> lines = host.Lines("\tt" + t);
                    for (int i = 0; i < 100; i++)
                        Assert.Equal("[lua] NE.ObjectHandler.OnObjectWasAwakened\t" + i + "\tt" + t, lines[i]);
                }
                Assert.All(threads, id => Assert.Equal(main, id));
            }
            finally
            {
                Application.logMessageReceived -= onLog;
            }
        }
    }
}
