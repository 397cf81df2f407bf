/*
 * Models a network session's connection phases as state objects, each reporting its
 * NetSessionStatusType and running enter and leave hooks that log the transition. Most states only
 * log. Connecting drops the session's connector when left, and Connected and Running start the
 * session's QoS ping checks on enter and stop them on leave when NetSession.USE_QOS is set.
 * Connected uses the login ping interval and pong values, Running the run values, so the ping
 * settings follow the phase.
 */
using static GameClient;

public abstract partial class GameClient
{
    /// <summary>
    /// Base for the phase objects: Status identifies the phase, and enter and leave are the hooks
    /// run when the session moves into or out of it.
    /// </summary>
    public abstract class NetSessionStatus
    {
        public abstract NetSessionStatusType Status();
        public abstract void enter();
        public abstract void leave();
    }
    /// <summary>
    /// Closed phase: there is nothing to start or release, so both hooks only log.
    /// </summary>
    public class NetSessionStatusClosed : NetSessionStatus
    {
        private NetSession session_;
        public NetSessionStatusClosed(NetSession session)
        {
            session_ = session;
        }
        public override NetSessionStatusType Status()
        {
            return NetSessionStatusType.NetSessionStatusType_Closed;
        }
        public override void enter()
        {
            session_.Log(EGameLogLevel.EGameLogLevel_Normal, "Enter status NetSessionStatusType_Closed");
        }
        public override void leave()
        {
            session_.Log(EGameLogLevel.EGameLogLevel_Normal, "Leave status NetSessionStatusType_Closed");
        }
    }
    /// <summary>
    /// Connecting phase: holds no state of its own beyond the session reference.
    /// </summary>
    public class NetSessionStatusConnecting : NetSessionStatus
    {
        private NetSession session_;
        public NetSessionStatusConnecting( NetSession session)
        {
            session_ = session;
        }
        public override NetSessionStatusType Status()
        {
            return NetSessionStatusType.NetSessionStatusType_Connecting;
        }
        public override void enter()
        {
            session_.Log(EGameLogLevel.EGameLogLevel_Normal, "Enter status NetSessionStatusType_Connecting");
        }
        /// <summary>
        /// Leaving clears the connector whatever phase comes next, so no connector reference
        /// outlives the Connecting phase.
        /// </summary>
        public override void leave()
        {
            session_.Log(EGameLogLevel.EGameLogLevel_Normal, "Leave status NetSessionStatusType_Connecting");
            if (session_.connector != null)
            {
                session_.connector = null;
            }
        }
    }
    public class NetSessionStatusConnected : NetSessionStatus
    {
        private NetSession session_;
        public NetSessionStatusConnected(NetSession session)
        {
            session_ = session;
        }
        public override NetSessionStatusType Status()
        {
            return NetSessionStatusType.NetSessionStatusType_Connected;
        }
        /// <summary>
        /// Starts QoS with values from getLoginPingInterval and getLoginPongOver rather than the
        /// run getters that Running uses.
        /// </summary>
        public override void enter()
        {
            session_.Log(EGameLogLevel.EGameLogLevel_Normal, "Enter status NetSessionStatusType_Connected");
            // USE_QOS is read in both enter and leave, so begin and stop are paired under the same
            // setting.
            if (NetSession.USE_QOS)
            {
                session_.Qos.begin(session_.getLoginPingInterval(), session_.getLoginPongOver());
            }
        }
        /// <summary>
        /// Stops the QoS begun in enter, so Running's enter can begin it again with the run values.
        /// </summary>
        public override void leave()
        {
            session_.Log(EGameLogLevel.EGameLogLevel_Normal, "Leave status NetSessionStatusType_Connected");
            if (NetSession.USE_QOS)
            {
                session_.Qos.stop();
            }
        }
    }
    /// <summary>
    /// Running phase: the same QoS pairing as Connected, but with getRunPingInterval and
    /// getRunPongOver.
    /// </summary>
    public class NetSessionStatusRunning : NetSessionStatus
    {
        private NetSession session_;
        public NetSessionStatusRunning(NetSession session)
        {
            session_ = session;
        }
        public override NetSessionStatusType Status()
        {
            return NetSessionStatusType.NetSessionStatusType_Running;
        }
        public override void enter()
        {
            session_.Log(EGameLogLevel.EGameLogLevel_Normal, "Enter status NetSessionStatusType_Running");
            if (NetSession.USE_QOS)
            {
                session_.Qos.begin(session_.getRunPingInterval(), session_.getRunPongOver());
            }
        }
        public override void leave()
        {
            session_.Log(EGameLogLevel.EGameLogLevel_Normal, "Leave status NetSessionStatusType_Running");
            if (NetSession.USE_QOS)
            {
                session_.Qos.stop();
            }
        }
    }
    /// <summary>
    /// Reconnect phase: logs only, and neither starts QoS nor touches the connector.
    /// </summary>
    public class NetSessionStatusReconnect : NetSessionStatus
    {
        private NetSession session_;
        public NetSessionStatusReconnect(NetSession session)
        {
            session_ = session;
        }
        public override NetSessionStatusType Status()
        {
            return NetSessionStatusType.NetSessionStatusType_Reconnect;
        }
        public override void enter()
        {
            session_.Log(EGameLogLevel.EGameLogLevel_Normal, "Enter status NetSessionStatusType_Reconnect");
        }
        public override void leave()
        {
            session_.Log(EGameLogLevel.EGameLogLevel_Normal, "Leave status NetSessionStatusType_Reconnect");
        }
    }
    /// <summary>
    /// Reconnecting phase: logs only, like Reconnect.
    /// </summary>
    public class NetSessionStatusReconnecting : NetSessionStatus
    {
        private NetSession session_;
        public NetSessionStatusReconnecting(NetSession session)
        {
            session_ = session;
        }
        public override NetSessionStatusType Status()
        {
            return NetSessionStatusType.NetSessionStatusType_Reconnecting;
        }
        public override void enter()
        {
            session_.Log(EGameLogLevel.EGameLogLevel_Normal, "Enter status NetSessionStatusType_Reconnecting");
        }
        public override void leave()
        {
            session_.Log(EGameLogLevel.EGameLogLevel_Normal, "Leave status NetSessionStatusType_Reconnecting");
        }
    }
}
