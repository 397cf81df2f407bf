/// <summary>
/// Session callbacks for a connect, a disconnect, and each received packet buffer.
/// </summary>
public interface ISessionListener
{
    void OnConnect();

    void OnDisconnect();

    void OnPktReceive(StreamBuffer sb);
}
