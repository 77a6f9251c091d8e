/*
 * Starts the game in a TestHost, builds asset bundles in its data folder and checks the GUI
 * manager, the loaders it creates and the UI handler's panels against them. Host first resets
 * shared state by closing leftover panels and packages, then writes three bundles whose contents
 * the tests rely on; Png and Chunk assemble valid images for those bundles. Icon creates a fresh
 * copy of the shop package's main component and points its loader at a URL. The icon tests use it
 * to watch how the manager loads, shares, counts and frees textures across host frames. Later
 * tests cover shaders and materials, the effect root, the device address and the message and logo
 * panels.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using FairyGUI;
using Game;
using LuaInterface;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 8: __GuiManager (packages, icons, textures, shaders, effect root, device), ExGLoader,
/// UIHandler and its panels, in the running game with bundles made here in its data folder.
/// </summary>
public class GuiTests
{
    /// <summary>
    /// The cast to the concrete __GuiManager exposes fields such as mTextureAbRefDic that the tests
    /// inspect.
    /// </summary>
    static __GuiManager Gui { get { return (__GuiManager)SimpleFacade.Instance().GuiManager; } }

    static LorbeTro.LuaManager LuaManagerOf() { return SimpleFacade.Instance().LuaManager; }

    /// <summary>
    /// Starts the game, then puts in its data folder: icons.unity3d (PNGs a..k, a is 1x2, b 2x2, …, and a text zzz),
    /// shop.unity3d (the package "shop": main with a loader "icon") and shaders.unity3d.
    /// </summary>
    static TestHost Host(Action beforeStart = null)
    {
        // UIHandler is a singleton, so panels left open by an earlier test are closed one by one,
        // with CloseUI taking the first open panel on each pass.
        while (UIHandler.Instance().FindUI<BasePanel>() != null)
            UIHandler.Instance().CloseUI<BasePanel>();
        // Packages are removed as well, so every test starts with shop unloaded.
        UIPackage.RemoveAllPackages();
        // The host is created unstarted so beforeStart can change settings such as the screen size
        // before the game reads them.
        TestHost host = new TestHost(false);
        beforeStart?.Invoke();
        host.Start();
        // Bundle takes entry names and contents in alternation. Letter number i gets a PNG i+1
        // pixels wide and 2 high, so a is 1x2, c is 3x2 and k is 11x2. zzz.txt is an entry that is
        // not an image.
        TestHost.Bundle(host.DataPath + "/icons.unity3d", "abcdefghijk".SelectMany((c, i) => new object[] { c + ".png", Png(i + 1, 2) }).Concat(new object[] { "zzz.txt", "no icon" }).ToArray());
        // The package description lives in shop_fui.bytes; its main component is 200 wide and
        // holds the loader named icon.
        TestHost.Bundle(host.DataPath + "/shop.unity3d", "shop_fui.bytes",
            "<package name=\"shop\"><component name=\"main\" width=\"200\" height=\"100\"><loader name=\"icon\"/></component></package>");
        // Glow.shader has empty content, and notes.txt is an entry that is not a shader.
        TestHost.Bundle(host.DataPath + "/shaders.unity3d", "Glow.shader", new byte[0], "notes.txt", new byte[1]);
        return host;
    }

    /// <summary>A real grey PNG of w x h pixels.</summary>
    static byte[] Png(int w, int h)
    {
        // The fixed signature comes first, then the header, image data and end chunks in that
        // order.
        MemoryStream png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        // The header chunk carries width and height as big-endian integers followed by five
        // one-byte settings.
        Chunk(png, "IHDR", Be(w).Concat(Be(h)).Concat(new byte[] { 8, 0, 0, 0, 0 }).ToArray());
        MemoryStream raw = new MemoryStream();
        // The image data is zlib-compressed rows, each a filter byte plus one byte per pixel, all
        // zero; Png(2,2) compresses 6 zeros. leaveOpen keeps raw usable, and disposing the
        // compressor flushes it before raw.ToArray is read.
        using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            z.Write(new byte[h * (w + 1)]);
        Chunk(png, "IDAT", raw.ToArray());
        Chunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    static void Chunk(Stream s, string type, byte[] data)
    {
        // The checksum covers the chunk type and data but not the length.
        byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
        // This is a bitwise CRC-32 in reflected form. 0u - (crc & 1) is all ones when the low bit
        // is set and zero otherwise, so the polynomial is XORed in only then, without a branch.
        uint crc = 0xFFFFFFFF;
        foreach (byte b in body)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++)
                crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
        }
        // The length counts data only, for example 13 bytes for the header chunk: 4 + 4 + 5.
        s.Write(Be(data.Length));
        s.Write(body);
        // The final inversion completes the checksum, and the cast only lets Be write its four
        // bytes.
        s.Write(Be((int)~crc));
    }

    /// <summary>
    /// Writes the value big-endian, so Be(258) gives 0, 0, 1, 2.
    /// </summary>
    static byte[] Be(int v) { return new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

    static GLoader Icon(string url)
    {
        // Each call creates a new main component, so every loader is independent.
        GLoader loader = Gui.CreateObject("shop", "main").asCom.GetChild("icon").asLoader;
        loader.url = url;
        return loader;
    }

    [Fact]
    public void PackagesFromBundlesCreateObjectsAndHandLuaTheObjectOnce()
    {
        using (TestHost host = Host())
        {
            // main's width comes from the package description, and its loader is created as
            // ExGLoader.
            GComponent main = Gui.CreateObject("shop", "main").asCom;
            Assert.Equal(200, main.width);
            Assert.IsType<ExGLoader>(main.GetChild("icon"));

            // GuiTest.Get hands back a fresh Lua function, which CallFunction returns as its first
            // result.
            LuaManagerOf().DoString("GuiTest = {} function GuiTest.Get() return function(obj) print('[lua] created', obj ~= nil) end end");
            LuaFunction fn = (LuaFunction)LuaManagerOf().CallFunction("GuiTest.Get", new object[0])[0];
            // The callback must run exactly once, after which the manager releases the function
            // and its reference reads -1.
            Gui.CreateObjectAsync("shop", "main", false, fn);
            Assert.Single(host.Lines("[lua] created\ttrue"));
            Assert.Equal(-1, fn.GetReference());

            // RemoveAllPackage unloads shop, so neither FairyGUI's lookup nor its creation finds
            // it afterwards.
            Gui.RemoveAllPackage();
            Assert.Null(UIPackage.GetByName("shop"));
            Assert.Null(UIPackage.CreateObject("shop", "main"));
        }
    }

    [Fact]
    public void PackageReferencesCountPerNameAndAPackageComesBackAfterRemoval()
    {
        using (TestHost host = Host())
        {
            // Removing a package that was never added is harmless. Two adds need two removes
            // before it unloads, and a third remove is harmless again. CreateObject then brings
            // shop back by itself, without an "already loaded" line.
            Gui.RemovePackage("shop");
            Gui.AddPackage("shop");
            Gui.AddPackage("shop");
            Gui.RemovePackage("shop");
            Assert.NotNull(UIPackage.GetByName("shop"));
            Gui.RemovePackage("shop");
            Assert.Null(UIPackage.GetByName("shop"));
            Gui.RemovePackage("shop");
            Assert.NotNull(Gui.CreateObject("shop", "main"));
            Assert.Empty(host.Lines("already loaded"));
        }
    }

    [Fact]
    public void IconsLoadThroughTheLoaderFailOnBadUrlsAndDropLateReplies()
    {
        using (TestHost host = Host())
        {
            // A loader fails at once for a missing bundle and for the shapes "icons/a" and
            // "x/icons/a". A missing entry in an existing bundle fails only after frames.
            GLoader bad = Icon("4/nothere/a"), missing = Icon("4/icons/zzz");
            Assert.True(bad.loadFailed && Icon("icons/a").loadFailed && Icon("x/icons/a").loadFailed);
            host.Frames(3);
            Assert.True(missing.loadFailed);

            GLoader icon = Icon("4/icons/b"), moved = Icon("4/icons/c");
            // The URL changes before the load finishes, so the loader shows d and the reply for c
            // is not applied to it.
            moved.url = "4/icons/d";
            host.Frames(3);
            Assert.Equal("b", icon.texture.nativeTexture.name);
            Assert.Equal(2, icon.texture.width);
            Assert.Equal("d", moved.texture.nativeTexture.name);
            NTexture late = null;
            // The callback runs before any frame, so c is already in the pool from the earlier
            // request, and the handed texture has one reference.
            Gui.LoadIcon("4/icons/c", (t, u) => late = t, null);
            Assert.Equal(1, late.refCount);

            // A bundle that fails to load answers every icon waiting on it; a later request loads the file again.
            File.WriteAllText(host.DataPath + "/later.unity3d", "not a bundle");
            // Two icons wait on the same broken bundle and both fail.
            GLoader first = Icon("8/later/a"), second = Icon("9/later/b");
            host.Frames(3);
            Assert.True(first.loadFailed && second.loadFailed);
            File.Delete(host.DataPath + "/later.unity3d");
            // The file is rebuilt as a real bundle, and a new request loads it, so the earlier
            // failure is not kept.
            TestHost.Bundle(host.DataPath + "/later.unity3d", "a.png", Png(1, 2));
            GLoader again = Icon("8/later/a");
            host.Frames(3);
            Assert.Equal("a", again.texture.nativeTexture.name);
        }
    }

    [Fact]
    public void IconReferencesFollowTheirLoadersAndCleanAllFreesEverything()
    {
        using (TestHost host = Host())
        {
            // Both loaders share one NTexture with one reference each. Clearing a URL or disposing
            // a loader releases its reference, down to zero.
            GLoader first = Icon("7/icons/a");
            host.Frames(3);
            NTexture a = first.texture;
            GLoader second = Icon("7/icons/a");
            Assert.Same(a, second.texture);
            Assert.Equal(2, a.refCount);
            first.url = null;
            Assert.Equal(1, a.refCount);
            second.Dispose();
            Assert.Equal(0, a.refCount);

            // cleanAllIcon disposes textures even at zero references, so the next request builds a
            // new texture with a single reference.
            Gui.cleanAllIcon();
            Assert.True(a.disposed);
            GLoader again = Icon("7/icons/a");
            host.Frames(3);
            Assert.NotSame(a, again.texture);
            Assert.Equal(1, again.texture.refCount);
        }
    }

    [Fact]
    public void IconsOfOneBundleShareOneLoadAndTheLastUnloadsIt()
    {
        using (TestHost host = Host())
        {
            // All three requests are made before any frame, so they join one TextureAbRef keyed by
            // the bundle's full path, which counts three holders and queues three callbacks.
            GLoader[] loaders = "abc".Select(c => Icon("5/icons/" + c)).ToArray();
            string path = Application.persistentDataPath + "/icons.unity3d";
            TextureAbRef abRef = Gui.mTextureAbRefDic[path];
            Assert.Single(Gui.mTextureAbRefDic);
            Assert.Equal(3, abRef.mRefCount);
            Assert.Equal(3, abRef.mCallBackList.Count);
            // Once the bundle has loaded, each loader has its own texture, the entry leaves the
            // dictionary and its bundle field is cleared.
            host.Frames(3);
            Assert.Equal(new[] { "a", "b", "c" }, loaders.Select(l => l.texture.nativeTexture.name));
            Assert.Empty(Gui.mTextureAbRefDic);
            Assert.Null(abRef.mAb);
            Assert.Empty(host.Lines("already loaded"));
            // Loading the file again must return a bundle, since Unload on a null result would
            // throw, so the manager no longer holds it.
            AssetBundle.LoadFromFile(path).Unload(false);
        }
    }

    [Fact]
    public void IdleSweepFreesUnheldIconsOnlyWhenThePoolIsFull()
    {
        using (TestHost host = Host())
        {
            // Eleven icons are loaded, then nine lose their loaders while a and b stay held.
            GLoader[] loaders = "abcdefghijk".Select(c => Icon("6/icons/" + c)).ToArray();
            host.Frames(3);
            NTexture[] textures = loaders.Select(l => l.texture).ToArray();
            foreach (GLoader l in loaders.Skip(2))
                l.url = null;
            // The wait is 30 frames per POOL_CHECK_TIME unit plus two. After it, the nine unheld
            // textures are disposed and the two held ones kept.
            host.Frames(30 * __GuiManager.POOL_CHECK_TIME + 2);
            Assert.False(textures[0].disposed);
            Assert.False(textures[1].disposed);
            Assert.True(textures.Skip(2).All(t => t.disposed));

            // With only b unheld, another sweep period passes without disposing it.
            loaders[1].url = null;
            host.Frames(30 * __GuiManager.POOL_CHECK_TIME);
            Assert.False(textures[1].disposed);
        }
    }

    [Fact]
    public void TexturesLoadSynchronouslyAndStopAtTheFirstMissingName()
    {
        using (TestHost host = Host())
        {
            // b is 2 pixels wide and c is 3, matching the widths Host gave them.
            Assert.Equal(2, Gui.LoadTexture2DSync("icons", "b").width);
            // The batch stops at zzz, the entry that is not an image, so c is not returned; the
            // single load of zzz gives null.
            Assert.Equal(new[] { "a", "b" }, Gui.LoadTexture2DsSync("icons", new[] { "a", "b", "zzz", "c" }).Select(t => t.name));
            Assert.Equal(3, Gui.LoadFairyTextureSync("icons", "c").width);
            Assert.Null(Gui.LoadFairyTextureSync("icons", "zzz"));
            Assert.Equal(new[] { 1, 2 }, Gui.LoadFairyTexturesSync("icons", new[] { "a", "b", "zzz" }).Select(t => t.width));
            Assert.Null(Gui.LoadTexture2DSync("nothere", "a"));
        }
    }

    [Fact]
    public void ShadersComeFromTheShaderBundleThenTheEngineAndMaterialsFollow()
    {
        using (TestHost host = Host())
        {
            // The shader bundle loads over frames. The wait ends once GetShader returns something
            // other than the engine's own Glow.
            Gui.LoadBundleShader(77, "shaders");
            host.RunUntil(() => __GuiManager.GetShader("Glow") != Shader.Find("Glow"));
            Shader glow = __GuiManager.GetShader("Glow");
            // Names not found in the bundle fall back to Shader.Find.
            Assert.Same(Shader.Find("Other"), __GuiManager.GetShader("Other"));
            Material shared = new Material(Shader.Find("Glow"));
            GameObject obj = new GameObject("fx");
            obj.AddComponent<MeshRenderer>().sharedMaterial = shared;
            GameObject child = new GameObject("off");
            child.transform.SetParent(obj.transform);
            child.AddComponent<MeshRenderer>().enabled = false;
            // ResetShader puts the bundle's Glow on the shared material itself.
            Gui.ResetShader(obj);
            Assert.Same(glow, shared.shader);

            // AddMaterials appends a material named outline, using Glow, to the enabled renderer
            // only; the disabled child stays without materials.
            Gui.AddMaterials(obj, "outline", "Glow");
            MeshRenderer r = obj.GetComponent<MeshRenderer>();
            Assert.Equal(new[] { "Glow", "outline" }, r.sharedMaterials.Select(m => m.name));
            Assert.Same(glow, r.sharedMaterials[1].shader);
            Assert.Empty(child.GetComponent<MeshRenderer>().sharedMaterials);
            // Removing by the original material's name leaves both materials, while removing
            // outline leaves only the shared original.
            Gui.RemoveMaterials(obj, "Glow");
            Assert.Equal(2, r.sharedMaterials.Length);
            Gui.RemoveMaterials(obj, "outline");
            Assert.Same(shared, r.sharedMaterials.Single());

            Material red = new Material(Shader.Find("Red"));
            // SetMaterial reaches the disabled child as well.
            Gui.SetMaterial(obj, red);
            Assert.Same(red, child.GetComponent<MeshRenderer>().sharedMaterial);
            // ChangeMaterials loads from Resources under the data path, so the path and an empty
            // blue.mat are set up first.
            Application.dataPath = host.DataPath;
            Directory.CreateDirectory(host.DataPath + "/Resources/mats");
            File.WriteAllText(host.DataPath + "/Resources/mats/blue.mat", "");
            __GuiManager.ChangeMaterials(obj, "mats/blue");
            Assert.Equal("blue", r.sharedMaterial.name);

            // CreatePanel builds a unit quad of two triangles sharing the 0-2 diagonal, with 1 by
            // 1 bounds and a material named panelmat.
            GameObject quad = Gui.CreatePanel("quad", "panelmat", "Glow");
            Mesh mesh = quad.GetComponent<MeshFilter>().mesh;
            Assert.Equal(new[] { 0, 1, 2, 0, 2, 3 }, mesh.triangles);
            Assert.Equal(new Vector3(1, 1, 0), mesh.bounds.size);
            Assert.Equal("panelmat", quad.GetComponent<MeshRenderer>().sharedMaterial.name);

            // Once the shader bundle is unloaded, GetShader falls back to the engine again.
            Gui.UnloadAssetBundleShader("shaders");
            Assert.Same(Shader.Find("Glow"), __GuiManager.GetShader("Glow"));
        }
    }

    [Fact]
    public void EffectRootScalesScreenToUiAndTakesEffects()
    {
        // The screen size is set before start, so the effect root is built for 1920x1080.
        using (TestHost host = Host(() => { Screen.width = 1920; Screen.height = 1080; }))
        {
            GameObject root = GameObject.Find("UGUI_EFFECT_ROOT");
            // The root already exists, so asking again with 5 returns it with its order of 30000
            // unchanged.
            Assert.Same(root, Gui.CreateUguiEeffectRoot(5));
            Assert.Equal(30000, root.GetComponent<Canvas>().sortingOrder);

            GameObject effect = new GameObject("effect");
            effect.AddComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 2;
            GameObject mesh = new GameObject("mesh");
            mesh.transform.SetParent(effect.transform);
            mesh.AddComponent<MeshRenderer>().sortingOrder = 1;
            // Position x and y and the whole scale are multiplied by 1.5, the ratio of the 1920
            // screen width to the 1280 mask width below. So 10 becomes 15, 20 becomes 30, z stays
            // 3, and scale (1,2,3) becomes (1.5,3,4.5). Each renderer's order is raised by the
            // root's 30000, giving 30002 and 30001.
            Gui.SetEeffectParent(effect, new Vector3(10, 20, 3), new Vector3(0, 90, 0), new Vector3(1, 2, 3));
            Assert.Same(root.transform, effect.transform.parent);
            Assert.Equal(new Vector3(15, 30, 3), effect.transform.localPosition);
            Assert.Equal(new Vector3(1.5f, 3, 4.5f), effect.transform.localScale);
            Assert.Equal(30002, effect.GetComponent<ParticleSystemRenderer>().sortingOrder);
            Assert.Equal(30001, mesh.GetComponent<MeshRenderer>().sortingOrder);
            // Parenting it again keeps the orders.
            Gui.SetEeffectParent(effect, new Vector3(10, 20, 3), new Vector3(0, 90, 0), new Vector3(1, 2, 3));
            Assert.Equal(30002, effect.GetComponent<ParticleSystemRenderer>().sortingOrder);
            Assert.Equal(30001, mesh.GetComponent<MeshRenderer>().sortingOrder);

            // The destruction takes effect after a frame, and a new root then uses the order it is
            // given.
            Gui.DestroyUguiEeffectRoot();
            host.Frames(1);
            Assert.Null(GameObject.Find("UGUI_EFFECT_ROOT"));
            Assert.Equal(7, Gui.CreateUguiEeffectRoot(7).GetComponent<Canvas>().sortingOrder);

            // CreateMask covers the 1280-wide UI with the given alpha.
            GGraph mask = Gui.CreateMask(0.5f);
            Assert.Equal(1280, mask.width);
            Assert.Equal(0.5f, mask.fillColor.a);
        }
    }

    [Fact]
    public void DeviceMacIsTheFirstNetworkCardsWithAColonEveryTwoHexDigits()
    {
        using (TestHost host = Host())
        {
            // The expected value is the address of the first non-loopback card with a non-empty
            // one, split into two-digit groups, so 0A1B2C becomes 0A:1B:2C. When there is no such
            // card it is an empty string.
            string mac = NetworkInterface.GetAllNetworkInterfaces().Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.GetPhysicalAddress().ToString()).FirstOrDefault(a => a != "") ?? "";
            Assert.Equal(string.Join(":", Enumerable.Range(0, mac.Length / 2).Select(i => mac.Substring(2 * i, 2))), Gui.GetMac());
        }
    }

    /// <summary>The view of the panel opened last.</summary>
    static GComponent Top() { return (GComponent)GRoot.inst.GetChildAt(GRoot.inst.numChildren - 1); }

    [Fact]
    public void MessageBoxIsReusedAndEachButtonRunsItsHandlerAndCloses()
    {
        using (TestHost host = Host())
        {
            string ran = "";
            UIHandler ui = UIHandler.Instance();
            // The child count is taken before showing, so reuse of the box can be checked by
            // count.
            int shown = GRoot.inst.numChildren;
            ui.ShowConfirmMessageBox("first", () => ran += "x");
            MsgboxPanel box = ui.FindUI<MsgboxPanel>();
            // The second show reuses the open box: the same panel, one extra child only, the new
            // text, and controller index 1 for the two-button layout.
            ui.ShowConfirmAndCancelMessageBox("sure?", () => ran += "ok", () => ran += "cancel");
            Assert.Same(box, ui.FindUI<MsgboxPanel>());
            Assert.Equal(shown + 1, GRoot.inst.numChildren);
            Assert.Equal("sure?", Top().GetChild("content").asTextField.text);
            Assert.Equal(1, Top().GetController("bt_controller").selectedIndex);

            // Each button closes the box and removes it from the root. confirm runs the confirm
            // handler, while cancel and close both run the cancel handler.
            foreach (string button in new[] { "confirm", "cancel", "close" })
            {
                ui.ShowConfirmAndCancelMessageBox("sure?", () => ran += "ok", () => ran += "cancel");
                Top().GetChild(button).onClick.Call();
                Assert.Null(ui.FindUI<MsgboxPanel>());
                Assert.Equal(shown, GRoot.inst.numChildren);
            }
            // The one-button box uses index 0, and close runs its only handler, completing
            // "okcancelcancelx".
            ui.ShowConfirmMessageBox("done", () => ran += "x");
            Assert.Equal(0, Top().GetController("bt_controller").selectedIndex);
            Top().GetChild("close").onClick.Call();
            Assert.Equal("okcancelcancelx", ran);
            // Closing the last box also removes its package.
            Assert.Null(UIPackage.GetByName("msgboxpanel"));
        }
    }

    [Fact]
    public void LogoPanelWrapsAroundAndFindAndCloseTakeTheFirstOfAType()
    {
        using (TestHost host = Host())
        {
            UIHandler ui = UIHandler.Instance();
            LogoPanel logo = ui.CreateUI<LogoPanel>();
            // The logo loader is fetched while the logo panel is on top, before the message box
            // covers it.
            GLoader loader = Top().GetChild("loader_logo").asLoader;
            ui.ShowConfirmMessageBox("hi");
            // LogoNum is 2, so ShowNextLogo cycles logo1 and logo2 and wraps back to logo1.
            Assert.Equal(2, logo.LogoNum);
            string shown = "";
            for (int i = 0; i < 5; i++)
            {
                logo.ShowNextLogo();
                shown += loader.packageItem.name + " ";
            }
            Assert.Equal("logo1 logo2 logo1 logo2 logo1 ", shown);

            // Both panels are BasePanels. Find and close take the logo panel, opened first, and
            // closing it disposes its loader while the message box stays open.
            Assert.Same(logo, ui.FindUI<BasePanel>());
            ui.CloseUI<BasePanel>();
            Assert.True(loader.isDisposed);
            Assert.Null(ui.FindUI<LogoPanel>());
            Assert.NotNull(ui.FindUI<MsgboxPanel>());
            ui.CloseUI<MsgboxPanel>();
        }
    }
}
