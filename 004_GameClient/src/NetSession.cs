/*
 * Owns one TCP connection to a game server and drives it through status objects, one per
 * NetSessionStatusType, polled from update. Changes requested through changeStatus are only queued
 * and take effect, with leave and enter calls, at the start of the next update, so Status reports
 * the old value until then. Connect and Reconnect hand the socket work to a SessionConnector,
 * whose outcome arrives through ConnectOK/ConnectFailed or ReconnectOK/ReconnectFailed. From then
 * on recvMessage polls a single outstanding BeginRead and passes received bytes to ClientImport,
 * while Write and WriteRawMessage send encoded frames. IO errors end in DropNetwork, which uses
 * the drop counter shared with QoSession to choose between reconnecting and closing the client.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using static GameClient;

public sealed class NetSession
{
    /// <summary>
    /// Owner of this session; it receives the connect, drop and close notifications and supplies
    /// local_client_id_ for the ClientImport calls.
    /// </summary>
    private GameClient context_;
    public string ip_str_;
    public int port_;

    private GameClient.EGatePlatform platform_;
    private string openId_;

    public LogDelegate Log;

    private TcpClient channel_;
    private byte[] recv_buff_;
    public IAsyncResult recv_result_;
    /// <summary>
    /// Size of the single receive buffer, 1024 * 100 = 102400 bytes; one BeginRead never asks for
    /// more than this.
    /// </summary>
    private readonly int MAX_RECV_BUFF = 1024 * 100;

    /// <summary>
    /// Status objects keyed by the integer value of their own Status(), filled once in the
    /// constructor.
    /// </summary>
    private Dictionary<Int32, NetSessionStatus> status_reg_;
    /// <summary>
    /// status_ is the active status; next_status_ holds a change queued by changeStatus until
    /// updateStatus applies it, and is null when nothing is pending.
    /// </summary>
    private NetSessionStatus status_;
    private NetSessionStatus next_status_;

    public SessionConnector connector;
    /// <summary>
    /// Connect timeout in milliseconds (10 seconds), compared by SessionConnector against elapsed
    /// TotalMilliseconds.
    /// </summary>
    private readonly int MAX_CONN_TIME = 1000 * 10;
    /// <summary>
    /// Upper bound on reconnect_count_, checked in ReconnectFailed.
    /// </summary>
    private readonly int MAX_RECONN_COUNT = 3;
    /// <summary>
    /// DropNetwork closes the client once QoSession.DropedCount exceeds this, that is on the fourth
    /// drop with no received data in between.
    /// </summary>
    private readonly int MAX_NET_DROP_COUNT = 3;

    private int reconnect_count_;

    private QoSession qosession_;

    //for qos
    private double login_ping_interval_ = 20.0f; //second
    /// <summary>
    /// Probe interval and silence limit in seconds, one pair for the login phase and one for the
    /// running phase; the setters below replace both values of a pair at once.
    /// </summary>
    private double login_pong_over_ = 120.0f;    //second
    private double run_ping_interval_ = 5.0f;    //second
    private double run_pong_over_ = 20.0f;       //second

    /// <summary>
    /// All status objects are registered before the active status is taken from the entry with key
    /// 0; the QoSession is created last and keeps a reference to this session.
    /// </summary>
    public NetSession(GameClient context)
    {
        context_ = context;
        Log = new LogDelegate(context.writeLineLog);

        recv_buff_ = new byte[MAX_RECV_BUFF];

        status_reg_ = new Dictionary<Int32, NetSessionStatus>();
        registerStatus(new NetSessionStatusClosed(this));
        registerStatus(new NetSessionStatusConnecting(this));
        registerStatus(new NetSessionStatusConnected(this));
        registerStatus(new NetSessionStatusRunning(this));
        registerStatus(new NetSessionStatusReconnect(this));
        registerStatus(new NetSessionStatusReconnecting(this));

        // The dictionary indexer throws KeyNotFoundException if no registered status reports the
        // value 0.
        status_ = status_reg_[0];
        next_status_ = null;

        qosession_ = new QoSession(this);
    }

    public static bool USE_QOS = true;

    public NetSessionStatusType Status
    {
        get { return status_.Status(); }
    }

    public TcpClient Channel
    {
        get
        {
            return channel_;
        }
    }

    public QoSession Qos
    {
        get
        {
            return qosession_;
        }
    }

    public double getLoginPingInterval()
    {
        return login_ping_interval_;
    }

    public double getLoginPongOver()
    {
        return login_pong_over_;
    }

    public double getRunPingInterval()
    {
        return run_ping_interval_;
    }

    public double getRunPongOver()
    {
        return run_pong_over_;
    }

    public void setLoginPingPong(double ping_interval, double pong_over)
    {
        this.login_ping_interval_ = ping_interval;
        this.login_pong_over_ = pong_over;
    }

    public void setRunPingPong(double ping_interval, double pong_over)
    {
        this.run_ping_interval_ = ping_interval;
        this.run_pong_over_ = pong_over;
    }
    //for qos end

    #region Session Status
    private void registerStatus(NetSessionStatus status)
    {
        // A second status reporting the same type is ignored, so the first registration wins.
        if (!status_reg_.ContainsKey((int)status.Status()))
        {
            status_reg_.Add((int)status.Status(), status);
        }
    }

    /// <summary>
    /// Resets to the key-0 status with nothing pending and clears the reconnect counter; it neither
    /// closes channel_ nor resets QoSession.DropedCount.
    /// </summary>
    public void init(string ip_str, int port, GameClient.EGatePlatform platform, string openId)
    {
        Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "NetSession init");

        ip_str_ = ip_str;
        port_ = port;
        platform_ = platform;
        openId_ = openId;

        status_ = status_reg_[0];
        next_status_ = null;

        reconnect_count_ = 0;
    }

    /// <summary>
    /// Closes the stream and then the client, ignoring errors from either, and queues the Closed
    /// status, which is applied on the next update.
    /// </summary>
    public void release()
    {
        Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "NetSession release");

        if (channel_ != null)
        {
            try { channel_.GetStream().Close(); }
            catch { }

            try { channel_.Close(); }
            catch  {}
        }

        channel_ = null;
        recv_result_ = null;

        changeStatus(NetSessionStatusType.NetSessionStatusType_Closed);
    }

    /// <summary>
    /// Only queues the change: an unknown type is ignored, and a target equal to the active status
    /// leaves next_status_ as it is. Because the comparison is with status_, a second call before
    /// the next update replaces the earlier pending target.
    /// </summary>
    public void changeStatus(NetSessionStatusType statustype)
    {
        if (!status_reg_.ContainsKey((int)statustype))
        {
            return;
        }

        NetSessionStatus next_status = status_reg_[(int)statustype];
        if (next_status != status_)
        {
            next_status_ = next_status;
            Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "changeStatus from {0} to {1}", status_.Status(), next_status_.Status());
        }
    }

    /// <summary>
    /// Applying a queued change first means the dispatch below runs against the new status in the
    /// same call. Closed and Reconnect have no per-frame work here, and Reconnecting shares the
    /// connector polling used by Connecting.
    /// </summary>
    public void update()
    {
        updateStatus();

        if (Status == NetSessionStatusType.NetSessionStatusType_Connecting)
        {
            updateConnecting();
        }
        else if (Status == NetSessionStatusType.NetSessionStatusType_Connected)
        {
            updateConnected();
        }
        else if (Status == NetSessionStatusType.NetSessionStatusType_Running)
        {
            updateRunning();
        }
        else if (Status == NetSessionStatusType.NetSessionStatusType_Reconnecting)
        {
            updateConnecting();
        }
    }

    /**
     *   Connect    
     * */
    public void Connect()
    {
        // Status reflects only applied changes, so a call in the same frame as a queued change is
        // judged by the old status.
        if (Status != NetSessionStatusType.NetSessionStatusType_Closed)
        {
            Log(GameClient.EGameLogLevel.EGameLogLevel_ERR, "Connect <{0}:{1}> but Status not Closed", ip_str_, port_);
            return;
        }

        Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Connecting <{0}:{1}> ...", ip_str_, port_);
        changeStatus(NetSessionStatusType.NetSessionStatusType_Connecting);

        // A new connector for each attempt; updateConnecting polls it, and it calls at most one of
        // the two handlers.
        connector = new SessionConnector(this);
        connector.succeedHandler = new SessionConnector.SucceedHandler(ConnectOK);
        connector.failedHandler = new SessionConnector.FailedHandler(ConnectFailed);
        connector.Connect(ip_str_, port_, MAX_CONN_TIME);
    }

    /// <summary>
    /// Called from within connector.update. Takes over the channel, queues Connected, installs the
    /// send callbacks in ClientImport (also kept in GameClientAdapter fields), arms the first read
    /// and finally notifies the context.
    /// </summary>
    public void ConnectOK(TcpClient channel)
    {
        channel_ = channel;

        Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Connect <{0}:{1}> OK", ip_str_, port_);
        changeStatus(NetSessionStatusType.NetSessionStatusType_Connected);

        ClientImport.setSendGameMessage(GameClientAdapter.d_sendGameMessage = new ClientImport.SendGameMessage(GameClientAdapter.SendGameMessageCmd));
        ClientImport.setSendGameMessageByLocalClientID(GameClientAdapter.d_sendGameMessageByLocalClientID = new ClientImport.SendGameMessage(GameClientAdapter.SendGameMessageByLocalClientIDCmd));
        // 上报网络连接成功，让逻辑层发送协议校验Session
        ClientImport.sendCSConnect(context_.local_client_id_);
        // Start Read
        NetworkStream stream = channel.GetStream();
        // Arming the read here makes recv_result_ non-null before the first updateConnected poll.
        asyncRead(stream);
        
        context_.handleNetConnectOK(context_.local_client_id_);
    }

    public void ConnectFailed(string reason)
    {
        Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Connect <{0}:{1}> FAILED. reason={2}", ip_str_, port_, reason);

        // Queues Closed and notifies the context through HandleConnectFailCmd; no drop is counted.
        MakeConnectFailed();
    }

    /**
     *   Reconnect
     * */
    public void Reconnect()
    {
        // Proceeds only after update has applied the Reconnect status queued by
        // MakeNetworkDropped_ToReconn.
        if (Status != NetSessionStatusType.NetSessionStatusType_Reconnect)
        {
            return;
        }

        Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Reonnecting <{0}:{1}> ...", ip_str_, port_);
        changeStatus(NetSessionStatusType.NetSessionStatusType_Reconnecting);

        context_.HandleReconnectCmd();

        // Raised when the attempt starts and reset only by ReconnectOK, so consecutive failed
        // attempts accumulate.
        reconnect_count_++;

        connector = new SessionConnector(this);
        connector.succeedHandler = new SessionConnector.SucceedHandler(ReconnectOK);
        connector.failedHandler = new SessionConnector.FailedHandler(ReconnectFailed);
        connector.Connect(ip_str_, port_, MAX_CONN_TIME);
    }

    /// <summary>
    /// Unlike ConnectOK, this goes straight to Running, sets the client work state to running and
    /// does not reinstall the send callbacks; the read is armed before ClientImport.startReconnect
    /// is called.
    /// </summary>
    public void ReconnectOK(TcpClient channel)
    {
        channel_ = channel;

        Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Reconnect <{0}:{1}> OK", ip_str_, port_);

        reconnect_count_ = 0;

        context_.client_work_state_ = GameClient.EWorkState.EWorkState_Running;
        changeStatus(NetSessionStatusType.NetSessionStatusType_Running);

        // Start Read
        NetworkStream stream = channel.GetStream();
        asyncRead(stream);

        // 上报网络重连成功，让逻辑层发送协议校验Session
        ClientImport.startReconnect(context_.local_client_id_);
        context_.handleNetReconnectOK(context_.local_client_id_);
    }

    public void ReconnectFailed(string reason)
    {
        Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Reconnect <{0}:{1}> FAILED. recount = {2}, reason = {3}", ip_str_, port_, reconnect_count_, reason);

        // reconnect_count_ already includes this attempt: failures at counts 1 to 3 queue
        // Reconnect again, and the failure at count 4 closes the client with reason SendMsg.
        if (reconnect_count_ > MAX_RECONN_COUNT)
        {
            MakeCloseGameClient((byte)GameClient.ENetClientCloseReason.CloseReason_SendMsg);
        }
        else
        {
            MakeNetworkDropped_ToReconn((byte)GameClient.ENetClientCloseReason.CloseReason_SendMsg);
        }
    }

    #region Process
    /// <summary>
    /// The old status leaves before status_ changes and the new one enters afterwards; next_status_
    /// is cleared in between, so a changeStatus call made inside enter is kept for the next update.
    /// </summary>
    private void updateStatus()
    {
        if (next_status_ != null)
        {
            status_.leave();
            status_ = next_status_;
            next_status_ = null;
            status_.enter();
        }
    }

    private void updateConnecting()
    {
        if (connector != null)
        {
          connector.update();
        }
    }

    /// <summary>
    /// Connected and Running do the same per-frame work: read polling, then the QoS check.
    /// </summary>
    private void updateConnected()
    {
        recvMessage();
        updateQos();
    }

    private void updateRunning()
    {
        recvMessage();
        updateQos();
    }

    private void updateQos()
    {
        if (qosession_ != null)
        {
            qosession_.update();
        }
    }
    #endregion

    #region Session (IO)
    /// <summary>
    /// Polls instead of waiting and returns until the pending BeginRead has completed. The next
    /// read is armed only after handleGameMessage returns 0, so recv_buff_ is not refilled while it
    /// is being handled. Outcomes: a positive count with handler success re-arms and marks QoS
    /// fine; a non-zero handler result drops with LocalErr; zero bytes (the peer closed the stream)
    /// drops with SvrClose; any exception drops with IOExcept.
    /// </summary>
    private void recvMessage()
    {
        if (channel_ == null || !channel_.Connected)
        {
            return;
        }

        // Re-arms a missing read, for example when asyncRead could not start one earlier; if it
        // still cannot, the next check returns.
        if (recv_result_ == null)
        {
            Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "------------ recvMessage but recv_result_ == null");
            asyncRead(channel_.GetStream());
        }

        if (recv_result_ == null || !recv_result_.IsCompleted)
        {
            return;
        }

        NetworkStream stream = channel_.GetStream();
        bool shouldDrop = false;
        byte dropErr = 0;
        int numberOfBytesRead = 0;
        try
        {
            numberOfBytesRead = stream.EndRead(recv_result_);
            recv_result_ = null;

            Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Received numberOfBytesRead={0} from <{1}>", numberOfBytesRead, context_.client_net_id_);

            if (numberOfBytesRead > 0)
            {
                int ret_val = 0;
                if ((ret_val = ClientImport.handleGameMessage(context_.local_client_id_, recv_buff_, numberOfBytesRead)) != 0)
                {
                    shouldDrop = true;
                    dropErr = (byte)GameClient.ENetClientCloseReason.CloseReason_LocalErr;
                }
                else
                {
                    asyncRead(stream);
                    Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "------------ recvMessage begin asyncRead...");

					//有收到消息则认为网络是好的
					qosession_.markFine();
                }
            }
            else
            {
                shouldDrop = true;
                dropErr = (byte)GameClient.ENetClientCloseReason.CloseReason_SvrClose;
            }
        }
        catch (Exception e)
        {
            shouldDrop = true;
            dropErr = (byte)GameClient.ENetClientCloseReason.CloseReason_IOExcept;
            Log(GameClient.EGameLogLevel.EGameLogLevel_ERR, e.ToString());
        }

        if (shouldDrop)
        {
            // Called after the try, so exceptions from DropNetwork are not caught and turned into
            // another IOExcept drop.
            DropNetwork(dropErr);
        }
    }

    /// <summary>
    /// Starts a read with no callback; recvMessage detects completion through IsCompleted. When the
    /// stream cannot read, recv_result_ keeps its previous value.
    /// </summary>
    private void asyncRead(NetworkStream stream)
    {
        if (stream.CanRead)
        {
            recv_result_ = stream.BeginRead(recv_buff_, 0, MAX_RECV_BUFF, null, null);
        }
        else
        {
            Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "------------ asyncRead but can not BeginRead");
        }
    }

    /// <summary>
    /// Expects a framed message in unmanaged memory: a 4-byte length in the machine's byte order,
    /// followed by exactly that many bytes. Example: data_len 10 requires a prefix of 6. A
    /// mismatch, a data_len below 4, or a copy or write error ends in DropNetwork with SendMsg;
    /// with no connected channel the call does nothing.
    /// </summary>
    public void Write(System.IntPtr data, int data_len)
    {
        if (channel_ == null || !channel_.Connected)
        {
            return;
        }

        try
        {
            byte[] tmp_data = new byte[data_len];
            Marshal.Copy(data, tmp_data, 0, data_len);

            int malloc_len = BitConverter.ToInt32(tmp_data, 0);
            if (malloc_len + 4 != data_len)
            {
                throw new Exception("Send Message Error!!!");
            }

            //crypto
            ClientImport.encode(tmp_data, 0, 4);
            // ClientImport.encode is called separately for the 4-byte prefix and for the body
            // starting at offset 4.
            ClientImport.encode(tmp_data, 4, malloc_len);

            NetworkStream stream = channel_.GetStream();
            // If the stream cannot write, the message is skipped without an error.
            if (stream.CanWrite)
            {
                Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "+++++++++++++  Write data_len={0} to <{1}>", data_len, context_.client_net_id_);
                stream.Write(tmp_data, 0, data_len);
            }
        }
        catch (Exception e)
        {
            Log(GameClient.EGameLogLevel.EGameLogLevel_ERR, e.ToString());
            DropNetwork((byte)GameClient.ENetClientCloseReason.CloseReason_SendMsg);
        }
    }

    /// <summary>
    /// Builds the frame Write expects from a protocol name and payload: 4-byte length, 2-byte
    /// protocol id, then the payload, with both numbers in the machine's byte order. Example: a
    /// 10-byte payload gives packLen 12 and a 16-byte buffer with the id at offsets 4–5 and the
    /// payload from offset 6. A null payload gives packLen 2 and a 6-byte frame.
    /// </summary>
    public void WriteRawMessage(String protocol_str, byte[] msg_data)
    {
        if (channel_ == null || !channel_.Connected)
        {
            return;
        }

        try
        {
            NetworkStream stream = channel_.GetStream();
            if (stream == null)
            {
                return;
            }

            int pcid = ClientImport.getProtocolID(protocol_str);
            // Ids that do not fit the 2-byte field are skipped without sending.
            if (pcid < 0 || pcid > 65535)
            {
                return;
            }

            ushort protocolId = (ushort)pcid;
            int packLen = 2;
            if (msg_data != null)
            {
                packLen += msg_data.Length;
            }

            byte[] raw = new byte[4 + packLen];
            Array.Copy(BitConverter.GetBytes(packLen), 0, raw, 0, 4);
            Array.Copy(BitConverter.GetBytes(protocolId), 0, raw, 4, 2);
            if (msg_data != null && msg_data.Length > 0)
            {
                Array.Copy(msg_data, 0, raw, 6, msg_data.Length);
            }
            //crypto
            ClientImport.encode(raw, 0, 4);
            ClientImport.encode(raw, 4, raw.Length - 4);
            stream.Write(raw, 0, raw.Length);
        }
        catch (Exception e)
        {
            Log(GameClient.EGameLogLevel.EGameLogLevel_ERR, e.ToString());
            DropNetwork((byte)GameClient.ENetClientCloseReason.CloseReason_SendMsg);
        }
    }

    /// <summary>
    /// Tears down the channel, counts the drop in the QoSession counter and picks the outcome.
    /// Above MAX_NET_DROP_COUNT the client is closed with the given reason, an applied Running
    /// status queues Reconnect, and any other status closes. markFine and CloseNetwork zero the
    /// counter, so three drops in a row without data still reconnect and the fourth closes.
    /// </summary>
    public void DropNetwork(byte error)
    {
        if (channel_ != null)
        {
            try { channel_.GetStream().Close(); }
            catch { }
            
            try { channel_.Close(); }
            catch { }
        }

        channel_ = null;
        // The next channel then starts without the old read's IAsyncResult, which recvMessage
        // would otherwise pass to EndRead.
        recv_result_ = null;

        //提高重练计数
        qosession_.DropedCount += 1;

        Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Network droped <{0}:{1}>, count = {2}", ip_str_, port_, qosession_.DropedCount);

        //4.检查掉线次数
        if (qosession_.DropedCount > MAX_NET_DROP_COUNT)
        {
            MakeCloseGameClient(error);
        }
        //2.检查状态
        else if (Status == NetSessionStatusType.NetSessionStatusType_Running)
        {
            MakeNetworkDropped_ToReconn(error);
        }
        else
        {
            MakeNetworkDropped(error);
        }
    }

    private void MakeConnectFailed()
    {
        changeStatus(NetSessionStatusType.NetSessionStatusType_Closed);
        context_.HandleConnectFailCmd();
    }

    /// <summary>
    /// MakeCloseGameClient and MakeNetworkDropped both queue Closed and report HandleClientCloseCmd
    /// with the reason; only their log text differs.
    /// </summary>
    private void MakeCloseGameClient(byte error)
    {
        Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "MakeCloseGameClient error = {0}", error);
        changeStatus(NetSessionStatusType.NetSessionStatusType_Closed);

        context_.HandleClientCloseCmd(context_.local_client_id_, error);
    }

    private void MakeNetworkDropped(byte error)
    {
        Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "MakeNetworkDropped error = {0}", error);
        changeStatus(NetSessionStatusType.NetSessionStatusType_Closed);

        context_.HandleClientCloseCmd(context_.local_client_id_, error);
    }

    /// <summary>
    /// Queues Reconnect, which lets the next Reconnect call proceed once update has applied it, and
    /// notifies the context through HandleNetworkDrop.
    /// </summary>
    private void MakeNetworkDropped_ToReconn(byte error)
    {
        Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "MakeNetworkDropped_ToReconn error = {0}", error);
        changeStatus(NetSessionStatusType.NetSessionStatusType_Reconnect);

        context_.HandleNetworkDrop();
    }

    //new:主动关闭网络 -- 与DropNetwork的区别在于去除对掉网状态的判断，直接执行关闭网络的操作
    public void CloseNetwork(byte error)
    {
        //-- 从 DropNetwork() 复制过来的代码 开始 --
        if (channel_ != null)
        {
            try { channel_.GetStream().Close(); }
            catch { }

            try { channel_.Close(); }
            catch { }
        }
        channel_ = null;
        recv_result_ = null;
        // Zeroing the counter instead of raising it keeps drops counted before this close from
        // counting toward MAX_NET_DROP_COUNT afterwards.
        qosession_.DropedCount = 0;
        //-- 从 DropNetwork() 复制过来的代码 结束 --

        Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Close Network <{0}:{1}>, client_id = {2} error = {3}", ip_str_, port_, context_.local_client_id_, error);
		// Always closes the client, whatever the current status.
		MakeCloseGameClient(error);
    }
    #endregion
    #endregion
}
