/*
 * Wraps one reward slot that it creates itself, either from the LotteryCardSys/LotteryItem path or
 * by instantiating a given object under the parent, and fills it from ItemNormalData. setData
 * shows the item view without its name and sets the rarity sprite and effect. It shows stars and
 * rarity only for cards. Clicking a card opens its dialog, while pressing and releasing an
 * ERW_user_item shows and hides its tip.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class SoulBoxShowItem
{
    public GameObject go;
    private ItemNormalUI m_ui;
    private ItemNormalData NormalData;
    List<Transform> m_stars;
    UIGrid m_star;
    UISprite Rare;
    GameObject FXU_Precious_Quality;

    public SoulBoxShowItem(GameObject parent)
    {
        go = PubMethod.GetInstanceGObyPath("LotteryCardSys/LotteryItem", parent);

        if (go != null)
            go.transform.localScale = Vector3.one;

        var temp = TGCommonFunc.GetGameObjectByName(go, "RewardItemPrefab");
        m_ui = new ItemNormalUI(temp);

        m_star = TGCommonFunc.GetComponentByName<UIGrid>(go, "Stars");
        m_stars = new List<Transform>();
        m_stars = m_star.GetChildList();

        Rare = TGCommonFunc.GetComponentByName<UISprite>(go, "Rare");
        FXU_Precious_Quality = TGCommonFunc.GetGameObjectByName(go, "FXU_Precious_Quality");

        TGCommonFunc.AddBtnMsg(go, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.IU_Invalid);
        TGCommonFunc.AddBtnMsg(go, buttonDown, UIButtonMsg.Trigger.OnPress, AudioType.IU_Invalid);
        TGCommonFunc.AddBtnMsg(go, buttonUp, UIButtonMsg.Trigger.OnRelease, AudioType.IU_Invalid);
    }

    /// <summary>
    /// Same setup as the path constructor, but the slot is a copy of a given object, placed under
    /// parent by DefineChildPosition.
    /// </summary>
    public SoulBoxShowItem(Object obj, GameObject parent)
    {
        go = Object.Instantiate(obj) as GameObject;

        PubMethod.DefineChildPosition(go, parent);

        if (go != null)
            go.transform.localScale = Vector3.one;

        var temp = TGCommonFunc.GetGameObjectByName(go, "RewardItemPrefab");
        m_ui = new ItemNormalUI(temp);

        m_star = TGCommonFunc.GetComponentByName<UIGrid>(go, "Stars");
        m_stars = new List<Transform>();
        m_stars = m_star.GetChildList();

        Rare = TGCommonFunc.GetComponentByName<UISprite>(go, "Rare");
        FXU_Precious_Quality = TGCommonFunc.GetGameObjectByName(go, "FXU_Precious_Quality");

        TGCommonFunc.AddBtnMsg(go, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.IU_Invalid);
        TGCommonFunc.AddBtnMsg(go, buttonDown, UIButtonMsg.Trigger.OnPress, AudioType.IU_Invalid);
        TGCommonFunc.AddBtnMsg(go, buttonUp, UIButtonMsg.Trigger.OnRelease, AudioType.IU_Invalid);
    }

    void buttonClick(GameObject btn)
    {
        if (NormalData.RewardType == (int)ERewardType.ERW_card)
        {
            CardShowDialog.GetInstance().Show(EldaRaCore.GetIntance().GetDataMgr().GetCardBag().getGameCard(NormalData.ItemId));
        }
    }

    void buttonDown(GameObject btn)
    {
        // Tips appear only for ERW_user_item rewards; other non-card types get no tip.
        if (NormalData != null && NormalData.RewardType == (int)ERewardType.ERW_user_item)
        {
            CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), NormalData, btn.transform.position);
        }
    }

    void buttonUp(GameObject btn)
    {
        if (NormalData.RewardType == (int)ERewardType.ERW_user_item)
        {
            CommonTipsManager.getInstance().hideTips();
        }
    }

    public void setData(ItemNormalData data)
    {
        NormalData = data;
        Hide(true);
        m_ui.Show(data," ");
        m_ui.EnableBoxCollider(false);
        // Rarity starts hidden and is turned back on only in the card branch below.
        Rare.gameObject.SetActive(false);

        
        var rareMap = TGLocalDataManager.getInstance().GetDataMap<LotteryCardRewardMap>();
        if (rareMap != null)
        {
            Rare.spriteName = rareMap.GetRareById(data.ItemId).Trim();
            // Any trimmed rarity value other than "0" turns on the effect.
            if(rareMap.GetRareById(data.ItemId).Trim()!="0")
                FXU_Precious_Quality.SetActive(true);
            else
                FXU_Precious_Quality.SetActive(false);
        }

        if (data.RewardType == (int)ERewardType.ERW_card)
        {
            m_star.gameObject.SetActive(true);
            // Every star uses the same icon, and only indices below m_starIconCount stay active;
            // e.g. a count of 3 shows stars 0 to 2.
            for (int i = 0; i < m_stars.Count; i++)
            {
                m_stars[i].GetComponent<UISprite>().spriteName = data.m_starIcon;
                m_stars[i].gameObject.SetActive(i < data.m_starIconCount);
            }
            m_star.Reposition();
            Rare.gameObject.SetActive(true);
        }
        else
        {
            m_star.gameObject.SetActive(false);
            Rare.gameObject.SetActive(false);
        }

        // The name is hidden after Show has filled the view.
        m_ui.HideItemName();
        
    }

    public void Hide(bool bo)
    {
        // Does nothing when go was not created.
        if (go != null)
        {
            go.SetActive(bo);
        }
    }
}
