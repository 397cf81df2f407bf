/*
 * Sends an activation-code exchange to the server as a GM command and turns the server's reply
 * into either an error flash message or a reward dialog. The constructor registers the instance
 * for FromServer events, so replies reach it only once GetInstance has been called. IsHasHandler
 * and HandleMessage both pick out the handleActivateCodeExchange command before S_CCDKeyReturn
 * reads its parameters.
 */
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

class CDKeyMgr : IEventHandler
{
    public CDKeyMgr()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
    }

    private static CDKeyMgr _instance = null;
    public static CDKeyMgr GetInstance()
    {
        if (_instance == null)
        {
            _instance = new CDKeyMgr();
        }

        return _instance;
    }

    public void GotoExchange(string keystr)
    {
        // With key ABC123 the command sent is "activatecode_exchange ABC123"; an empty key still
        // sends the command, with nothing after the space.
        EldaRaCore.HandleGMCmd(string.Format("{0} {1}", "activatecode_exchange", keystr));
    }


    public bool IsHasHandler(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData fs = (FromServerData)evt.Para;
            return (fs.m_cmd == "handleActivateCodeExchange");
        }

        return false;
    }

    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData fs = evt.Para as FromServerData;

            if (fs.m_cmd == "handleActivateCodeExchange")
            {
                S_CCDKeyReturn(fs.m_paraList);
            }
        }

        // The result is false whether or not the reply was handled.
        return false;
    }

    void S_CCDKeyReturn(List<object> m_paraList)
    {
        if (m_paraList.Count > 0)
        {
            // The first parameter must be a boxed byte, because unboxing any other type throws
            // before the switch. E_ACEET_NONE and unlisted codes show nothing, and each listed
            // error code shows its own flash message.
            E_ActivateCodeExchangeErrorType errornum = (E_ActivateCodeExchangeErrorType)(byte)m_paraList[0];
            switch (errornum)
            {
                case E_ActivateCodeExchangeErrorType.E_ACEET_NONE:
                    break;
                case E_ActivateCodeExchangeErrorType.E_ACEET_INVALID:
                    PublicDialogSys.GetInstance().ShowFlashDialog("激活码无效！");
                    break;
                case E_ActivateCodeExchangeErrorType.E_ACEET_EXPIRED:
                    PublicDialogSys.GetInstance().ShowFlashDialog("激活码过期！");
                    break;
                case E_ActivateCodeExchangeErrorType.E_ACEET_USED:
                    PublicDialogSys.GetInstance().ShowFlashDialog("激活码已使用!");
                    break;
                case E_ActivateCodeExchangeErrorType.E_ACEET_SYSTEM:
                    PublicDialogSys.GetInstance().ShowFlashDialog("系统错误,请稍后再试!");
                    break;
                case E_ActivateCodeExchangeErrorType.E_ACEET_BAG_FULL:
                    PublicDialogSys.GetInstance().ShowFlashDialog("背包满,请稍后再试!");
                    break;
                case E_ActivateCodeExchangeErrorType.E_ACEET_REWARD_USED:
                    PublicDialogSys.GetInstance().ShowFlashDialog("您已获得同类激活奖励，同类奖励一个帐号在一个服只能用一次！");
                    break;
                case E_ActivateCodeExchangeErrorType.E_ACEET_NO_ERROR:
                    // The reward list is read only when a second parameter exists, and that
                    // parameter must be a List<PlayerReward>.
                    if (m_paraList.Count > 1)
                    {
                        List<PlayerReward> cdkyReward = (List<PlayerReward>)m_paraList[1];
						RewardBoxDialogUIMgr.GetInstance().ShowDialog(cdkyReward,false,null,"Plan1");
                    }
                    break;
                default:
                    break;
            }
        }
    }

	
}
