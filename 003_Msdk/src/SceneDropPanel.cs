/*
 * Implements the drop-reward dialog and the tooltip widgets used with it.
 * ActivitySceneSysDropDialog owns a scrollable list of ActivitySceneSysDropInfo rows. It grows
 * that list by instantiating a prefab when the data has more rows, and it hides surplus rows by
 * giving them null data. Each row fills the ActivitySceneSysDropItem slots taken from its
 * DropGroups children. Pressing an item computes a position and asks the callback to show a
 * tooltip, releasing hides it, and ShowDropTips fills the dialog's ActivitySceneSysDropTips.
 * Dragging the list hides that tooltip. SkillTips is a separate tooltip whose background grows
 * with its text.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivitySceneSysDropItem
{
    private GameObject m_gameObj;
    private GameObject m_rewardGo;
    private GameObject itemBg;
    private UISprite m_box;
    private UISprite m_icon;
    private int m_id;
    private IActivitySceneSys m_callBack;
    private UISprite m_addNum;
    public ActivitySceneSysDropItem(GameObject gameObj, IActivitySceneSys callBack)
    {
        m_gameObj = gameObj;
        m_callBack = callBack;
        m_rewardGo = TGCommonFunc.GetGameObjectByName(m_gameObj, "RewardInfo");
        m_box = TGCommonFunc.GetComponentByName<UISprite>(m_gameObj, "Sprite_Box");
        m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_gameObj, "Sprite_Icon");
        //itemBg
        itemBg = TGCommonFunc.GetGameObjectByName(m_gameObj, "Sprite");
        m_addNum = TGCommonFunc.GetComponentByName<UISprite>(m_gameObj, "addNum");
        // The addNum child is optional, and every later use of it checks for null first.
        if (m_addNum != null)
        {
            m_addNum.gameObject.SetActive(false);
        }
        TGCommonFunc.AddBtnMsg(m_rewardGo, new UIMsgDelegate(OnItemClick), UIButtonMsg.Trigger.OnPress, AudioType.AT_Confirm);
        TGCommonFunc.AddBtnMsg(m_rewardGo, new UIMsgDelegate(OnHideTips), UIButtonMsg.Trigger.OnRelease, AudioType.AT_Confirm);
    }

    public void SetDropItemInfo(bool active, ActivitySysDropItemData data)
    {
        m_rewardGo.SetActive(active);
        itemBg.SetActive(active);//没内容显示没背景
        if (active)
        {
            // data is read only when active is true, so passing null with false is allowed.
            m_id = data.m_id;
            m_box.spriteName = data.m_box;
            m_icon.atlas = data.m_iconAtlas;
            m_icon.spriteName = data.m_icon;
            if (m_addNum != null)
            {
                // The badge is cleared first so a reused slot does not keep the previous item's
                // badge. It shows again only when both the atlas and the sprite name are set.
                m_addNum.gameObject.SetActive(false);
                m_addNum.atlas = null;
                m_addNum.spriteName = string.Empty;

                if (data.m_leftNumAtlas != null && !string.IsNullOrEmpty(data.m_leftNumSprit))
                {
                    m_addNum.gameObject.SetActive(true);
                    m_addNum.atlas = data.m_leftNumAtlas;
                    m_addNum.spriteName = data.m_leftNumSprit;
                }
            }
        }
    }

    private void OnItemClick(GameObject go)
    {
        Vector3 pos = Vector3.zero;
        GameObject cur = go;
        //定位1级1级往上加
        for (int i = 0; i < 5; ++i)
        {
            pos += cur.transform.localPosition;
            cur = cur.transform.parent.gameObject;
        }
        pos += new Vector3(100.5f, 113.9f, 0f);
        m_callBack.OnShowItemTips(pos, m_id);
    }

    private void OnHideTips(GameObject go)
    {
        m_callBack.OnHideItemTips();
    }

}

public class ActivitySceneSysDropInfo
{
    private GameObject m_gameObj;
    private UILabel m_sceneName;
    private UILabel m_openTime;
    private List<ActivitySceneSysDropItem> m_itemList;

    public ActivitySceneSysDropInfo(GameObject gameObj, IActivitySceneSys callBack)
    {
        m_gameObj = gameObj;
        m_sceneName = TGCommonFunc.GetComponentByName<UILabel>(m_gameObj, "Label_SceneName");
        m_openTime = TGCommonFunc.GetComponentByName<UILabel>(m_gameObj, "Label_OpenTime");
        m_itemList = new List<ActivitySceneSysDropItem>();

        GameObject items = TGCommonFunc.GetGameObjectByName(m_gameObj, "DropGroups");
        int count = items.transform.childCount;

        for (int i = 0; i < count; ++i)
        {
            GameObject itemGo = items.transform.GetChild(i).gameObject;
            ActivitySceneSysDropItem item = new ActivitySceneSysDropItem(itemGo, callBack);
            m_itemList.Add(item);
        }
    }

    public void SetDropInfo(ActivitySceneSysDropInfoData data)
    {
        // Null data hides the whole row. Non-null data fills the name and time, and turns off
        // slots beyond m_dataList.Count.
        m_gameObj.SetActive(data != null);
        if (data != null)
        {
            m_sceneName.text = data.m_sceneName;
            m_openTime.text = data.m_openTime;
            for (int i = 0; i < m_itemList.Count; ++i)
            {
                if (i < data.m_dataList.Count)
                {
                    m_itemList[i].SetDropItemInfo(true, data.m_dataList[i]);
                }
                else
                {
                    m_itemList[i].SetDropItemInfo(false, null);
                }
            }
        }
    }
}
public class ActivitySceneSysDropTips
{
    private GameObject m_gameObj;
    private GameObject m_debris;
    private UILabel m_itemName;
    private UILabel m_count;
    private UILabel m_price;
    private UILabel m_needLevel;
    private UILabel m_content;
    private UISprite m_icon;
    private UISprite m_box;
    private UISprite m_spriteBg;
    private UISprite m_AddNum;

    public ActivitySceneSysDropTips(GameObject parent)
    {
        // Looks up every tooltip widget under the DropTips child of the given parent.
        m_gameObj = TGCommonFunc.GetGameObjectByName(parent, "DropTips");
        m_debris = TGCommonFunc.GetGameObjectByName(m_gameObj, "Sprite_TipsDebris");
        m_itemName = TGCommonFunc.GetComponentByName<UILabel>(m_gameObj, "Label_Name");
        m_count = TGCommonFunc.GetComponentByName<UILabel>(m_gameObj, "Label_HaveCount");
        m_price = TGCommonFunc.GetComponentByName<UILabel>(m_gameObj, "Label_SalePrice");
        m_needLevel = TGCommonFunc.GetComponentByName<UILabel>(m_gameObj, "Label_Level");
        m_content = TGCommonFunc.GetComponentByName<UILabel>(m_gameObj, "Label_Content");
        m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_gameObj, "Sprite_Icon");
        m_box = TGCommonFunc.GetComponentByName<UISprite>(m_gameObj, "Sprite_BackGroundQuality");
        m_spriteBg = TGCommonFunc.GetComponentByName<UISprite>(m_gameObj, "Sprite_Bg");

        m_AddNum = TGCommonFunc.GetComponentByName<UISprite>(m_gameObj, "addNum");
        if (m_AddNum != null)
        {
            m_AddNum.gameObject.SetActive(false);
        }
        // The tooltip starts hidden until ShowTips is called.
        HideTips();
    }

    public void ShowTips(Vector3 pos, DropTipsInfoData data)
    {
        m_gameObj.transform.localPosition = pos;
        m_debris.SetActive(data.NormalData.IsDebris);
        m_itemName.text = data.NormalData.ItemName;
        m_count.text = data.HaveCount;
        m_price.text = data.SalePrice;
        m_needLevel.text = data.NeedLevel;
        m_content.text = data.BottomDes;
        m_icon.atlas = data.NormalData.UseAtlas;
        m_icon.spriteName = data.NormalData.ItemIcon;
        m_box.spriteName = data.NormalData.QualityBgName;
        // The background height is a fixed 115 plus the content label's height, so a 60-pixel
        // label gives 175.
        m_spriteBg.height = 115 + m_content.height;
        if (m_AddNum != null)
        {
            m_AddNum.gameObject.SetActive(false);
            m_AddNum.atlas = null;
            m_AddNum.spriteName = string.Empty;

            if (data.NormalData.m_leftNumAtlas != null && !string.IsNullOrEmpty(data.NormalData.m_leftNumSprit))
            {
                m_AddNum.gameObject.SetActive(true);
                m_AddNum.atlas = data.NormalData.m_leftNumAtlas;
                m_AddNum.spriteName = data.NormalData.m_leftNumSprit;
            }
        }
        // The tooltip is activated only after all of its content and size have been set.
        m_gameObj.SetActive(true);
    }

    public void HideTips()
    {
        m_gameObj.SetActive(false);
    }
}
public class ActivitySceneSysDropDialog
{
    private GameObject m_gameObj;
    private GameObject m_closeBtn;
    private GameObject m_closeSprite;
    private GameObject m_dropPanel;
    private List<ActivitySceneSysDropInfo> m_dropInfoList;
    private ActivitySceneSysDropTips m_dropTips;

    private IActivitySceneSys m_callBack;

    public ActivitySceneSysDropDialog(GameObject parent, IActivitySceneSys callBack)
    {
        m_callBack = callBack;

        m_gameObj = TGCommonFunc.GetGameObjectByName(parent, "DropDialog");
        m_closeBtn = TGCommonFunc.GetGameObjectByName(m_gameObj, "Button_Close");
        m_closeSprite = TGCommonFunc.GetGameObjectByName(m_gameObj, "Sprite_Close");
        m_dropPanel = TGCommonFunc.GetGameObjectByName(m_gameObj, "Panel_Drops");

        m_dropInfoList = new List<ActivitySceneSysDropInfo>();
        m_dropTips = new ActivitySceneSysDropTips(m_gameObj);

        TGCommonFunc.AddBtnMsg(m_closeBtn, new UIMsgDelegate(OnCloseDialog), UIButtonMsg.Trigger.OnClick, AudioType.AT_Confirm);
        TGCommonFunc.AddBtnMsg(m_closeSprite, new UIMsgDelegate(OnCloseDialog), UIButtonMsg.Trigger.OnClick, AudioType.AT_Confirm);

        //拖动
        UIScrollView dg = m_dropPanel.GetComponent<UIScrollView>();
        // Dragging hides the tooltip, because its position was fixed before the scroll moved the
        // items.
        dg.onDragStarted = () =>{
            HideDropTips();
        };

    }

    public void ShowDialog(List<ActivitySceneSysDropInfoData> dataList)
    {
        m_gameObj.SetActive(true);

        // Rows are only ever added. With 3 rows and 5 entries, 2 prefabs are created under
        // Panel_Drops/Grid; with 5 rows and 3 entries, rows 3 and 4 get null and hide.
        if (m_dropInfoList.Count < dataList.Count)
        {
            int count = dataList.Count - m_dropInfoList.Count;
            for (int i = 0; i < count; ++i)
            {
                //资源都用这个...
                GameObject go = PubMethod.GetInstanceGObyPath("ActivitySceneSysPrefab/DropItem", m_dropPanel.transform.Find("Grid").gameObject);
                // New rows share the dialog's callback, so their item presses reach the same
                // tooltip handlers.
                ActivitySceneSysDropInfo info = new ActivitySceneSysDropInfo(go, m_callBack);
                m_dropInfoList.Add(info);
            }
        }

        for (int i = 0; i < m_dropInfoList.Count; ++i)
        {
            ActivitySceneSysDropInfoData data = null;
            if (i < dataList.Count)
            {
                data = dataList[i];
            }
            m_dropInfoList[i].SetDropInfo(data);
        }
    }

    private void upToTop()
    {
        UIScrollView sv = m_dropPanel.GetComponent<UIScrollView>();
        sv.ResetPosition();
    }

    public void ShowDropTips(Vector3 pos, DropTipsInfoData data)
    {
        m_dropTips.ShowTips(pos, data);
    }

    public void HideDropTips()
    {
        m_dropTips.HideTips();
    }

    public void HideDialog()
    {
        m_gameObj.SetActive(false);
    }

    private void OnCloseDialog(GameObject go)
    {
        HideDialog();
    }
}
public class SkillTipsData
{
    public string m_tipsBG;
    public string m_tipsLabel;
    public string m_tipName;
}


public class SkillTips
{
    private GameObject m_skillTipsGo;
    private UISprite m_tipsBG;
    private UILabel m_tipsLabel;
    private UILabel m_tipName;
    private GameObject m_sprite_Skill1;
    private int m_height;
    public SkillTips(GameObject parent)
    {
        m_skillTipsGo = TGCommonFunc.GetGameObjectByName(parent, "SkillTips");
        m_sprite_Skill1 = TGCommonFunc.GetGameObjectByName(m_skillTipsGo, "SkillArrows");
        m_tipsBG = TGCommonFunc.GetComponentByName<UISprite>(m_skillTipsGo, "SkillTipsBackground");
        m_tipsLabel = TGCommonFunc.GetComponentByName<UILabel>(m_skillTipsGo, "SkillTipsLabel");
        m_tipName = TGCommonFunc.GetComponentByName<UILabel>(m_skillTipsGo, "SkillNameLabel");
        // Stores the background's initial height as a base, so each SetSkillInfo sets the height
        // to the base plus the label height instead of adding to the last result.
        m_height = m_tipsBG.height;
    }

    public void SetSkillInfo(string Name,string zhifu, Vector3 position)
    {
        m_tipsLabel.text = zhifu;
        m_tipName.text = Name;
        m_tipsBG.height = m_height + m_tipsLabel.height;
        m_skillTipsGo.transform.localPosition = position;
        // The arrow is reset to the same local position each time, whatever position is passed in.
        m_sprite_Skill1.transform.localPosition = new Vector3(190, 28, 0f);
      
   
        m_skillTipsGo.SetActive(true);
    }

    public void HideTips()
    {
        m_skillTipsGo.SetActive(false);
    }
}
