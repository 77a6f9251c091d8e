/*
 * Exercises the engine's services through the shared Facade singleton, each test inside a TestHost
 * that is disposed when the test ends. Work is driven by host.Frames, which advances the player
 * loop one frame at a time. Results are read back with host.Lines, the captured log filtered by a
 * substring, so most checks compare the exact '[lua] name\targs' lines that reach Lua. Touch input
 * is faked through the Input mouse fields and through boxes placed in front of the main camera.
 * Thread tests wait on ManualResetEventSlim with timeouts, so a broken service fails the test
 * instead of hanging it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Game;
using LorbeTro;
using UnityEngine;
using Xunit;

/// <summary>Issue 9: timers, devices, touches, threads, tasks, the log file and saved settings.</summary>
public class ServiceTests
{
    /// <summary>
    /// Read on each access instead of cached, so every test reaches whatever instance
    /// SimpleFacade.Instance returns inside its own TestHost.
    /// </summary>
    static Facade Facade { get { return SimpleFacade.Instance(); } }

    /// <summary>
    /// Runs the action on a new thread and blocks until that thread ends, so anything the action
    /// queued is already in place when the caller goes on.
    /// </summary>
    static void OnOtherThread(Action action)
    {
        Thread thread = new Thread(() => action());
        thread.Start();
        thread.Join();
    }

    [Fact]
    public void Timer_ScheduleIdsReachLuaNextFrameUntilCleanup()
    {
        using (TestHost host = new TestHost())
        {
            TimerManager timer = Facade.TimerManager;
            // Scheduling ids only queues events; nothing reaches Lua until the next frame drains
            // them, and they arrive in the order added.
            timer.AddEvent(3, null);
            timer.AddEvent(17, null);
            Assert.Empty(host.Lines("NE.TimerHandler.OnSchedule"));
            host.Frames(1);
            Assert.Equal(new[] { "[lua] NE.TimerHandler.OnSchedule\t3", "[lua] NE.TimerHandler.OnSchedule\t17" }, host.Lines("NE.TimerHandler.OnSchedule"));

            // After Cleanup the OnSchedule command is no longer registered, so a later AddEvent
            // writes no line and the count stays at the two earlier lines.
            timer.Cleanup();
            Assert.False(Facade.IsCommandExists("NE.TimerHandler.OnSchedule"));
            timer.AddEvent(4, null);
            host.Frames(1);
            Assert.Equal(2, host.Lines("NE.TimerHandler.OnSchedule").Count);
        }
    }

    [Fact]
    public void Device_EventReachesLuaWithIdAndData()
    {
        using (TestHost host = new TestHost())
        {
            DeviceManager device = Facade.DeviceManager;
            // The id and the data string travel as tab-separated arguments of a single Lua line.
            device.AddEvent(5, "usb-camera");
            host.Frames(1);
            Assert.Equal(new[] { "[lua] NE.DeviceHandler.OnDeviceLinked\t5\tusb-camera" }, host.Lines("NE.DeviceHandler.OnDeviceLinked"));
            // In this host neither the camera nor the album opens, so both calls return false.
            Assert.False(device.OpenCamera());
            Assert.False(device.OpenAlbum());
        }
    }

    [Fact]
    public void DataManagers_AreRegisteredOnTheController()
    {
        using (TestHost host = new TestHost())
        {
            Assert.IsType<__DatastreamManager>(Facade.DatastreamManager);
            Assert.IsType<__DatabaseManager>(Facade.DatabaseManager);
            // Both managers are components on the host's controller object, the same object the
            // Facade's managers are attached to.
            Assert.Same(host.Controller, Facade.DatabaseManager.gameObject);
            Assert.Same(host.Controller, Facade.DatastreamManager.gameObject);
        }
    }

    // The main camera sits at the origin looking along +z; the ground lies below it, a wall above.
    static GameObject MakeBox(string tag, Vector3 position, Vector3 size)
    {
        // The tag doubles as the object's name; the touch tests rely on it to tell the ground from
        // an untagged wall.
        GameObject go = new GameObject(tag);
        go.tag = tag;
        go.transform.position = position;
        // Only the size is set and the collider stays centered on the object, so a box at y -2
        // with height 0.2 has its top at y -1.9.
        go.AddComponent<BoxCollider>().size = size;
        return go;
    }

    /// <summary>
    /// Takes fields 1 to 3 of a log line as x, y, z, because field 0 is the '[lua] handler' prefix;
    /// the invariant culture keeps '.' as the decimal mark whatever the machine locale.
    /// </summary>
    static float[] Point(string line)
    {
        string[] parts = line.Split('\t');
        return new[] { float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture), float.Parse(parts[3], CultureInfo.InvariantCulture) };
    }

    /// <summary>
    /// One press, move and release, one frame each: frame one sees the button down at the first
    /// position, frame two the new position with the button held, frame three the release still at
    /// the moved position, which is why the released point equals the moved one.
    /// </summary>
    static void Touch(TestHost host, Vector3 down, Vector3 moved)
    {
        Input.mousePosition = down;
        Input.SetMouseButton(0, true);
        host.Frames(1);
        Input.mousePosition = moved;
        host.Frames(1);
        Input.SetMouseButton(0, false);
        host.Frames(1);
    }

    [Fact]
    public void Touch_PressMoveReleaseOnGroundReachLuaWithThePoint()
    {
        using (TestHost host = new TestHost())
        {
            // The expected points below assume the default camera at the origin.
            Assert.Equal(Vector3.zero, Camera.main.transform.position);
            MakeBox("Ground", new Vector3(0, -2, 20), new Vector3(40, 0.2f, 40));

            Touch(host, new Vector3(640, 200), new Vector3(800, 200));

            float[] pressed = Point(host.Lines("NE.TouchHandler.OnMouseButtonPressed")[0]);
            float[] moved = Point(host.Lines("NE.TouchHandler.OnMouseButtonMoved")[0]);
            float[] released = Point(host.Lines("NE.TouchHandler.OnMouseButtonReleased")[0]);
            // Screen y 200 of 720 with a 60 degree view: the ray falls 0.2566 per unit forward
            // and meets the ground's top (y -1.9) 7.40 ahead; x 800 of 1280 leans it 0.2566 right.
            Assert.Equal(new[] { 0f, -1.9f, 7.404f }, pressed, (a, b) => Math.Abs(a - b) < 0.01f);
            // Worked x: 160 pixels right of the 640 center is 0.25 of the half-width; the
            // horizontal half-tangent is tan 30 times 1280/720, which gives 1.026, and 0.25 times
            // that gives 0.2566, so 7.404 units forward puts the point at x 1.9.
            Assert.Equal(new[] { 1.9f, -1.9f, 7.404f }, moved, (a, b) => Math.Abs(a - b) < 0.01f);
            Assert.Equal(moved, released);
            // Only one move line: the release frame is at the same position and adds no second
            // move.
            Assert.Single(host.Lines("NE.TouchHandler.OnMouseButtonMoved"));
        }
    }

    [Fact]
    public void Touch_OverUiOrOnAWallReachesNothing()
    {
        using (TestHost host = new TestHost())
        {
            MakeBox("Ground", new Vector3(0, -2, 20), new Vector3(40, 0.2f, 40));
            MakeBox("Untagged", new Vector3(0, -1, 6), new Vector3(40, 4, 0.2f));
            // At screen y 600 the ray rises 0.385 per unit forward and is above the wall's top (y
            // 1) by the time it reaches it, so it hits nothing and writes no line.
            Touch(host, new Vector3(640, 600), new Vector3(700, 600));
            // Below the wall's top the wall is hit first and blocks the ground behind it.
            Touch(host, new Vector3(640, 200), new Vector3(700, 200));
            Assert.Empty(host.Lines("NE.TouchHandler"));

            // With the stage reporting a touch on UI, a touch that would otherwise hit the ground
            // is ignored; the finally resets the static flag so later tests start with it off.
            FairyGUI.Stage.isTouchOnUI = true;
            try
            {
                Touch(host, new Vector3(640, 100), new Vector3(700, 100));
            }
            finally
            {
                FairyGUI.Stage.isTouchOnUI = false;
            }
            Assert.Empty(host.Lines("NE.TouchHandler"));
            // At screen y 100 the ray falls 0.417 per unit and reaches the ground's top 4.56
            // ahead, before the wall at 5.9, so this touch lands on the ground.
            Touch(host, new Vector3(640, 100), new Vector3(700, 100));
            // Pressed, moved and released give three lines.
            Assert.Equal(3, host.Lines("NE.TouchHandler").Count);
        }
    }

    /// <summary>
    /// Serves as a coroutine that records the frame of each of its three steps, and as a runnable
    /// that records the thread it ran on and then sets Ran.
    /// </summary>
    sealed class Job : ICoroutine, IRunnable
    {
        public readonly List<int> Frames = new List<int>();
        public int RunThread;
        public readonly ManualResetEventSlim Ran = new ManualResetEventSlim();

        public IEnumerator Work()
        {
            for (int i = 0; i < 3; i++)
            {
                // One entry per step; yield return null resumes the next frame, so the entries are
                // consecutive frame counts.
                Frames.Add(Time.frameCount);
                yield return null;
            }
        }

        public void Run()
        {
            RunThread = Thread.CurrentThread.ManagedThreadId;
            Ran.Set();
        }
    }

    [Fact]
    public void Threads_QueueRunAsyncDoWorkDoRun()
    {
        using (TestHost host = new TestHost())
        {
            int main = Thread.CurrentThread.ManagedThreadId;
            ThreadManager threads = Facade.ThreadManager;
            int queuedOn = 0, queuedFrame = 0, asyncOn = 0;
            ManualResetEventSlim asyncRan = new ManualResetEventSlim();
            // Queued from another thread, and OnOtherThread joins before the frame runs, so the
            // queue already holds the action.
            OnOtherThread(() => threads.QueueOnMainThread(() => { queuedOn = Thread.CurrentThread.ManagedThreadId; queuedFrame = Time.frameCount; }));
            int frame = Time.frameCount;
            host.Frames(1);
            Assert.Equal(main, queuedOn);
            // The action ran on the main thread during the next frame, not inside the
            // QueueOnMainThread call.
            Assert.Equal(frame + 1, queuedFrame);

            threads.RunAsync(() => { asyncOn = Thread.CurrentThread.ManagedThreadId; asyncRan.Set(); });
            // Waits at most ten seconds; a false result fails the assert instead of blocking the
            // test.
            Assert.True(asyncRan.Wait(10000));
            Assert.NotEqual(main, asyncOn);

            Job work = new Job();
            threads.DoRun(work);
            Assert.True(work.Ran.Wait(10000));
            Assert.NotEqual(main, work.RunThread);

            // The first step records the current frame count, and the next two record the two
            // frames that follow.
            threads.DoWork(work);
            int start = Time.frameCount;
            host.Frames(3);
            Assert.Equal(new[] { start, start + 1, start + 2 }, work.Frames);
        }
    }

    [Fact]
    public void Threads_DelayedActionRunsOnceTimeReachesIt()
    {
        using (TestHost host = new TestHost())
        {
            ThreadManager threads = Facade.ThreadManager;
            float queued = Time.time, ranAt = -1;
            int runs = 0;
            // Delayed by half a second of game time.
            threads.QueueOnMainThread(() => { ranAt = Time.time; runs++; }, 0.5f);
            host.RunUntil(() => runs > 0);
            // Twenty more frames show that the action does not run a second time.
            host.Frames(20);
            Assert.Equal(1, runs);
            // The action must not run early, and must run no later than about one frame after the
            // delay; the 1.01 factor absorbs float rounding.
            Assert.InRange(ranAt, queued + 0.5f, queued + 0.5f + Time.deltaTime * 1.01f);
        }
    }

    [Fact]
    public void Threads_RunAsyncHoldsTheNinthUntilASlotFrees()
    {
        using (TestHost host = new TestHost())
        {
            ThreadManager threads = Facade.ThreadManager;
            ManualResetEventSlim gate = new ManualResetEventSlim();
            int returned = 0, finished = 0;
            // Submitting from a separate thread keeps the test running while the ninth call is
            // held.
            Thread submitter = new Thread(() =>
            {
                for (int i = 0; i < 9; i++)
                {
                    threads.RunAsync(() => { gate.Wait(); Interlocked.Increment(ref finished); });
                    Interlocked.Increment(ref returned);
                }
            });
            submitter.Start();
            try
            {
                // Eight calls return at once; the ninth stays in RunAsync while all eight run.
                Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref returned) >= 8, 5000));
                // The pause gives a ninth call time to return if it were not held.
                Thread.Sleep(300);
                Assert.Equal(8, Volatile.Read(ref returned));
            }
            finally
            {
                // Opening the gate in finally releases the eight workers even when an assert
                // fails, so the submitter and the worker threads are not left blocked.
                gate.Set();
            }
            Assert.True(submitter.Join(3000));
            Assert.Equal(9, returned);
            // The SpinUntil result is not checked; if it times out, the next assert reports the
            // count.
            SpinWait.SpinUntil(() => Volatile.Read(ref finished) == 9, 3000);
            Assert.Equal(9, finished);
        }
    }

    /// <summary>
    /// Appends 'name.Execute' or 'name.LateExecute' to a shared list, so one list records how
    /// several handlers interleave.
    /// </summary>
    sealed class Handler : IExecute
    {
        readonly string m_name;
        readonly List<string> m_calls;
        public Handler(string name, List<string> calls) { m_name = name; m_calls = calls; }
        public void Execute() { m_calls.Add(m_name + ".Execute"); }
        public void LateExecute() { m_calls.Add(m_name + ".LateExecute"); }
    }

    [Fact]
    public void Tasks_HandlersRunEachFrameInOrderUntilRemoved()
    {
        using (TestHost host = new TestHost())
        {
            List<string> calls = new List<string>();
            Handler a = new Handler("A", calls), b = new Handler("B", calls);
            TaskManager tasks = Facade.TaskManager;
            tasks.AddTaskHandler(a);
            tasks.AddTaskHandler(b);
            host.Frames(2);
            // Within a frame every handler's Execute runs before any LateExecute, each pass in the
            // order the handlers were added.
            Assert.Equal(new[] { "A.Execute", "B.Execute", "A.LateExecute", "B.LateExecute", "A.Execute", "B.Execute", "A.LateExecute", "B.LateExecute" }, calls);
            calls.Clear();
            tasks.RemoveTaskHandler(a);
            host.Frames(1);
            Assert.Equal(new[] { "B.Execute", "B.LateExecute" }, calls);
        }
    }

    [Fact]
    public void Log_WritesLinesBetweenOpenAndClose()
    {
        using (TestHost host = new TestHost())
        {
            LogManager log = Facade.LogManager;
            // A write before Open goes nowhere; the file holds only what follows it.
            log.Write("before open");
            Assert.True(log.Open("game.log", "game.bak.log"));
            log.Write("one");
            log.Write("two");
            log.Close();
            log.Write("after close");
            Assert.Equal(new[] { "one", "two" }, File.ReadAllLines(Path.Combine(host.DataPath, "game.log")));
            // The first Open in this data folder leaves no backup file.
            Assert.False(File.Exists(Path.Combine(host.DataPath, "game.bak.log")));

            // A log left open when the game stops is closed, so its lines are on disk.
            log.Open("game.log", null);
            log.Write("open at shutdown");
            // No Close is called: Shutdown alone gets the line onto disk.
            PlayerLoop.Shutdown();
            Assert.Equal(new[] { "open at shutdown" }, File.ReadAllLines(Path.Combine(host.DataPath, "game.log")));
        }
    }

    [Fact]
    public void Log_ReopenKeepsTheEarlierLogAsTheBackup()
    {
        using (TestHost host = new TestHost())
        {
            string file = Path.Combine(host.DataPath, "game.log"), backup = Path.Combine(host.DataPath, "game.bak.log");
            LogManager log = Facade.LogManager;
            log.Open("game.log", "game.bak.log");
            log.Write("first run");
            // Opening again while the first log is still open moves its contents to the backup and
            // starts the file empty.
            log.Open("game.log", "game.bak.log");
            Assert.Equal(new[] { "first run" }, File.ReadAllLines(backup));
            Assert.Equal(0, new FileInfo(file).Length);
            log.Write("second run");
            log.Close();
            // A third Open after Close replaces the backup with the second run, so only the run
            // just before is kept.
            log.Open("game.log", "game.bak.log");
            log.Close();
            Assert.Equal(new[] { "second run" }, File.ReadAllLines(backup));
            Assert.Equal(0, new FileInfo(file).Length);
        }
    }

    [Fact]
    public void Persistence_SettingSurvivesARestartThatRefillsTheDataFolder()
    {
        using (TestHost host = new TestHost())
        {
            Persistence.Instance().SetString("volume", "0.75");
            Persistence.Instance().Save();
            Assert.Equal("0.75", Persistence.Instance().GetString("volume"));

            // Restarts on the same folder as a new run of the program would.
            PlayerLoop.Reset();
            // Points persistentDataPath at the host's folder again, so the restart reads the same
            // data.
            Application.persistentDataPath = host.DataPath;
            // An older extracted version.txt makes startup count the data folder as stale and
            // refill it, as the version check cases in StartupTests show.
            File.WriteAllText(Path.Combine(host.DataPath, "version.txt"), "1.0.0.20240101.a\n");
            host.Log.Clear();
            host.Start();
            Assert.Equal("1.0.1.20240601.a", File.ReadAllText(Path.Combine(host.DataPath, "version.txt")).Trim());
            // The saved setting outlives that refill.
            Assert.Equal("0.75", Persistence.Instance().GetString("volume"));
        }
    }
}
