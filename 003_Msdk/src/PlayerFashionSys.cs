/*
 * Runs the fashion and wings tabs as a loop of click, command and reply. A click reaches one of
 * the explicit IPlayerFashionSysCallback methods, which checks what it can locally (a selection,
 * the level, the currency, the picks) and sends one text command through EldaRaCore.HandleGMCmd.
 * The matching Handle...Cmd reply then reads FashionDataMgr's lists again and redraws only the
 * page in m_subSys, mostly through RefreshCurPage. Every page shares m_type, m_subSys and
 * m_select, and OnChangeSubSys resets the selection on each page change. Enter has to run before
 * anything else, since it builds the root, character, UI and data manager together; the reply
 * handlers return early while m_dataMgr or m_ui is still null.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

/// <summary>
/// The fashion and wings tabs of the player screen (PlayerSys children Clothes and Wing): the
/// controller behind PlayerFashionSysUI. It keeps the pages' data in a FashionDataMgr, answers the
/// pages' clicks (IPlayerFashionSysCallback), sends the requests as text commands named in
/// PlayerFashionPredefine's tables ("equipFashion slot id", "unEquipFashion slot", "buyFashion guid
/// costKey", "sellFashion id", "FuseFashion id id", "FuseFashionArray id ...", "baptizeFashion id
/// locks...", "refineFashion id locks...", "dragFashion slot slot", the wings names for wings), and
/// updates the pages from the replies that PlayerSys hands on. Slots are numbered from 1 in the
/// commands and replies, from 0 on the page. Upgrading offers baptize and refine, the two kinds the
/// command tables name.
/// </summary>
public class PlayerFashionSys : IPlayerFashionSysCallback
{
    /// <summary>
    /// The prefab instantiated under m_parent, once, by the first Enter.
    /// </summary>
    private const string m_rootPath = "PlayerSys/PlayerFashionSys/PlayerFashionSys";

    /// <summary>
    /// m_root, m_ui, m_character and m_dataMgr are created together in Enter and released together
    /// in Destroy, so while one of them is set the others are too.
    /// </summary>
    private GameObject m_parent;
    private IPlayerSysCallback m_playerSysCallback;
    private GameObject m_root;
    private PlayerFashionSysUI m_ui;
    private PlayerSysCharacter m_character;
    private FashionDataMgr m_dataMgr;

    /// <summary>
    /// The tab shown; its int value indexes PlayerFashionPredefine's per-type tables (commands,
    /// tips, titles) and is compared with the type in the drag reply.
    /// </summary>
    private PlayerFashionType m_type = PlayerFashionType.Clothes;
    /// <summary>
    /// The page shown; RefreshCurPage and OnClickFashionItems branch on it.
    /// </summary>
    private FashionSubSys m_subSys = FashionSubSys.Main;
    /// <summary>
    /// The item picked on the current page (its index in that page's list), -1 for none.
    /// </summary>
    private int m_select = -1;
    /// <summary>
    /// The slot (from 1) whose empty box was clicked on the main page, where the next equip goes.
    /// </summary>
    private int m_equipSlot = -1;
    /// <summary>
    /// The shop entry last clicked; OnChangeSubSys does not clear it, and OnBuyFashion and
    /// OnTryFashion read it.
    /// </summary>
    private FashionItemData m_shopData;
    /// <summary>
    /// Money maps to cost key 1 (paid from player.money_), any other value to key 2 (paid from
    /// appearace_ticket_num_).
    /// </summary>
    private EBuyType m_buyCostType = EBuyType.Money;
    private EBuyType m_strengthCostType = EBuyType.UseMoney;
    /// <summary>
    /// Picks both the command table and the lock list that OnClickUpgrade uses.
    /// </summary>
    private FashionUpgradeType m_upgradeType = FashionUpgradeType.Baptize;
    /// <summary>
    /// Positions in GetFuseFashions' list, not item ids; picks by hand stop at two, a quality pick
    /// may fill more.
    /// </summary>
    private List<int> m_fuseSelects = new List<int>();
    /// <summary>
    /// The quality of a batch fusion, -1 while picking by hand; it chooses between the compose and
    /// the batch command.
    /// </summary>
    private int m_fuseQuality = -1;
    /// <summary>
    /// Locked property indexes for baptize; m_lockEffect holds the locked effect indexes for
    /// refine. Both are emptied when another item is picked on the upgrade page.
    /// </summary>
    private List<int> m_lockProperty = new List<int>();
    private List<int> m_lockEffect = new List<int>();
    /// <summary>
    /// An index into GetStoneDatas; it starts at 0, the first stone.
    /// </summary>
    private int m_stoneSelect;

    /// <summary>
    /// Only keeps the parent and the callback; nothing is built until Enter.
    /// </summary>
    public PlayerFashionSys(GameObject parent, IPlayerSysCallback playerSysCallback)
    {
        m_parent = parent;
        m_playerSysCallback = playerSysCallback;
    }

    /// <summary>
    /// Opens the tab of that kind on its main page, building the pages on the first call.
    /// </summary>
    public void Enter(PlayerSubState state)
    {
        // A state with no entry in PlayerSubTypeToFashionTypes is ignored and the tab stays as it
        // was.
        PlayerFashionType type;
        if (!PlayerFashionPredefine.PlayerSubTypeToFashionTypes.TryGetValue((int)state, out type))
        {
            return;
        }
        // Later calls reuse the pages and the data manager instead of building them again.
        if (m_root == null)
        {
            m_root = PubMethod.GetInstanceGObyPath(m_rootPath, m_parent);
            m_character = new PlayerSysCharacter();
            m_ui = new PlayerFashionSysUI(m_root, this, m_character);
            m_dataMgr = new FashionDataMgr();
        }
        // Set before the page change so that the main page reads the new type's tables.
        m_type = type;
        m_root.SetActive(true);
        m_character.Show(true);
        ((IPlayerFashionSysCallback)this).OnChangeSubSys(FashionSubSys.Main);
    }

    /// <summary>
    /// Hides the tab and keeps its pages (the artifact tab opens over it).
    /// </summary>
    public void Exit()
    {
        // m_root is null only if Enter never built the tab.
        if (m_root != null)
        {
            m_root.SetActive(false);
            m_character.Show(false);
        }
    }

    public void Destroy()
    {
        // Each part is released and then nulled, so a second Destroy does nothing and the reply
        // handlers stop at their null checks.
        if (m_ui != null)
        {
            m_ui.Destroy();
            m_ui = null;
        }
        if (m_character != null)
        {
            m_character.Destroy();
            m_character = null;
        }
        if (m_dataMgr != null)
        {
            m_dataMgr.Clear();
            m_dataMgr = null;
        }
        if (m_root != null)
        {
            GameObject.Destroy(m_root);
            m_root = null;
        }
    }

    public void Update(double time)
    {
        if (m_character != null)
        {
            m_character.Update(time);
        }
    }

    #region replies
    /// <summary>
    /// para[0] is the slot counted from 1 and para[2] the item now in it; the slot drops to a
    /// 0-based index only for GetEquipFashionByIndex.
    /// </summary>
    public void HandleEquipFashionCmd(List<object> para)
    {
        if (m_dataMgr == null)
        {
            return;
        }
        // The boxed value is unboxed as byte first, because unboxing straight to int from a boxed
        // byte throws InvalidCastException.
        int slot = (byte)para[0];
        int newId = (int)para[2];
        m_dataMgr.RefreshBagFashions(m_type);
        m_dataMgr.EquipFashion(m_type, slot, newId);
        SetSlotTips(slot, false);
        FashionItemData data = m_dataMgr.GetEquipFashionByIndex(m_type, slot - 1);
        if (data != null)
        {
            m_character.EquipFashion(m_type, data.ItemId, PlayerProfession());
        }
        // Clears the slot remembered from an empty box, so the next equip from the bag picks its
        // slot again.
        m_equipSlot = -1;
        ((IPlayerFashionSysCallback)this).OnChangeSubSys(FashionSubSys.Main);
    }

    /// <summary>
    /// The slot in para[0] counts from 1; the model goes back to what is worn and the equip dialog
    /// closes before the main page is redrawn.
    /// </summary>
    public void HandleUnequipFashionCmd(List<object> para)
    {
        if (m_dataMgr == null)
        {
            return;
        }
        int slot = (byte)para[0];
        m_dataMgr.UnEquipFashion(m_type, slot);
        SetSlotTips(slot, true);
        m_character.ResetPlayerFashion();
        m_ui.ShowEquipFashionDialog(false);
        RefreshMain();
    }

    /// <summary>
    /// Reads the flag again from the player, which the core has updated, rather than flipping the
    /// toggle locally.
    /// </summary>
    public void HandleSetShowAppearaceCmd()
    {
        if (m_ui != null)
        {
            m_ui.SetShowFashion(IsShowFashion());
            m_ui.SetShowFashionToggle(IsShowFashion());
        }
    }

    /// <summary>
    /// para[1] is the resulting fashion's id, looked up in the freshly read bag; if it is not
    /// found, the result box shows empty. The picks are cleared so the next fusion starts from
    /// none.
    /// </summary>
    public void HandleFuseFashionCmd(List<object> para)
    {
        if (m_dataMgr == null)
        {
            return;
        }
        m_dataMgr.RefreshBagFashions(m_type);
        FashionItemData data = m_dataMgr.GetBagFashionsById(m_type, (int)para[1]);
        m_ui.PlayFuseParticle();
        m_ui.RefreshFuseFashion(data == null ? FashionEquipType.Empty : FashionEquipType.Equip, data);
        m_fuseSelects.Clear();
        RefreshFuse();
    }

    /// <summary>
    /// para[0] and para[1] are the lists of made and failed results, and only their counts are
    /// shown. For example, 6 picked, 2 made and 1 failed fill the type's BatchFashionTips format as
    /// 6, 2, 1.
    /// </summary>
    public void HandleFuseFashionArrayCmd(List<object> para)
    {
        if (m_dataMgr == null)
        {
            return;
        }
        List<int> suc = (List<int>)para[0];
        List<int> fail = (List<int>)para[1];
        // Counted before the bag is read again, while the pick indexes still point at the list the
        // player picked from.
        int used = m_dataMgr.GetSelectFuseFashions(m_fuseSelects).Count;
        m_dataMgr.RefreshBagFashions(m_type);
        PublicDialogSys.GetInstance().ShowFlashDialog(string.Format(PlayerFashionPredefine.BatchFashionTips[(int)m_type], used, suc.Count, fail.Count));
        m_fuseSelects.Clear();
        m_fuseQuality = -1;
        RefreshFuse();
    }

    /// <summary>
    /// para[0] is the sold item's id; resetting m_select makes RefreshBag select the first
    /// remaining item.
    /// </summary>
    public void HandleSellFashionCmd(List<object> para)
    {
        if (m_dataMgr == null)
        {
            return;
        }
        m_dataMgr.RemoveBagFashion(m_type, (int)para[0]);
        m_select = -1;
        RefreshBag();
    }

    public void HandleDeleteFashionCmd(List<object> para)
    {
        if (m_dataMgr == null)
        {
            return;
        }
        m_dataMgr.RemoveBagFashions(m_type);
        m_select = -1;
        RefreshCurPage();
    }

    /// <summary>
    /// Each bought id is added to the bag; the shop dialog closes and the try-on model returns to
    /// what is worn.
    /// </summary>
    public void HandleBuyFashionCmd(List<int> ids)
    {
        if (m_dataMgr == null)
        {
            return;
        }
        for (int i = 0; i < ids.Count; i++)
        {
            m_dataMgr.AddBagFashion(m_type, ids[i]);
        }
        m_ui.ShowFashionShopDialog(false);
        m_character.ResetPlayerFashion();
        RefreshCurPage();
    }

    /// <summary>
    /// Both the bag and the upgrade lists are read again. The particles play only if the upgrade
    /// page is still open, and the property particle only when the byte para[2] is 1.
    /// </summary>
    public void HandleBaptizeRefineFashionCmd(List<object> para)
    {
        if (m_dataMgr == null)
        {
            return;
        }
        m_dataMgr.RefreshBagFashions(m_type);
        m_dataMgr.RefreshUpgradeFashions(m_type);
        if (m_subSys == FashionSubSys.Upgrade)
        {
            m_ui.PlayUpgradeParticle();
            if ((byte)para[2] == 1)
            {
                m_ui.PlayUpgradePropertyParticle();
            }
        }
        RefreshCurPage();
    }

    /// <summary>
    /// Redraws the stone dialog with the selection the player left in it.
    /// </summary>
    public void HandleFuseAppearaceStoneCmd(List<object> para)
    {
        if (m_dataMgr != null && m_ui != null)
        {
            m_ui.RefreshFuseStoneDialog(m_dataMgr.GetStoneDatas(), m_stoneSelect);
        }
    }

    /// <summary>
    /// para[0] and para[1] arrive as ints; para[2] and para[3] are bytes holding the two slots
    /// counted from 1, which are shifted to 0-based indexes for the swap.
    /// </summary>
    public void HandleDragEquipApperanceCmd(List<object> para)
    {
        // type 0 is fashion, 1 wings; result 1 is done.
        if (m_dataMgr == null || (int)para[1] != 1 || (int)para[0] != (int)m_type)
        {
            return;
        }
        m_dataMgr.ReplaceEquipFashion(m_type, (byte)para[2] - 1, (byte)para[3] - 1);
        RefreshMain();
    }

    /// <summary>
    /// Fragments made a fashion or wings: the bag is read again.
    /// </summary>
    public void RefreshSynthItem(int id)
    {
        if (m_dataMgr != null)
        {
            m_dataMgr.RefreshBagFashions(m_type);
            RefreshCurPage();
        }
    }
    #endregion

    #region clicks
    /// <summary>
    /// Each page change drops the selection. PlayerSys shows its toggles only on the main page and
    /// the ticket only in the shop, and the fuse page starts with no picks and no quality.
    /// </summary>
    void IPlayerFashionSysCallback.OnChangeSubSys(FashionSubSys subSys)
    {
        m_subSys = subSys;
        m_select = -1;
        m_ui.ShowSubSys(subSys);
        m_ui.ShowBackBtn(subSys != FashionSubSys.Main);
        m_playerSysCallback.ShowToggles(subSys == FashionSubSys.Main);
        m_playerSysCallback.ShowTicket(subSys == FashionSubSys.Shop);
        if (subSys == FashionSubSys.Fuse)
        {
            m_fuseSelects.Clear();
            m_fuseQuality = -1;
            m_ui.ShowFuseTips(true);
        }
        RefreshCurPage();
    }

    /// <summary>
    /// Sends the flipped flag: a shown fashion (1) sends 0. HandleSetShowAppearaceCmd redraws once
    /// the reply comes.
    /// </summary>
    void IPlayerFashionSysCallback.OnShowFashion()
    {
        EldaRaCore.HandleGMCmd("setShowAppearace " + (IsShowFashion() ? 0 : 1));
    }

    void IPlayerFashionSysCallback.OnRotatePlayer(float x)
    {
        m_character.RotateRoleModel(x);
    }

    /// <summary>
    /// Toggles the index in or out of the lock list and redraws the locks; nothing is sent until
    /// the upgrade click.
    /// </summary>
    void IPlayerFashionSysCallback.OnLockProperty(int index)
    {
        ToggleLock(m_lockProperty, index);
        m_ui.RefreshLockProperty(m_lockProperty);
    }

    void IPlayerFashionSysCallback.OnLockEffect(int index)
    {
        ToggleLock(m_lockEffect, index);
        m_ui.RefreshLockEffect(m_lockEffect);
    }

    /// <summary>
    /// Picking quality 3 adds the index of every fuse entry with Quality 3. Picking 3 again sets -1
    /// and leaves the picks empty.
    /// </summary>
    void IPlayerFashionSysCallback.OnSelectQuailtyFashion(int quality)
    {
        // The same quality again goes back to picking two by hand.
        m_fuseQuality = m_fuseQuality == quality ? -1 : quality;
        m_fuseSelects.Clear();
        if (m_fuseQuality != -1)
        {
            List<FashionItemData> fuses = m_dataMgr.GetFuseFashions();
            for (int i = 0; i < fuses.Count; i++)
            {
                if (fuses[i].Quality == m_fuseQuality)
                {
                    m_fuseSelects.Add(i);
                }
            }
        }
        RefreshFuse();
    }

    /// <summary>
    /// Needs at least two items. The command is the compose or batch name followed by each picked
    /// id, e.g. two items 101 and 102 give the name followed by " 101 102".
    /// </summary>
    void IPlayerFashionSysCallback.OnFuseFashion()
    {
        List<FashionItemData> datas = m_dataMgr.GetSelectFuseFashions(m_fuseSelects);
        if (datas.Count < 2)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(PlayerFashionPredefine.SelectFuseFashionTips[(int)m_type]);
            return;
        }
        string cmd = m_fuseQuality == -1 ? PlayerFashionPredefine.ComposeFashionDic[(int)m_type] : PlayerFashionPredefine.BatchFashionDic[(int)m_type];
        for (int i = 0; i < datas.Count; i++)
        {
            cmd += " " + datas[i].Id;
        }
        m_ui.PlayFuseTween();
        EldaRaCore.HandleGMCmd(cmd);
    }

    void IPlayerFashionSysCallback.OnAddFuseFashion()
    {
        m_ui.ShowFuseTips(false);
    }

    /// <summary>
    /// Reads index according to the page shown. On the main page an occupied slot opens its dialog,
    /// an open empty slot (lock level -1) sends the player to the bag to fill it, and a locked slot
    /// does nothing.
    /// </summary>
    void IPlayerFashionSysCallback.OnClickFashionItems(int index)
    {
        if (m_subSys == FashionSubSys.Main)
        {
            FashionItemData data = m_dataMgr.GetEquipFashionByIndex(m_type, index);
            List<int> lockLevel = m_dataMgr.GetEquipLockLevel(m_type);
            if (data != null)
            {
                m_select = index;
                m_ui.RefreshEquipFashionDialog(data);
            }
            else if (index < lockLevel.Count && lockLevel[index] == -1)
            {
                // Index 0 becomes slot 1, the numbering the equip command uses.
                m_equipSlot = index + 1;
                ((IPlayerFashionSysCallback)this).OnChangeSubSys(FashionSubSys.Bag);
            }
        }
        else if (m_subSys == FashionSubSys.Bag)
        {
            FashionItemData data = m_dataMgr.GetBagFashionByIndex(m_type, index);
            if (data != null)
            {
                m_select = index;
                m_ui.SetCurSelectBagFashion(index);
                m_ui.RefreshBagFashionInfo(data);
                m_ui.ShowBagPanelEquipBtn(data.Equip);
            }
        }
        else if (m_subSys == FashionSubSys.Shop)
        {
            m_shopData = m_dataMgr.GetShopFashionByIndex(m_type, index);
            if (m_shopData != null)
            {
                m_ui.RefreshFashionShopDialog(m_shopData, m_buyCostType);
            }
        }
        else if (m_subSys == FashionSubSys.Fuse)
        {
            if (m_dataMgr.GetFuseFashionByIndex(index) == null)
            {
                return;
            }
            // A pick by hand ends quality mode. The picks the quality filled stay, and a new pick
            // is added only while fewer than two are held, while clicking one already held removes
            // it.
            m_fuseQuality = -1;
            if (m_fuseSelects.Contains(index))
            {
                m_fuseSelects.Remove(index);
            }
            else if (m_fuseSelects.Count < 2)
            {
                m_fuseSelects.Add(index);
            }
            m_ui.SetCurSelectFuseFashion(index);
            m_ui.RefreshFuseFashionInfo(m_dataMgr.GetFuseFashionByIndex(index));
            RefreshFuse();
        }
        else if (m_subSys == FashionSubSys.Upgrade)
        {
            if (m_dataMgr.GetUpgradeFashionByIndex(index) != null)
            {
                m_select = index;
                m_lockProperty.Clear();
                m_lockEffect.Clear();
                RefreshUpgrade(false);
            }
        }
    }

    void IPlayerFashionSysCallback.OnSelectFashionUpgradType(FashionUpgradeType type)
    {
        m_upgradeType = type;
        m_ui.SetUpgradeType(type);
    }

    void IPlayerFashionSysCallback.OnSelectStrengthCostType(EBuyType type)
    {
        m_strengthCostType = type;
        m_ui.SetStrengthCostType(type);
    }

    void IPlayerFashionSysCallback.OnSeltctBuyFashionCostType(EBuyType type)
    {
        m_buyCostType = type;
    }

    /// <summary>
    /// Refining needs blue quality or better. The command is the name, the id, the lock count, then
    /// each lock, e.g. item 57 with effects 0 and 2 locked gives the refine name followed by " 57 2
    /// 0 2".
    /// </summary>
    void IPlayerFashionSysCallback.OnClickUpgrade()
    {
        FashionItemData data = m_dataMgr.GetUpgradeFashionByIndex(m_select);
        if (data == null)
        {
            return;
        }
        if (m_upgradeType == FashionUpgradeType.Refine && data.Quality < (int)EQualityLevel.EQualityLevel_Blue)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(PlayerFashionPredefine.RefineFashionTips[(int)m_type]);
            return;
        }
        Dictionary<int, string> cmds = m_upgradeType == FashionUpgradeType.Refine ? PlayerFashionPredefine.RefineFashion : PlayerFashionPredefine.BaptizeFashion;
        List<int> locks = m_upgradeType == FashionUpgradeType.Refine ? m_lockEffect : m_lockProperty;
        string cmd = cmds[(int)m_type] + " " + data.Id + " " + locks.Count;
        for (int i = 0; i < locks.Count; i++)
        {
            cmd += " " + locks[i];
        }
        EldaRaCore.HandleGMCmd(cmd);
    }

    /// <summary>
    /// Fails with a message if the item's level is above the player's. The slot comes from
    /// m_equipSlot when the player arrived through an empty main-page box.
    /// </summary>
    void IPlayerFashionSysCallback.OnEquipFashion()
    {
        FashionItemData data = m_dataMgr.GetBagFashionByIndex(m_type, m_select);
        if (data == null)
        {
            return;
        }
        SUserPlayer player = EldaRaCore.GetIntance().player_;
        if (player != null && player.player_level_ < data.Level)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(string.Format("等级达到{0}可穿戴", data.Level));
            return;
        }
        // With lock levels [-1, -1, 5], slot index 0 filled and index 1 empty, the loop picks slot
        // 2; if every open slot is filled it stays at 1.
        int slot = m_equipSlot;
        if (slot == -1)
        {
            // The first open empty slot, else the first slot (its fashion goes back to the bag).
            slot = 1;
            List<int> lockLevel = m_dataMgr.GetEquipLockLevel(m_type);
            for (int i = 0; i < lockLevel.Count; i++)
            {
                if (lockLevel[i] == -1 && m_dataMgr.GetEquipFashionByIndex(m_type, i) == null)
                {
                    slot = i + 1;
                    break;
                }
            }
        }
        EldaRaCore.HandleGMCmd(PlayerFashionPredefine.EquipFashionDic[(int)m_type] + " " + slot + " " + data.Id);
    }

    /// <summary>
    /// m_select is the main-page index from 0; the command takes the slot from 1.
    /// </summary>
    void IPlayerFashionSysCallback.OnRemoveFashion()
    {
        if (m_dataMgr.GetEquipFashionByIndex(m_type, m_select) != null)
        {
            EldaRaCore.HandleGMCmd(PlayerFashionPredefine.UnEquipFashionDic[(int)m_type] + " " + (m_select + 1));
        }
    }

    /// <summary>
    /// Stops if the shop entry has no cost in the chosen currency. A missing player counts as
    /// owning 0, so the not-enough message shows.
    /// </summary>
    void IPlayerFashionSysCallback.OnBuyFashion()
    {
        if (m_shopData == null)
        {
            return;
        }
        int key = m_buyCostType == EBuyType.Money ? 1 : 2;
        int cost;
        if (!m_shopData.CostDatas.TryGetValue(key, out cost))
        {
            return;
        }
        SUserPlayer player = EldaRaCore.GetIntance().player_;
        long own = player == null ? 0 : (key == 1 ? player.money_ : player.appearace_ticket_num_);
        if (own < cost)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(key == 1 ? "钻石不足" : "时装币不足");
            return;
        }
        EldaRaCore.HandleGMCmd(PlayerFashionPredefine.BuyFashionDic[(int)m_type] + " " + m_shopData.Id + " " + key);
    }

    void IPlayerFashionSysCallback.OnSellFashion()
    {
        FashionItemData data = m_dataMgr.GetBagFashionByIndex(m_type, m_select);
        if (data != null)
        {
            EldaRaCore.HandleGMCmd(PlayerFashionPredefine.SellFashionDic[(int)m_type] + " " + data.Id);
        }
    }

    /// <summary>
    /// Only dresses the model; OnRevertFashion and the equip, unequip and buy replies put back what
    /// is worn.
    /// </summary>
    void IPlayerFashionSysCallback.OnTryFashion()
    {
        if (m_shopData != null)
        {
            m_character.TryFashion(m_type, m_shopData.ItemId, PlayerProfession());
        }
    }

    void IPlayerFashionSysCallback.OnRevertFashion()
    {
        m_character.ResetPlayerFashion();
    }

    void IPlayerFashionSysCallback.OnFuseStone()
    {
        SendFuseStone(false);
    }

    void IPlayerFashionSysCallback.OnFuseStoneFragment()
    {
        SendFuseStone(true);
    }

    void IPlayerFashionSysCallback.OnSelectStone(int index)
    {
        m_stoneSelect = index;
        m_ui.RefreshFuseStoneDialog(m_dataMgr.GetStoneDatas(), index);
    }

    /// <summary>
    /// Upgrade types with no tips key show nothing; without a language table the raw key is shown.
    /// </summary>
    void IPlayerFashionSysCallback.OnClickTips()
    {
        string key;
        if (PlayerFashionPredefine.FashionUpgradeTips.TryGetValue((int)m_upgradeType, out key))
        {
            LanguageMap language = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
            m_ui.RefreshTipsDialog(language != null ? language.Translate(key) : key);
        }
    }

    /// <summary>
    /// Only a filled slot can be dragged, and the target may be empty; HandleDragEquipApperanceCmd
    /// swaps the two entries once the server agrees.
    /// </summary>
    void IPlayerFashionSysCallback.OnDragEquipFashion(int index0, int index1)
    {
        if (m_dataMgr.GetEquipFashionByIndex(m_type, index0) != null)
        {
            EldaRaCore.HandleGMCmd(PlayerFashionPredefine.DragFashionCmd[(int)m_type] + " " + (index0 + 1) + " " + (index1 + 1));
        }
    }
    #endregion

    #region pages
    /// <summary>
    /// The upgrade page reads its list again and selects the first item when nothing is selected.
    /// </summary>
    private void RefreshCurPage()
    {
        if (m_subSys == FashionSubSys.Main)
        {
            RefreshMain();
        }
        else if (m_subSys == FashionSubSys.Bag)
        {
            RefreshBag();
        }
        else if (m_subSys == FashionSubSys.Shop)
        {
            SUserPlayer player = EldaRaCore.GetIntance().player_;
            m_ui.RefreshShopPanel(player == null ? string.Empty : player.playerName_, m_dataMgr.GetShopFashions(m_type), m_type);
        }
        else if (m_subSys == FashionSubSys.Fuse)
        {
            RefreshFuse();
        }
        else if (m_subSys == FashionSubSys.Upgrade)
        {
            m_dataMgr.RefreshUpgradeFashions(m_type);
            if (m_select == -1 && m_dataMgr.GetUpgradeFashions().Count > 0)
            {
                m_select = 0;
            }
            m_ui.ShowUpgradeToggle(new List<FashionUpgradeType> { FashionUpgradeType.Baptize, FashionUpgradeType.Refine });
            m_ui.SetUpgradeType(m_upgradeType);
            RefreshUpgrade(false);
        }
    }

    /// <summary>
    /// Redraws the slots, their lock levels and the tab's texts, then the summed properties and the
    /// per-slot tips.
    /// </summary>
    private void RefreshMain()
    {
        SUserPlayer player = EldaRaCore.GetIntance().player_;
        m_ui.SetPlayerName(player == null ? string.Empty : player.playerName_);
        m_ui.SetPropertyTitle(PlayerFashionPredefine.AllPropertyTitle[(int)m_type]);
        m_ui.SetShowFashionToggleText(PlayerFashionPredefine.ShowFashionText[(int)m_type]);
        m_ui.SetShowFashion(IsShowFashion());
        m_ui.SetShowFashionToggle(IsShowFashion());
        m_ui.SetShowDisplayColorButton(m_type == PlayerFashionType.Clothes);
        List<FashionItemData> equips = m_dataMgr.GetEquipFashions(m_type);
        m_ui.RefreshEquipFashions(equips, m_dataMgr.GetEquipLockLevel(m_type));
        m_ui.SetEquipFashionLockLevel(m_dataMgr.GetEquipLockLevel(m_type));

        // The sum of the equipped items' properties, by name.
        Dictionary<string, AllFashionPropertyData> sums = new Dictionary<string, AllFashionPropertyData>();
        // Keeps the summed rows in the order each name is first seen; a null name shares the
        // empty-string key. Two items with Attack 10 and 15 give one Attack row of 25, while
        // effects are listed one by one without summing.
        List<AllFashionPropertyData> properties = new List<AllFashionPropertyData>();
        List<FashionEffectData> effects = new List<FashionEffectData>();
        for (int i = 0; i < equips.Count; i++)
        {
            if (equips[i] == null)
            {
                continue;
            }
            for (int j = 0; j < equips[i].PropertyDatas.Count; j++)
            {
                FashionPropertyData p = equips[i].PropertyDatas[j];
                AllFashionPropertyData sum;
                if (!sums.TryGetValue(p.Name ?? string.Empty, out sum))
                {
                    sum = new AllFashionPropertyData() { Name = p.Name, Icon = p.Icon };
                    sums.Add(p.Name ?? string.Empty, sum);
                    properties.Add(sum);
                }
                sum.PlayerValue += p.Property;
            }
            effects.AddRange(equips[i].EffectDatas);
        }
        m_ui.RefreshFashionProperty(properties, effects);

        // A slot's red tip shows only when tips are on for the type, the bag holds something, the
        // slot's flag is set and the slot is open; otherwise every slot gets false.
        List<bool> tips;
        if (PlayerPredefine.FashionTips(m_type) && PlayerPredefine.EquipFashionTips.TryGetValue((int)m_type, out tips))
        {
            List<bool> show = new List<bool>();
            List<int> lockLevel = m_dataMgr.GetEquipLockLevel(m_type);
            bool bagHas = m_dataMgr.GetBagFashions(m_type).Count > 0;
            for (int i = 0; i < tips.Count; i++)
            {
                show.Add(bagHas && tips[i] && i < lockLevel.Count && lockLevel[i] == -1);
            }
            m_ui.ShowEquipItemTips(show);
        }
        else
        {
            m_ui.ShowEquipItemTips(new List<bool>(new bool[equips.Count]));
        }
    }

    /// <summary>
    /// The selected item's equip button shows only if the item is equipped; an index that no longer
    /// resolves shows an empty info box.
    /// </summary>
    private void RefreshBag()
    {
        List<FashionItemData> datas = m_dataMgr.GetBagFashions(m_type);
        m_ui.RefreshBagFashions(datas);
        if (m_select == -1 && datas.Count > 0)
        {
            m_select = 0;
        }
        FashionItemData data = m_select >= 0 ? m_dataMgr.GetBagFashionByIndex(m_type, m_select) : null;
        m_ui.SetCurSelectBagFashion(m_select);
        m_ui.RefreshBagFashionInfo(data);
        m_ui.ShowBagPanelEquipBtn(data != null && data.Equip);
    }

    /// <summary>
    /// Does nothing off the fuse page, so replies that call it leave other pages alone; the fuse
    /// list is read again on every call.
    /// </summary>
    private void RefreshFuse()
    {
        if (m_subSys != FashionSubSys.Fuse)
        {
            return;
        }
        m_dataMgr.RefreshFuseFashions(m_type);
        m_ui.RefreshFuseFashionList(m_dataMgr.GetFuseFashions());
        m_ui.RefreshSelectFuseFashions(m_fuseSelects);
        m_ui.SetSelectFuseQuality(m_fuseQuality);
        m_ui.RefreshAddFuseFashions(m_dataMgr.GetSelectFuseFashions(m_fuseSelects), m_type, m_fuseQuality);
    }

    /// <summary>
    /// Does nothing when m_select does not resolve to an upgrade item.
    /// </summary>
    private void RefreshUpgrade(bool showValueChange)
    {
        FashionItemData data = m_dataMgr.GetUpgradeFashionByIndex(m_select);
        if (data != null)
        {
            m_ui.RefreshUpgradeFashionInfo(data, showValueChange);
            m_ui.RefreshLockProperty(m_lockProperty);
            m_ui.RefreshLockEffect(m_lockEffect);
        }
    }
    #endregion

    /// <summary>
    /// Sends the selected stone's id and 1 to make it from fragments, else 0; an index out of range
    /// sends nothing.
    /// </summary>
    private void SendFuseStone(bool fromFragment)
    {
        List<FashionStoneData> stones = m_dataMgr.GetStoneDatas();
        if (m_stoneSelect >= 0 && m_stoneSelect < stones.Count)
        {
            EldaRaCore.HandleGMCmd("fuseAppearaceStone " + stones[m_stoneSelect].Id + " " + (fromFragment ? 1 : 0));
        }
    }

    /// <summary>
    /// Sets a slot's tip flag (slot from 1) to true when emptied and false when filled. PlayerSys
    /// redraws its red dots even when the slot is out of range.
    /// </summary>
    private void SetSlotTips(int slot, bool empty)
    {
        List<bool> tips;
        if (PlayerPredefine.EquipFashionTips != null && PlayerPredefine.EquipFashionTips.TryGetValue((int)m_type, out tips) && slot >= 1 && slot <= tips.Count)
        {
            tips[slot - 1] = empty;
        }
        m_playerSysCallback.RefreshSubSysTips();
    }

    /// <summary>
    /// Remove returns false when the index was not locked, so one click locks it and the next
    /// unlocks it.
    /// </summary>
    private static void ToggleLock(List<int> locks, int index)
    {
        if (!locks.Remove(index))
        {
            locks.Add(index);
        }
    }

    /// <summary>
    /// A flag of 1 means shown; with no player the fashion counts as hidden.
    /// </summary>
    private bool IsShowFashion()
    {
        SUserPlayer player = EldaRaCore.GetIntance().player_;
        return player != null && player.show_appearace_ == 1;
    }

    /// <summary>
    /// 0 when no player is loaded; the model calls take it to dress by profession.
    /// </summary>
    private int PlayerProfession()
    {
        SUserPlayer player = EldaRaCore.GetIntance().player_;
        return player == null ? 0 : player.player_pro_id_;
    }
}
