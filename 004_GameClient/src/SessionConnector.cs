/*
 * Runs one blocking TCP connect on a thread-pool worker and reports its outcome on the thread that
 * polls update. The two sides share a ConnectorState whose volatile fields the worker writes and
 * the poller reads. Connect queues the worker; each update then checks the timeout, waits while
 * the worker runs, and calls succeedHandler with a configured TcpClient or failedHandler with a
 * reason. The overed flag makes the first outcome final, so a handler runs at most once and later
 * updates return at once.
 */
using System;
using System.Net.Sockets;
using System.Threading;

public class SessionConnector
{
    public delegate void SucceedHandler(TcpClient channel);
    public delegate void FailedHandler(string reason);

    
    public SucceedHandler succeedHandler;
    public FailedHandler failedHandler;
 
    private class ConnectorState
    {
        public string hostname;
        public int port;
        public int timeout;
        public DateTime starttime;
        public volatile TcpClient channel;
        public volatile Thread thr;
        public volatile Exception e;
        public volatile bool ended;
        public ConnectorState() { }
        /// <summary>
        /// Swallows any error from Thread.Abort, including the case where the worker has not yet
        /// stored thr, and marks the attempt ended either way.
        /// </summary>
        public void Abort()
        {
            try { thr.Abort(); } catch { }
            ended = true;
        }
    }

    NetSession session_;
    ConnectorState state;
    bool overed;

    public SessionConnector(NetSession sess)
    {
        session_ = sess;
        overed = false;
        succeedHandler = null;
        failedHandler = null;
    }

    public void Connect(string hostname, int port, int timeout)
    {
        state = new ConnectorState();
        state.hostname = hostname;
        state.port = port;
        state.timeout = timeout;
        state.starttime = DateTime.Now;
        ThreadPool.QueueUserWorkItem(ConnectThread, state);
    }

    public void update()
    {
        if (overed)
        {
            return;
        }

        // The timeout is checked only while no connect outcome is available, so a finished
        // connect is still reported even when update runs late.
        if (!(state.ended && state.channel != null) && (DateTime.Now - state.starttime).TotalMilliseconds > state.timeout)
        {
            if (!state.ended)
            {
                state.Abort();
            }
            failed(string.Format("Connect timeout [{0}]", state.timeout));
            return;
        }
        
        if (!state.ended)
        {
            return;
        }
        
        // A worker that failed before creating its TcpClient leaves channel null, so update keeps
        // waiting here until the timeout branch reports Connect timeout instead of the exception;
        // with 10000 ms that is after about 10 s.
        if (state.channel == null)
        {
            return;
        }

        if (state.channel.Connected)
        {
            success();
        }
        else
        {
            // Reports the text of the exception the worker recorded.
            failed(state.e.ToString());
        }
    }

    private void success()
    {
        session_.Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "SessionConnector success.");

        overed = true;
        
        TcpClient channel = state.channel;
        // The channel is configured before it is handed over: Nagle off, a 3-second linger on
        // close and address reuse. state is then cleared, so the connector keeps no reference to a
        // channel the session now owns.
        channel.NoDelay = true;
        channel.LingerState = new LingerOption(true, (int)3);
        channel.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        state = null;

        if (succeedHandler != null)
        {
            succeedHandler(channel);
        }
    }

    private void failed(string reason)
    {
        session_.Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "SessionConnector failed.");

        overed = true;
        
        // The client created by the worker is closed before the reference is dropped, whether the
        // attempt failed or timed out.
        if (state.channel != null)
        {
            try { state.channel.GetStream().Close(); }
            catch { }
            
            try { state.channel.Close(); }
            catch { }
        }

        state.channel = null;
        state = null;

        if (failedHandler != null)
        {
            failedHandler(reason);
        }
    }

    private void ConnectThread(object state)
    {
        ConnectorState connInfo = (ConnectorState)state;
        // Stored so that ConnectorState.Abort can stop this worker on timeout.
        connInfo.thr = Thread.CurrentThread;

        try
        {
			bool is_ipv6 = CheckIpType();
            connInfo.channel = is_ipv6 == false? new TcpClient(AddressFamily.InterNetwork) : new TcpClient(AddressFamily.InterNetworkV6);
            connInfo.channel.Connect(connInfo.hostname, connInfo.port);
        }
        catch (Exception e)
        {
            connInfo.e = e;
        }

        // Set last, after channel or e, so the poller sees a finished result once ended reads
        // true.
        connInfo.ended = true;
    }

	private bool CheckIpType()
	{
		bool ipv6 = false;
		return ipv6;
	}

}
