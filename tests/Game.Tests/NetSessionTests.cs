using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

// The TCP session to the gate, on a listener of the test's own on this machine.
[Collection("GameClient")]
public class NetSessionTests
{
    /// <summary>
    /// Kept as bytes so they equal the boxed reason in HandleClientCloseCmd's recorded arguments; a
    /// boxed int would not equal a boxed byte inside the object[] comparison.
    /// </summary>
    const byte SvrClose = (byte)GameClient.ENetClientCloseReason.CloseReason_SvrClose;
    const byte SendMsg = (byte)GameClient.ENetClientCloseReason.CloseReason_SendMsg;

    /// <summary>
    /// Checks done before each step, so a condition already true runs no step. Between checks it
    /// sleeps 5 ms, and the assert fails the test once ten seconds have passed.
    /// </summary>
    static void Until(Func<bool> done, Action step)
    {
        var clock = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(clock.ElapsedMilliseconds < 10000, "timed out");
            step();
            System.Threading.Thread.Sleep(5);
        }
    }

    static byte[] ReadExactly(NetworkStream stream, int count)
    {
        var data = new byte[count];
        // Blocks until all count bytes have arrived, even across several reads, and throws if the
        // stream ends first.
        stream.ReadExactly(data, 0, count);
        return data;
    }

    [Fact]
    public void SessionConnectsSendsAFrameAndHandsReceivedBytesToTheCore()
    {
        // Port 0 lets the OS pick a free port, read back from LocalEndpoint for the client.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var client = TestClient.Start();
        client.setClientMode(GameClient.EClientMode.EClientMode_Online, "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, default, "open-id");
        // Started before pumping, so the connect made during the update loop below is accepted.
        var accept = listener.AcceptTcpClientAsync();
        Until(() => client.Net.Status == NetSessionStatusType.NetSessionStatusType_Connected, () => GameClient.gameClientUpdate());
        using var server = accept.Result;
        var stream = server.GetStream();
        Assert.Single(TestClient.CallsOf(client, "handleNetConnectOK"));

        // The frame's length counts the 2 id bytes plus the 3 payload bytes, which gives 5. That
        // is written low byte first as 5,0,0,0, for 9 bytes in all.
        client.Net.WriteRawMessage("login", new byte[] { 1, 2, 3 });
        // [int32 length of what follows][uint16 protocol id, 0 from the core stand-in][payload]
        Assert.Equal(new byte[] { 5, 0, 0, 0, 0, 0, 1, 2, 3 }, ReadExactly(stream, 9));

        stream.Write(new byte[] { 9, 8, 7, 6 });
        // The second recorded argument is the log's text and the third its argument array; the
        // first of those must be the byte count 4.
        Until(() => TestClient.CallsOf(client, "writeLineLog").Any(c => ((string)c[1]).StartsWith("Received") && ((object[])c[2])[0].Equals(4)), () => GameClient.gameClientUpdate());

        // Closing the server's end must make the client report SvrClose for its own client id.
        server.Close();
        Until(() => TestClient.CallsOf(client, "HandleClientCloseCmd").Count > 0, () => GameClient.gameClientUpdate());
        Assert.Equal(new object[] { client.local_client_id_, SvrClose }, TestClient.CallsOf(client, "HandleClientCloseCmd")[0]);
        listener.Stop();
    }

    // The login's session: entering the server opens it to the server stand-in at the port its
    // setting names; the server going down drops the lobby's session to the reconnect state.
    [Fact]
    public void TheLoginsSessionReachesTheServerAndItsLossDropsTheLobbysSession()
    {
        EldaRaCore core = Boot.ToLobby();
        // Read from the live socket's remote endpoint, so it proves which port was actually
        // reached.
        Assert.Equal(GameServer.Port, ((IPEndPoint)core.Net.Channel.Client.RemoteEndPoint).Port);
        Assert.Equal(NetSessionStatusType.NetSessionStatusType_Running, core.Net.Status);

        // Losing the server must leave the session in Reconnect with its Channel cleared, still in
        // the lobby and not closed.
        GameServer.Stop();
        Boot.RunUntil(() => core.Net.Status == NetSessionStatusType.NetSessionStatusType_Reconnect);
        Assert.Null(core.Net.Channel);
        Assert.Equal(ESubSys.LOBBY, core.CurSubSys);
    }

    [Fact]
    public void FourthDropWithoutDataBetweenClosesTheClient()
    {
        var client = TestClient.Start();
        var net = client.Net;
        // No socket is opened; forcing Running and running one update lets DropNetwork be counted
        // directly.
        net.changeStatus(NetSessionStatusType.NetSessionStatusType_Running);
        net.update();

        for (int i = 0; i < 3; i++) net.DropNetwork(SendMsg);
        // markFine sits between the two groups of drops, so the count starts again: six drops are
        // reported, and none closes the client.
        net.Qos.markFine();
        for (int i = 0; i < 3; i++) net.DropNetwork(SendMsg);
        Assert.Equal(6, TestClient.CallsOf(client, "HandleNetworkDrop").Count);
        Assert.Empty(TestClient.CallsOf(client, "HandleClientCloseCmd"));

        // This is the fourth drop since markFine, and it closes the client with the reason passed
        // in.
        net.DropNetwork(SendMsg);
        Assert.Equal(new object[] { client.local_client_id_, SendMsg }, Assert.Single(TestClient.CallsOf(client, "HandleClientCloseCmd")));
    }

    [Fact]
    public void FourthFailedReconnectClosesTheClient()
    {
        // Listening and then stopping yields a port with nothing behind it, so every reconnect
        // attempt fails.
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        var client = TestClient.Start();
        var net = client.Net;
        net.init("127.0.0.1", port, default, "open-id");
        net.changeStatus(NetSessionStatusType.NetSessionStatusType_Reconnect);

        Until(() => TestClient.CallsOf(client, "HandleClientCloseCmd").Count > 0, () =>
        {
            net.update();
            net.Reconnect();
        });
        // Four attempts are reported. The first three failures come back as drops, and the fourth
        // closes the client.
        Assert.Equal(4, TestClient.CallsOf(client, "HandleReconnectCmd").Count);
        Assert.Equal(3, TestClient.CallsOf(client, "HandleNetworkDrop").Count);
        Assert.Equal(new object[] { client.local_client_id_, SendMsg }, TestClient.CallsOf(client, "HandleClientCloseCmd")[0]);
    }
}
