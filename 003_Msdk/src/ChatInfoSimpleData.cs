/*
 * Holds one chat row's view type, channel, text and voice clip data.
 */
using UnityEngine;

public class ChatInfoSimpleData
{
    public EChatInfoType type;
    public EChatType chatType;
    public string typeName;
    public string content;
    public string fileId;
    public float second;
}
