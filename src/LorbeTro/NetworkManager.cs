/*
 * Wraps an HTTP client and one socket client, and turns socket callbacks into numbered events.
 * OnConnection, OnDisconnection, OnConnectError and OnReceivedMessage queue a NetpackMessage
 * through AddEvent with ids 1, 2, 3 and 4. OnEventNotify forwards an id and payload as a
 * KeyValuePair to the command registered under "NE.MsgHandler.OnSocket" in Initialize. The clients
 * are created in OnStart and released in OnDestroy, and HTTP requests run as coroutines on
 * ThreadManager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LorbeTro
{
    /// <summary>
    /// Event payload with the socket descriptor and, for received messages only, the data wrapped
    /// in a ByteBuffer; other events leave data null.
    /// </summary>
    public class NetpackMessage
    {
        public int fd;
        public object data;
    }
    /// <summary>
    /// 网络管理模块的实现抽象类
    /// </summary>
    public abstract class NetworkManager : Manager
    {
        /// <summary>
        /// 获取下一次网络请求的连接ID
        /// </summary>
        public int GenNextSequenceID()
        {
            // Pre-increment, so the first id returned is 1.
            m_sequenceID++;
            return m_sequenceID;
        }
        public override bool Initialize(Facade facade)
        {
            if (!base.Initialize(facade)) return false; 
            RegisterCommand("NE.MsgHandler.OnSocket", typeof(SocketCommand));
            return true;
        }
        public override void Cleanup()
        {
            RemoveCommand("NE.MsgHandler.OnSocket");
            base.Cleanup();
        }
        protected override void OnLoaded()
        { }
        protected override void OnStart()
        {
            // Connect, Disconnect, IsConnected and the send methods rely on these clients being
            // created here.
            m_httpClient = new HttpClient();
            m_socketClient = new SocketClient(this);
        }
        protected override void OnDestroy()
        {
            m_httpClient = null;
            m_socketClient.Disconnect();
            m_socketClient = null;
        }
        protected override void OnEventNotify(int eventID, object data) 
        {
            KeyValuePair<int, object> kv = new KeyValuePair<int, object>(eventID, data);
            // The event id becomes the key, so the command can tell connection, disconnection,
            // error and message events apart.
            SendMessageCommand("NE.MsgHandler.OnSocket", kv);
        }
        /// <summary>
        /// 判断当前的网络是否能够正常工作
        /// </summary>
        public static bool IsNetworkAvailable()
        {
            // Being reachable by either carrier data or the local network counts as available.
            return NetworkReachability.NotReachable != Application.internetReachability;
        }
        /// <summary>
        /// 判定当前是否为Wifi模式下的工作
        /// </summary>
        public static bool IsWifiConnectionMode()
        {
            return NetworkReachability.ReachableViaLocalAreaNetwork == Application.internetReachability;
        }
        [NoToExport]
        public void SendRequest(string url, HttpClient.OnHttpResponseHandler handler)
        {
            ThreadManager.StartCoroutine(m_httpClient.SendRequest(url, handler));
        }
        [NoToExport]
        public void SendPostRequest(string url, string fields, byte[] data, HttpClient.OnHttpResponseHandler handler)
        {
            ThreadManager.StartCoroutine(m_httpClient.SendPostRequest(url, fields, data, handler));
        }
        /// <summary>
        /// 根据目标IP地址和端口号发起联网的请求
        /// </summary>
        /// <param name="host"></param>
        /// <param name="port"></param>
        public int Connect(string host, int port)
        {
            // Each Connect builds a fresh SocketClient: it disconnects any live connection and
            // closes the old client first, and returns whatever the new client's Connect reports.
            if (IsConnected())
            {
                Disconnect();
            }
            if (null != m_socketClient)
            {
                m_socketClient.Close();
                m_socketClient = null;
            }
            m_socketClient = new SocketClient(this);
            return m_socketClient.Connect(host, port);
        }
        /// <summary>
        /// 关闭当前的连接通讯
        /// </summary>
        public void Disconnect()
        { m_socketClient.Close(); }
        /// <summary>
        /// 判定网路连接是否已经建立
        /// </summary>
        public bool IsConnected()
        {
            return m_socketClient.IsConnected();
        }
        [NoToExport]
        public void WriteMessage(byte[] message) 
        {
            m_socketClient.WriteMessage(message);
        }
        [NoToExport]
        public virtual void OnConnection(int fd)
        {
            AddEvent(1, new NetpackMessage() { fd = fd, data = null });
        }
        [NoToExport]
        public virtual void OnConnectError(int fd)
        {
            AddEvent(3, new NetpackMessage() { fd = fd, data = null });
        }
        [NoToExport]
        public virtual void OnDisconnection(int fd)
        {
            AddEvent(2, new NetpackMessage() { fd = fd, data = null });
        }
        [NoToExport]
        public virtual void OnReceivedMessage(int fd, byte[] message)
        {
            // The raw bytes are wrapped in a ByteBuffer here, before the event is queued.
            AddEvent(4, new NetpackMessage() { fd = fd, data = new ByteBuffer(message) });
        }
        private SocketClient m_socketClient = null;
        private HttpClient m_httpClient = null;
        private int m_sequenceID = 0; 
    }
}
