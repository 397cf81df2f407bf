/*
 * Watches one NetSession for silence. While working and not paused, update sends a ping command
 * every ping_interval_ seconds and drops the network when no data has arrived for more than
 * pong_over_ seconds. NetSession calls update every frame in the Connected and Running statuses,
 * and calls markFine whenever a read delivers data, which moves last_pong_ forward and zeroes
 * DropedCount. begin sets the limits and starts watching, and pause and resume suspend it; resume
 * restarts both timers so paused time does not count as silence.
 */
using System;

public class QoSession
{
    private NetSession session_ = null;

	/// <summary>
	/// working is set by begin and cleared by stop; pausing has an effect only while working.
	/// </summary>
	private bool working = false;
	private bool pausing = false;
	
	private DateTime last_ping_ = DateTime.Now;
	private DateTime last_pong_ = DateTime.Now;
    /// <summary>
    /// Defaults until begin supplies values. Example with 5 and 20: a ping goes out about every 5
    /// s, and once no data has arrived for just over 20 s, update calls DropNetwork.
    /// </summary>
    private double ping_interval_ = 5;          //second
    private double pong_over_ = 20;             //second
	
    /// <summary>
    /// Shared with NetSession: raised by DropNetwork, zeroed by markFine and CloseNetwork, and
    /// compared there against MAX_NET_DROP_COUNT.
    /// </summary>
    public int DropedCount { get; set; }

    #region public
    public QoSession(NetSession sess)
    {
		session_ = sess;
        DropedCount = 0;
    }
	
	public void begin(double ping_interval, double pong_over)
	{
		working = true;
		pausing = false;

		last_ping_ = DateTime.Now;
		last_pong_ = DateTime.Now;

		ping_interval_ = ping_interval;
		pong_over_ = pong_over;

        session_.Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Qos begin work... now={0} ping_interval_={1} pong_over_={2}", DateTime.Now, ping_interval_, pong_over_);
	}

	public void stop()
	{
		working = false;
		pausing = false;

        session_.Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Qos end work.");
	}

	public void pause()
	{
		if (working == false)
		{
			return;
		}
		
		pausing = true;

        session_.Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Qos pause work.");
	}

	public void resume()
	{
		if (working == false)
		{
			return;
		}
		
		last_ping_ = DateTime.Now;
		last_pong_ = DateTime.Now;

		pausing = false;
        
        session_.Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Qos resume work.");
	}

    public void update()
    {
        if (working == false)
        {
            return;
        }

        if (pausing == true)
        {
            return;
        }

        //检查是否要发送探测
        if (checkPingInterval() == true)
        {
            sendPing();
        }

        //检查是否超时
        if (checkPongOver() == true)
        {
            // The reason is PongOver outside Running and SendMsg inside it; DropNetwork's own
            // status check then decides between reconnecting and closing.
            byte error = (session_.Status != NetSessionStatusType.NetSessionStatusType_Running ? (byte)GameClient.ENetClientCloseReason.CloseReason_PongOver : (byte)GameClient.ENetClientCloseReason.CloseReason_SendMsg);
            session_.DropNetwork(error);
        }
    }
    #endregion

    #region private
	public bool checkPingInterval()
	{
        TimeSpan deltaTime = DateTime.Now - last_ping_;
        // This check uses >= and checkPongOver uses >: a ping is due exactly at the interval,
        // while a timeout needs strictly more than the limit.
        if (deltaTime.TotalSeconds >= ping_interval_)
        {
            session_.Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Qos ping inter. now={0} last_ping={1} timeout={2}", DateTime.Now, last_ping_, deltaTime.TotalSeconds);
            return true;
        }

		return false;
	}

	public bool checkPongOver()
	{
        TimeSpan deltaTime = DateTime.Now - last_pong_;
        if (deltaTime.TotalSeconds > pong_over_)
        {
            session_.Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Qos pong over. now={0} last_pong={1} timeout={2}", DateTime.Now, last_pong_, deltaTime.TotalSeconds);
            return true;
        }
		
		return false;
	}

	public void sendPing()
	{
		if (working == false)
		{
			return;
		}
		
        // Only the send time is recorded; the timeout is measured from last_pong_, which only
        // begin, resume and markFine move.
        last_ping_ = DateTime.Now;
        GameClient.setCommand("ping");

        session_.Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Qos send ping. time = {0}", DateTime.Now);
	}

	public void recvPong(double deltatime)
	{
		if (working == false)
		{
			return;
		}

        session_.Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Qos recv pong. time = {0}", DateTime.Now);
	}

    /**
     *   有收到数据，则证明网络可用
     *   **/
    public void markFine()
    {
        // While not working, received data neither refreshes last_pong_ nor clears DropedCount.
        if (working == false)
        {
            return;
        }
        last_pong_ = DateTime.Now;

        //把掉线次数清空
        DropedCount = 0;

        session_.Log(GameClient.EGameLogLevel.EGameLogLevel_Normal, "Qos markFine. time = {0}", DateTime.Now);
    }
    #endregion
}
