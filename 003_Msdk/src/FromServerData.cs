/*
 * Packs a server command name and its arguments into a FromServerData, wraps it in a FromServer
 * GameEvent, and hands it to handlers such as WishTreeSys.HandleMessage, which look up m_cmd and
 * read arguments by position from m_paraList.
 */
using System.Collections.Generic;
/// <summary>
/// 用于传递事件信息，所有传递的参数应包括在列表中。
/// 如：m_paraList[0]表示第一个参数，m_paraList[1]表示第二个参数....
/// 发生事件EventMainType.FromServer的时候，可以将此类实例化，
/// 传给事件处理函数，格式：HandleMessage(GameEvent evt)
/// </summary>
public class FromServerData
{
    public string m_cmd;
    public List<object> m_paraList;

    public FromServerData()
    {

    }

    public static GameEvent CreateFromServerEvent(string cmdID, params object[] paraArray)
    {
        // A null paraArray gives an empty list, so m_paraList is never null for events built here.
        List<System.Object> tmpObjectList = new List<System.Object>();
        if (paraArray != null)
        {
            for (int i = 0; i < paraArray.Length; ++i)
            {
                tmpObjectList.Add(paraArray[i]);
            }
        }
                
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.FromServer;

        FromServerData tmpData = new FromServerData();
        tmpData.m_cmd = cmdID;
        tmpData.m_paraList = tmpObjectList;
        evt.Para = tmpData;
        
        return evt;
    }    
}
