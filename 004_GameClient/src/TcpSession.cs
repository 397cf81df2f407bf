/*
 * Runs a TCP client session: it connects with a blocking call, reads through asynchronous receives
 * into one reused buffer, cuts the bytes into length-prefixed frames on a receive queue, and sends
 * queued buffers asynchronously. The owner must call UpdateSession repeatedly. Each call reports
 * status changes to the listener, hands up to three frames to it, notices a dropped socket, runs a
 * delayed reconnect and starts one send. Socket callbacks run outside that loop but change the
 * same status, queues and reconnect flag. Most error paths call DisConnect and, when a reconnect
 * delay is set, start the reconnect timer.
 */
using System;
using System.Net.Sockets;

public sealed class TcpSession {
    /// <summary>
    /// Capacity of the receive buffer in bytes. Receive offers only the space after WriteIndex.
    /// </summary>
    private const int m_bufferSize = 102400;
    private Socket m_cSocket;
    /// <summary>
    /// Reconnect delay in seconds. The default of -1 means a failure never starts a reconnect, and
    /// 0 means the reconnect runs on the next UpdateSession.
    /// </summary>
    private int m_iReConnectSecond = -1;
    private bool m_bStartReConnect = false;
    /// <summary>
    /// DateTime ticks (100 ns each) taken when a reconnect was armed. UpdateSession compares it
    /// against the delay.
    /// </summary>
    private long m_lStartReConnectTime = -1;
    private StreamBuffer m_curRecBuffer;
    private NetQueue<StreamBuffer> m_cSendQueue;
    private NetQueue<StreamBuffer> m_cReceiveQueue;

    private string m_strAddress;
    private Int32 m_iPort;

    /// <summary>
    /// Passed as the size argument to both NetQueues.
    /// </summary>
    private readonly int m_netQueueSize = 32;

    /// <summary>
    /// Current status. Socket callbacks may write it from other threads.
    /// </summary>
    private SESSION_STATUS m_cStatus;
    /// <summary>
    /// The last status passed on to the listener, so UpdateSessionState fires a callback only when
    /// the status changes.
    /// </summary>
    private SESSION_STATUS m_innerState_;

    /// <summary>
    /// Counts ReConnect calls. InitSession and ConnectCallBack reset it to 0.
    /// </summary>
    private int m_reconnect_count;

    private writeLogDelegate m_writeLogFunc = null;
    private ISessionListener m_sessionListener = null;

    public TcpSession() {
        InitSession();
    }

    public TcpSession(ISessionListener sessionListener, writeLogDelegate writeLogFunc) {
        m_sessionListener = sessionListener;
        InitSession();
    }

    /// <summary>
    /// Drops the socket reference without closing it and replaces both queues and the receive
    /// buffer, so any pending frames are discarded. The listener and log function keep their
    /// values.
    /// </summary>
    public void InitSession() {
        m_cSocket = null;

        m_cStatus = SESSION_STATUS.NO_CONNECT;
        m_innerState_ = SESSION_STATUS.NO_CONNECT;

        m_cSendQueue = new NetQueue<StreamBuffer>(m_netQueueSize);
        m_cSendQueue.Clear();

        m_cReceiveQueue = new NetQueue<StreamBuffer>(m_netQueueSize);
        m_cReceiveQueue.Clear();

        m_bStartReConnect = false;
        m_lStartReConnectTime = -1;

        m_curRecBuffer = new StreamBuffer(m_bufferSize);
        m_iReConnectSecond = -1;

        m_reconnect_count = 0;
    }

    public void InitSession(ISessionListener sessionListener, writeLogDelegate writeLogFunc) {
        m_writeLogFunc = null;
        m_sessionListener = sessionListener;

        m_cSocket = null;

        m_cStatus = SESSION_STATUS.NO_CONNECT;
        m_innerState_ = SESSION_STATUS.NO_CONNECT;

        m_cSendQueue = new NetQueue<StreamBuffer>(m_netQueueSize);
        m_cSendQueue.Clear();

        m_cReceiveQueue = new NetQueue<StreamBuffer>(m_netQueueSize);
        m_cReceiveQueue.Clear();

        m_bStartReConnect = false;
        m_lStartReConnectTime = -1;

        m_curRecBuffer = new StreamBuffer(m_bufferSize);
        m_iReConnectSecond = -1;

        m_reconnect_count = 0;
    }

    /// <summary>
    /// The socket is shut down and closed only while it reports Connected. Otherwise InitSession
    /// just drops the reference.
    /// </summary>
    public void ResetSession() {
        if (m_cSocket != null && m_cSocket.Connected) {
            m_cSocket.Shutdown(SocketShutdown.Both);
            m_cSocket.Close();
            m_cSocket = null;
        }

        InitSession();
    }

    public void CloseSession() {
    }

    public SESSION_STATUS GetStatus() {
        return m_cStatus;
    }

    public System.Net.Sockets.Socket GetSocket()
    {
        return m_cSocket;
    }

    public void SetReConnectSecond(int second) {
        m_iReConnectSecond = second;
    }

    /// <summary>
    /// Only writes the field. The listener hears of the change later, from UpdateSessionState
    /// during UpdateSession.
    /// </summary>
    private void ChangeStatus(SESSION_STATUS status) {
        m_cStatus = status;
    }

    /// <summary>
    /// Takes a socket that is already connected. Receiving starts before the status becomes
    /// CONNECT_SUCCESS.
    /// </summary>
    public void AcceptConnect(System.Net.Sockets.Socket s) {
        m_cSocket = s;
        m_curRecBuffer.ResetBuffer();
        Receive();
        ChangeStatus(SESSION_STATUS.CONNECT_SUCCESS);
    }

    /// <summary>
    /// Blocks until the connection is made or fails. On any exception, DisConnect sets CONNECT_EXIT
    /// and then CONNECT_FAILED_CONNECT_ERROR overwrites it, so the listener sees only the failure.
    /// </summary>
    public void Connect(string address, Int32 port) {
        try {
            m_strAddress = address;
            m_iPort = port;
            bool ipv6Check = CheckIpType();
            m_cSocket = new Socket(ipv6Check ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            m_cSocket.NoDelay = true;
            if (m_cSocket == null) {
                throw new Exception("Socket create error.");
            }

            m_cSocket.Connect(m_strAddress, m_iPort);
            // Clears bytes left from an earlier connection so they are not parsed as the start of
            // a frame.
            m_curRecBuffer.ResetBuffer();
            Receive();
            ChangeStatus(SESSION_STATUS.CONNECT_SUCCESS);
        } catch (System.Exception e) {
            if (m_writeLogFunc != null) {
                m_writeLogFunc(GameClient.EGameLogLevel.EGameLogLevel_0, e.StackTrace);
            }
            DisConnect();
            ChangeStatus(SESSION_STATUS.CONNECT_FAILED_CONNECT_ERROR);
        }
    }

    private bool CheckIpType() {
        bool ret = false;
        return ret;
    }

    /// <summary>
    /// Connect catches its own exceptions, so the status ends as whatever Connect set, whether or
    /// not the connection was made.
    /// </summary>
    public void ReConnect() {
        try {
            // The count goes up before the attempt, so it counts attempts, not successes.
            m_reconnect_count += 1;
            ChangeStatus(SESSION_STATUS.RE_CONNECT);
            Connect(m_strAddress, m_iPort);
        } catch (System.Exception e) {
            if (m_writeLogFunc != null) {
                m_writeLogFunc(GameClient.EGameLogLevel.EGameLogLevel_0, e.StackTrace);
            }
            DisConnect();
            ChangeStatus(SESSION_STATUS.CONNECT_FAILED_CONNECT_ERROR);
        }
    }


    public void DisConnect() {
        try {
            if (m_cSocket != null) {
                if (m_cSocket.Connected) {
                    m_cSocket.Shutdown(SocketShutdown.Both);
                    m_cSocket.Close();
                }
            }

            // Cancels any pending reconnect. The reconnect delay stays as set by
            // SetReConnectSecond.
            m_bStartReConnect = false;
            m_cSocket = null;
            ChangeStatus(SESSION_STATUS.CONNECT_EXIT);

        } catch (System.Exception e) {
            if (m_writeLogFunc != null) {
                m_writeLogFunc(GameClient.EGameLogLevel.EGameLogLevel_0, e.StackTrace);
            }
            ChangeStatus(SESSION_STATUS.CONNECT_FAILED_CONNECT_ERROR);
        }
    }

    /// <summary>
    /// The order is: report status, dispatch, detect a drop, run the reconnect timer, then send. It
    /// always returns true.
    /// </summary>
    public bool UpdateSession() {

        UpdateSessionState();

        if (m_cStatus == SESSION_STATUS.CONNECT_SUCCESS) {
            DispatchPacket();
        }

        bool check = GetStatus() == SESSION_STATUS.CONNECT_SUCCESS;
        // A socket that stops reporting Connected while the status is CONNECT_SUCCESS moves the
        // status to NO_CONNECT. That state fires no listener callback, and the reconnect is armed
        // only when the delay is 0 or more.
        if (check && m_cSocket != null && m_cSocket.Connected == false) {
            m_cStatus = SESSION_STATUS.NO_CONNECT;

            if (m_iReConnectSecond >= 0) {
                m_bStartReConnect = true;
                m_lStartReConnectTime = DateTime.Now.Ticks;
            }
        }

        if (m_bStartReConnect) {
            // For example, a delay of 5 gives 5 × 10,000,000 = 50,000,000 ticks. The cast to long
            // comes before the multiply because an int would overflow past 214 seconds.
            if ((DateTime.Now.Ticks - m_lStartReConnectTime) >= (long)m_iReConnectSecond * TimeSpan.TicksPerSecond) {
                m_bStartReConnect = false;
                ReConnect();
            }
        }

        // Sends at most one queued buffer per update, on top of the one each SendAsyn starts.
        check = GetStatus() == SESSION_STATUS.CONNECT_SUCCESS && !m_cSendQueue.Empty();
        if (check) {
            Send();
        }
        return true;
    }

    /// <summary>
    /// The listener gets OnConnect on entering CONNECT_SUCCESS and OnDisconnect on entering
    /// CONNECT_EXIT, CONNECT_FAILED_CONNECT_ERROR or CONNECT_FAILED_TIME_OUT. RE_CONNECT and
    /// NO_CONNECT are only recorded. A status that changes and changes back between two updates is
    /// never seen.
    /// </summary>
    private void UpdateSessionState()
    {
        if (m_innerState_ != GetStatus())
        {
            if (GetStatus() == SESSION_STATUS.CONNECT_SUCCESS)
            {
                if (m_sessionListener != null)
                {
                    m_sessionListener.OnConnect();
                }
            }
            else if (GetStatus() == SESSION_STATUS.CONNECT_EXIT || GetStatus() == SESSION_STATUS.CONNECT_FAILED_CONNECT_ERROR || GetStatus() == SESSION_STATUS.CONNECT_FAILED_TIME_OUT)
            {
                if (m_sessionListener != null)
                {
                    m_sessionListener.OnDisconnect();
                }
            }
            m_innerState_ = GetStatus();
        }
    }

    /// <summary>
    /// Send dequeues the oldest buffer, which is not necessarily sb when others are waiting. A null
    /// sb is ignored.
    /// </summary>
    public void SendAsyn(StreamBuffer sb) {
        try {
            if (sb != null) {
                m_cSendQueue.Enqueue(sb);
                Send();
            }
        } catch (System.Exception e) {
            if (m_writeLogFunc != null) {
                m_writeLogFunc(GameClient.EGameLogLevel.EGameLogLevel_0, e.StackTrace);
            }
            DisConnect();
            if (m_iReConnectSecond >= 0) {
                m_bStartReConnect = true;
                m_lStartReConnectTime = DateTime.Now.Ticks;
            }
        }
    }

    /// <summary>
    /// Sends on the caller's thread without using the queue. Buffers with fewer than 6 unread bytes
    /// (the 4-byte length plus the 2-byte id) are skipped without notice. On failure, sb goes onto
    /// the send queue for a later UpdateSession.
    /// </summary>
    public void Send(StreamBuffer sb) {
        try {
            bool check = m_cSocket != null && sb.WriteIndex - sb.ReadIndex >= 6 && m_cSocket.Connected;
            if (check) {
                m_cSocket.Send(sb.m_lstBuffer, sb.ReadIndex, sb.WriteIndex - sb.ReadIndex, SocketFlags.DontRoute);
            }
        } catch (System.Exception e) {
            if (m_writeLogFunc != null) {
                m_writeLogFunc(GameClient.EGameLogLevel.EGameLogLevel_0, e.StackTrace);
            }
            m_cSendQueue.Enqueue(sb);
            DisConnect();
            if (m_iReConnectSecond >= 0) {
                m_bStartReConnect = true;
                m_lStartReConnectTime = DateTime.Now.Ticks;
            }
        }
    }

    /// <summary>
    /// Expects the socket as the async state. A successful connect resets the reconnect count and
    /// starts receiving.
    /// </summary>
    private void ConnectCallBack(IAsyncResult ar) {
        try {
            m_cSocket = (Socket)ar.AsyncState;
            if (m_cSocket == null) {
                throw new Exception("Socket connect Failed.");
            }
            m_cSocket.EndConnect(ar);
            if (m_cSocket.Connected) {
                m_reconnect_count = 0;
                ChangeStatus(SESSION_STATUS.CONNECT_SUCCESS);
                m_curRecBuffer.ResetBuffer();
                Receive();
            } else {
                DisConnect();
                ChangeStatus(SESSION_STATUS.CONNECT_FAILED_CONNECT_ERROR);
            }
        } catch (System.Exception e) {
            if (m_writeLogFunc != null) {
                m_writeLogFunc(GameClient.EGameLogLevel.EGameLogLevel_0, e.StackTrace);
            }
            DisConnect();
            ChangeStatus(SESSION_STATUS.CONNECT_FAILED_CONNECT_ERROR);
        }
    }

    /// <summary>
    /// The buffer is reset when a connection starts; each read adds after the bytes of an unfinished
    /// frame, so a frame can take at most m_bufferSize bytes.
    /// </summary>
    private bool Receive() {
        try {
            if (m_cSocket == null) {
                throw new Exception("Error , the socket is null.");
            }

            // Reads into the space after the bytes already held, up to the end of the buffer.
            m_cSocket.BeginReceive(m_curRecBuffer.m_lstBuffer, m_curRecBuffer.WriteIndex, m_bufferSize - m_curRecBuffer.WriteIndex, SocketFlags.None, ReceiveCallBack, null);

            return true;
        } catch (System.Exception e) {
            if (m_writeLogFunc != null) {
                m_writeLogFunc(GameClient.EGameLogLevel.EGameLogLevel_0, e.StackTrace);
            }
            DisConnect();
            if (m_iReConnectSecond >= 0) {
                m_bStartReConnect = true;
                m_lStartReConnectTime = DateTime.Now.Ticks;
            }
        }

        return false;
    }

    private void ReceiveCallBack(IAsyncResult ar) {
        try {
            // EndReceive returns 0 when the peer has closed the connection. That is treated as an
            // error, so the session disconnects and may arm a reconnect.
            int num = m_cSocket.EndReceive(ar);
            if (num > 0) {
                m_curRecBuffer.Write(num);
                ProcessPacket(m_curRecBuffer);
                // The next receive starts only after the frames are cut, so only one read writes
                // into the buffer at a time.
                Receive();
            } else if (num == 0) {
                throw new Exception("Receive bytes error 0.");
            } else {
                throw new Exception("Receive bytes error -1.");
            }
        } catch (System.Exception e) {
            if (m_writeLogFunc != null) {
                m_writeLogFunc(GameClient.EGameLogLevel.EGameLogLevel_0, e.StackTrace);
            }
            DisConnect();
            if (m_iReConnectSecond >= 0) {
                m_bStartReConnect = true;
                m_lStartReConnectTime = DateTime.Now.Ticks;
            }
        }
    }

    private void Send() {
        try {
            bool check;
            StreamBuffer sb;
            // Dequeue removes the buffer before the socket and length checks. A buffer that fails
            // them is neither sent nor put back.
            check = m_cSendQueue.Dequeue(out sb) && m_cSocket != null && sb.WriteIndex - sb.ReadIndex >= 6;
            if (check) {
                m_cSocket.BeginSend(sb.m_lstBuffer, sb.ReadIndex, sb.WriteIndex - sb.ReadIndex, SocketFlags.DontRoute, SendCallBack, m_cSocket);
            }
        } catch (System.Exception e) {
            if (m_writeLogFunc != null) {
                m_writeLogFunc(GameClient.EGameLogLevel.EGameLogLevel_0, e.StackTrace);
            }
            DisConnect();
            if (m_iReConnectSecond >= 0) {
                m_bStartReConnect = true;
                m_lStartReConnectTime = DateTime.Now.Ticks;
            }
        }
    }

    private void SendCallBack(IAsyncResult ar) {
        try {

            // A sent count of zero or less is treated as a failure.
            int num = m_cSocket.EndSend(ar);
            if (num <= 0) {
                throw new Exception("The packet is not be send.");
            }

        } catch (System.Exception e) {
            if (m_writeLogFunc != null) {
                m_writeLogFunc(GameClient.EGameLogLevel.EGameLogLevel_0, e.StackTrace);
            }
            DisConnect();
            if (m_iReConnectSecond >= 0) {
                m_bStartReConnect = true;
                m_lStartReConnectTime = DateTime.Now.Ticks;
            }
        }
    }

    /// <summary>
    /// Each whole frame received, a 4-byte length and then that many bytes (the 2-byte protocol id
    /// and the body), becomes one StreamBuffer on the receive queue. The bytes of an unfinished
    /// frame move to the buffer's start and wait for the next read.
    /// </summary>
    private void ProcessPacket(StreamBuffer cReceiveBuffer) {
        try {
            int size = cReceiveBuffer.WriteIndex - cReceiveBuffer.ReadIndex;
            bool check = size >= 6;
            int len;
            // The length comes from BitConverter in machine byte order and counts the id and body
            // but not itself. For example, 17 unread bytes starting with length 10 give len 14.
            // One frame is read, size drops to 3, and since 3 is under 6 the loop stops.
            while (check && size >= (len = 4 + BitConverter.ToInt32(cReceiveBuffer.m_lstBuffer, cReceiveBuffer.ReadIndex))) {
                byte[] data = cReceiveBuffer.Read(len);
                check = data != null;
                if (check) {
                    StreamBuffer sb = new StreamBuffer(data, len);
                    m_cReceiveQueue.Enqueue(sb);
                }
                size -= len;
                check = size >= 6;
            }
            // Moves the unfinished bytes to the start. Write(size) then counts them as written
            // again, so the next receive appends after them.
            Array.Copy(cReceiveBuffer.m_lstBuffer, cReceiveBuffer.ReadIndex, cReceiveBuffer.m_lstBuffer, 0, size);
            cReceiveBuffer.ResetBuffer();
            cReceiveBuffer.Write(size);
        } catch (System.Exception e) {
            if (m_writeLogFunc != null) {
                m_writeLogFunc(GameClient.EGameLogLevel.EGameLogLevel_0, e.StackTrace);
            }
            // A parse error disconnects without arming a reconnect.
            DisConnect();
        }
    }

    private void DispatchPacket() {
        // Hands at most three frames to the listener per update, and the rest wait. For example, 7
        // queued frames are delivered as 3, 3 and 1 over three updates.
        int num = Math.Min(3, m_cReceiveQueue.Size);
        for (int i = 0; i < num; i++) {
            StreamBuffer next = null;
            bool check = m_cReceiveQueue.Dequeue(out next);
            check = (check && next != null && m_sessionListener != null);
            if (check) {
                m_sessionListener.OnPktReceive(next);
            }
        }
    }
}
