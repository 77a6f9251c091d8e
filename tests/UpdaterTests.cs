/*
 * Runs the hot-update Updater from Lua against a local HTTP server on a loopback port, then checks
 * the list files it leaves under the host's data folder. Most tests start a TestHost game, point
 * the version-check URL at the server, run a Lua chunk, and run frames until a printed line such
 * as "dl 3 0" shows that the awaited event happened. Updater is a singleton, so each test calls
 * Updater.Destroy before and after use to keep one test's state out of the next. ResServer answers
 * on thread-pool threads, and tests read what it recorded only after waiting for the matching log
 * line or event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Game;
using LorbeTro;
using Xunit;

/// <summary>Issue 6: hot update through LorbeTro.Updater, driven from Lua against a resource server on 127.0.0.1.</summary>
public class UpdaterTests
{
    /// <summary>
    /// The resource server stand-in: /check answers the version check (500 while Answer is null),
    /// /res/NAME serves Files[NAME] (500 when missing); a request for GatedFile waits for Gate.
    /// </summary>
    sealed class ResServer : IDisposable
    {
        readonly HttpListener m_listener = new HttpListener();
        public readonly string Url;
        public string Answer;
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public readonly List<string> Requests = new List<string>();
        /// <summary>
        /// GateReached is set by the serving thread just before it blocks, so a test knows that
        /// this download is in flight and can act during it.
        /// </summary>
        public string GatedFile;
        public readonly ManualResetEventSlim Gate = new ManualResetEventSlim(false);
        public readonly ManualResetEventSlim GateReached = new ManualResetEventSlim(false);

        public ResServer()
        {
            // Binding to port 0 lets the system pick a free port. The probe is stopped at once so
            // that HttpListener can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_listener.Prefixes.Add(Url + "/");
            m_listener.Start();
            // GetContext blocks for each request, and the request is handed to the pool so that a
            // gated request cannot hold up later ones. Closing the listener makes GetContext
            // throw, and the catch ends the loop. IsBackground keeps the thread from holding the
            // test process open.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext ctx = m_listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => Reply(ctx));
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        void Reply(HttpListenerContext ctx)
        {
            // Routing uses the path without its query, while Requests records the query as well,
            // so the check test can assert the parameters the updater sent.
            string path = ctx.Request.Url.AbsolutePath;
            lock (Requests)
                Requests.Add(ctx.Request.Url.PathAndQuery);
            byte[] body = null;
            if (path == "/check")
                body = Answer == null ? null : Encoding.UTF8.GetBytes(Answer);
            else if (path.StartsWith("/res/"))
            {
                // Dropping the five characters of "/res/" turns "/res/x/a.txt" into the key
                // "x/a.txt".
                string name = path.Substring(5);
                if (name == GatedFile)
                {
                    GateReached.Set();
                    // The wait is capped at 5000 ms, so a request is never blocked forever. Once
                    // released, the file is looked up and served as usual.
                    Gate.Wait(5000);
                }
                Files.TryGetValue(name, out body);
            }
            // Errors from writing or closing the response are swallowed, so a connection the
            // client has dropped does not escape the pool thread.
            try
            {
                ctx.Response.StatusCode = body == null ? 500 : 200;
                if (body != null)
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch (Exception) { }
        }

        public void Dispose()
        {
            // The gate is opened first so that any request still waiting on it finishes before the
            // listener closes.
            Gate.Set();
            m_listener.Close();
        }
    }

    /// <summary>
    /// The chunk runs now. Callbacks it registers are seen later by running host frames until their
    /// print appears.
    /// </summary>
    static void Lua(string chunk)
    {
        SimpleFacade.Instance().LuaManager.DoString(chunk);
    }

    static string Data(TestHost host, string name)
    {
        return File.ReadAllText(Path.Combine(host.DataPath, name));
    }

    /// <summary>
    /// Builds a list entry as name|lowercase MD5 hex|byte length|level. For example, "served" at
    /// level 1 gives "x/a.txt|&lt;md5&gt;|6|1".
    /// </summary>
    static string Line(string name, byte[] body, int lvl)
    {
        return name + "|" + Convert.ToHexString(MD5.HashData(body)).ToLowerInvariant() + "|" + body.Length + "|" + lvl;
    }

    /// <summary>Starts the game on a server whose check answers revision 5 with its /res address.</summary>
    static ResServer Serve(TestHost host)
    {
        // Clears any earlier Updater, so the Instance() call in the test's Lua creates one after
        // the check URL below is set.
        Updater.Destroy();
        ResServer server = new ResServer();
        // The check answer reads "revision|base URL": revision 5, with files under /res.
        server.Answer = "5|" + server.Url + "/res";
        LorbeTro.Environment.RESOURCE_AUTHENTICATION_URL = server.Url + "/check";
        return server;
    }

    /// <summary>Lua: the updater as global u, download events printed as "dl TYPE ID".</summary>
    const string Setup = @"u = LorbeTro.Updater.Instance()
        u:AddDownloadResourceHandler(function(t, id, text) if t ~= 4 then print('dl ' .. t .. ' ' .. id) end end)";

    [Fact]
    public void Check_AnswerAndServerErrorReachTheLuaHandler_NewRevisionSaved()
    {
        using (TestHost host = new TestHost())
        using (ResServer server = Serve(host))
        {
            string check = "u:IECheckResVersionCode(function(t, v, text) print('check ' .. t .. ' ' .. v .. ' ' .. text) end)";
            Lua("u = LorbeTro.Updater.Instance() " + check);
            host.RunUntil(() => host.Has("check "));
            // On the fresh data folder, the first check sends local revision 1 and app version 1
            // as query parameters.
            Assert.Equal("/check?res_version=1&app_version=1", server.Requests[0]);
            Assert.Equal("check 2 5 5|" + server.Url + "/res", host.Lines("check ")[0]);

            // Saving writes res_version.txt as "5|", so the next check sees the same revision and
            // reports type 1 instead of 2.
            Lua("u:SaveVersionFile() print('saved ' .. u.local_res_version)");
            Assert.True(host.Has("saved 5"));
            Assert.Equal("5|", Data(host, "res_version.txt"));

            Lua(check);
            host.RunUntil(() => host.Lines("check ").Count == 2);
            Assert.StartsWith("check 1 5 ", host.Lines("check ")[1]);

            // A null answer turns /check into a 500. The handler gets type 3 with the error text,
            // and v still reads 5.
            server.Answer = null;
            Lua(check);
            host.RunUntil(() => host.Lines("check ").Count == 3);
            Assert.Matches("^check 3 5 .*500", host.Lines("check ")[2]);
            Updater.Destroy();
        }
    }

    [Fact]
    public void Lists_ReindexSortsByPresentFilesSizeAndMd5_LoadSaveAndRemove()
    {
        using (TestHost host = new TestHost())
        {
            Updater.Destroy();
            byte[] good = Encoding.UTF8.GetBytes("present and right");
            byte[] bad = Encoding.UTF8.GetBytes("present and wrong");
            Directory.CreateDirectory(Path.Combine(host.DataPath, "x"));
            File.WriteAllBytes(Path.Combine(host.DataPath, "x/good.txt"), good);
            // The file on disk has the same length as bad but different bytes, so only the MD5
            // comparison can reject it.
            File.WriteAllBytes(Path.Combine(host.DataPath, "x/bad.txt"), Encoding.UTF8.GetBytes("PRESENT AND WRONG"));
            string[] lines = { Line("x/good.txt", good, 1), Line("x/bad.txt", bad, 1), Line("x/none.txt", bad, 2) };
            File.WriteAllLines(Path.Combine(host.DataPath, "assets.txt"), lines);

            Lua("u = LorbeTro.Updater.Instance() u:ReindexCacheFiles()");
            // Only the present, matching file goes to update.txt. The wrong file and the missing
            // one both go to need_update.txt, in assets.txt order.
            Assert.Equal(lines[0] + "\n", Data(host, "update.txt"));
            Assert.Equal(lines[1] + "\n" + lines[2] + "\n", Data(host, "need_update.txt"));

            File.WriteAllLines(Path.Combine(host.DataPath, "need_update.txt"), new[] { lines[2] });
            // GetNeedDownloadInfo(9) totals the entries up to level 9 as "count|bytes". With only
            // none.txt listed, that is 1 and bad.Length, which is 17.
            Lua("u:LoadNeedUpdateAssetsList() u:LoadUpdatedAssetsList() print('info ' .. u:GetNeedDownloadInfo(9))");
            Assert.True(host.Has("info 1|" + bad.Length));
            // Each Save writes its loaded list back, and each Remove deletes the other list's
            // file.
            Lua("u:SaveNeedUpdateList() u:RemoveOptUpdateAssetsFile()");
            Assert.Equal(lines[2] + "\n", Data(host, "need_update.txt"));
            Assert.False(File.Exists(Path.Combine(host.DataPath, "update.txt")));
            Lua("u:SaveUpdatedAssetsList() u:RemoveNeedUpdateAssetsFile()");
            Assert.Equal(lines[0] + "\n", Data(host, "update.txt"));
            Assert.False(File.Exists(Path.Combine(host.DataPath, "need_update.txt")));
            Updater.Destroy();
        }
    }

    [Fact]
    public void Download_CheckPrepareLevel1AndDownload_FilesListsAndSizesRight()
    {
        using (TestHost host = new TestHost())
        using (ResServer server = Serve(host))
        {
            // The unpacked need_update.txt lists agentres/ui/common.unity3d (35 bytes, level 1).
            string shipped = Data(host, "need_update.txt").Trim();
            byte[] common = new byte[35];
            byte[] a = Encoding.UTF8.GetBytes("level one file");
            byte[] b = Encoding.UTF8.GetBytes("level two file, longer");
            server.Files["agentres/ui/common.unity3d"] = common;
            server.Files["x/a.txt"] = a;
            server.Files["x/b.txt"] = b;
            File.AppendAllLines(Path.Combine(host.DataPath, "need_update.txt"), new[] { Line("x/a.txt", a, 1), Line("x/b.txt", b, 2) });
            string updated = Data(host, "update.txt");

            // The handler that is added and then removed must never fire. Preparing level 1 before
            // Start(1) fills totalNeedDownloadSize.
            Lua(Setup + @"
                local removed = function() print('removed handler called') end
                u:AddDownloadResourceHandler(removed)
                u:RemoveDownloadResourceHandler(removed)
                u:IECheckResVersionCode(function(t, v, text)
                    u:PrepareDownloadNeedUpdateAssets(1)
                    print('need ' .. u:GetNeedDownloadInfo(1) .. ' ' .. u.totalNeedDownloadSize)
                    u:Start(1)
                end)");
            host.RunUntil(() => host.Has("dl 3 "));

            // Level 1 holds common at 35 bytes plus a at 14 bytes: 2 files and 49 bytes. Those
            // download as events 1 0 and 1 1, then event 3 0 marks the end. b is level 2, so it is
            // left out.
            Assert.Equal(new[] { "need 2|49 49", "dl 1 0", "dl 1 1", "dl 3 0" }, host.Log.FindAll(l => l.StartsWith("need ") || l.StartsWith("dl ")));
            Assert.False(host.Has("removed handler called"));
            Assert.Equal(common, File.ReadAllBytes(Path.Combine(host.DataPath, "agentres/ui/common.unity3d")));
            Assert.Equal(a, File.ReadAllBytes(Path.Combine(host.DataPath, "x/a.txt")));
            Assert.False(File.Exists(Path.Combine(host.DataPath, "x/b.txt")));
            Assert.Equal(Line("x/b.txt", b, 2) + "\n", Data(host, "need_update.txt"));
            // Downloaded entries are appended to update.txt after its shipped lines, and only the
            // level-2 entry stays in need_update.txt.
            Assert.Equal(updated + shipped + "\n" + Line("x/a.txt", a, 1) + "\n", Data(host, "update.txt"));
            Lua("print('state ' .. u.downloadedSize .. ' ' .. u.totalNeedDownloadSize .. ' ' .. u.downloadIndex .. ' ' .. u.downloaded_lvl .. ' ' .. u.run_status)");
            Assert.True(host.Has("state 49 49 2 1 4"));
            Updater.Destroy();
        }
    }

    [Fact]
    public void LevelChoice_PicksEntriesUpToTheLevelAndTotalsTheirSize()
    {
        // The host is not started, so the Updater is used straight from C# without Lua or a
        // server.
        using (TestHost host = new TestHost(false))
        {
            Updater.Destroy();
            File.WriteAllLines(Path.Combine(host.DataPath, "need_update.txt"),
                new[] { "l1a|m|10|1", "l2|m|200|2", "l1b|m|5|1", "l3|m|3000|3" });
            Updater u = Updater.Instance();
            // Level 1 picks l1a and l1b: 10 + 5 gives "2|15". Preparing level 3 adds every entry:
            // 10 + 200 + 5 + 3000 = 3215.
            Assert.Equal("2|15", u.GetNeedDownloadInfo(1));
            u.PrepareDownloadNeedUpdateAssets(3);
            Assert.Equal(3215, u.totalNeedDownloadSize);
            Updater.Destroy();
        }
    }

    [Fact]
    public void ListMoves_DownloadedFileMovesFailedFileStays_FailureReachesHandler()
    {
        using (TestHost host = new TestHost())
        using (ResServer server = Serve(host))
        {
            byte[] a = Encoding.UTF8.GetBytes("served");
            server.Files["x/a.txt"] = a;
            string[] lines = { Line("x/a.txt", a, 1), Line("x/missing.txt", a, 1) };
            File.WriteAllLines(Path.Combine(host.DataPath, "need_update.txt"), lines);
            File.WriteAllText(Path.Combine(host.DataPath, "update.txt"), "");

            Lua(Setup + " u:IECheckResVersionCode(function() u:Start(1) end)");
            host.RunUntil(() => host.Has("dl 2 "));

            // The missing file gets a 500 and is reported as event 2 with index 1. The run ends
            // FAILED, and only the six bytes of a are counted.
            Assert.Equal(new[] { "dl 1 0", "dl 2 1" }, host.Log.FindAll(l => l.StartsWith("dl ")));
            Assert.Equal(lines[0] + "\n", Data(host, "update.txt"));
            Assert.Equal(lines[1] + "\n", Data(host, "need_update.txt"));
            Assert.Equal((int)Updater.RUN_STATUS.FAILED, Updater.Instance().run_status);
            Assert.Equal(a.Length, Updater.Instance().downloadedSize);
            Updater.Destroy();
        }
    }

    [Fact]
    public void StopThenContinue_FinishesTheRun()
    {
        using (TestHost host = new TestHost())
        using (ResServer server = Serve(host))
        {
            byte[][] bodies = { Encoding.UTF8.GetBytes("first"), Encoding.UTF8.GetBytes("second file"), Encoding.UTF8.GetBytes("third") };
            string[] lines = new string[3];
            for (int i = 0; i < 3; i++)
            {
                server.Files["x/" + i] = bodies[i];
                lines[i] = Line("x/" + i, bodies[i], 1);
            }
            File.WriteAllLines(Path.Combine(host.DataPath, "need_update.txt"), lines);
            File.WriteAllText(Path.Combine(host.DataPath, "update.txt"), "");
            server.GatedFile = "x/1";

            Lua(Setup + " u:IECheckResVersionCode(function() u:Start(1) end)");
            // Waiting for GateReached makes Stop land while x/1 is in flight.
            host.RunUntil(() => server.GateReached.IsSet);
            Lua("u:Stop()");
            server.Gate.Set();
            // Thirty frames give the released x/1 response time to come back. The asserts below
            // show that it is neither reported nor moved out of need_update.txt after Stop.
            host.Frames(30);
            Assert.Equal(new[] { "dl 1 0" }, host.Log.FindAll(l => l.StartsWith("dl ")));
            Assert.Equal(lines[1] + "\n" + lines[2] + "\n", Data(host, "need_update.txt"));
            Assert.Equal((int)Updater.RUN_STATUS.STOPPED, Updater.Instance().run_status);

            // Continue resumes from x/1. The bodies total 5 + 11 + 5 = 21 bytes, and
            // need_update.txt ends empty.
            Lua("u:Continue()");
            host.RunUntil(() => host.Has("dl 3 "));
            Assert.Equal(new[] { "dl 1 0", "dl 1 1", "dl 1 2", "dl 3 0" }, host.Log.FindAll(l => l.StartsWith("dl ")));
            Assert.Equal("", Data(host, "need_update.txt"));
            Assert.Equal(string.Join("\n", lines) + "\n", Data(host, "update.txt"));
            for (int i = 0; i < 3; i++)
                Assert.Equal(bodies[i], File.ReadAllBytes(Path.Combine(host.DataPath, "x/" + i)));
            Assert.Equal(21, Updater.Instance().downloadedSize);
            Updater.Destroy();
        }
    }
}
