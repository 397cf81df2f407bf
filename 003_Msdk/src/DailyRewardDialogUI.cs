/*
 * Builds a daily-reward dialog from a cached prefab: one row per day, each row holding a grid of
 * reward cells. The dialog constructor creates every row up front, and `SetData` later fills as
 * many rows as there is data and hides the rest. Each row shows its day label, a highlight for the
 * current day, and one of three claim states. Clicking either row button reports the day through
 * the shared `Recieve` callback. The prefab fields are static caches that each `Destroy`/`Destory`
 * clears, so the next construction loads them again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyRewardDialogUI
{
    public const string m_PrefabPath = "DailyRewardDialog/DailyRewardDialog";
    private const string m_RewardList = "RewardList";
    
    public const string m_DailyRewardItemPath = "DailyRewardDialog/DailyRewardItem";
    public const string m_DailyRewardItemCellContainer = "ItemGrid";
    public const string m_DailyRewardItemBtn = "Btn";
    public const string m_DailyRewardItemBtnDisabled = "Btn_Disabled";
    public const string m_DailyRewardRecieved = "Recieved";
    public const string m_DailyRewardDayText = "DayText";
    public const string m_BackgroundName = "Background";
    public const string m_DayTextBgName = "DayTextBg";
    public const string m_CurDayBgName = "Sprite_Check";
    public const string m_DailyRewardItemCellPath = "SharePrefab/RewardItemPrefab";
    
    GameObject m_root;

    GameObject m_changeTextureBtn;
    UIScrollView m_rewardList;
    UITexture Texture_Title = null;

    public GameObject m_DailyRewardItemTemplate;
    Recieve onRecieve;
    private DailyRewardDialog m_DailyRewardDialog;

    List<DailyRewardItemUI> items = new List<DailyRewardItemUI>();

    /// <summary>
    /// Shared across all dialog instances; it is loaded on first construction and reset to null in
    /// `Destroy`.
    /// </summary>
    static GameObject prefab = null;
    public DailyRewardDialogUI(GameObject parent, Action destroy, Recieve onRecieve)
    {
        this.onRecieve = onRecieve;
        if(prefab == null)
        {
            prefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>(m_PrefabPath);
        }
        m_root = PubMethod.GetInstanceGobyPrefab(prefab, parent);
        m_rewardList = TGCommonFunc.GetComponentByName<UIScrollView>(m_root, m_RewardList);
        // Must run after `m_rewardList` is found, because the rows are parented under the scroll
        // view's object.
        initDailyRewardCell();

        Texture_Title = TGCommonFunc.GetComponentByName<UITexture>(m_root, "Texture_Title");
        if (Texture_Title != null)
        {
            // The title material arrives later through a callback, so the dialog may already be
            // destroyed by then.
            EldaRaCore.GetIntance().GetResourceMgr().LoadResCheckUpdate("DailyRewardTitle.mat", "DailyRewardDialog/DailyRewardTitle", AssetType.AT_Material, (texture) =>
            {
                // `Destroy` nulls `Texture_Title`, so this check stops a late load from touching a
                // torn-down dialog.
                if (Texture_Title != null && texture != null)
                {
                    // The texture is cleared so the widget draws with the loaded material alone.
                    Texture_Title.mainTexture = null;
                    Texture_Title.material = texture as Material;
                }
            }, true);
        }
    }

    void initDailyRewardCell()
    {
        // Creates exactly `DailyRewardDialog.TotalDay` rows, whatever data arrives later.
        for (int i = 1; i <= DailyRewardDialog.TotalDay; i++)
        {
            items.Add(new DailyRewardItemUI(m_rewardList.gameObject, onRecieve));
        }
        // Lays out the newly added rows once, after all of them exist.
        m_rewardList.gameObject.GetComponent<UIGrid>().Reposition();
    }

    public void SetData(List<DailyRewardItemData> data)
    {
        if (data == null)
            return;
        // Extra entries beyond the row count are logged here, then dropped by the loop below.
        if(data.Count > items.Count)
        {
            EldaRaCore.LogError("奖励未显示完全，需同步修改GV_SignActivityAllDay");
        }
        // `i` is shared by both loops, so the second loop starts right after the last filled row.
        // For example, 5 data entries and 7 rows fill rows 0–4 and hide rows 5–6.
        int i = 0;
        for( ; i < data.Count; i++)
        {
            if(i < items.Count)
            {
                items[i].Enable(true);
                items[i].SetData(data[i]);
            }
        }
        for( ; i < items.Count; i++)
        {
            items[i].Enable(false);
        }
    }
    
    public void Enable(bool enable)
    {
        if(m_root != null)
        {
            m_root.SetActive(enable);
        }
    }

    public void Destroy()
    {
        prefab = null;
        m_changeTextureBtn = null;
        m_rewardList = null;
        Texture_Title = null;
        onRecieve = null;
        if(items != null)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].Destory();
            }
            items.Clear();
        }

        if (m_root != null)
        {
            UnityEngine.Object.Destroy(m_root);
        }
    }

    /// <summary>
    /// Turns a position given in the scroll view's local space into the dialog's space by adding
    /// the scroll view's local offset.
    /// </summary>
    public UnityEngine.Vector3 GetPos(UnityEngine.Vector3 pos)
    {
        return pos + m_rewardList.transform.localPosition;
    }
}

public class DailyRewardItemUI
{
    /// <summary>
    /// Digit words for 1–10, indexed by digit − 1.
    /// </summary>
    static List<string> ten = new List<string> {"一", "二", "三", "四", "五", "六", "七", "八", "九", "十"};
    /// <summary>
    /// Place-unit words for tens up to ten-thousands, indexed by place − 1.
    /// </summary>
    static List<string> names = new List<string> { "十", "百", "千", "万" };
    /// <summary>
    /// Indexed by `day % 3`, alongside `dayColors`. For example, day 1 uses index 1 and day 3 uses
    /// index 0.
    /// </summary>
    private string[] dayBg = new string[] { "caidai_3", "caidai_1", "caidai_2" };
    private Color[] dayColors = new Color[]
    {
        new Color(196.0f / 255, 70.0f / 255, 103.0f / 255),
        new Color(31.0f / 255, 192.0f / 255, 1),
        new Color(118.0f / 255, 77.0f / 255, 210.0f / 255)
    };

    static GameObject prefab;
    GameObject root;
    UIGrid grid;
    GameObject btn;
    GameObject btnDisabled;
    GameObject recieved;
    UILabel daytext;
    UISprite dayTextBg;
    GameObject curDayBgGo;
    DailyRewardItemData profile;
    Recieve onRecieve;
    
    List<DailyRewardItemCellUI> cells = new List<DailyRewardItemCellUI>();

    public DailyRewardItemUI(GameObject parent, Recieve onRecieve)
    {
        this.onRecieve = onRecieve;
        if(prefab == null)
        {
            prefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>(DailyRewardDialogUI.m_DailyRewardItemPath);
        }
        root = PubMethod.GetInstanceGobyPrefab(prefab, parent);
        grid = TGCommonFunc.GetComponentByName<UIGrid>(root,DailyRewardDialogUI.m_DailyRewardItemCellContainer);

        btn = TGCommonFunc.GetGameObjectByName(root, DailyRewardDialogUI.m_DailyRewardItemBtn);
        btnDisabled = TGCommonFunc.GetGameObjectByName(root, DailyRewardDialogUI.m_DailyRewardItemBtnDisabled);
        recieved = TGCommonFunc.GetGameObjectByName(root, DailyRewardDialogUI.m_DailyRewardRecieved);
        daytext = TGCommonFunc.GetComponentByName<UILabel>(root, DailyRewardDialogUI.m_DailyRewardDayText);
        dayTextBg = TGCommonFunc.GetComponentByName<UISprite>(root, DailyRewardDialogUI.m_DayTextBgName);
        curDayBgGo = TGCommonFunc.GetGameObjectByName(root, DailyRewardDialogUI.m_CurDayBgName);
        // Both the enabled and the disabled button route to `itemSelect`, so the callback also
        // fires for days not yet reached.
        TGCommonFunc.AddBtnMsg(btn, itemSelect, UIButtonMsg.Trigger.OnClick);
        TGCommonFunc.AddBtnMsg(btnDisabled, itemSelect, UIButtonMsg.Trigger.OnClick);
    }

    void itemSelect(GameObject go)
    {
        if(onRecieve != null)
        {
            if(profile != null)
            {
                // Rows without a valid day (below 1) never report a click.
                if(profile.day >= 1)
                    onRecieve.Invoke(profile.day);
            }
        }
    }

    public void SetData(DailyRewardItemData profile)
    {
        if (profile == null)
            return;
        this.profile = profile;
        daytext.text = "第" + IntToChinese(profile.day) + "天";
        daytext.effectColor = dayColors[profile.day % 3];
        dayTextBg.spriteName = dayBg[profile.day % 3];

        // Highlights only the row whose day equals the player's logged-day count.
        curDayBgGo.SetActive(profile.day == profile.LogedDay());

        // Cells are created lazily and reused. Each `SetData` grows the list only when there are
        // more rewards than cells, and hides the cells left over from a larger earlier set.
        List<ItemNormalData> iconDatas = profile.GetCellDatas();
        if(iconDatas != null)
        {
            var count = 0;
            for(; count < iconDatas.Count; count ++)
            {
                if(count >= cells.Count)
                {
                    var item = new DailyRewardItemCellUI(grid.gameObject, count);
                    cells.Add(item);
                }
                cells[count].SetData(iconDatas[count]);
            }
            for(; count < cells.Count; count ++)
            {
                cells[count].Hide();
            }
        }

        // Three states: day reached and claimed shows the received mark; day reached and unclaimed
        // shows the active button; day not reached shows the disabled button.
        if(profile.isLoged())
        {
            if(profile.recivd == 1)
            {
                btn.SetActive(false);
                btnDisabled.SetActive(false);
                recieved.SetActive(true);
            }
            else
            {
                btn.gameObject.SetActive(true);
                
                btnDisabled.SetActive(false);
                recieved.SetActive(false);
            }
        }
        else
        {
            btn.SetActive(false);
            btnDisabled.SetActive(true);
            recieved.SetActive(false);
        }

        // Requests a deferred re-layout, because cells may have been added or hidden.
        grid.repositionNow = true;
    }

    public void Enable(bool enable)
    {
        if(root != null)
        {
            root.SetActive(enable);
        }
    }

    
    private string IntToChinese(int num)
    {
        if (num == 0)
            return "零";
        // Numbers of 100000 and above return a fixed message string instead of a numeral.
        if (num >= 100000)
            return "不能超过99999";

        String curStr = String.Empty;

        int y;//余数
        int quotient;//商
        int n;//个
        int m;//位数

        //记数位数
        List<int> yList = new List<int>();
        // Splits the number into decimal digits, lowest first; they are reversed below so the loop
        // reads from the highest place.
        int i = num;

        //若i>=1循环执行i/10（使i整除10）
        while (i >= 1)
        {
            //%取余运算符
            y = i % 10;
            yList.Add(y);
            i = Mathf.FloorToInt(i / 10f);
        }
        //将十位数相反顺序
        yList.Reverse();
        // Holds the previous digit (−1 before the first), so a run of zeros emits only one zero
        // word.
        int before = -1;
        for (int j = 0; j < yList.Count; j++)
        {
            //位数
            m = yList.Count - j - 1;
            //个数
            n = yList[j];
            // The tens digit is handled on its own and skips the bookkeeping below, so "before" is
            // updated by it only when it is zero.
            if (m == 1)
            {
                // Traces: 10 gives digits [1,0]. The tens digit 1 with `before == -1` emits just
                // the tens word. The ones digit 0 then appends a zero word, which the
                // trailing-zero trim removes. 105 gives the hundreds part, then one zero word for
                // the tens, then five.
                if (n == 0)
                {
                    if (before != 0)
                    {
                        curStr += "零";
                    }
                    before = 0;
                }
                else if (before == -1 && n == 1)
                {
                    curStr += "十";
                }
                else
                {
                    curStr += ten[n - 1] + "十";
                }
                continue;
            }
            if (n == 0)
            {
                //判断非0的两个数只差
                if (before != 0)
                {
                    curStr += "零";
                }
            }
            else//如果n不为零
            {
                curStr += ten[n - 1];
            }

            // Appends the place unit for every digit above the ones place.
            curStr += (m == 0) ? String.Empty : names[m - 1];

            before = n;
        }

        // Removes a single trailing zero word, such as the one left after a round tens value.
        if (curStr.LastIndexOf("零") == curStr.Length - 1)
        {
            curStr = curStr.Substring(0, curStr.Length - 1);
        }
        return String.IsNullOrEmpty(curStr) ? String.Empty : curStr;
    }

    public void Destory()
    {
        if(cells!=null)
        {
            for (int i = 0; i < cells.Count; i++)
            {
                cells[i].Destory();
            }
            cells.Clear();
        }
        onRecieve = null;
        profile = null;
        curDayBgGo = null;
        dayTextBg = null;
        daytext = null;
        recieved = null;
        btnDisabled = null;
        btn = null;
        grid = null;
        // Clears the static row prefab shared by all rows, so the next row constructed reloads it.
        prefab = null;
        if (null != root)
        {
            UnityEngine.Object.Destroy(root);
            root = null;
        }
    }
}

public class DailyRewardItemCellUI
{
    static GameObject prefab;
    GameObject root;
    ItemNormalUI m_itemNormalUI;
    int index = -1;

    public DailyRewardItemCellUI(GameObject parent, int index)
    {
        this.index = index;
        if(prefab == null)
        {
            prefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>(DailyRewardDialogUI.m_DailyRewardItemCellPath); 
        }
        root = PubMethod.GetInstanceGobyPrefab(prefab, parent);
        // Shrinks each reward cell to 90% of the prefab's size.
        root.transform.localScale = Vector3.one * 0.9f;
        m_itemNormalUI = new ItemNormalUI(root);
        UIDragScrollView dragScrollView = root.GetComponent<UIDragScrollView>();
        // Links the cell's drag handler to the ancestor scroll view named "RewardList", so
        // dragging a cell scrolls the whole list. The handler's scroll view is left null if no
        // such ancestor exists.
        dragScrollView.scrollView = GetTopScrollView();
        // Pressing a cell shows its item tip, and releasing hides it.
        TGCommonFunc.AddBtnMsg(root, UnShowTip, UIButtonMsg.Trigger.OnRelease);
        TGCommonFunc.AddBtnMsg(root, ShowTip, UIButtonMsg.Trigger.OnPress);
    }

    void ShowTip(GameObject go)
    {
        if (index >= 0)
            CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), m_itemNormalUI.DialogData, go, 0);
    }

    void UnShowTip(GameObject go)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    UIScrollView GetTopScrollView()
    {
        UIScrollView[] components = root.GetComponentsInParent<UIScrollView>();
        foreach (var v in components)
        {
            if (v.name == "RewardList")
            {
                return v;
            }
        }
        return null;
    }

    public void SetData(ItemNormalData profile)
    {
        m_itemNormalUI.Show(profile,String.Empty);
    }

    public void Hide()
    {
        m_itemNormalUI.Hide();
    }

    public void Destory()
    {
        if(m_itemNormalUI != null)
        {
            m_itemNormalUI.Destory();
            m_itemNormalUI = null;
        }
        prefab = null;

        if (null != root)
        {
            UnityEngine.Object.Destroy(root);
            root = null;
        }
    }
}
