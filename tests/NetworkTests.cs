/*
 * Exercises the game's NetworkManager, Downloader and ResourceManager uploads against a
 * length-prefixed TCP Peer and a small HttpListener server, both on free loopback ports for each
 * test. Tests call the managers, step the game with host.RunUntil or host.Frames, then check the
 * tab-separated lines Lua printed under the handler prefixes below, or the bytes and hit counts
 * the servers saw. Frame and ReadFrame speak the socket's 4-byte big-endian length framing,
 * Capture hooks Lua to get message bodies back, and Parts reduces a multipart body to a comparable
 * string. Results raised on other threads only appear once the main thread runs a frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Game;
using LorbeTro;
using UnityEngine;
using Xunit;

/// <summary>
/// Sockets, HTTP, downloads and uploads, driven through SimpleFacade in the running game against
/// servers started here on 127.0.0.1; Lua's prints are read from the host's log.
/// </summary>
public class NetworkTests
{
    /// <summary>
    /// After each prefix come the event type, an id and a value, all tab-separated. For OnSocket
    /// the tests use 1 for connected, 4 for a message, 2 for closed and 3 for a failed connect,
    /// with the connection's fd as the id.
    /// </summary>
    const string Socket = "[lua] NE.MsgHandler.OnSocket\t";
    /// <summary>
    /// Download types as used below: 4 is progress with the bytes so far, 1 is loaded with the url,
    /// 2 is failed, and 3 is the whole run finished, with id 0 and nil.
    /// </summary>
    const string Download = "[lua] NE.DownloadHandler.OnDownloadWasAwakened\t";
    /// <summary>
    /// Upload types: 1 is success carrying the server's answer, 2 is failure carrying the error
    /// text.
    /// </summary>
    const string Upload = "[lua] NE.UploadHandler.OnUploadWasAwakened\t";

    [Fact]
    public void Socket_ConnectMessagesWriteCloseAndRefused()
    {
        using (TestHost host = new TestHost())
        using (Peer peer = new Peer())
        {
            NetworkManager net = SimpleFacade.Instance().NetworkManager;
            Func<List<string>> got = Capture();
            Assert.False(net.IsConnected());
            int fd = net.Connect("127.0.0.1", peer.Port);
            // Connection ids count up with each connect within a test: 1 here, then 2 and 3 below.
            Assert.Equal(1, fd);
            NetworkStream stream = peer.Accept();
            host.RunUntil(() => host.Has(Socket + "1\t1\tnil"));
            Assert.True(net.IsConnected());

            stream.Write(Frame("hello"));
            stream.Write(Frame("world"));
            host.RunUntil(() => got().Count == 2);
            Assert.Equal(new[] { "hello", "world" }, got());
            // Each received frame also reached Lua's original handler, as a type 4 event for fd 1.
            Assert.Equal(2, host.Lines(Socket + "4\t1\t").Count);

            net.WriteMessage(Encoding.UTF8.GetBytes("ping"));
            net.WriteMessage(Encoding.UTF8.GetBytes("pong!"));
            // WriteMessage uses the same framing, so ReadFrame gets each message whole and in
            // order.
            Assert.Equal("ping", ReadFrame(stream));
            Assert.Equal("pong!", ReadFrame(stream));

            peer.Client.Close();
            host.RunUntil(() => host.Has(Socket + "2\t1\tnil"));
            Assert.False(net.IsConnected());

            // Connect replaces the closed client; Disconnect reports as the peer closing does.
            Assert.Equal(2, net.Connect("127.0.0.1", peer.Port));
            peer.Accept();
            host.RunUntil(() => host.Has(Socket + "1\t2\tnil"));
            net.Disconnect();
            host.RunUntil(() => host.Has(Socket + "2\t2\tnil"));

            // FreePort's port has already been released, so nothing listens there and the connect
            // is refused.
            int refused = FreePort();
            Assert.Equal(3, net.Connect("127.0.0.1", refused));
            host.RunUntil(() => host.Has(Socket + "3\t3\tnil"));
            host.Frames(3);
            // Even after extra frames, each close is logged only once.
            Assert.Single(host.Lines(Socket + "2\t1\t"));
            Assert.Single(host.Lines(Socket + "2\t2\t"));
        }
    }

    [Fact]
    public void Socket_SplitAndJoinedFramesArriveWholeAndAlone()
    {
        using (TestHost host = new TestHost())
        using (Peer peer = new Peer())
        {
            Func<List<string>> got = Capture();
            SimpleFacade.Instance().NetworkManager.Connect("127.0.0.1", peer.Port);
            NetworkStream stream = peer.Accept();
            host.RunUntil(() => host.Has(Socket + "1\t1\tnil"));

            // Two messages and an empty one in one write, then one cut inside its prefix and body.
            stream.Write(Frame("ab").Concat(Frame("")).Concat(Frame("cde")).ToArray());
            byte[] split = Frame(new string('x', 3000));
            // The 3000-character message makes a 3004-byte frame. It goes out in four pieces: 2
            // prefix bytes, the last 2 prefix bytes with 3 body bytes, 1000 body bytes, then the
            // remaining 1997. The flush, pause and frame between pieces give the reader a chance
            // to see each piece on its own.
            foreach (int[] cut in new[] { new[] { 0, 2 }, new[] { 2, 5 }, new[] { 7, 1000 }, new[] { 1007, split.Length - 1007 } })
            {
                stream.Write(split, cut[0], cut[1]);
                stream.Flush();
                Thread.Sleep(30);
                host.Frames(1);
            }
            host.RunUntil(() => got().Count == 4);
            // The extra frames show that no piece was delivered twice or as a message of its own,
            // and that the empty frame arrives as "".
            host.Frames(3);
            Assert.Equal(new[] { "ab", "", "cde", new string('x', 3000) }, got());
        }
    }

    [Fact]
    public void EventsRaisedOffTheMainThreadArriveOnIt()
    {
        using (TestHost host = new TestHost())
        using (Peer peer = new Peer())
        using (Http http = new Http())
        {
            // The test thread is the one that runs frames, so its id stands for the main thread.
            int main = Thread.CurrentThread.ManagedThreadId;
            List<int> threads = new List<int>();
            Application.LogCallback seen = (line, trace, type) =>
            {
                // Records the thread that logged each Lua line from an NE handler.
                if (line.StartsWith("[lua] NE.")) lock (threads) threads.Add(Thread.CurrentThread.ManagedThreadId);
            };
            Application.logMessageReceived += seen;
            try
            {
                NetworkManager net = SimpleFacade.Instance().NetworkManager;
                net.Connect("127.0.0.1", peer.Port);
                NetworkStream stream = peer.Accept();
                stream.Write(Frame("a"));
                peer.Client.Close();
                // No frame runs during this pause, so the connect, message and close stay queued.
                Thread.Sleep(200);
                // Raised on the socket's thread, queued until the main thread runs a frame.
                Assert.False(host.Has(Socket));
                host.RunUntil(() => host.Has(Socket + "2\t1\tnil"));
                // Once drained, fd 1's events come in their raised order: connected, message,
                // closed.
                Assert.Equal(new[] { "1", "4", "2" }, host.Lines(Socket).Select(l => l.Split('\t')[1]));

                // Download progress and results, and upload results, come from worker threads too.
                string file = Path.Combine(host.DataPath, "up.bin");
                // The same file is both the upload source and, with ".dl" appended, the download
                // target.
                File.WriteAllText(file, "U");
                SimpleFacade.Instance().ResourceManager.UploadFile(51, file, http.Url + "echo", "up.png");
                Downloader.Instance().AddDownloadResource(52, http.Url + "bytes/3000", file + ".dl", 3000);
                Downloader.Instance().StartDownload();
                // Waits for upload 51's success and for the download run's finish.
                host.RunUntil(() => host.Has(Upload + "1\t51\t") && host.Has(Download + "3\t"));
                lock (threads) Assert.All(threads, id => Assert.Equal(main, id));
                // Keeps Assert.All above from passing on a nearly empty list.
                Assert.True(threads.Count > 7);
            }
            finally
            {
                Application.logMessageReceived -= seen;
            }
        }
    }

    [Fact]
    public void Http_GetAndPostHandTheTextOrTheFailureToTheMainThread()
    {
        using (TestHost host = new TestHost())
        using (Http http = new Http())
        {
            NetworkManager net = SimpleFacade.Instance().NetworkManager;
            int main = Thread.CurrentThread.ManagedThreadId;
            List<string> answers = new List<string>();
            List<int> threads = new List<int>();
            // The handler records its thread, so the last assertion can show that every answer
            // arrived on the test's thread.
            HttpClient.OnHttpResponseHandler handler = msg =>
            {
                threads.Add(Thread.CurrentThread.ManagedThreadId);
                answers.Add(msg);
            };
            net.SendRequest(http.Url + "text/hi", handler);
            host.RunUntil(() => answers.Count == 1);
            // The param string is split into the pairs a=1 and b=2. The bytes travel as a file
            // part whose field name and file name are both "file", as the echo read by Parts
            // shows.
            net.SendPostRequest(http.Url + "echo", "a|1|b|2", Encoding.UTF8.GetBytes("DATA"), handler);
            host.RunUntil(() => answers.Count == 2);
            net.SendRequest(http.Url + "fail", handler);
            host.RunUntil(() => answers.Count == 3);
            // A released free port makes the request fail, and the failure text reaches the
            // handler in place of a body.
            net.SendRequest("http://127.0.0.1:" + FreePort() + "/", handler);
            host.RunUntil(() => answers.Count == 4);

            Assert.Equal("hi", answers[0]);
            Assert.Equal("a=1;b=2;file=file:DATA", Parts(answers[1]));
            Assert.Contains("500", answers[2]);
            Assert.Contains("refused", answers[3], StringComparison.OrdinalIgnoreCase);
            Assert.All(threads, id => Assert.Equal(main, id));
        }
    }

    [Fact]
    public void Download_TwoFilesReportProgressLoadedAndCompleted()
    {
        using (TestHost host = new TestHost())
        using (Http http = new Http())
        {
            string save = Path.Combine(host.DataPath, "dl");
            Downloader downloader = Downloader.Instance();
            // The second target is in a sub folder that does not exist yet; the read below shows
            // it gets created.
            downloader.AddDownloadResource(11, http.Url + "bytes/2500", save + "/one.bin", 2500);
            downloader.AddDownloadResource(12, http.Url + "bytes/700", save + "/sub/two.bin", 700);
            downloader.StartDownload();
            // Type 3 ends the whole run.
            host.RunUntil(() => host.Has(Download + "3\t"));

            Assert.Equal(Http.Bytes(2500), File.ReadAllBytes(save + "/one.bin"));
            Assert.Equal(Http.Bytes(700), File.ReadAllBytes(save + "/sub/two.bin"));
            // PROCESS (4) with the bytes so far, rising to the size, then LOADED (1) with the url.
            List<string[]> calls = host.Lines(Download).Select(l => l.Substring(Download.Length).Split('\t')).ToList();
            // Index of the first loaded event. A value above 1 means file 11 reported progress at
            // least twice before it.
            int loaded = calls.FindIndex(c => c[0] == "1");
            Assert.True(loaded > 1);
            Assert.All(calls.Take(loaded), c => Assert.Equal(new[] { "4", "11" }, c.Take(2)));
            // The progress values equal their own sorted, distinct copy, so they rise strictly;
            // the next line requires the last one to be the full 2500.
            Assert.Equal(calls.Take(loaded).Select(c => int.Parse(c[2])).OrderBy(n => n).Distinct(), calls.Take(loaded).Select(c => int.Parse(c[2])));
            Assert.Equal("2500", calls[loaded - 1][2]);
            // After file 11 is loaded, file 12's 700 bytes arrive as a single progress event,
            // followed by its loaded event and the run's finish.
            Assert.Equal(new[] { new[] { "1", "11", http.Url + "bytes/2500" }, new[] { "4", "12", "700" },
                new[] { "1", "12", http.Url + "bytes/700" }, new[] { "3", "0", "nil" } }, calls.Skip(loaded));
            Assert.Equal("downloading_status=False, needDownload count = 0, downloading count = 0", downloader.Info());
        }
    }

    [Fact]
    public void Download_FailingFileIsRetriedThenFailedStopsTheRun()
    {
        using (TestHost host = new TestHost())
        using (Http http = new Http())
        {
            string save = Path.Combine(host.DataPath, "dl");
            Downloader downloader = Downloader.Instance();
            // /fail always answers 500, so this file can never succeed; file 22 is queued behind
            // it.
            downloader.AddDownloadResource(21, http.Url + "fail", save + "/bad.txt", 10);
            downloader.AddDownloadResource(22, http.Url + "bytes/5", save + "/never.bin", 5);
            downloader.StartDownload();
            host.RunUntil(() => host.Has(Download + "2\t"));
            host.Frames(5);

            // The failure is the only download event; no progress was reported for the failing
            // file.
            Assert.Equal(new[] { "2\t21\tdownload error" }, host.Lines(Download).Select(l => l.Substring(Download.Length)));
            // Four requests reached the failing url: the first try and three more.
            Assert.Equal(4, http.Hits("/fail"));
            // The failure ends the run before the next file is ever requested.
            Assert.Equal(0, http.Hits("/bytes/5"));
            Assert.StartsWith("downloading_status=False", downloader.Info());
            downloader.StopAll();
            // StopAll empties whatever was still queued, so both counts read 0.
            Assert.Equal("downloading_status=False, needDownload count = 0, downloading count = 0", downloader.Info());
        }
    }

    [Fact]
    public void Download_StopAllClosesTheRunningFile()
    {
        using (TestHost host = new TestHost())
        using (Http http = new Http())
        {
            string save = Path.Combine(host.DataPath, "slow.bin");
            Downloader downloader = Downloader.Instance();
            // /slow/100000 sends 98 chunks, 97 of 1024 bytes and one of 672, about 20 ms apart, so
            // the download is still running when StopAll is called.
            downloader.AddDownloadResource(61, http.Url + "slow/100000", save, 100000);
            downloader.AddDownloadResource(62, http.Url + "bytes/5", save + "2", 5);
            downloader.StartDownload();
            host.RunUntil(() => host.Has(Download + "4\t61\t"));
            downloader.StopAll();
            // The status flips and the queue empties at once, without waiting for a frame.
            Assert.StartsWith("downloading_status=False, needDownload count = 0", downloader.Info());
            Thread.Sleep(200);
            // The pause and frames let queued events drain. Every one of them must be progress for
            // 61, with no loaded, failed or finished event.
            host.Frames(5);
            Assert.All(host.Lines(Download), l => Assert.StartsWith(Download + "4\t61\t", l));
            // The file is shorter than the full size, so the transfer stopped part way through.
            Assert.True(new FileInfo(save).Length < 100000);
            Assert.Equal(0, http.Hits("/bytes/5"));
        }
    }

    [Fact]
    public void Upload_TwoFilesPostParamsOnlyAsPairsThenMissingFileAndServerError()
    {
        using (TestHost host = new TestHost())
        using (Http http = new Http())
        {
            ResourceManager resources = SimpleFacade.Instance().ResourceManager;
            string a = Path.Combine(host.DataPath, "a.bin"), b = Path.Combine(host.DataPath, "b.bin");
            File.WriteAllText(a, "AAA");
            File.WriteAllText(b, "BB");
            resources.UploadFile(31, a, http.Url + "echo", "a.png", "k|v");
            host.RunUntil(() => host.Has(Upload + "1\t31\t"));
            // Post params go only as key|value pairs: an odd list sends none.
            resources.UploadFile(32, b, http.Url + "echo", "b.png", "k|v|odd");
            host.RunUntil(() => host.Has(Upload + "1\t32\t"));
            // A path that does not exist fails with its name in the error text.
            resources.UploadFile(33, Path.Combine(host.DataPath, "none.bin"), http.Url + "echo", "c.png");
            resources.UploadFile(34, a, http.Url + "fail", "d.png");
            host.RunUntil(() => host.Has(Upload + "2\t33\t") && host.Has(Upload + "2\t34\t"));

            Assert.Equal("k=v;file=a.png:AAA", Parts(host.Lines(Upload + "1\t31\t")[0]));
            Assert.Equal("file=b.png:BB", Parts(host.Lines(Upload + "1\t32\t")[0]));
            Assert.Contains("none.bin", host.Lines(Upload + "2\t33\t")[0]);
            Assert.Contains("500", host.Lines(Upload + "2\t34\t")[0]);
        }
    }

    // ---- helpers -------------------------------------------------------------------------

    /// <summary>Wraps Lua's OnSocket so that it reads each received ByteBuffer with ToBytes; the result gives the texts back.</summary>
    static Func<List<string>> Capture()
    {
        LuaManager lua = SimpleFacade.Instance().LuaManager;
        // Keeps the previous OnSocket in f and still calls it, so the log lines the tests wait on
        // keep appearing. Each type 4 payload is also stored in test_msgs as its ToBytes value.
        lua.DoString("local f = NE.MsgHandler.OnSocket; test_msgs = {}\n" +
            "NE.MsgHandler.OnSocket = function(t, fd, d) if t == 4 then test_msgs[#test_msgs + 1] = d:ToBytes() end f(t, fd, d) end\n" +
            "function test_msgs_all() return table.unpack(test_msgs) end");
        // The returned function reads the whole Lua list again on every call, which lets RunUntil
        // poll its count.
        return () => lua.CallFunction("test_msgs_all", new object[0]).Cast<string>().ToList();
    }

    static byte[] Frame(string text)
    {
        byte[] body = Encoding.UTF8.GetBytes(text);
        byte[] frame = new byte[4 + body.Length];
        // The length goes first, big-endian in four bytes: "hello" gives 00 00 00 05 followed by
        // its five bytes.
        frame[0] = (byte)(body.Length >> 24); frame[1] = (byte)(body.Length >> 16);
        frame[2] = (byte)(body.Length >> 8); frame[3] = (byte)body.Length;
        body.CopyTo(frame, 4);
        return frame;
    }

    static string ReadFrame(NetworkStream stream)
    {
        byte[] head = ReadExactly(stream, 4);
        // Rebuilds the big-endian length from the prefix, then reads exactly that many body bytes.
        return Encoding.UTF8.GetString(ReadExactly(stream, (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]));
    }

    static byte[] ReadExactly(NetworkStream stream, int count)
    {
        // The 3-second timeout makes a frame that never arrives fail the test instead of blocking
        // it.
        stream.ReadTimeout = 3000;
        byte[] buffer = new byte[count];
        stream.ReadExactly(buffer, 0, count);
        return buffer;
    }

    static int FreePort()
    {
        // Port 0 lets the system choose a free port. The port is read and released, so nothing
        // listens on it until something binds it again.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// Reads the multipart body that the echo route sends back: "name=value;" per field and
    /// "name=filename:content" for the file; fails unless the body ends with the close delimiter.
    /// </summary>
    static string Parts(string text)
    {
        // Skips anything before the first "--", such as a Lua log prefix, and takes that first
        // line as the boundary.
        string body = text.Substring(text.IndexOf("--", StringComparison.Ordinal));
        string boundary = body.Substring(0, body.IndexOf("\r\n", StringComparison.Ordinal));
        // Splitting on the boundary gives an empty piece before it, one piece per part, and
        // "--\r\n" after the closing boundary; the next assertion requires that last piece.
        string[] parts = body.Split(boundary);
        Assert.Equal("--\r\n", parts[parts.Length - 1]);
        List<string> fields = new List<string>();
        foreach (string part in parts.Skip(1).Take(parts.Length - 2))
        {
            int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            // Each part is "\r\n", its headers, a blank line, the value and "\r\n". The value
            // starts 4 characters after the blank line's index, and its length drops those 4 plus
            // the trailing 2.
            string head = part.Substring(0, split), value = part.Substring(split + 4, part.Length - split - 6);
            Match file = Regex.Match(head, "filename=\"?([^\";\r\n]*)");
            // The leading ";" or space stops this from matching inside "filename=".
            string name = Regex.Match(head, "[; ]name=\"?([^\";\r\n]*)").Groups[1].Value;
            fields.Add(name + "=" + (file.Success ? file.Groups[1].Value + ":" : "") + value);
        }
        return string.Join(";", fields);
    }

    /// <summary>A TCP peer on a free 127.0.0.1 port.</summary>
    sealed class Peer : IDisposable
    {
        readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
        public TcpClient Client;
        public int Port;

        public Peer()
        {
            m_listener.Start();
            Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
        }

        public NetworkStream Accept()
        {
            // Blocks until the game's connect arrives. Each call replaces Client, so Dispose
            // closes only the latest one.
            Client = m_listener.AcceptTcpClient();
            return Client.GetStream();
        }

        public void Dispose()
        {
            if (null != Client) Client.Close();
            m_listener.Stop();
        }
    }

    /// <summary>
    /// An HTTP server on a free 127.0.0.1 port: /text/X answers X, /bytes/N N bytes (/slow/N in 1 KB steps), /echo answers the request's
    /// body, /fail answers 500; it counts the hits per path.
    /// </summary>
    sealed class Http : IDisposable
    {
        readonly HttpListener m_listener = new HttpListener();
        readonly Dictionary<string, int> m_hits = new Dictionary<string, int>();
        public readonly string Url;

        public static byte[] Bytes(int count)
        {
            // Letters a to z, repeating: Bytes(3) is "abc", and Bytes(28) ends in "ab".
            return Enumerable.Range(0, count).Select(i => (byte)('a' + i % 26)).ToArray();
        }

        public Http()
        {
            // FreePort picks the port here; Url keeps the trailing slash that HttpListener
            // prefixes require.
            Url = "http://127.0.0.1:" + FreePort() + "/";
            m_listener.Prefixes.Add(Url);
            m_listener.Start();
            // Serve runs on a background thread until the listener is closed.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Hits(string path)
        {
            lock (m_hits) return m_hits.TryGetValue(path, out int n) ? n : 0;
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                // GetContext throws once Dispose closes the listener, and that ends the loop.
                try { context = m_listener.GetContext(); }
                catch (Exception) { return; }
                string path = context.Request.Url.AbsolutePath;
                // Hits takes the same lock again, which the holding thread is allowed to do. Each
                // path is counted before it is answered.
                lock (m_hits) m_hits[path] = Hits(path) + 1;
                byte[] body;
                if (path.StartsWith("/text/"))
                    body = Encoding.UTF8.GetBytes(path.Substring(6));
                else if (path.StartsWith("/bytes/"))
                    body = Bytes(int.Parse(path.Substring(7)));
                else if (path.StartsWith("/slow/"))
                {
                    // The slow route gets its own thread so the loop keeps answering other
                    // requests; continue skips the shared reply code below.
                    new Thread(() => Trickle(context, int.Parse(path.Substring(6)))) { IsBackground = true }.Start();
                    continue;
                }
                else if (path == "/echo")
                {
                    MemoryStream copy = new MemoryStream();
                    context.Request.InputStream.CopyTo(copy);
                    body = copy.ToArray();
                }
                else
                {
                    // Every other path, /fail among them, answers 500.
                    context.Response.StatusCode = 500;
                    body = Encoding.UTF8.GetBytes("server error");
                }
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        static void Trickle(HttpListenerContext context, int count)
        {
            // Writes fail once the client drops the connection, as after the downloader's StopAll,
            // and the catch ends the trickle quietly.
            try
            {
                context.Response.ContentLength64 = count;
                for (int sent = 0; sent < count; sent += 1024)
                {
                    context.Response.OutputStream.Write(Bytes(Math.Min(1024, count - sent)));
                    context.Response.OutputStream.Flush();
                    Thread.Sleep(20);
                }
                context.Response.Close();
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            // Closing makes GetContext throw, which stops Serve.
            m_listener.Close();
        }
    }
}
