/*
 * Holds the enhancement-promotion activity state and opens its view. The singleton's private
 * constructor registers for server events and requests the state. handleEnhancePromotion copies
 * the five-field reply into m_enhanceServerData, and HandleMessage stamps the unscaled time so
 * activityOverTime can count the remaining seconds down locally. Show loads the prefab through the
 * asset-bundle pool, and CallBack0 builds EnhancePromotionUI once and fills it through SetData.
 * UpdateSys refreshes the countdown about once a second while the view is active, and OnClickGoBtn
 * marks the promotion as seen and switches to the configured subsystem.
 */
using static GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 强化促销服务器数据
/// </summary>
public class EnhanceServerData
{
    public int open;//是否开启
    public Int64 start_time;//开始时间
    public Int64 end_time;//结束时间
    /// <summary>
    /// Seconds left when the data arrived; activityOverTime subtracts the time elapsed since then.
    /// </summary>
    public Int64 remainTime;//刷新倒计时    
    public List<int> subIDs;// 开启列表
}

public class EnhancePromotionMgr : IEventHandler, IEnhanceCall
{
    //显示指令
    private const string getServerDataCMD = "getEnhancePromotionState";
    //界面管理
    private EnhancePromotionUI m_viewInstance;
    //监听服务器消息
    private Dictionary<string, ServerMsgHandlerDelegate> m_msgHandlerDic;
    //保存数据对象
    public EnhanceServerData m_enhanceServerData;
    //时间戳
    private float timeStamp;
    //锁
    private bool isSuo;


    /// <summary>
    /// 显示预设体对象
    /// </summary>
    public GameObject m_UIObjTemp;
    #region 单例
    private static EnhancePromotionMgr _instance;
    private EnhancePromotionMgr()
    {
        // Throws if a second instance is constructed; Instance() constructs only while _instance
        // is null.
        if (_instance != null)
        {
            throw new Exception();
        }
        m_enhanceServerData = new EnhanceServerData();
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {

            {"handleEnhancePromotion",handleEnhancePromotion},
        };
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.GuideEvent, EventMainType.ChangeSys);
        // Armed so that the first data reply arriving while a view exists reshows that view.
        isSuo = true;
        // Requests the promotion state right away; the reply is routed through m_msgHandlerDic.
        EldaRaCore.HandleGMCmd(getServerDataCMD);
    }

    #endregion

    #region IEventHandler 事件监听
    /// <summary>
    /// 处理事件
    /// </summary>
    /// <param name="evt">被处理的事件</param>
    public bool HandleMessage(GameEvent evt)
    {

        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = evt.Para as FromServerData;
            if (serverData != null && m_msgHandlerDic.ContainsKey(serverData.m_cmd))
            {
                m_msgHandlerDic[serverData.m_cmd](serverData);
                // timeStamp is reset only when promotion data is handled, so activityOverTime
                // counts from the most recent promotion message.
                timeStamp = Time.unscaledTime;
            }
        }
        return false;
    }
    /// <summary>
    /// 是否有处理函数
    /// </summary>
    /// <param name="evt">待处理事件</param>
    /// <returns></returns>
    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }
    #endregion
    /// <summary>
    /// 获得实例
    /// </summary>
    /// <returns></returns>
    public static EnhancePromotionMgr Instance()
    {
        if (_instance == null)
        {
            _instance = new EnhancePromotionMgr();
        }
        return _instance;
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void Show()
    {
        // Asynchronous load; CallBack0 receives the prefab, or null on failure.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("EnhancePromotionSys/EnhancePromotion", CallBack0, null);
    }

    #region 加载后回调
    /// <summary>
    /// 加载后回调
    /// </summary>
    private void CallBack0(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        m_UIObjTemp = obj as GameObject;
        // The view is created only once; later Show calls reuse it, reactivate it and refill it.
        if (m_viewInstance == null)
            m_viewInstance = new EnhancePromotionUI(this, m_UIObjTemp);
        m_viewInstance.gameObject.SetActive(true);
        SetData();
    }
    #endregion

    /// <summary>
    /// 判断当前系统开启状态
    /// </summary>
    /// <returns></returns>
    public bool Opened()
    {
        // Open only when the server flag is 1 and the end time is still ahead of the client clock.
        return m_enhanceServerData.end_time > GameClient.getDateSec() && m_enhanceServerData.open == 1;
    }
    /// <summary>
    /// 当前登录用户是否有福
    /// </summary>
    /// <returns></returns>
    public bool HaveReward()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the flag shows until OnClickGoBtn
        // stores 1.
        if (m_enhanceServerData.open == 1 && PlayerPrefs.GetInt("enhancePromotion") == 0)
            return true;
        else
            return false;
    }
    /// <summary>
    /// 销毁对象
    /// </summary>
    public void DestroyView()
    {
        if (m_viewInstance != null)
        {
            m_viewInstance.Destroy();
            m_viewInstance = null;
        }
    }
    /// <summary>
    /// 隐藏界面
    /// </summary>
    public void Hide()
    {
        if (m_viewInstance != null)
            m_viewInstance.Enable(false);
    }

    #region 服务器数据处理

    /// <summary>
    /// 初始化请求
    /// </summary>
    /// <param name="serverData"></param>
    private void handleEnhancePromotion(FromServerData serverData)
    {
        if(m_enhanceServerData==null)
            m_enhanceServerData=new EnhanceServerData();

        // Expected parameter layout: [0] open, [1] start, [2] end, [3] remaining seconds, [4]
        // sub-id list. Each cast throws if the value has another type.
        m_enhanceServerData.open = (int)serverData.m_paraList[0];
        m_enhanceServerData.start_time = (Int64)serverData.m_paraList[1];
        m_enhanceServerData.end_time = (Int64)serverData.m_paraList[2];
        m_enhanceServerData.remainTime = (Int64)serverData.m_paraList[3];
        m_enhanceServerData.subIDs = (List<int>)serverData.m_paraList[4];
        // Reshows only on the first reply that arrives while a view exists; clearing isSuo stops
        // later replies from reloading the view.
        if (m_viewInstance != null && isSuo)
        {
            Show();
            
            isSuo = false;
        }
    }
    /// <summary>
    /// 倒计时结束后请求
    /// </summary>
    /// <param name="serverData"></param>
    private void handleEnhanceStateCmd(FromServerData serverData)
    {
        m_enhanceServerData.remainTime = (Int64)serverData.m_paraList[3];
        if (m_viewInstance != null)
        {
            Show();
        }
    }

    #endregion

    private void SetData()
    {
        // With no server data stored, the view keeps whatever it showed before.
        if (m_enhanceServerData == null)
            return;
       
        SActivityIndexItem data = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(ActivityType.Enhance);        
        Dictionary<int, SEnhancePromotion> SEnhanceP = GameClient.getEnhancePromotionDatas();
        string headIcon = string.Empty;
        string childIcon = string.Empty;
        string Description = string.Empty;
      
        if (data == null)
        {
            return;
        }
        Description = data.description_;
        DateTime start_time_ = GameClient.getDateTime(m_enhanceServerData.start_time);
        DateTime end_time_ = GameClient.getDateTime(m_enhanceServerData.end_time);
        string dt = PubMethod.GetTimeDesBySeconds(m_enhanceServerData.remainTime);

        List<EEnhancePromoteType> unlockBtnNameList = new List<EEnhancePromoteType>();
        int level = GameClient.game_client_.player_.player_level_;

        // The view is filled only when the first sub id has an entry in the promotion table;
        // otherwise its labels keep earlier values.
        if (m_enhanceServerData != null && SEnhanceP != null && m_enhanceServerData.subIDs != null && m_enhanceServerData.subIDs.Count > 0)
        {
            // Only the first sub id picks the icons.
            if (SEnhanceP.ContainsKey(m_enhanceServerData.subIDs[0]))
            {
                headIcon = SEnhanceP[m_enhanceServerData.subIDs[0]].c_headIcon_;
                childIcon = SEnhanceP[m_enhanceServerData.subIDs[0]].c_childIcon_;
                // Whitespace is stripped from the child icon name before it is used as a sprite
                // name.
                string _childIcon = TGCommonFunc.RemoveBlankChar(childIcon);
                m_viewInstance.SetUiData(GetBeginEndTime(start_time_, end_time_), Description, headIcon, _childIcon);
               
            }
        }
    }
    public void OnClickGoBtn(GameObject go)
    {
        PlayerPrefs.SetInt("enhancePromotion", 1);//修改玩家是否查看过
        Dictionary<int, SEnhancePromotion> SEnhanceP = GameClient.getEnhancePromotionDatas();
        ESubSys jumpSys = ESubSys.CommonSys;
        if (SEnhanceP != null && SEnhanceP.ContainsKey(1))
        {
            // Table entry 1 decides the target. Its c_jumpSys_ name is parsed case-insensitively
            // into ESubSys, which stays CommonSys when that entry is missing; Enum.Parse throws on
            // a name it doesn't know.
            jumpSys = (ESubSys)(byte)System.Enum.Parse(typeof(ESubSys), SEnhanceP[1].c_jumpSys_, true);
        }
       
        // Leaves the welfare system before the switch and hides the welfare UI afterwards.
        EldaRaCore.LeaveCheckSys(ELimitSystemType.ELST_WELFARE);
        ChangeSysWithPara(new ChangeSysPara(jumpSys));
        WelfareSysManager.getInstance().hide();
    }
    private void ChangeSysWithPara(ChangeSysPara para)
    {
        string err = PubMethod.ChangeSysCheckOpen(para);
        // A non-empty string is the reason the target system can't open, shown as a flash message;
        // an empty result shows nothing here.
        if (!string.IsNullOrEmpty(err))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(err);
        }
    }
    private string GetBeginEndTime(DateTime dt1,DateTime dt2)
    {
        // Formats the month, day and hour of both ends without zero padding.
        return string.Format("{0}月{1}日{2}时-{3}月{4}日{5}时", dt1.Month.ToString(), dt1.Day.ToString(), dt1.Hour.ToString(), dt2.Month.ToString(), dt2.Day.ToString(), dt2.Hour.ToString());
    }
    /// <summary>
    /// 获得各种强化提升比例
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    private float GetEnhanceRatio(int level,string levelRate)
    {
        float EmbedRatio = 0f;
        string[] levelRateArray =  levelRate.Split(new char [] {';'});
        EmbedRatio = getFloat(levelRateArray[level - 1].Split(new char[] { ':' })[1]);
        return EmbedRatio;
    }
    private float getFloat(string str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            return float.Parse(str);
        }
        return 0;
    }
    #region  时间
    /// <summary>
    /// 活动剩余时间
    /// </summary>
    public Int64 activityOverTime
    {
        get
        {
            // Whole seconds elapsed since the last promotion message are subtracted, e.g.
            // remainTime 100 and 30.6 s elapsed gives 70; negative results clamp to 0.
            Int64 remainTime = m_enhanceServerData.remainTime - (int)(Time.unscaledTime - timeStamp);
            return remainTime >= 0 ? remainTime : 0;
        }
    }
  

    #endregion


    /// <summary>
    /// Starts at 1, so the first UpdateSys call refreshes at once.
    /// </summary>
    private double timer = 1;
    /// <summary>
    /// 更新倒计时
    /// </summary>
    /// <param name="time"></param>
    public void UpdateSys(double time)
    {
        // The time argument is not read; frame delta time accumulates instead.
        timer = timer + Time.deltaTime;
        if (timer >= 1)
        {
            // The reset drops the fraction over one second, as in CostReturnManager.TimeUpdate.
            timer = 0;
            updateUI();
        }
    }
    private void updateUI()
    {
        // Nothing is refreshed until a view exists and is active.
        if (this.m_viewInstance == null || this.m_viewInstance.gameObject == null || !this.m_viewInstance.gameObject.activeSelf)
        {
            return;
        }
        m_viewInstance.RefreshCutDown();
    }
}
