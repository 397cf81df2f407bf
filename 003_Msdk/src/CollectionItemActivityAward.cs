/*
 * One exchange row in the collection activity's reward list: it shows the item to pay and the
 * reward from config, and sets the exchange button from server state. Static SetRightList clears
 * the grid, creates one row per server item, and for each row sets the expire time, the config
 * data chosen by row index, and then the server state. That order matters because Render,
 * triggered by SetbtnStat, reads both m_expire_time and m_Data. Render picks the button sprite and
 * click handler through a priority chain of conditions.
 */
using UnityEngine;

public class CollectionItemActivityAward{
    const string m_exchagneInfoPath = "CollectionItemActivitySys/ExchangeInfo";
    GameObject m_Obj;//主界面对象
    GameObject m_FatherObj;//父对象对象
    UILabel m_DesLable;//兑换次数描述Label
    UIButtonScale m_exchangeBtn;//兑换按键
    GameObject m_costObj;
    GameObject m_rewardObj;

    UISprite m_exchangeBtnSpr;
    DropRankItemData m_Data;
    GameClient.SDropRankItem m_btnState;
    long m_expire_time;
    public CollectionItemActivityAward(GameObject MObj, GameObject FObj)
    {
        // With either object missing, every field stays unset and later calls on this row find no
        // UI to fill.
        if (MObj==null||FObj==null)
        {
            return;
        }
        m_Obj = MObj;
        m_FatherObj = FObj;
        m_costObj = TGCommonFunc.GetGameObjectByName(MObj, "ActivityItem");
        m_rewardObj = TGCommonFunc.GetGameObjectByName(MObj, "ExchagneItem");

        m_DesLable = TGCommonFunc.GetComponentByName<UILabel>(MObj, "Label_LastTimes");
        m_exchangeBtn = TGCommonFunc.GetComponentByName<UIButtonScale>(MObj, "Button_Exchange");
        if (m_exchangeBtn!=null)
        {
            m_exchangeBtnSpr = TGCommonFunc.GetComponentByName<UISprite>(m_exchangeBtn.gameObject, "Sprite_Exchange");
        }
    }

    /// <summary>
    /// Must be called before SetbtnStat, because Render compares this value with the current time.
    /// </summary>
    public void Setexpire_time(long time)
    {
        m_expire_time = time;
    }
    /// <summary>
    /// 静态参数赋值
    /// </summary>
    /// <param name="data"></param>
    public void SetDropRankItemConfigData(DropRankItemData data)
    {
        if (data==null)
        {
            return;
        }
        // Kept for Render, which compares its cost_num with the collected item count.
        m_Data = data;
        SetCostItem(m_Data, m_costObj);
        SetRewardItem(m_Data, m_rewardObj);
    }
    /// <summary>
    /// 动态参数赋值
    /// </summary>
    /// <param name="btnState"></param>
    public void SetbtnStat(GameClient.SDropRankItem btnState)
    {
        if (btnState==null)
        {
            return;
        }
        m_btnState = btnState;
        Render();
    }

    /// <summary>
    /// 动态刷新显示数据
    /// </summary>
    private void Render()
    {

        if (m_btnState == null)
        {
            return;
        }
        // The label shows remaining over total, where total = remaining + used; with 2 remaining
        // and 3 used it reads "剩余次数:2/5".
        int ResidueData = m_btnState.remain_times_;
        int CurIndex = m_btnState.cur_exchange_times_;
        m_DesLable.text = "剩余次数:" + ResidueData.ToString() + "/" + (ResidueData+CurIndex).ToString();

        // Copied into locals so the click closure keeps the values from this render.
        int clickIndex = m_btnState.item_sid_;
        int short1 = m_btnState.state_;
        // While the expire time is still ahead of the server clock (for example expire 1000, now
        // 900), the button is greyed and only shows a "not exchange time" message.
        if (m_expire_time>GameClient.getDateSec())
        {
            m_exchangeBtnSpr.spriteName = "button1_0";

            TGCommonFunc.AddBtnMsg(m_exchangeBtn.gameObject, (GameObject btn) =>
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("未在兑换时间");
            }, UIButtonMsg.Trigger.OnClick, AudioType.Com);
        }
        else if (ResidueData > 0 && short1 == 1)
        {
            m_exchangeBtnSpr.spriteName = "button1";
            TGCommonFunc.AddBtnMsg(m_exchangeBtn.gameObject, (GameObject btn) =>
            {
                btnClick(clickIndex);
            }, UIButtonMsg.Trigger.OnClick, AudioType.Com);
        }
        else if (ResidueData == 0)// 不可点击
        {
            m_exchangeBtnSpr.spriteName = "button1_0";

            TGCommonFunc.AddBtnMsg(m_exchangeBtn.gameObject, (GameObject btn) =>
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("剩余兑换次数不足");
            }, UIButtonMsg.Trigger.OnClick, AudioType.Com);
        }
        else if (CollectionItemActivitySys.GetInstance().m_DropRankStateData.cur_item_num < m_Data.cost_num)
        {
            m_exchangeBtnSpr.spriteName = "button1";

            TGCommonFunc.AddBtnMsg(m_exchangeBtn.gameObject, (GameObject btn) =>
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("信物不足");
            }, UIButtonMsg.Trigger.OnClick, AudioType.Com);
        }
    }
    private void btnClick(int clickIndex)
    {
        // The sid is appended to the command text, for example "exchangeDropRankRewards 7".
        EldaRaCore.HandleGMCmd(string.Format("exchangeDropRankRewards {0}", clickIndex)); //兑换

    }
    private void SetCostItem(DropRankItemData itemData, GameObject parent)
    {
        ItemNormalData temp = new ItemNormalData();
        // The cost icon is built from config cost fields with reward type 4.
        temp = PubMethod.GetItemNormalData2(new GameClient.PlayerReward
        {
            reward_count_ = itemData.cost_num,
            reward_id_ = itemData.cost_item_id,
            reward_type_ = 4
        }, false, string.Empty);
        CollectItemUI collectItemUi = new CollectItemUI(parent);
        collectItemUi.SetData(temp);
    }

    private void SetRewardItem(DropRankItemData itemData, GameObject parent)
    {
        ItemNormalData temp = new ItemNormalData();
        GameClient.PlayerReward py = new GameClient.PlayerReward();
        // Only the first reward is displayed, so config rewards must hold at least one entry.
        py = itemData.rewards[0];
        temp = PubMethod.GetItemNormalData2(py, false, string.Empty);
        CollectItemUI collectItemUi = new CollectItemUI(parent);
        collectItemUi.SetData(temp);
    }
    //销毁父对象底下的所有对象，初始化父对象
    public static void DestroyGridchild(GameObject tGuid)
    {
        if (tGuid != null)
        {
            for (int i = 0; i < tGuid.transform.childCount; i++)
            {
                GameObject go = tGuid.transform.GetChild(i).gameObject;
                go.SetActive(false);
                GameObject.Destroy(tGuid.transform.GetChild(i).gameObject);
            }
        }
    }

    public static void SetRightList(DropRankStateData data, GameObject ScrollViewObj)
    {
        if (data == null || ScrollViewObj == null)
        {
            return;
        }
        DestroyGridchild(ScrollViewObj.GetComponent<UIGrid>().gameObject);
        for (int i = 0; i < data.items.Count; i++)
        {
            // Every row uses the prefab stored under the second entry of the activity's path list.
            var go = PubMethod.GetInstanceGobyPrefab(CollectionItemActivitySys.m_ABDic[CollectionItemActivitySys.GetInstance().pathList[1]] as GameObject, ScrollViewObj);
            if (go == null)
            {
                continue;
            }
            CollectionItemActivityAward c = new CollectionItemActivityAward(go, ScrollViewObj);
            if (c == null)
            {
                continue;
            }
            c.Setexpire_time(data.expire_time);
            // Config is fetched by loop index, so the server item list must follow the same order
            // as the config entries.
            c.SetDropRankItemConfigData(CollectionItemActivitySys.GetInstance().GetDropRankItemById(i));
            c.SetbtnStat(data.items[i]);
        }
        // Lays the newly added rows out on the grid once all of them exist.
        ScrollViewObj.GetComponent<UIGrid>().Reposition();
    }
}
