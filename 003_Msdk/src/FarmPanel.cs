/*
 * Drives the main farm screen. It resolves widgets by name, sends every button press to the
 * IFarmSysCallback given at construction, and keeps a growable pool of FarmLandItem plot views
 * under LandList. SetCropState with a list sizes the pool and must run before the index-based
 * methods, which silently ignore indices outside the pool. The owner and visitor button groups are
 * separate objects toggled by ShowMyBtn and ShowFriendBtn. The panel starts hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class FarmPanel
{
    private GameObject m_panel;
    /// <summary>
    /// Every button delegate calls through this reference without a null check.
    /// </summary>
    private IFarmSysCallback m_callback;                                //回调
    private UILabel m_lowLevelSeedCount;                                //低级种子
    private UILabel m_highLevelSeedCount;                               //高级种子
    private UILabel m_resumeTimeLabel;                                  //特殊松土时间
    private GameObject m_itemParent;                                    //土地对象引用
    /// <summary>
    /// Kept parallel with m_landItems, so the same index refers to the same plot in both lists.
    /// Neither list ever shrinks.
    /// </summary>
    private List<Transform> m_landTrans;                                //作物图片
    private List<FarmLandItem> m_landItems;                             //作物状态

    private GameObject m_myBtnList;                                     //自己的按钮
    private GameObject m_friendBtnList;                                 //好友的按钮
    private GameObject m_seedCount;                                     //种子数量标题
    private GameObject m_resumeTime;                                    //松土时间
    private UIButton m_stealButton;                                     //偷菜按钮
    private BoxCollider2D m_stealCollider;                             //偷菜的碰撞器  
    private UIButton m_fertilizeButton;                                 //施肥按钮
    private BoxCollider2D m_fertilizeCollider;                         //施肥的碰撞器      

    private UILabel m_buffTimeLabel;                                    //buff剩余时间
    private GameObject m_buffBtn;                                       //buff按钮
    private GameObject m_buffTime;                                      //buff剩余时间   

    public FarmPanel(GameObject panel, IFarmSysCallback callback)
    {
        m_panel = panel;
        m_callback = callback;

        m_lowLevelSeedCount = TGCommonFunc.GetComponentByName<UILabel>(m_panel, "Label_LowLevelSeed");
        m_highLevelSeedCount = TGCommonFunc.GetComponentByName<UILabel>(m_panel, "Label_HighLevelSeed");
        m_resumeTime = TGCommonFunc.GetGameObjectByName(m_panel, "ResumeTime");
        m_resumeTimeLabel = TGCommonFunc.GetComponentByName<UILabel>(m_panel, "Label_ResumeTime");
        // The resume-time row starts hidden until ShowResumeTime(true).
        m_resumeTime.SetActive(false);

        m_itemParent = TGCommonFunc.GetGameObjectByName(m_panel, "LandList");
        m_landTrans = new List<Transform>();
        m_landItems = new List<FarmLandItem>();

        m_myBtnList = TGCommonFunc.GetGameObjectByName(m_panel,"MyBtnList");
        m_friendBtnList = TGCommonFunc.GetGameObjectByName(m_panel,"FriendBtnList");
        m_seedCount = TGCommonFunc.GetGameObjectByName(m_panel,"SeedCount");
        m_buffBtn = TGCommonFunc.GetGameObjectByName(m_panel, "Button_Buff");
        // BuffTime sits under the buff button, so hiding the button with ShowBuffBtn also hides
        // its timer.
        m_buffTime = TGCommonFunc.GetGameObjectByName(m_buffBtn, "BuffTime");

        m_buffTimeLabel = TGCommonFunc.GetComponentByName<UILabel>(m_buffTime,"Label_BuffTime");

        TGCommonFunc.AddBtnMsg(m_buffBtn, delegate(GameObject obj)
        {
            m_callback.OnShowBuffDialog();                
        });
        //添加收获回调
        GameObject rewardObj = TGCommonFunc.GetGameObjectByName(m_myBtnList, "Btn_Reward");
        TGCommonFunc.AddBtnMsg(rewardObj, delegate(GameObject obj)
                 {
                     m_callback.OnGetAllReward();
                 });
        //添加显示偷菜记录
        GameObject stealBtn = TGCommonFunc.GetGameObjectByName(m_myBtnList, "Btn_StealRecord");
        TGCommonFunc.AddBtnMsg(stealBtn, delegate(GameObject obj)
                 {
                     m_callback.OnShowStealRecord();
                 });
        //添加显示施肥记录
        GameObject fertilizeRecordBtn = TGCommonFunc.GetGameObjectByName(m_myBtnList, "Btn_FertilizeRecord");
        TGCommonFunc.AddBtnMsg(fertilizeRecordBtn, delegate(GameObject obj)
                 {
                     m_callback.OnShowFertilizeRecord();
                 });
        //添加偷菜回调
        GameObject stealOneBtn = TGCommonFunc.GetGameObjectByName(m_friendBtnList, "Btn_Steal");
        // The collider and button are cached so SetStealEnable can block clicks and change the
        // look together.
        m_stealCollider = stealOneBtn.GetComponent<BoxCollider2D>();
        m_stealButton = stealOneBtn.GetComponent<UIButton>();
        TGCommonFunc.AddBtnMsg(stealOneBtn, delegate(GameObject obj)
                 {
                     m_callback.OnStealOneFriend();
                 });
        //添加施肥回调
        GameObject fertilizeBtn = TGCommonFunc.GetGameObjectByName(m_friendBtnList, "Btn_Fertilize");
        m_fertilizeCollider = fertilizeBtn.GetComponent<BoxCollider2D>();
        m_fertilizeButton = fertilizeBtn.GetComponent<UIButton>();
        TGCommonFunc.AddBtnMsg(fertilizeBtn, delegate(GameObject obj)
                 {
                     m_callback.OnFertilizeOneFriend();
                 });

        //添加购买种子回调
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_panel, "Btn_BuySeed"),delegate(GameObject obj)
        {
            m_callback.OnShowBuySeedDialog();
        });

        // The panel is shown only when the caller asks for it.
        Show(false);
    }

    public void Show(bool show)
    {
        m_panel.SetActive(show);
    }

    public void SetLowLevelSeed(int count)
    {        
        m_lowLevelSeedCount.text = count.ToString();
    }

    public void SetHighLevelSeed(int count)
    {
        m_highLevelSeedCount.text = count.ToString();
    }

    /// <summary>
    /// Returns the live pooled list. It can hold more entries than the last data list, because
    /// extra plots are hidden rather than removed.
    /// </summary>
    public List<Transform> GetLandItems()
    {
        return m_landTrans;
    }
    //显示or隐藏自己的按钮列表
    public void ShowMyBtn(bool show)
    {
        m_myBtnList.SetActive(show);
    }
    //显示or隐藏爬墙或帮忙的按钮列表
    public void ShowFriendBtn(bool show)
    {
        m_friendBtnList.SetActive(show);
    }
    //显示or隐藏我的种子数量
    public void ShowSeedCount(bool show)
    {
        m_seedCount.SetActive(show);
    }
    //显示or隐藏土地
    public void ShowLandItems(bool show)
    {
        m_itemParent.SetActive(show);
    }

    public void SetCropState(List<FarmLandData> datas)
    {
        // Grows or trims the visible pool. Example: with 6 pooled and 4 plots, items 4 and 5 are
        // hidden; with 8 plots, 2 new LandItem prefabs are instantiated.
        if (datas.Count > m_landItems.Count)//添加新的状态显示
        {
            for (int i = m_landItems.Count, iMax = datas.Count; i < iMax; ++i)
            {
                GameObject obj = PubMethod.GetInstanceGObyPath("FarmSys/LandItem", m_itemParent);
                m_landTrans.Add(obj.transform);
                m_landItems.Add(new FarmLandItem(obj));
            }
        }
        else
        {
            //多余的对象隐藏    
            for (int i = datas.Count, iMax = m_landItems.Count; i < iMax; ++i)
            {
                m_landItems[i].Show(false);
            }
        }

        // By this point the pool has at least datas.Count items, so indexing is in range.
        for (int i = 0; i < datas.Count; ++i)
        {
            m_landItems[i].Show(true);
            m_landItems[i].SetState(datas[i]);
        }
    }

    //设置当前作物状态
    public void SetCropState(int index,FarmLandData data)
    {
        // Out-of-range indices are ignored rather than throwing.
        if (m_landItems.Count > index && index >= 0)
        {
            m_landItems[index].SetState(data);
        }
    }

    //显示or隐藏剩余时间
    public void ShowRemainTime(bool show)
    {
        // Hidden surplus items are toggled too, which has no visible effect while they stay
        // inactive.
        for (int i = 0; i < m_landItems.Count; ++i)
        {
            m_landItems[i].ShowRemianTime(show);
        }
    }

    //显示or隐藏剩余时间
    public void ShowRemainTime(int index,bool show)
    {
        if (m_landItems.Count > index && index >= 0)
        {
            m_landItems[index].ShowRemianTime(show);
        }
    }
    //显示剩余时间
    public void RefreshRemainTime(int index,string time)
    {
        if (m_landItems.Count > index && index >= 0)
        {
            m_landItems[index].SetRemainTime(time);
        }
    }

    //显示or隐藏特殊松土时间
    public void ShowResumeTime(bool show)
    {
        m_resumeTime.SetActive(show);
    }

    //刷新特殊松土时间
    public void RefreshResumeTime(string time)
    {
        m_resumeTimeLabel.text = time;
    }
    //设置偷菜按钮是否可点击
    public void SetStealEnable(bool enable)
    {
        // Turning off the collider stops clicks, and the state change greys the button.
        m_stealCollider.enabled = enable;
        m_stealButton.SetState(enable ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, true);
    }
    //设置施肥按钮是否可点击
    public void SetFertilizeEnable(bool enable)
    {
        m_fertilizeCollider.enabled = enable;
        m_fertilizeButton.SetState(enable ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, true); 
    }
    //设置buff时间
    public void SetBuffRemainTime(string time)
    {
        m_buffTimeLabel.text = time;
    }
    //显示buff剩余时间
    public void ShowBuffRemainTime(bool show)
    {
        m_buffTime.SetActive(show);
    }
    public void ShowSpeedup(bool show)
    {
        // Applies to every pooled plot, including hidden ones.
        foreach (FarmLandItem item in m_landItems)
        {
            item.ShowSpeedup(show);
        }
    }
    //显示buff按钮
    public void ShowBuffBtn(bool show)
    {
        m_buffBtn.SetActive(show);
    }
}
