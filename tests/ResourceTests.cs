/*
 * Builds a data folder with a bundle manifest and small made-up bundles, starts the game on it,
 * and checks that ResourceManager, ObjectManager, SceneManager and SoundManager deliver their
 * results to Lua handlers and keep bundle reference counts right. Host prepares the folder before
 * the game starts. Counts and Loaded read two private ResourceManager dictionaries through
 * reflection, so the tests can check counts and loaded bundles after each step. Lua builds the
 * expected log line, and Wav makes audio whose length comes only from the header's declared data
 * size.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Game;
using LorbeTro;
using UnityEngine;
using Xunit;
using Scenes = UnityEngine.SceneManagement.SceneManager;

/// <summary>Issue 4: resources, objects, scenes and sound reach Lua, from bundles made here.</summary>
public class ResourceTests
{
    static Facade Facade { get { return SimpleFacade.Instance(); } }

    /// <summary>A WAV header whose data lasts the given seconds (1000 bytes a second).</summary>
    static byte[] Wav(float seconds)
    {
        // Only the fields set here are filled; everything else, channel count and sample rate
        // included, stays zero. The byte rate at offset 28 is 1000, and the data length at offset
        // 40 is seconds times 1000, so Wav(0.5f) declares 500 bytes, half a second. No sample
        // bytes follow the header.
        byte[] d = new byte[44];
        Encoding.ASCII.GetBytes("RIFF").CopyTo(d, 0);
        Encoding.ASCII.GetBytes("WAVEfmt ").CopyTo(d, 8);
        BitConverter.GetBytes(16).CopyTo(d, 16);
        BitConverter.GetBytes(1000).CopyTo(d, 28);
        Encoding.ASCII.GetBytes("data").CopyTo(d, 36);
        BitConverter.GetBytes((int)(seconds * 1000)).CopyTo(d, 40);
        return d;
    }

    /// <summary>Starts the game on a data folder unpacked on an earlier run that holds the manifest and the bundles.</summary>
    static TestHost Host()
    {
        // Created without starting, so the data folder can be filled before the game reads it.
        TestHost host = new TestHost(false);
        string d = host.DataPath;
        File.WriteAllText(d + "/assets.txt", "");
        File.Copy(TestHost.AssetsPath + "/StreamingAssets/version.txt", d + "/version.txt");
        // The manifest bundle is named StreamingAssets and lists each bundle with its dependencies
        // after the colon: hero, monster and the scene bundle all depend on common.unity3d.
        // music.unity3d is not listed.
        TestHost.Bundle(d + "/StreamingAssets", "AssetBundleManifest",
            "common.unity3d:\nhero.unity3d: common.unity3d\nmonster.unity3d: common.unity3d\nmaps/scene_a.unity3d: common.unity3d\n");
        TestHost.Bundle(d + "/common.unity3d", "shared.txt", "shared");
        // The arguments after the path come in name and content pairs. hero holds a prefab and a
        // clip that are both named long, which Sound_SpeechStopsTheLinePlayingFirst relies on.
        TestHost.Bundle(d + "/hero.unity3d", "Hero.prefab", "", "face.png", "", "cry.wav", Wav(0.5f), "long.prefab", "", "long.wav", Wav(100), "short.wav", Wav(0.1f));
        TestHost.Bundle(d + "/monster.unity3d", "Monster.prefab", "");
        TestHost.Bundle(d + "/music.unity3d", "theme.wav", Wav(1), "battle.wav", Wav(1));
        // A bundle in a sub folder, which the manifest names maps/scene_a.
        TestHost.Bundle(d + "/maps/scene_a.unity3d", "Arena.unity", "", "Field.unity", "");
        host.Start();
        return host;
    }

    static object Field(object target, string name)
    {
        // Reads a private instance field of ResourceManager by name, so the tests can inspect
        // state it does not expose.
        return typeof(ResourceManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }

    /// <summary>Reference counts as "bundle=count", sorted.</summary>
    static string Counts()
    {
        // Sorting makes the result independent of dictionary order; an empty mapping gives "".
        return string.Join(",", ((Dictionary<string, int>)Field(Facade.ResourceManager, "m_referencedMapping")).Select(p => p.Key + "=" + p.Value).OrderBy(s => s));
    }

    /// <summary>The bundles the resource manager holds loaded, sorted.</summary>
    static string Loaded()
    {
        return string.Join(",", ((IDictionary<string, AssetBundle>)Field(Facade.ResourceManager, "m_loadAssetMapping")).Keys.OrderBy(s => s));
    }

    static string Lua(string handler, object id, object value)
    {
        // The expected log line: handler, id and value joined by tabs after the Lua prefix.
        return "[lua] NE." + handler + "\t" + id + "\t" + value;
    }

    [Fact]
    public void Resource_EveryLoaderReachesLuaInQueueOrder()
    {
        using (TestHost host = Host())
        {
            ResourceManager res = Facade.ResourceManager;
            // Five different loaders are queued back to back, and their results must come out in
            // the order they were queued.
            res.LoadAssetsAsync(10001, "hero", "Hero");
            res.LoadTextureAsync(10002, "hero", new[] { "face" });
            res.LoadObjectsAsync(10003, "hero", "cry");
            res.LoadAudioClipAsync(10004, "hero", "cry", res);
            res.LoadBundleAsync(10005, "monster", res);
            host.RunUntil(() => host.Has("OnResourceWasAwakened\t10005"), 2);
            List<string> lines = host.Lines("OnResourceWasAwakened");
            Assert.Equal(5, lines.Count);
            Assert.Equal(Lua("ResourceHandler.OnResourceWasAwakened", 10001, "Hero (UnityEngine.GameObject)"), lines[0]);
            // Only the start of the texture array's line is fixed.
            Assert.StartsWith(Lua("ResourceHandler.OnResourceWasAwakened", 10002, "UnityEngine.Object[]"), lines[1]);
            Assert.Equal(Lua("ResourceHandler.OnResourceWasAwakened", 10003, "cry (UnityEngine.AudioClip)"), lines[2]);
            Assert.Equal(Lua("ResourceHandler.OnResourceWasAwakened", 10004, "cry (UnityEngine.AudioClip)"), lines[3]);
            Assert.Equal(Lua("ResourceHandler.OnResourceWasAwakened", 10005, "monster.unity3d (UnityEngine.AssetBundle)"), lines[4]);
            // The loaded bundle stays counted (with its dependency) for its caller; the assets' are released.
            Assert.Equal("common.unity3d=1,monster.unity3d=1", Counts());
            // hero.unity3d was loaded for the asset loads but is gone again, because those assets
            // were released.
            Assert.Equal("common.unity3d,monster.unity3d", Loaded());
        }
    }

    [Fact]
    public void Resource_CountsFollowSharedDependencyRetainAndReleaseToZero()
    {
        using (TestHost host = Host())
        {
            ResourceManager res = Facade.ResourceManager;
            // The fifth argument, true, keeps hero counted after its asset is delivered, while
            // monster's count is released.
            res.LoadAssetsAsync(10011, "hero", "Hero", null, true);
            res.LoadAssetsAsync(10012, "monster", "Monster");
            // Counts rise as soon as a load is queued, before any frame runs. common is counted
            // once for each bundle that depends on it.
            Assert.Equal("common.unity3d=2,hero.unity3d=1,monster.unity3d=1", Counts());
            host.RunUntil(() => host.Has("OnResourceWasAwakened\t10012"), 2);
            Assert.Equal(Lua("ResourceHandler.OnResourceWasAwakened", 10012, "Monster (UnityEngine.GameObject)"), host.Lines("10012")[0]);
            // monster is released and unloads; the shared dependency stays while hero holds it.
            Assert.Equal("common.unity3d=1,hero.unity3d=1", Counts());
            Assert.Equal("common.unity3d,hero.unity3d", Loaded());

            // The upper-case name still finds hero.unity3d. Unloading it also takes its common
            // dependency to zero, and both leave the loaded set.
            res.UnloadAssetBundle("HERO");
            Assert.Equal("", Counts());
            Assert.Equal("", Loaded());
            res.UnloadAssetBundle("hero");
            // A second unload finds nothing recorded and only logs.
            Assert.True(host.Has("AssetBundle hero.unity3d not be recorded!!!"));

            // A bundle that fails to load reaches the caller as nil and gives its count back.
            res.LoadBundleAsync(10013, "missing", res);
            host.RunUntil(() => host.Has("OnResourceWasAwakened\t10013"), 2);
            Assert.Equal(Lua("ResourceHandler.OnResourceWasAwakened", 10013, "nil"), host.Lines("10013")[0]);
            Assert.Equal("", Counts());

            // So does a bundle whose dependency fails, and it unloads with its count.
            File.Delete(host.DataPath + "/common.unity3d");
            res.LoadBundleAsync(10014, "hero", res);
            host.RunUntil(() => host.Has("OnResourceWasAwakened\t10014"), 2);
            Assert.Equal(Lua("ResourceHandler.OnResourceWasAwakened", 10014, "nil"), host.Lines("10014")[0]);
            Assert.Equal("", Counts());
            Assert.Equal("", Loaded());
        }
    }

    [Fact]
    public void Resource_DebugModeLoadsFromResourcesThenFallsBackToTheBundle()
    {
        using (TestHost host = Host())
        {
            // A bundle named ui_main that holds Other but not Panel.
            TestHost.Bundle(host.DataPath + "/ui_main.unity3d", "Other.prefab", "");
            Application.dataPath = host.DataPath + "/app";
            Directory.CreateDirectory(host.DataPath + "/app/Resources/ui/main");
            // For bundle ui_main the Resources file sits at ui/main/Panel.prefab under the app
            // data path.
            File.WriteAllText(host.DataPath + "/app/Resources/ui/main/Panel.prefab", "");
            LorbeTro.Environment.SetProperty(LorbeTro.Environment.FIELD_NAME.DEBUG_MODE, true);
            ResourceManager res = Facade.ResourceManager;
            res.LoadAssetsAsync(10021, "ui_main", "Panel");
            // Panel is found under Resources, so no bundle gets counted.
            Assert.Equal("", Counts());
            res.LoadAssetsAsync(10022, "ui_main", "Other");
            // Other is not under Resources, so the load falls back to the ui_main bundle and
            // counts it.
            Assert.Equal("ui_main.unity3d=1", Counts());
            host.RunUntil(() => host.Has("OnResourceWasAwakened\t10022"), 2);
            Assert.Equal(Lua("ResourceHandler.OnResourceWasAwakened", 10021, "Panel (UnityEngine.GameObject)"), host.Lines("10021")[0]);
            Assert.Equal(Lua("ResourceHandler.OnResourceWasAwakened", 10022, "Other (UnityEngine.GameObject)"), host.Lines("10022")[0]);
            LorbeTro.Environment.SetProperty(LorbeTro.Environment.FIELD_NAME.DEBUG_MODE, false);
        }
    }

    [Fact]
    public void Resource_SyncLoadsAndManifestTryDataPathThenContentPath()
    {
        using (TestHost host = Host())
        {
            // The content path is StreamingAssets under the app data path. Its bundles differ from
            // the data folder's, so the checks can tell which one was read.
            string content = host.DataPath + "/app/StreamingAssets";
            Application.dataPath = host.DataPath + "/app";
            TestHost.Bundle(content + "/hero.unity3d", "Hero.prefab", "");
            TestHost.Bundle(content + "/extra.unity3d", "horn.wav", Wav(1));
            TestHost.Bundle(content + "/StreamingAssets", "AssetBundleManifest", "extra.unity3d: hero.unity3d\n");
            ResourceManager res = Facade.ResourceManager;
            AssetBundle hero = res.LoadBundleFromFile("hero");
            // Only the data folder's hero has cry, which shows the data folder is tried first.
            Assert.NotNull(hero.LoadAsset<AudioClip>("cry"));
            hero.Unload(false);
            // extra exists only under the content path, so this clip comes from the fallback.
            Assert.Equal("horn", res.LoadAudioClip("extra", "horn").name);
            Assert.Null(res.LoadAudioClip("nowhere", "horn"));

            File.Delete(host.DataPath + "/StreamingAssets");
            // With the data folder's manifest deleted, Startup reads the one under the content
            // path, where extra depends on hero; the counts show that dependency.
            res.Startup();
            res.LoadAssetsAsync(10031, "extra", "horn");
            Assert.Equal("extra.unity3d=1,hero.unity3d=1", Counts());
        }
    }

    [Fact]
    public void Object_CameraInWorldLoadsReachLuaAndGroundHeight()
    {
        using (TestHost host = Host())
        {
            ObjectManager objects = Facade.ObjectManager;
            // The main camera lives in the WORLD scene and is the camera Camera.main finds.
            Assert.Equal("WORLD", objects.MainCamera.scene.name);
            Assert.Same(objects.MainCameraComponent, Camera.main);

            objects.LoadObjectAsync(10041, "hero", "Hero");
            host.RunUntil(() => host.Has("OnObjectWasAwakened"), 2);
            Assert.Equal(Lua("ObjectHandler.OnObjectWasAwakened", 10041, "Hero (UnityEngine.GameObject)"), host.Lines("OnObjectWasAwakened")[0]);
            // Object loads report through the object handler only, never through the resource
            // handler.
            Assert.Empty(host.Lines("OnResourceWasAwakened"));

            Assert.Equal("WORLD", objects.CreateWorldGameObject("Tree").scene.name);
            // World objects go into WORLD without changing the active scene, which stays MAIN.
            Assert.Equal("MAIN", Scenes.GetActiveScene().name);

            GameObject ground = objects.CreateWorldGameObject("Ground");
            ground.tag = "Ground";
            ground.transform.position = new Vector3(10, 4, 10);
            // Ground's collider spans y 3 to 5 and x and z 8 to 12, so (11, 50, 9) lies above its
            // top at 5.
            ground.AddComponent<BoxCollider>().size = new Vector3(4, 2, 4);
            GameObject roof = objects.CreateWorldGameObject("Roof");
            roof.transform.position = new Vector3(-10, 4, -10);
            roof.AddComponent<BoxCollider>();
            Assert.Equal(5f, objects.GetGroundHeightOnTargetPosition(new Vector3(11, 50, 9)), 3);
            // Roof has a collider but no Ground tag, and the height reported under it is 0; the
            // height where nothing lies is also 0.
            Assert.Equal(0f, objects.GetGroundHeightOnTargetPosition(new Vector3(-10, 0, -10)));
            Assert.Equal(0f, objects.GetGroundHeightOnTargetPosition(new Vector3(30, 0, 30)));
        }
    }

    [Fact]
    public void Scene_LoadsActivatesAndUnloadsWithLuaEvents()
    {
        using (TestHost host = Host())
        {
            LorbeTro.SceneManager scenes = Facade.SceneManager;
            // The progress JSON keeps its dot where the locale writes decimals with a comma.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The previous culture is restored in finally, so a failing load cannot leave the
            // German number format on the thread.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                scenes.LoadScene(10051, "Arena", "maps/scene_a");
                host.RunUntil(() => host.Has("OnSceneWasAwakened\t1\t"), 2);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            List<string> lines = host.Lines("OnSceneWasAwakened");
            // Scene events as checked here: 11 is load started with the name, 12 is progress as
            // JSON reaching 0.9, and 1 is loaded and active. Below, 2 is unloaded and 3 is
            // cancelled.
            Assert.Equal(Lua("SceneHandler.OnSceneWasAwakened", 11, "Arena"), lines[0]);
            Assert.StartsWith(Lua("SceneHandler.OnSceneWasAwakened", 12, "{\"sceneName\":\"Arena\",\"progress\":"), lines[1]);
            Assert.Contains(Lua("SceneHandler.OnSceneWasAwakened", 12, "{\"sceneName\":\"Arena\",\"progress\":0.9}"), lines);
            Assert.Equal(Lua("SceneHandler.OnSceneWasAwakened", 1, "Arena"), lines[lines.Count - 1]);
            Assert.Equal("Arena", scenes.GetActiveScene());
            // The scene's bundle, in a folder, is released and unloaded with its dependency.
            Assert.Equal("", Counts());
            Assert.Equal("", Loaded());

            scenes.SetActiveScene("Nowhere");
            // An unknown name only logs this message and leaves the active scene unchanged.
            Assert.True(host.Has("不存在名称为‘Nowhere’的场景实例"));
            Assert.Equal("Arena", scenes.GetActiveScene());

            // Unloading the later of two scenes takes that one off the focus list, not the earlier one.
            scenes.LoadScene(10052, "Field", "maps/scene_a");
            host.RunUntil(() => host.Has("OnSceneWasAwakened\t1\tField"), 2);
            scenes.UnloadScene("Field");
            // No missing-scene message appears: Field was found and removed, and focus returns to
            // Arena.
            Assert.False(host.Has("不存在名称为‘Field’的场景实例"));
            Assert.Equal("Arena", scenes.GetActiveScene());

            scenes.UnloadScene("Arena");
            // The unload event and the removal of the scene need frames to finish.
            host.Frames(2);
            Assert.Equal(Lua("SceneHandler.OnSceneWasAwakened", 2, "Arena"), host.Lines("OnSceneWasAwakened").Last());
            Assert.False(Scenes.GetSceneByName("Arena").IsValid());
            Assert.Equal("MAIN", scenes.GetActiveScene());
        }
    }

    [Fact]
    public void Scene_UnloadWhileLoadingCancelsAndASecondLoadRevives()
    {
        using (TestHost host = Host())
        {
            LorbeTro.SceneManager scenes = Facade.SceneManager;
            // Cancelled while its bundle loads.
            scenes.LoadScene(10061, "Arena", "maps/scene_a");
            // Unloading before any frame runs cancels the load while the bundle is loading.
            scenes.UnloadScene("Arena");
            host.RunUntil(() => host.Has("OnSceneWasAwakened\t3\tArena"), 2);
            // The counts can clear after the cancel event, so this waits for them separately.
            host.RunUntil(() => Counts() == "", 2);
            host.Frames(1);
            // Only the cancel is logged, with no start event before it.
            Assert.Single(host.Lines("OnSceneWasAwakened"));

            // Cancelled while the scene itself loads.
            scenes.LoadScene(10062, "Arena", "maps/scene_a");
            // Event 11 means the scene itself is loading when the unload arrives.
            host.RunUntil(() => host.Has("OnSceneWasAwakened\t11\tArena"), 2);
            scenes.UnloadScene("Arena");
            // A second cancel event, and the half-loaded scene is gone.
            host.RunUntil(() => host.Lines("OnSceneWasAwakened\t3\tArena").Count == 2, 2);
            Assert.False(Scenes.GetSceneByName("Arena").IsValid());
            Assert.Equal("MAIN", scenes.GetActiveScene());

            // Revived by a second load before the cancel is carried out.
            scenes.LoadScene(10063, "Arena", "maps/scene_a");
            scenes.UnloadScene("Arena");
            // The same id loads again before the cancel is carried out. The load completes, and no
            // third cancel event appears.
            scenes.LoadScene(10063, "Arena", "maps/scene_a");
            host.RunUntil(() => host.Has("OnSceneWasAwakened\t1\tArena"), 2);
            Assert.Equal(2, host.Lines("OnSceneWasAwakened\t3\t").Count);
            Assert.Equal("Arena", scenes.GetActiveScene());
            Assert.Equal("", Counts());
        }
    }

    [Fact]
    public void Sound_MusicEffectsSpeechAndVolumes()
    {
        using (TestHost host = Host())
        {
            SoundManager sound = Facade.SoundManager;
            AudioSource[] sources = host.Controller.GetComponents<AudioSource>();
            // The controller's three AudioSources in order: music, effect, speech.
            AudioSource music = sources[0], effect = sources[1], speech = sources[2];

            sound.PlayBackgroundMusic(10071, "music", "theme");
            // Music loads asynchronously, so it is not playing right after the call.
            Assert.False(sound.IsBackgroundMusicPlaying());
            host.RunUntil(() => sound.IsBackgroundMusicPlaying(), 2);
            Assert.Equal("theme", music.clip.name);
            Assert.True(music.loop);
            // theme is looped, so it keeps playing through 60 frames.
            host.Frames(60);
            Assert.True(sound.IsBackgroundMusicPlaying());
            sound.PauseBackgroundMusic();
            Assert.False(sound.IsBackgroundMusicPlaying());
            sound.ResumeBackgroundMusic();
            Assert.True(sound.IsBackgroundMusicPlaying());
            // Play state follows BackgroundMusicEnabled: off stops it from reporting playing, on
            // brings it back.
            sound.BackgroundMusicEnabled = false;
            Assert.False(sound.IsBackgroundMusicPlaying());
            sound.BackgroundMusicEnabled = true;
            Assert.True(sound.IsBackgroundMusicPlaying());
            sound.StopBackgroundMusic();
            Assert.False(sound.IsBackgroundMusicPlaying());

            sound.BackgroundMusicVolume = 0.25f;
            sound.SoundEffectVolume = 0.5f;
            sound.SoundSpeechVolume = 0.75f;
            Assert.Equal(new[] { 0.25f, 0.5f, 0.75f }, new[] { music.volume, effect.volume, speech.volume });

            // Effects load at once; a cached one plays even when its bundle is gone.
            sound.PlaySoundEffect(10072, "hero", "cry", true);
            Assert.True(effect.isPlaying);
            File.Delete(host.DataPath + "/hero.unity3d");
            host.Frames(30);
            Assert.False(effect.isPlaying);
            // Id 10073 was never cached and hero.unity3d is gone, so nothing plays. Id 10072 was
            // cached by the true argument above, so it plays without the bundle.
            sound.PlaySoundEffect(10073, "hero", "cry");
            Assert.False(effect.isPlaying);
            sound.PlaySoundEffect(10072, "hero", "cry");
            Assert.True(effect.isPlaying);

            // Switched off, neither effects nor speech play, here or at a point.
            host.Frames(30);
            sound.SoundEffectEnabled = false;
            sound.SoundSpeechEnabled = false;
            sound.PlaySoundEffect(10072, "hero", "cry");
            sound.PlaySoundSpeech("music", "theme");
            sound.PlaySoundEffectAtPoint(10072, "hero", "cry", Vector3.zero);
            sound.PlaySoundSpeechAtPoint("music", "theme", Vector3.zero);
            Assert.False(effect.isPlaying || speech.isPlaying);
            // "One shot audio" is the name Unity gives the temporary object from
            // AudioSource.PlayClipAtPoint; none exists, so the at-point calls created no sound
            // object.
            Assert.Null(GameObject.Find("One shot audio"));
        }
    }

    [Fact]
    public void Sound_SpeechStopsTheLinePlayingFirst()
    {
        using (TestHost host = Host())
        {
            SoundManager sound = Facade.SoundManager;
            AudioSource speech = host.Controller.GetComponents<AudioSource>()[2];
            // The bundle's prefab "long" comes first; the clip of that name is the one played.
            sound.PlaySoundSpeech("hero", "long");
            // long is 100 seconds long, so it is still playing after two frames.
            host.Frames(2);
            Assert.True(speech.isPlaying);
            sound.PlaySoundSpeech("hero", "short");
            host.Frames(6);
            // short lasts 0.1 seconds. Six frames later speech has stopped, so long was replaced
            // rather than left running.
            Assert.False(speech.isPlaying);
        }
    }

    [Fact]
    public void Sound_OnlyTheNewestMusicIdPlays()
    {
        using (TestHost host = Host())
        {
            SoundManager sound = Facade.SoundManager;
            AudioSource music = host.Controller.GetComponents<AudioSource>()[0];
            sound.PlayBackgroundMusic(10081, "music", "theme");
            sound.PlayBackgroundMusic(10082, "music", "battle");
            bool sawTheme = false;
            // Runs each frame and remembers whether theme was ever the clip before battle became
            // it.
            host.RunUntil(() =>
            {
                sawTheme |= music.clip != null && music.clip.name == "theme";
                return music.clip != null && music.clip.name == "battle";
            }, 2);
            // The older id's clip never reached the music source.
            Assert.False(sawTheme);
            Assert.True(sound.IsBackgroundMusicPlaying());
        }
    }
}
