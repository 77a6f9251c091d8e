/*
 * Drives Game.ExpressionHelper entirely from Lua chunks run on the game's Lua manager inside a
 * TestHost, then checks what those chunks print and what they leave on disk, in the scene, on
 * renderers and on the navigation mesh. Every chunk gets the helper as E and a print wrapper P
 * that tags its output with "[eh]". Said gathers the tagged lines in order, one entry per P call,
 * so each expected string is a transcript joined by "|". Functions that C# must call afterwards
 * are Lua globals, because a chunk's locals vanish when it ends. Asynchronous work is advanced
 * with host frames or RunUntil before asserting.
 */
using System;
using System.Collections;
using System.IO;
using DG.Tweening;
using Game;
using LuaInterface;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>Game.ExpressionHelper reached from Lua through its wrap, one test per group.</summary>
public class ExpressionHelperTests
{
    /// <summary>Runs the chunk with E = Game.ExpressionHelper and P = print with a "[eh]" mark.</summary>
    static void Lua(string chunk)
    {
        // The prelude ends in a newline so the caller's chunk starts on its own line. E and P are
        // locals of this one chunk, so anything C# calls later has to be declared global inside
        // the chunk.
        SimpleFacade.Instance().LuaManager.DoString("local E = Game.ExpressionHelper local function P(...) print('[eh]', ...) end\n" + chunk);
    }

    static string Said(TestHost host)
    {
        // Substring(5) drops the four-character mark and the tab print puts after it, and the
        // remaining tabs between arguments become spaces. For example print('[eh]', true, 5)
        // yields "true 5", and two P calls give "a|b".
        return string.Join("|", host.Lines("[eh]").ConvertAll(l => l.Substring(5).Replace("\t", " ")));
    }

    [Fact]
    public void FilesAreWrittenReadBackMovedAndDeleted()
    {
        using (TestHost host = new TestHost())
        {
            // Forward slashes keep the path usable inside a single-quoted Lua string, where a
            // backslash would start an escape.
            string d = host.DataPath.Replace('\\', '/');
            // One file is walked through its life. 'hello' is five bytes, so its size is 5 and its
            // file hash must equal GetMD5Hash of the same text. The copy in u is then moved to v,
            // which leaves u empty for DeleteFileByPath to remove as a directory. 'x\0y' checks
            // that an embedded zero survives as three bytes.
            Lua($@"local d = '{d}'
                E.WriteAllTextByPath(d .. '/t/a.txt', 'hello')
                P(E.IsFileExists(d .. '/t/a.txt'), E.GetFileSize(d .. '/t/a.txt'), E.GetFileMD5(d .. '/t/a.txt') == E.GetMD5Hash('hello'), E.GetMD5Hash('hello'))
                E.CopyFile(d .. '/t/a.txt', d .. '/u/b.txt')
                E.MoveFileByPath(d .. '/u/b.txt', d .. '/v/c.txt')
                E.WriteAllBytesToFile(d .. '/w/bin', 'x\0y')
                E.CreateFileDirectory(d .. '/x/f.txt')
                E.DeleteFile(d .. '/t/a.txt')
                E.DeleteFileByPath(d .. '/u')
                P(E.IsFileExists(d .. '/t/a.txt'), E.IsFileExists(d .. '/u/b.txt'), E.GetFileSize(d .. '/w/bin'), E.GetPlatFormStreamingAssetsPath())
                function WriteByWWW(path, www) E.WriteAllBytesToFileByWWW(path, www) end");
            // WriteByWWW is reached from C# so a WWW object can be handed in; it copies the five
            // bytes of v/c.txt into y/copy.txt.
            SimpleFacade.Instance().LuaManager.CallFunction("WriteByWWW", d + "/y/copy.txt", new WWW(d + "/v/c.txt"));
            // The first entry comes from the P before the copies. The second comes from the P
            // after the deletes: a.txt is gone, b.txt has moved away and the binary file has three
            // bytes.
            Assert.Equal("true 5 true 5d41402abc4b2a76b9719d911017c592|false false 3 " + Application.streamingAssetsPath, Said(host));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(d, "v/c.txt")));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(d, "y/copy.txt")));
            Assert.Equal(new byte[] { (byte)'x', 0, (byte)'y' }, File.ReadAllBytes(Path.Combine(d, "w/bin")));
            Assert.True(Directory.Exists(Path.Combine(d, "x")) && !Directory.Exists(Path.Combine(d, "u")));
            // DelExtractData removes the whole data folder, not just the files written here.
            Lua("E.DelExtractData()");
            Assert.False(Directory.Exists(d));
        }
    }

    [Fact]
    public void MissingFilesGiveNothing()
    {
        using (TestHost host = new TestHost())
        {
            string d = host.DataPath.Replace('\\', '/');
            // Each call on a missing source must return quietly, because a raised error would stop
            // the chunk before P. Size 0 and an MD5 of nil are the empty answers, and neither the
            // copy nor the move creates its target.
            Lua($@"local d = '{d}'
                E.CopyFile(d .. '/no', d .. '/c1')
                E.MoveFileByPath(d .. '/no', d .. '/c2')
                E.DeleteFile(d .. '/no')
                E.DeleteFileByPath(d .. '/no')
                P(E.GetFileSize(d .. '/no'), E.GetFileMD5(d .. '/no'), E.IsFileExists(d .. '/c1'), E.IsFileExists(d .. '/c2'))
                E.LuaGetAssetsFuiTextureByUrl('agentres/none.png', function(t) P('missing texture', t) end)
                function WriteByWWW(path, www) E.WriteAllBytesToFileByWWW(path, www) end");
            SimpleFacade.Instance().LuaManager.CallFunction("WriteByWWW", d + "/c3", new WWW(d + "/no"));
            // The texture callback arrives on a later frame, so frames run until its line has been
            // printed.
            host.RunUntil(() => host.Has("missing texture"));
            Assert.Equal("0 nil false false|missing texture nil", Said(host));
            // A WWW over a missing file leaves no output file behind.
            Assert.False(File.Exists(Path.Combine(d, "c3")));
        }
    }

    [Fact]
    public void TexturesFromStreamingAssetsReachTheCallback()
    {
        using (TestHost host = new TestHost())
        {
            // The first form only takes a callback. The second form, kept global for C#, returns
            // the enumerator that does the loading.
            Lua(@"E.LuaGetAssetsFuiTextureByUrl('agentres/extract/extract_bg.png', function(t) P('lua form', t ~= nil) end)
                function Enumerate(url) return E.ELuaGetAssetsFuiTextureByUrl(url, function(t) P('enumerated', t ~= nil) end) end");
            host.RunUntil(() => host.Has("lua form"));
            // CallFunction returns the Lua results as an array, and the enumerator is its first
            // element.
            IEnumerator e = (IEnumerator)SimpleFacade.Instance().LuaManager.CallFunction("Enumerate", "agentres/extract/extract_bg.png")[0];
            // Driving the enumerator by hand to its end fires the callback before the assertion,
            // with no host frames needed.
            while (e.MoveNext()) { }
            Assert.Equal("lua form true|enumerated true", Said(host));
        }
    }

    [Fact]
    public void SceneObjectsAreShownAndHiddenByName()
    {
        using (TestHost host = new TestHost())
        {
            // SceneRoot gets four direct children, door nested one level deeper under house, and
            // skill carrying an Animator and a ParticleSystem.
            GameObject root = new GameObject("SceneRoot");
            foreach (string name in new[] { "npc_1", "npc_2", "old_tree", "house" })
                new GameObject(name).transform.SetParent(root.transform);
            new GameObject("door").transform.SetParent(GameObject.Find("house").transform);
            GameObject skill = new GameObject("skill");
            skill.transform.SetParent(root.transform);
            Animator animator = skill.AddComponent<Animator>();
            ParticleSystem ps = skill.AddComponent<ParticleSystem>();
            // One lightmap is installed so GetSceneLightMapData has something to store in the
            // global LightMap for the later chunk.
            LightmapData map = new LightmapData { lightmapColor = new Texture2D(4, 4) };
            LightmapSettings.lightmaps = new[] { map };
            // The GameObject form and the root-name form of the SetObjsActive calls are mixed.
            // Hidden objects read back as nil from GetObjByName. door is hidden although nested
            // under house, and GetChildObjByName still finds npc_2 after the 'npc_' prefix hid it.
            // The second P shows that 'pc_2' revives only npc_2 and that the prefix 'do' revives
            // the nested door.
            Lua(@"E.SetSceneRootObjName('SceneRoot')
                local root = E.GetSceneRootObj()
                E.SetObjsActiveByBeginName(root, 'npc_', false)
                E.SetObjsActiveByContainName('SceneRoot', 'tree', false)
                E.SetObjsActiveByFullName('SceneRoot', 'door', false)
                P(E.SCENE_ROOT_NAME, root ~= nil, E.GetObjByName('npc_1'), E.GetObjByName('old_tree'), E.GetObjByName('door'), E.GetObjByName('house') ~= nil, E.GetChildObjByName('SceneRoot', 'npc_2') ~= nil)
                E.SetObjsActiveByContainName(root, 'pc_2', true)
                E.SetObjsActiveByBeginName('SceneRoot', 'do', true)
                P(E.GetObjByName('npc_1'), E.GetObjByName('npc_2') ~= nil, E.GetObjByName('door') ~= nil)
                local skill = E.GetObjByName('skill')
                E.SetSkillAnimatorAndPs(skill, false)
                LightMap = E.GetSceneLightMapData()");
            Assert.Equal("SceneRoot true nil nil nil true true|nil true true", Said(host));
            // SetSkillAnimatorAndPs with false must both disable the animator and stop the
            // particles.
            Assert.False(animator.enabled || ps.isPlaying);
            // Clearing the lightmaps lets SetLightMapDataValue show that it restores the array
            // kept in LightMap, which is checked by reference at the end.
            LightmapSettings.lightmaps = new LightmapData[0];
            Lua(@"local skill = E.GetObjByName('skill')
                E.ObjectAllAnimatorPlay(skill)
                E.SetParticleSystemEnable(skill, true)
                E.SetLightMapDataValue()");
            // playedFrom being 0 shows that the animator play restarts from the beginning.
            Assert.True(animator.enabled && animator.playedFrom == 0 && ps.isPlaying);
            Assert.Same(map, Assert.Single(LightmapSettings.lightmaps));
        }
    }

    [Fact]
    public void MaterialsAndShadersGoThroughTheRenderers()
    {
        using (TestHost host = new TestHost())
        {
            GameObject player = new GameObject("player");
            MeshRenderer body = player.AddComponent<MeshRenderer>();
            // The body starts on the MatCap shader, the name the XRay swap is told to replace.
            body.sharedMaterial = new Material(Shader.Find("MatCap"));
            PostEffectsBase effect = Camera.main.gameObject.AddComponent<PostEffectsBase>();
            // SetPlayerXRayShaderName pairs XRay with the MatCap shader it replaces, and
            // ReplaceMatCapXRayEffectShader then swaps it on the player's renderer.
            // AddRimMaterials appends a second material. CloseMainCameraEffect with no argument
            // turns the main camera's post effect off.
            Lua(@"local p = E.GetObjByName('player')
                E.SetPlayerXRayShaderName('XRay', 'MatCap')
                E.ReplaceMatCapXRayEffectShader(p)
                E.AddRimMaterials(p)
                E.CloseMainCameraEffect()");
            Assert.Equal("XRay", body.sharedMaterials[0].shader.name);
            Assert.Equal("RimMaterial", body.sharedMaterials[1].name);
            Assert.False(effect.enabled);
            // The reverse calls undo each step, and CloseMainCameraEffect(false) turns the effect
            // back on. AddSdkTargetObj is called twice, and an SDK_TARGET object must exist
            // afterwards.
            Lua(@"local p = E.GetObjByName('player')
                E.RestoreMatCapShader(p)
                E.RemoveRimMaterials(p)
                E.CloseMainCameraEffect(false)
                E.AddSdkTargetObj() E.AddSdkTargetObj()");
            Assert.Equal("MatCap", Assert.Single(body.sharedMaterials).shader.name);
            Assert.True(effect.enabled);
            Assert.NotNull(GameObject.Find("SDK_TARGET"));
        }
    }

    [Fact]
    public void CameraTweenSendsItsValuesFrameByFrame()
    {
        using (TestHost host = new TestHost())
        {
            // This is a 0.1 second tween from 0 to 90. The first frame reports 30, so three frames
            // cover the whole run, a third of the range each. 'held' prints before any value
            // because the callback only runs on frames, and the tween sits in CAMERA_ROTATE_TWEEN
            // while it runs.
            Lua(@"E.CameraTweenToNum(0, 90, 0.1, function(v) P('tween', string.format('%.1f', v)) end)
                P('held', E.CAMERA_ROTATE_TWEEN ~= nil)");
            host.Frames(1);
            Assert.Equal("held true|tween 30.0", Said(host));
            // Of these frames, two report 60 and 90 and the third prints nothing. The field reads
            // nil once the tween has ended.
            host.Frames(3);
            Lua("P('done', E.CAMERA_ROTATE_TWEEN)");
            Assert.Equal("held true|tween 30.0|tween 60.0|tween 90.0|done nil", Said(host));
            // StopCameraTweenToNum kills the second tween before any frame, so no 'second' line
            // appears. The temporary-target callback must see the object DoGetCameraTmpTargetObj
            // returns, and CAMERA_TEMP_TARGET holds its name. CleanUp then drops the target.
            Lua(@"E.CameraTweenToNum(10, 20, 1, function(v) P('second', v) end)
                E.StopCameraTweenToNum()
                E.DoCheckCameraTmpTargetObj(function(t) P('target', t == E.DoGetCameraTmpTargetObj(), E.CAMERA_TEMP_TARGET) end)
                E.CleanUp()");
            // After two frames the target is gone.
            host.Frames(2);
            Lua("P('after', E.DoGetCameraTmpTargetObj())");
            Assert.Equal("held true|tween 30.0|tween 60.0|tween 90.0|done nil|target true CAMERA_TEMP_TARGET|after nil", Said(host));
        }
    }

    /// <summary>An L of two walkable boxes (x 0..10 z 0..2, x 8..10 z 0..10) and an island at x 20..22 z 5..7.</summary>
    static void Walkable()
    {
        // NavMesh.walkable is static and shared between tests, so it is cleared before the boxes
        // are added.
        NavMesh.walkable.Clear();
        // Each Bounds takes a centre and a full size. For example, centre (9,0,5) with size
        // (2,1,10) spans x 8..10 and z 0..10.
        NavMesh.walkable.Add(new Bounds(new Vector3(5, 0, 1), new Vector3(10, 1, 2)));
        NavMesh.walkable.Add(new Bounds(new Vector3(9, 0, 5), new Vector3(2, 1, 10)));
        NavMesh.walkable.Add(new Bounds(new Vector3(21, 0, 6), new Vector3(2, 1, 2)));
    }

    [Fact]
    public void MovementFindsPathsAndBlockedPoints()
    {
        using (TestHost host = new TestHost())
        {
            Walkable();
            // From (1,1) to (9,9) the path turns at the L's inner corner, reported at (8.01,1.99)
            // just inside both boxes, so it has three points. The island at (21,6) cannot be
            // reached, and (15,6) lies off the mesh, so that path is empty.
            Lua(@"local function V(x, z) return {x = x, y = 0, z = z} end
                local function S(v) return string.format('%.2f,%.2f', v.x, v.z) end
                local path = E.FindPathFromNaveMesh(V(1, 1), V(9, 9))
                P(#path, S(path[2]), E.FindPathIsCanReach(V(1, 1), V(9, 9)), E.FindPathIsCanReach(V(1, 1), V(21, 6)), #E.FindPathFromNaveMesh(V(1, 1), V(15, 6)))
                P(E.IsBlockPoint(V(5, 1)), E.IsBlockPoint(V(5, 2.5)), E.IsBlockPoint(V(5, 2.5), 1))
                P(S(E.GetCanMoveMaxDistancePosition(V(1, 1), V(3, 1), 20, 1)), S(E.GetCanMoveMaxDistancePositionByDir(V(1, 1), 0, 1, 5, 1)), S(E.GetOffsetDirByAngle(90)))");
            // In the second entry, (5,1) is inside the first box and (5,2.5) is half a unit past
            // its z edge and blocked, yet it is reported free when 1 is passed as the second
            // argument. In the third entry, moving along +x stops at the edge x=10 despite a reach
            // of 20, and moving along +z from (1,1) stops at z=2. Angle 90 gives the direction
            // (1,0).
            Assert.Equal("3 8.01,1.99 true false 0|false true false|10.00,1.00 1.00,2.00 1.00,0.00", Said(host));
        }
    }

    [Fact]
    public void GetCanMoveDefaultsAreTheMethodsOwn()
    {
        using (TestHost host = new TestHost())
        {
            Walkable();
            // Each row compares a call that relies on trailing defaults with one that passes 1, 0,
            // 0 explicitly, or 10, 9, 1, 0, 0 for the joystick form; equal results show these are
            // the defaults. The other calls change one trailing value: 0.5 gives 9.60 instead of
            // 10.00, and 2.5 leaves (1,1). Angle 90 turns the +z direction to +x and runs to x=10.
            // For the joystick form, 45 gives (6,1) and 10, 6 leaves (1,1).
            Lua(@"local function V(x, z) return {x = x, y = 0, z = z} end
                local function S(v) return string.format('%.2f,%.2f', v.x, v.z) end
                P(S(E.GetCanMoveMaxDistancePosition(V(1, 1), V(2, 1), 9.6, 1)), S(E.GetCanMoveMaxDistancePosition(V(1, 1), V(2, 1), 9.6, 1, 1, 0, 0)), S(E.GetCanMoveMaxDistancePosition(V(1, 1), V(2, 1), 9.6, 1, 0.5)))
                P(S(E.GetCanMoveMaxDistancePositionByDir(V(1, 1), 0, 1, 5, 1)), S(E.GetCanMoveMaxDistancePositionByDir(V(1, 1), 0, 1, 5, 1, 1, 0, 0)), S(E.GetCanMoveMaxDistancePositionByDir(V(1, 1), 0, 1, 5, 1, 1, 2.5)), S(E.GetCanMoveMaxDistancePositionByDir(V(1, 1), 0, 1, 9.6, 1, 1, 0, 90)))
                P(S(E.GetJoyStickCanMoveMaxDistancePositionByDir(V(1, 1), 0, 1, 5, 5)), S(E.GetJoyStickCanMoveMaxDistancePositionByDir(V(1, 1), 0, 1, 5, 5, 10, 9, 1, 0, 0)), S(E.GetJoyStickCanMoveMaxDistancePositionByDir(V(1, 1), 0, 1, 5, 5, 45)), S(E.GetJoyStickCanMoveMaxDistancePositionByDir(V(1, 1), 0, 1, 5, 5, 10, 6)))");
            Assert.Equal("10.00,1.00 10.00,1.00 9.60,1.00|1.00,2.00 1.00,2.00 1.00,1.00 10.00,1.00|5.70,2.00 5.70,2.00 6.00,1.00 1.00,1.00", Said(host));
        }
    }

    [Fact]
    public void OverloadsAreChosenByCountAndTypeAndWrongArgumentsRaiseTheWrapsError()
    {
        using (TestHost host = new TestHost())
        {
            // Two objects share the name box, each with an item child, so the GameObject form and
            // the name form can reach different boxes.
            GameObject first = new GameObject("box"), second = new GameObject("box");
            GameObject item1 = new GameObject("item"), item2 = new GameObject("item");
            item1.transform.SetParent(first.transform);
            item2.transform.SetParent(second.transform);
            Lua(@"function Hide(box) E.SetObjsActiveByBeginName(box, 'it', false) end");
            // Passing the second box as a GameObject selects that overload, and only its item is
            // hidden.
            SimpleFacade.Instance().LuaManager.CallFunction("Hide", second);
            Assert.True(item1.activeSelf && !item2.activeSelf);
            // The name form with 'te' hides the first box's item too. Each pcall catches the
            // wrap's error so its message can be printed. The assertions only check that each
            // expected message appears somewhere in the transcript; four of them name the
            // overloaded method that rejected its arguments.
            Lua(@"E.SetObjsActiveByContainName('box', 'te', false)
                local ok, e
                ok, e = pcall(E.IsBlockPoint) P(e)
                ok, e = pcall(E.SetObjsActiveByContainName, 1, 'a', true) P(e)
                ok, e = pcall(E.CloseMainCameraEffect, true, true) P(e)
                ok, e = pcall(E.GetCanMoveMaxDistancePosition, {x = 0, y = 0, z = 0}, {x = 0, y = 0, z = 0}, 1) P(e)
                ok, e = pcall(E.GetFileSize) P(e)
                ok, e = pcall(E.SetAnimatorEnable, 'box', true) P(e)
                ok, e = pcall(E.New, 1) P(e)");
            Assert.False(item1.activeSelf);
            string said = Said(host);
            foreach (string m in new[] { "IsBlockPoint", "SetObjsActiveByContainName", "CloseMainCameraEffect", "GetCanMoveMaxDistancePosition" })
                Assert.Contains("invalid arguments to method: Game.ExpressionHelper." + m, said);
            Assert.Contains("no overload for method takes '0' arguments", said);
            Assert.Contains("bad argument #1 (UnityEngine.GameObject expected, got string)", said);
            Assert.Contains("invalid arguments to ctor method: Game.ExpressionHelper.New", said);
        }
    }
}
