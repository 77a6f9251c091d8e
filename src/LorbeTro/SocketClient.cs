// Framing (both directions): each message is a 4-byte big-endian length followed by exactly that
// many body bytes. The reader reassembles by this prefix, so a message split across reads or
// joined with others on the wire is delivered whole and alone.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace LorbeTro
{
    /// <summary>
    /// TCP客户端：在自己的线程上连接并接收，从该线程回调所属NetworkManager的
    /// OnConnection/OnConnectError/OnDisconnection/OnReceivedMessage
    /// </summary>
    public class SocketClient
    {
        public SocketClient(NetworkManager owner)
        {
            m_owner = owner;
        }

        /// <summary>
        /// 发起连接，立即返回本次连接的ID（由所属管理器从1开始递增分配）
        /// </summary>
        public int Connect(string host, int port)
        {
            // The ID is stored before the thread starts, so every callback from Work carries it.
            // It is returned even though connecting has not finished yet.
            m_fd = m_owner.GenNextSequenceID();
            Thread thread = new Thread(() => Work(host, port));
            // A background thread does not keep the process alive, so a blocked connect or read
            // cannot hold up exit.
            thread.IsBackground = true;
            thread.Start();
            return m_fd;
        }

        public bool IsConnected()
        {
            lock (m_locked)
            {
                return m_connected;
            }
        }

        /// <summary>
        /// 发送一条消息（加上长度前缀），未连接时丢弃
        /// </summary>
        public void WriteMessage(byte[] message)
        {
            NetworkStream stream;
            lock (m_locked)
            {
                // The stream is copied out under the state lock. A send racing Shutdown then
                // writes to a closed stream and ends in the catch below.
                stream = m_connected ? m_stream : null;
            }
            if (null == stream)
            {
                Debugger.LogWarn("连接{0}尚未建立，消息被丢弃！", m_fd);
                return;
            }
            // Example: a 258-byte message becomes a 262-byte frame starting 00 00 01 02. A null
            // message throws here, before the try.
            byte[] frame = new byte[4 + message.Length];
            WriteLength(frame, message.Length);
            Buffer.BlockCopy(message, 0, frame, 4, message.Length);
            try
            {
                // A separate write lock keeps whole frames from interleaving when several threads
                // send, without holding the state lock used by IsConnected and Shutdown.
                lock (m_writeLocked)
                {
                    stream.Write(frame, 0, frame.Length);
                }
            }
            catch (Exception)
            {
                // Any write failure closes the connection, and OnDisconnection is reported if the
                // client was connected.
                Shutdown();
            }
        }

        /// <summary>
        /// 断开连接，已连接时通知所属管理器
        /// </summary>
        public void Disconnect()
        { Shutdown(); }

        /// <summary>
        /// 关闭连接（NetworkManager.Disconnect经由此处），与Disconnect相同
        /// </summary>
        public void Close()
        { Shutdown(); }

        private void Work(string host, int port)
        {
            TcpClient client = new TcpClient();
            try
            {
                client.Connect(host, port);
            }
            catch (Exception)
            {
                client.Close();
                bool closed;
                lock (m_locked) { closed = m_closed; }
                // A failed connect is reported as an error, not as a disconnection, and only if
                // Close or Disconnect has not already been called.
                if (!closed) m_owner.OnConnectError(m_fd);
                return;
            }
            NetworkStream stream = client.GetStream();
            lock (m_locked)
            {
                // Close or Disconnect during the connect has already marked the client closed, so
                // the new socket is dropped and no callback is made.
                if (m_closed)
                {
                    client.Close();
                    return;
                }
                m_client = client;
                m_stream = stream;
                m_connected = true;
            }
            m_owner.OnConnection(m_fd);
            try
            {
                byte[] header = new byte[4];
                while (ReadFully(stream, header, 4))
                {
                    // Big-endian decode: header bytes 00 00 01 02 give 258.
                    int length = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
                    byte[] body = new byte[length];
                    // A zero length reads nothing and delivers an empty body. A stream that ends
                    // mid-body stops the loop without delivering the partial message.
                    if (!ReadFully(stream, body, length)) break;
                    // Each body is a freshly allocated array, so the owner may keep it.
                    m_owner.OnReceivedMessage(m_fd, body);
                }
            }
            catch (Exception)
            {
            }
            // The peer closed, the read failed, or Close/Disconnect closed the socket: only the
            // first shutdown counts, so the disconnection is reported once.
            Shutdown();
        }

        private static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(buffer, offset, count - offset);
                // Read returns 0 once the peer has closed the stream; this is reported as failure
                // so the loop in Work ends.
                if (read <= 0) return false;
                offset += read;
            }
            return true;
        }

        private static void WriteLength(byte[] frame, int length)
        {
            frame[0] = (byte)(length >> 24);
            frame[1] = (byte)(length >> 16);
            frame[2] = (byte)(length >> 8);
            frame[3] = (byte)length;
        }

        private void Shutdown()
        {
            TcpClient client;
            bool wasConnected;
            lock (m_locked)
            {
                // m_closed is never reset, so later calls return here, including the one at the
                // end of Work. A later Connect on this instance gets a new ID, but Work drops its
                // socket at the m_closed check.
                if (m_closed) return;
                m_closed = true;
                client = m_client;
                wasConnected = m_connected;
                m_client = null;
                m_stream = null;
                m_connected = false;
            }
            // Closing outside the lock also unblocks the worker's pending Read, which throws or
            // returns 0 and ends the receive loop.
            if (null != client) client.Close();
            // Only a connection that reached OnConnection is reported as disconnected.
            if (wasConnected) m_owner.OnDisconnection(m_fd);
        }

        private NetworkManager m_owner = null;
        private TcpClient m_client = null;
        private NetworkStream m_stream = null;
        private int m_fd = 0;
        private bool m_connected = false;
        private bool m_closed = false;
        private readonly object m_locked = new object();
        private readonly object m_writeLocked = new object();
    }
}
