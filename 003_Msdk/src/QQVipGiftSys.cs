/*
 * Keeps one lazily created controller for the QQ VIP gift panel and the tier tab it shows, where 1
 * is QQ member and 4 is super member. The constructor registers with the event manager for server
 * and system messages. A "handleRefreshQQVipUI" server command stores the VIP and award flags on
 * the player and refreshes the panel if it is open. Panel buttons come back through buttonClick,
 * which switches tabs or closes the panel; PaySucced sends a command derived from the current tab.
 */
using UnityEngine;
using static GameClient;
using System;

public class QQVipGiftSys : IEventHandler
{
    private QQVipGiftSysUI sysUI;
    private static QQVipGiftSys instance = null;

    private int QQOrSuper = 4;
   

    public QQVipGiftSys()
    {
        // This throws only once GetInstance has already stored an instance.
        if (instance != null)
        {
            throw new Exception("单例!!!!!");
        }
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { EventMainType.FromServer, EventMainType.SystemMessageEvent });
    }

    public static QQVipGiftSys GetInstance()
    {
        if (instance == null)
        {
            instance = new QQVipGiftSys();
        }
        return instance;
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void EnterSys()
    {
        sysUI = new QQVipGiftSysUI(buttonClick);
        // Opening always starts on the super-member tab, whatever tab was last shown.
        QQOrSuper = 4;
        sysUI.Show(QQOrSuper);
    }
    
   
    /// <summary>
    /// 处理事件
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public bool HandleMessage(GameEvent evt)
    {

        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData fromSvrData = evt.Para as FromServerData;
            if (fromSvrData.m_cmd == "handleRefreshQQVipUI")
            {
                // The first parameter is the VIP flag and the second is the award flag; both are
                // cast from object to int.
                HandleRefreshUIStatus((int)fromSvrData.m_paraList[0], (int)fromSvrData.m_paraList[1]);
                return true;
            }
        }
        return false;
    }


    private void HandleRefreshUIStatus(int vipflag,int awardflag)
    {
        // Both values are narrowed to byte, so only their low 8 bits are kept.
        GameClient.game_client_.player_.qqvip_award = (byte)awardflag;
        GameClient.game_client_.player_.qqvipflag = (byte)vipflag;
        if (sysUI != null)
        {
            sysUI.RefreshUI(QQOrSuper);
        }
    }

    public bool IsHasHandler(GameEvent evt)
    {
       return false;
    }

   /// <summary>
   /// UI回调函数
   /// </summary>
   /// <param name="type">回调类型</param>
   /// <param name="obj">回调参数</param>
    private void buttonClick(QQVIpGiftEvterType type, object obj)
    {
        if (type == QQVIpGiftEvterType.Close)
        {
            sysUI.HideUI();
            // Dropping the reference makes later server refreshes update only the player fields.
            sysUI = null;
        }
        else if (type == QQVIpGiftEvterType.QQVip)
        {
            QQOrSuper =1;
            sysUI.RefreshUI(QQOrSuper);
        }
        else if (type == QQVIpGiftEvterType.SuperVip)
        {
            //超级会员～
            QQOrSuper = 4;
            sysUI.RefreshUI(QQOrSuper);
        }
        else if (type == QQVIpGiftEvterType.PayVip)
        {
        }
    }


    public void PaySucced()
    {
        //发送GM命令 qqVipRichInfo f
        //其中f=2 代表QQ会员，f=8  代表超级会员
        EldaRaCore.HandleGMCmd("qqVipRichInfo " + this.QQOrSuper * 2);
    }
    
}
