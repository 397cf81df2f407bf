/*
 * Displays one friend row in the farm friend list. Refresh stores the player's FarmPlayerData and
 * updates the avatar, level, name, VIP and action icons. The constructor wires the icons to
 * callbacks that pass the row's fixed index and a scene type. The give button sends a command for
 * the stored player, and the wish icon's sprite is worked out from cached wish tree data in
 * game_client_.
 */
using System.Collections.Generic;
using static GameClient;
using UnityEngine;
public class FarmFriendItem
{
    private GameObject m_item;
    private UISprite m_stealSprite;
    private UISprite m_wishSprite;
    private UISprite m_fertilizerSprite;
    private UITexture m_headSprite;
    private UILabel m_levelLabel;
    private UILabel m_nameLabel;
    private UISprite Btn_Give;
    private UISpriteLabel m_vipLabel;
    private GameObject m_selectSprite;
    private FarmPlayerData playerData;
    public FarmFriendItem(GameObject item, int index, IFarmSysCallback callback)
    {
        m_item = item;
        m_stealSprite = TGCommonFunc.GetComponentByName<UISprite>(m_item, "Sprite_Steal");
        m_wishSprite = TGCommonFunc.GetComponentByName<UISprite>(m_item, "Sprite_Wish");
        m_fertilizerSprite = TGCommonFunc.GetComponentByName<UISprite>(m_item, "Sprite_Fertilizer");
        m_headSprite = TGCommonFunc.GetComponentByName<UITexture>(m_item, "Sprite_HeadIcon");
        m_levelLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_PlayerLevel");
        m_nameLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_FriendName");
        m_vipLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_item, "SpriteLabel_Vip");
        Btn_Give = TGCommonFunc.GetComponentByName<UISprite>(m_item, "Btn_Give");
        m_selectSprite = TGCommonFunc.GetGameObjectByName(m_item, "Sprite_Select");
        m_selectSprite.SetActive(false);

        // Uses the playerData set by the latest Refresh, so Refresh must run before this button is
        // clicked. When isGive is set it sends the present command with the player's id and 1;
        // otherwise it only shows a message.
        TGCommonFunc.AddBtnMsg(Btn_Give.gameObject, (btn) =>
        {
            if (playerData.isGive)
                EldaRaCore.HandleGMCmd("presentFishPondVitality " + playerData.Id + " 1");
            else
                PublicDialogSys.GetInstance().ShowFlashDialog("已赠送或达到赠送上限");
        }, UIButtonMsg.Trigger.OnClick);
        // The index is captured at construction, so the callback must map it to whichever player
        // the row currently shows. The steal and fertilizer icons both open the Land scene.
        TGCommonFunc.AddBtnMsg(m_stealSprite.gameObject,
               (btn) =>
               {
                   callback.OnClickFriend(index, FarmSceneType.Land);
               },
               UIButtonMsg.Trigger.OnClick);
        // The wish icon opens the WishTree scene instead.
        TGCommonFunc.AddBtnMsg(m_wishSprite.gameObject,
               (btn) =>
               {
                   callback.OnClickFriend(index, FarmSceneType.WishTree);
               },
               UIButtonMsg.Trigger.OnClick);
        TGCommonFunc.AddBtnMsg(m_fertilizerSprite.gameObject,
               (btn) =>
               {
                   callback.OnClickFriend(index, FarmSceneType.Land);
               },
               UIButtonMsg.Trigger.OnClick);
    }
    public void Show(bool show)
    {
        m_item.SetActive(show);
    }

    /// <summary>
    /// Each state icon uses its first sprite name when its check is true and the second otherwise.
    /// </summary>
    public void Refresh(FarmPlayerData data)
    {
        playerData = data;
        m_headSprite.mainTexture = PubMethod.GetPlayerIconTextureById(data.Pro);
        m_levelLabel.text = data.Level.ToString();
        m_nameLabel.text = data.Name;
        m_vipLabel.text = data.Vip.ToString();
        m_stealSprite.spriteName = data.GetStealState() ? @"icon_toucaixiao" : @"icon_toucaixiaohui";
        m_fertilizerSprite.spriteName = data.GetFertilizeState() ? @"icon_shifeixiao" : @"icon_shifeixiaohui";
        SetWishingTreeBtnState(data.Id);
    }
    /// <summary>
    /// Marks the wish icon active when a cached tree entry for this player allows a wish from the
    /// local player and the local daily wish count is below the global var
    /// GV_WishingTreeDailyCount.
    /// </summary>
    private void SetWishingTreeBtnState(long id)
    {
        bool isHelpHim = false;
        System.Collections.Generic.List<HomeLandWishTreeInfo> HomelandsTree = game_client_.m_homeWishTreesInfo;
        if (HomelandsTree != null)
            for (int i = 0; i < HomelandsTree.Count; i++)
            {
                if (HomelandsTree[i].m_player_id == id)
                {
                    long myID = game_client_.getPlayerDBId();
                    int dailyswitch = (int)EldaRaCore.GetIntance().getGlobalVar("GV_WishingTreeDailyCount");
                    // Entries without a time map are skipped.
                    if (HomelandsTree[i].player_id_to_time_map == null) continue;
                    // Without an entry for the local id in this tree's map, a wish is possible
                    // while the tree's wish count is below home_max_count. With an entry, it is
                    // possible only when home_wish_stat is 0 and home_wish_time is positive. For
                    // example, a daily limit of 3, own count 2, tree count 4 of max 5 and no entry
                    // gives the active sprite, but own count 3 does not.
                    if (!HomelandsTree[i].player_id_to_time_map.ContainsKey(myID))
                    {
                        if (HomelandsTree[i].player_wish_count < HomelandsTree[i].home_max_count && game_client_.m_homeWishTreeInfo.player_wish_count < dailyswitch)
                        {
                            isHelpHim = true;
                        }
                    }
                    else if (HomelandsTree[i].home_wish_stat == 0 && HomelandsTree[i].home_wish_time > 0 && game_client_.m_homeWishTreeInfo.player_wish_count < dailyswitch)
                        isHelpHim = true;
                }
            }
        if (m_wishSprite != null)
        {
            m_wishSprite.spriteName = isHelpHim ? @"icon_xuyuan" : @"icon_xuyuanhui";
            // Visibility is set apart from the sprite and follows WishTreeSys.GetWishTreeStatue.
            m_wishSprite.gameObject.SetActive(WishTreeSys.getinstance().GetWishTreeStatue() == "");
        }
    }
    /// <summary>
    /// Only changes the sprite; the click handler still decides by playerData.isGive.
    /// </summary>
    public void RefreshGive(bool isGive)
    {
        Btn_Give.spriteName = isGive ? @"vitality" : @"vitality_0";
    }
    /// <summary>
    /// The highlight starts hidden, as set in the constructor.
    /// </summary>
    public void SetSelect(bool select)
    {
        m_selectSprite.SetActive(select);
    }
}
