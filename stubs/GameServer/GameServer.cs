// Stand-in for the game's server, the gate that the login's network session (NetSession) connects
// to: the server is not rebuilt. It listens on this machine at the port that the GAME_SERVER_PORT
// setting names (8800 unless set), accepts the game's sessions and reads their frames as the game's
// send path writes them (NetSession.Write, WriteRawMessage): a 4-byte length, in the machine's byte
// order, of what follows, then those bytes (a raw message's 2-byte protocol id and body). It answers
// nothing: the core's answers come from the host (Player's `call`). Stop closes its sessions and
// stops listening, as a server going down does. The sign-in stand-in offers its address.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class GameServer
{
    const int DefaultPort = 8800;

    static TcpListener s_listener;
    static readonly List<TcpClient> s_sessions = new List<TcpClient>();

    public static int Port
    {
        get { return int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out int port) ? port : DefaultPort; }
    }

    // Listens, unless it already does.
    public static void Start()
    {
        if (s_listener != null)
        {
            return;
        }
        var listener = new TcpListener(IPAddress.Loopback, Port);
        try
        {
            listener.Start();
        }
        catch (SocketException e)
        {
            Console.WriteLine("server: cannot listen at " + Port + ": " + e.Message);
            return;
        }
        s_listener = listener;
        Run(() => Accept(listener));
    }

    public static void Stop()
    {
        if (s_listener == null)
        {
            return;
        }
        s_listener.Stop();
        s_listener = null;
        lock (s_sessions)
        {
            foreach (TcpClient session in s_sessions)
            {
                session.Close();
            }
            s_sessions.Clear();
        }
        Console.WriteLine("server: stopped");
    }

    // Each on a thread of its own, which does not keep the program running.
    static void Run(ThreadStart work)
    {
        new Thread(work) { IsBackground = true }.Start();
    }

    static void Accept(TcpListener listener)
    {
        try
        {
            while (true)
            {
                TcpClient session = listener.AcceptTcpClient();
                lock (s_sessions)
                {
                    s_sessions.Add(session);
                }
                Console.WriteLine("server: session from " + session.Client.RemoteEndPoint);
                Run(() => Read(session));
            }
        }
        catch (Exception)
        {
            // Stop closed the listener.
        }
    }

    // Frame after frame until the game or Stop closes the session.
    static void Read(TcpClient session)
    {
        var header = new byte[4];
        try
        {
            NetworkStream stream = session.GetStream();
            while (true)
            {
                stream.ReadExactly(header);
                var body = new byte[BitConverter.ToInt32(header)];
                stream.ReadExactly(body);
                Console.WriteLine("server: frame of " + body.Length + " bytes");
            }
        }
        catch (Exception)
        {
            // The session ended.
        }
        lock (s_sessions)
        {
            s_sessions.Remove(session);
        }
        session.Close();
    }
}
