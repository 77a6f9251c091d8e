using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using Game;
using UnityEngine;

/// <summary>
/// Starts the game as the example does (scene MAIN, MAIN_CONTROLLER with GameSetting and
/// GameController) on a fresh data folder, runs frames and keeps every log line, Lua's prints
/// included.
/// </summary>
public sealed class TestHost : IDisposable
{
    public static readonly string AssetsPath = FindAssets();

    public readonly List<string> Log = new List<string>();
    public readonly string DataPath;
    public GameObject Controller;

    public TestHost(bool start = true)
    {
        PlayerLoop.Reset();
        DataPath = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Application.dataPath = AssetsPath;
        Application.persistentDataPath = DataPath;
        Application.logMessageReceived += OnLog;
        if (start)
            Start();
    }

    /// <summary>What the example does, then frames until Lua's OnStartup has run.</summary>
    public void Start()
    {
        UnityEngine.SceneManagement.SceneManager.CreateScene("MAIN");
        Controller = new GameObject("MAIN_CONTROLLER");
        Controller.SetActive(false);
        GameSetting setting = Controller.AddComponent<GameSetting>();
        setting.FrameRate = 30;
        setting.ApplicationName = "Game";
        Controller.AddComponent<GameController>();
        Controller.SetActive(true);
        RunUntil(() => Has("NE.Director.OnStartup"));
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        lock (Log)
            Log.Add(condition);
    }

    /// <summary>The log lines that contain the text.</summary>
    public List<string> Lines(string text)
    {
        lock (Log)
            return Log.FindAll(line => line.Contains(text));
    }

    public bool Has(string text)
    {
        return Lines(text).Count > 0;
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            PlayerLoop.RunFrame();
    }

    /// <summary>Runs frames, giving other threads time, until the condition holds; fails after 10 s.</summary>
    public void RunUntil(Func<bool> condition, int seconds = 10)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition())
        {
            if (DateTime.Now > end)
                throw new TimeoutException("condition not reached; log:\n" + string.Join("\n", Log));
            PlayerLoop.RunFrame();
            Thread.Sleep(2);
        }
    }

    public void Dispose()
    {
        PlayerLoop.Reset();
        Application.logMessageReceived -= OnLog;
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
        File.Delete(DataPath + ".playerprefs.txt");
    }

    /// <summary>A bundle file: a zip of (entry name, string or byte[] content) pairs.</summary>
    public static void Bundle(string path, params object[] entries)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            for (int i = 0; i < entries.Length; i += 2)
                using (Stream s = zip.CreateEntry((string)entries[i]).Open())
                {
                    byte[] data = entries[i + 1] as byte[] ?? Encoding.UTF8.GetBytes((string)entries[i + 1]);
                    s.Write(data, 0, data.Length);
                }
    }

    static string FindAssets()
    {
        for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            string path = Path.Combine(dir.FullName, "Assets");
            if (Directory.Exists(Path.Combine(path, "Lua")))
                return path;
        }
        throw new DirectoryNotFoundException("Assets");
    }
}
