using System;
using System.IO;
using UnityEngine;
using Game;

/// <summary>
/// Does the engine's part and no more: sets the paths, loads scene MAIN with MAIN_CONTROLLER
/// (GameSetting, GameController) and runs frames.
/// Usage: example [frames] [--assets DIR] [--data DIR] [--lua FILE]; frames 0 runs until
/// Application.Quit; FILE (a script in Assets/Lua) runs through the game's LuaManager once Lua has started.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        int frames = 0;
        string assets = null;
        string data = Path.Combine(Directory.GetCurrentDirectory(), "data");
        string lua = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--assets" && i + 1 < args.Length)
                assets = Path.GetFullPath(args[++i]);
            else if (args[i] == "--data" && i + 1 < args.Length)
                data = Path.GetFullPath(args[++i]);
            else if (args[i] == "--lua" && i + 1 < args.Length)
                lua = args[++i];
            else if (!int.TryParse(args[i], out frames))
            {
                Console.Error.WriteLine("usage: example [frames] [--assets DIR] [--data DIR] [--lua FILE]");
                return 2;
            }
        }
        // The repository's Assets/ folder lies above the program's output folder.
        for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); assets == null && dir != null; dir = dir.Parent)
        {
            if (Directory.Exists(Path.Combine(dir.FullName, "Assets")))
                assets = Path.Combine(dir.FullName, "Assets");
        }
        if (assets == null || !Directory.Exists(assets))
        {
            Console.Error.WriteLine("Assets folder not found; pass --assets DIR");
            return 2;
        }
        Directory.CreateDirectory(data);
        Application.dataPath = assets;
        Application.persistentDataPath = data;

        // What loading the MAIN scene does: the object's components get their fields before Awake.
        UnityEngine.SceneManagement.SceneManager.CreateScene("MAIN");
        GameObject controller = new GameObject("MAIN_CONTROLLER");
        controller.SetActive(false);
        GameSetting setting = controller.AddComponent<GameSetting>();
        setting.DebugMode = false;
        setting.FrameRate = 30;
        setting.ApplicationName = "Game";
        controller.AddComponent<GameController>();
        controller.SetActive(true);

        if (lua != null)
        {
            // Frames until Lua has started; the game may stop short of it (at its message box).
            for (int n = 0; !SimpleFacade.Instance().IsCommandExists("NE.Director.OnUpdate"); n++)
            {
                if (Application.isQuitRequested || n >= 1000)
                {
                    PlayerLoop.Shutdown();
                    return 1;
                }
                PlayerLoop.RunFrame();
                System.Threading.Thread.Sleep(30);
            }
            try
            {
                SimpleFacade.Instance().LuaManager.DoFile(lua);
            }
            catch (LuaInterface.LuaException e)
            {
                Console.Error.WriteLine(e.Message);
            }
        }
        PlayerLoop.Run(frames);
        return 0;
    }
}
