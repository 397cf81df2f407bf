/*
 * Plain data objects the login screen reads: one server entry, a row of up to two entries, and a
 * server range tab.
 */
using UnityEngine;

public class ServerListData
{
    public ServerBoxData BoxData0;
    public ServerBoxData BoxData1;
}

public class ServerBoxData
{
    public int ServerId;
    public string ServerNo;
    public string ServerName;
    public string ServerState;
    public Color ShowColor;
}

public class ServerRangeBoxData
{
    public int MinServerId;
    public string MinIndex;
    public string MaxIndex;
    public bool Check;
}
