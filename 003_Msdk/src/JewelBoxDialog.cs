/*
 * Shows a preview window of what a drop id can yield. Callers set the drop id with SetDropId and
 * optionally the title and tip with SetTiltStr, then call Open on the shared instance. The first
 * Open loads the window and reward cell prefabs asynchronously. CallBack0 then instantiates the
 * window, wires its buttons in Init and shows it; later opens show it at once. Every show rebuilds
 * the grid: it fetches the drop's rewards, sorts them by a rank from DJCompar or their quality,
 * keeps at most five, and sizes the background to fit.
 */
using ClientServerCommon;
using static GameClient;
using Protocol;
using ProtoTable;
///==========================================
///===========宝箱预览界面==========
///宝箱表内容表现中的预览物品功能（点击宝箱显示）
///==========================================
using System;
using System.Collections.Generic;
using UnityEngine;

public class JewelBoxDialog
{
    private static JewelBoxDialog _instance = null;
    /// <summary>
    /// Creates the shared instance on first call. All state below persists on it across opens.
    /// </summary>
    public static JewelBoxDialog GetInstance()
    {
        if (_instance == null)
        {
            _instance = new JewelBoxDialog();
        }
        return _instance;
    }

    private GameObject m_obj = null;

    private UIButton m_GetBtn;
    private UIButton m_CloseBtn;
    private UIButton m_CloseBg;
    private UILabel m_title;
    private UILabel m_Tips;
    private UIGrid m_Guid;
    private UISprite m_winBg;

    private bool m_isInit = false;
    /// <summary>
    /// Default title, restored by SetTiltStr when no name is given.
    /// </summary>
    private const string m_oldStr = "奖励预览";

    /// <summary>
    /// -1 means no drop is set. SetRewardDate hides the window while the id is negative.
    /// </summary>
    private int m_DropId = -1;

    public JewelBoxDialog()
    {
        // Rank per reward type, used by Comparison instead of the reward's own quality; a higher
        // rank sorts earlier. Reward types missing here fall back to
        // PubMethod.GetQualitylevelByPlayerReward.
        DJCompar = new Dictionary<byte, byte>();
        // 奖励类型 -> 排序品质
        DJCompar.Add(1, 2);
        DJCompar.Add(3, 7);
        DJCompar.Add(0, 12);
        DJCompar.Add(5, 7);
        DJCompar.Add(6, 7);
        DJCompar.Add(10, 7);
        DJCompar.Add(11, 7);
        DJCompar.Add(2, 7);
        DJCompar.Add(16, 7);
        DJCompar.Add(17, 7);
        DJCompar.Add(18, 7);
        DJCompar.Add(19, 7);
        DJCompar.Add(37, 12);
        DJCompar.Add(21, 7);
        DJCompar.Add(20, 7);
        DJCompar.Add(22, 7);
        DJCompar.Add(24, 7);
        DJCompar.Add(25, 12);
        DJCompar.Add(26, 12);
        DJCompar.Add(30, 4);
        DJCompar.Add(31, 7);
        DJCompar.Add(32, 7);
        DJCompar.Add(33, 4);
        DJCompar.Add(34, 4);
        DJCompar.Add(35, 7);
    }

    /// <summary>
    /// Holds at most five entries. When the source had five or fewer, this is the source list
    /// object itself, not a copy.
    /// </summary>
    private List<GameClient.PlayerReward> m_rewardlist = new List<GameClient.PlayerReward>();//最终展示的装备列表

    /// <summary>
    /// Kept in the same order as the grid's children, so ShowTips can map a pressed child's index
    /// to its data.
    /// </summary>
    private List<ItemNormalData> m_items = new List<ItemNormalData>();

    /// <summary>
    /// Created in Init and read only by GetRanderRewardList.
    /// </summary>
    private System.Random m_random;

    /// <summary>
    /// Index 0 is the window prefab instantiated in CallBack0. Index 1 is the reward cell prefab
    /// cloned per reward in SetRewardDate.
    /// </summary>
    private string[] m_pathList = new string[] { "PublicDialog/JewelBoxDialog", "SharePrefab/RewardItemPrefab" };
    /// <summary>
    /// Prefabs资源
    /// </summary>
    private Dictionary<string, UnityEngine.Object> m_PrefabDic = null;

    private string m_titleStr = m_oldStr;
    private string m_DicStrtips = string.Empty;

    /// <summary>
    /// 显示品质排序
    /// </summary>
    private Dictionary<byte, byte> DJCompar;

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        // Without the window instance nothing is set up and m_isInit stays false, so the next Open
        // loads again.
        if (m_obj == null)
        {
            return;
        }
        m_CloseBtn = TGCommonFunc.GetComponentByName<UIButton>(m_obj, "Button_Close");
        m_CloseBg = TGCommonFunc.GetComponentByName<UIButton>(m_obj, "Button_CloseBg");
        m_GetBtn = TGCommonFunc.GetComponentByName<UIButton>(m_obj, "Button_Get");
        m_title = TGCommonFunc.GetComponentByName<UILabel>(m_obj, "Label_Title");
        m_Tips = TGCommonFunc.GetComponentByName<UILabel>(m_obj, "Label_tips");
        m_Guid = TGCommonFunc.GetComponentByName<UIGrid>(m_obj, "Con_Item");
        m_winBg = TGCommonFunc.GetComponentByName<UISprite>(m_obj, "Sprite_WinBg");

        // Starts hidden; CallBack0 shows it right after Init returns.
        Show(false);


        if (m_GetBtn)
        {
            // The get button stays hidden, and its branch in ClickBtn does nothing.
            m_GetBtn.gameObject.SetActive(false);
        }

        Registered();
        m_isInit = true;
        m_random = new System.Random();
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    private void Registered()
    {
        if (m_CloseBtn != null)
        {
            TGCommonFunc.AddBtnMsg(m_CloseBtn.gameObject, ClickBtn);

        }

        if (m_CloseBg != null)
        {
            TGCommonFunc.AddBtnMsg(m_CloseBg.gameObject, ClickBtn);
        }

        if (m_GetBtn != null)
        {
            TGCommonFunc.AddBtnMsg(m_GetBtn.gameObject, ClickBtn);
        }
    }

    private void ClickBtn(GameObject gb)
    {
        if (gb == null)
        {
            return;
        }

        //关闭按钮
        if (gb == m_CloseBtn.gameObject || gb == m_CloseBg.gameObject)
        {
            Show(false);
        }

        //获取按钮
        if (gb == m_GetBtn.gameObject)
        {
            //客户端暂时屏蔽（策划不需要）
        }

    }
    /// <summary>
    /// 显示 界面
    /// </summary>
    /// <param name="isShow"></param>
    private void Show(bool isShow)
    {
        if (m_obj)
        {
            m_obj.SetActive(isShow);
            // Every show rebuilds the grid from the current drop id and strings, so SetDropId and
            // SetTiltStr take effect only if called before Open.
            if (isShow)
            {  
                SetRewardDate();
                
            }
        }
    }

    /// <summary>
    /// 打开窗口（外部调用函数）
    /// </summary>
    public void Open()
    {

        // The first open only starts the load; CallBack0 finishes it.
        if (!m_isInit)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundlesByPathList(m_pathList, CallBack0);
            return;
        }
        Show(true);

    }

    /// <summary>
    /// 销毁界面
    /// </summary>
    private void DestroySelf()
    {
        Show(false);
        // Clearing m_isInit makes the next Open load the prefabs and build the window again.
        m_isInit = false;
        m_rewardlist.Clear();
        m_items.Clear();
        m_DropId = -1;
        if (m_obj)
        {
            UnityEngine.Object.Destroy(m_obj);
        }
    }

    /// <summary>
    /// 回调
    /// </summary>
    /// <param name="Dic"></param>
    /// <param name="_FailureHandler"></param>
    /// <param name="_param"></param>
    public void CallBack0(Dictionary<string, UnityEngine.Object> Dic, AssetBundlePool.FailureHandler _FailureHandler, params object[] _param)
    {
        // An empty or missing load result leaves the window unbuilt.
        if (Dic == null || Dic.Count <= 0)
        {
            return;
        }
        // If an earlier load already built the window, a later callback only shows it rather than
        // instantiating a second copy.
        if (m_isInit)
        {
            Show(true);
            return;
        }
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        m_PrefabDic = Dic;
        UnityEngine.Object go = null;
        // Without the window prefab in the result, nothing is built and m_isInit stays false.
        if (!m_PrefabDic.TryGetValue(m_pathList[0], out go))
        {
            return;
        }
        m_obj = PubMethod.GetInstanceGobyPrefab(go as GameObject, parent);


        Init();
        Show(true);
    }

    /// <summary>
    /// 设置 dropid
    /// </summary>
    /// <param name="_DropId"></param>
    public void SetDropId(int _DropId)
    {
        m_DropId = _DropId;
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    private void SetRewardDate()
    {
        // Old cells are removed first, so even the early returns below leave an empty grid.
        DestroyGridchild();

        if (m_DropId < 0)
        {
            Show(false);
            return;
        }
        
        List<GameClient.PlayerReward> reward_list = GameClient.game_client_.getAllDropItemCell(m_DropId);

        if (reward_list == null || reward_list.Count <= 0)
        {
            Show(false);
            return;
        }

        m_title.text =m_titleStr;
        m_Tips.text = m_DicStrtips;


        // Sorts reward_list in place and fills m_rewardlist with its first five entries.
        GetFiveHighestQualityReward(reward_list);
        m_items.Clear();
        GameObject tempgo = null;
        UnityEngine.Object go = null;
        // If the cell prefab is missing, the header text is already updated but the grid stays
        // empty.
        if (!m_PrefabDic.TryGetValue(m_pathList[1], out go))
        {
            return;
        }
        GameObject parent = go as GameObject;
        if (parent == null)
        {
            return;
        }

        for (int i = 0; i < m_rewardlist.Count; i++)
        {
            tempgo = PubMethod.GetInstanceGobyPrefab(parent, m_Guid.gameObject);
            if (tempgo == null)
            {
                continue;
            }
            tempgo.name = i.ToString();
            ItemNormalUI itemUI = new ItemNormalUI(tempgo);
            ItemNormalData Data =  PubMethod.GetItemNormalData(m_rewardlist[i]);
            itemUI.Show(Data, string.Empty);
            m_items.Add(Data);

            // Pressing a cell shows its tips; releasing hides them.
            TGCommonFunc.AddBtnMsg(tempgo, ShowTips, UIButtonMsg.Trigger.OnPress);
            TGCommonFunc.AddBtnMsg(tempgo, HideTips, UIButtonMsg.Trigger.OnRelease);
        }

        // A cell width of 162 matches the per-item width used by ChangeBGSize.
        m_Guid.cellWidth = 162f;
        m_Guid.Reposition();

        ChangeBGSize();

    }

    /// <summary>
    /// 移除子物体
    /// </summary>
    private void DestroyGridchild()
    {
        if (m_Guid != null)
        {
            // DestroyImmediate takes the child out of the hierarchy at once, so childCount falls
            // on each pass. A deferred Destroy would leave the count unchanged inside this loop.
            while (m_Guid.transform.childCount > 0)
            {
                GameObject temp = m_Guid.transform.GetChild(0).gameObject;
                temp.SetActive(false);
                GameObject.DestroyImmediate(m_Guid.transform.GetChild(0).gameObject);
            }
        }
    }

    /// <summary>
    /// 获取5个随机数据
    /// </summary>
    /// <param name="reward_list"></param>
    private void GetRanderRewardList(List<GameClient.PlayerReward> reward_list)
    {
        if (reward_list == null || reward_list.Count <= 0)
        {
            return;
        }
        m_rewardlist.Clear();
        // Five or fewer rewards are used as they are. Otherwise random indexes are drawn until
        // five distinct entries are collected.
        if (reward_list.Count <= 5)
        {
            m_rewardlist = reward_list;
            return;
        }

        //生成5个0-reward_list.Count的数

        while (m_rewardlist.Count < 5)
        {
            int temp = m_random.Next(0, reward_list.Count);
            GameClient.PlayerReward reward = reward_list[temp];
            if (!m_rewardlist.Contains(reward))
            {
                m_rewardlist.Add(reward);
            }
        }

    }

    /// <summary>
    /// 获取道具中品质最高的5个
    /// </summary>
    /// <param name="reward_list"></param>
    private void GetFiveHighestQualityReward(List<GameClient.PlayerReward> reward_list)
    {
        if (reward_list == null || reward_list.Count <= 0)
        {
            return;
        }
        m_rewardlist.Clear();

        // List.Sort reorders the caller's list and is not stable, so rewards of equal rank may
        // come out in any order.
        reward_list.Sort(Comparison);

        if (reward_list.Count <= 5)
        {
            m_rewardlist = reward_list;
            return;
        }

        for (int i = 0; i < 5; i++)
        {
            m_rewardlist.Add(reward_list[i]);
        }

    }

    /// <summary>
    /// 排序方法
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    private int Comparison(GameClient.PlayerReward a, GameClient.PlayerReward b)
    {
        // A null entry compares equal to anything.
        if (a == null || b == null)
        {
            return 0;
        }

        byte at = 0;
        byte bt = 0;

        if (DJCompar.ContainsKey(a.reward_type_))
        {
            at = DJCompar[a.reward_type_];
        }
        else
        {
            at = PubMethod.GetQualitylevelByPlayerReward(a);
        }

        if (DJCompar.ContainsKey(b.reward_type_))
        {
            bt = DJCompar[b.reward_type_];
        }
        else
        {
            bt = PubMethod.GetQualitylevelByPlayerReward(b);
        }

        // Returns 1 when a ranks lower, so the sort is descending. For example, a of type 1 (rank
        // 2) against b of type 0 (rank 12) gives 2 < 12, returns 1, and b is placed first.
        if (at < bt)
        {
            return 1;
        }
        else if (at > bt)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    private void ShowTips(GameObject btn)
    {
        for (int i = 0; i < m_Guid.transform.childCount; i++)
        {
            // Uses the pressed child's position in the grid as its index into m_items.
            if (m_Guid.transform.GetChild(i).gameObject == btn)
            {
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), m_items[i], btn.transform.position, Vector3.zero);
                break;

            }
        }
    }

    private void HideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    /// <summary>
    /// 获取数量变化 背景变化大小
    /// </summary>
    private void ChangeBGSize()
    {
        if (m_winBg == null)
        {
            return;
        }

        // The background is never narrower than three slots. For example, 2 rewards give 3*162+32
        // = 518, and 5 rewards give 5*162+32 = 842.
        int count = 3;

        if (m_rewardlist.Count > 3)
        {
            count = m_rewardlist.Count;
        }

        m_winBg.width = count*162 + 32;
        //道具的数量*（160+2）+背景左右两边的宽度      
    }

    /// <summary>
    /// 重新赋值 标题加 tips提示
    /// </summary>
    public void SetTiltStr(string name , string StrTips)
    {
        // For example, the name "X" gives the title "X预览". Both strings are applied on the next
        // show.
        if (string.IsNullOrEmpty(name))
        {
            m_titleStr = m_oldStr;
        }
        else
        {
            m_titleStr = string.Format("{0}预览", name);
        }
        if (string.IsNullOrEmpty(StrTips))
        {
            m_DicStrtips = string.Empty;
        }
        else
        {
            m_DicStrtips = StrTips;
        }

    }
}
