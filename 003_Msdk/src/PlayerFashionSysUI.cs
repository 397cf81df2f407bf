/*
 * Builds and routes the fashion system's UI. The constructor wires up the main panel, the back
 * button and a collider that are already in the hierarchy. The bag, fuse, shop, upgrade and
 * display-color views, and the five pop-up dialogs, are created from prefabs under the root only
 * when first requested. ShowSubSys switches views through a map of Show(bool) delegates, so the
 * requested view is shown and every other registered view is hidden. The remaining methods pass
 * data straight to the panel that owns it, and user input flows back out through the
 * IPlayerFashionSysCallback given to the panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerFashionSysUI
{
    #region 变量
    /// <summary>
    /// Root of the fashion UI; it is passed to PubMethod.GetInstanceGObyPath whenever a sub-panel
    /// or dialog is created, and to ColoringDialog.Enter.
    /// </summary>
    private GameObject m_root;
    /// <summary>
    /// Shared callback handed to every panel and to every dialog except the tips dialog; the back
    /// button also calls it.
    /// </summary>
    private IPlayerFashionSysCallback m_callback;

    PlayerFashionMainPanel m_mainPanel;  // 主面板
    /// <summary>
    /// The bag, shop, fuse and upgrade panels stay null until ShowSubSys first requests their view,
    /// so their forwarding methods below need that call first.
    /// </summary>
    PlayerFashionBagPanel m_bagPanel;   // 背包面板
    PlayerFashionShopPanel m_shopPanel; // 商店面板
    PlayerFashionFusePanel m_fusePanel; // 熔炼面板
    PlayerFashionUpgradePanel m_upgradePanel;   // 强化/洗练面板

    /// <summary>
    /// Each dialog stays null until its Refresh method first runs, and is then kept and reused.
    /// </summary>
    EquipFashionDialog m_equipFashionDialog;    // 装备时法贝对比的弹出面板
    FashionShopDialog m_fashionShopDialog;      // 法贝商店面板
    FashionPreviewDialog m_fashionPreviewDialog;    // 法贝预览弹出面板
    FashionFuseStoneDialog m_fuseStoneDialog;   // 法贝升级使用法石弹出面板
    FashionTipsDialog m_fashionTipsDialog;      // 法贝说明弹出面板

    GameObject m_backBtn;

    /// <summary>
    /// Changed only through EnableCollider.
    /// </summary>
    GameObject m_collider;

    /// <summary>
    /// Key 0 holds the main panel from construction; other entries are added once and never
    /// removed, so each view's object is built at most once.
    /// </summary>
    Dictionary<int, Action<bool>> m_subPanelActions;    // 子系统面板回调，用于子系统的页面切换
    #endregion

    /// <summary>
    /// Used only when the display-color view is first opened, where it is handed to ColoringDialog.
    /// </summary>
    PlayerSysCharacter m_character;

    #region 构造与销毁
    public PlayerFashionSysUI(GameObject go, IPlayerFashionSysCallback callback, PlayerSysCharacter playerSysCharacter)
    {
        m_root = go;
        m_callback = callback;
        m_character = playerSysCharacter;

        // The main panel is found in the existing hierarchy rather than instantiated, so it exists
        // for the object's whole life and its forwarders can be called at any time.
        var mainPanelGo = TGCommonFunc.GetGameObjectByName(go, "FashionMainPanel");
        m_mainPanel = new PlayerFashionMainPanel(mainPanelGo, callback);

        m_subPanelActions = new Dictionary<int, Action<bool>>();
        // Registering the main panel like any other view lets ShowSubSys hide it through the same
        // loop when a sub-view opens.
        m_subPanelActions.Add(0, m_mainPanel.Show);


        m_backBtn = TGCommonFunc.GetGameObjectByName(m_root, "Button_Back");
        // Back navigation is sent to the callback as a request for FashionSubSys.Main; this class
        // does not switch views here itself.
        TGCommonFunc.AddBtnMsg(m_backBtn, (obj) =>
        {
            m_callback.OnChangeSubSys(FashionSubSys.Main);
        });

        m_collider = TGCommonFunc.GetGameObjectByName(go, "Collider");
    }


    public void EnableCollider(bool enable)
    {
        m_collider.SetActive(enable);
    }


    public void ShowBackBtn(bool show)
    {
        m_backBtn.SetActive(show);
    }

    /// <summary>
    /// 显示子系统
    /// </summary>
    /// <param name="subSys"></param>
    public void ShowSubSys(FashionSubSys subSys)
    {
        // The enum's int value is the dictionary key, so each FashionSubSys value maps to at most
        // one view.
        int index = (int)subSys;

        // On the first request for a view, its prefab is instantiated, wrapped and its Show method
        // registered. A value that matches none of the branches registers nothing.
        if (!m_subPanelActions.ContainsKey(index))
        {
            if (subSys == FashionSubSys.Bag)
            {
                GameObject go = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/FashionBagPanel", m_root);
                m_bagPanel = new PlayerFashionBagPanel(go, m_callback);
                m_subPanelActions.Add(index, m_bagPanel.Show);
            }
            else if (subSys == FashionSubSys.Fuse)
            {
                GameObject go = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/FashionFusePanel", m_root);
                m_fusePanel = new PlayerFashionFusePanel(go, m_callback);
                m_subPanelActions.Add(index, m_fusePanel.Show);
            }
            else if (subSys == FashionSubSys.Shop)
            {
                GameObject go = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/FashionShopPanel", m_root);
                m_shopPanel = new PlayerFashionShopPanel(go, m_callback);   
                m_subPanelActions.Add(index, m_shopPanel.Show);
            }
            else if (subSys == FashionSubSys.Upgrade)
            {
                GameObject go = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/FashionUpgradePanel", m_root);
                m_upgradePanel = new PlayerFashionUpgradePanel(go, m_callback);
                m_subPanelActions.Add(index, m_upgradePanel.Show);

            }
            else if (subSys == FashionSubSys.DisplayColor)
            {
                // The display-color view uses the shared ColoringDialog instance instead of a
                // field, so Destroy below does not release it.
                ColoringDialog.GetInstance().Enter(m_root, m_character);
                m_subPanelActions.Add(index, ColoringDialog.GetInstance().Show);
            }             
        }

        // Every registered view gets Show(true) only when its key matches. Example: the first
        // ShowSubSys(Bag) with only the main panel registered builds the bag panel, then calls
        // main Show(false) and bag Show(true). An unregistered value with no branch hides every
        // view.
        foreach (var item in m_subPanelActions.Keys)
        {
            m_subPanelActions[item](item == index);
        }

    }


    public void Destroy()
    {
        // The null checks below are needed because sub-panels and dialogs exist only if they were
        // requested.
        m_root = null;
        m_backBtn = null;
        m_callback = null;

        if (m_mainPanel != null)
        {
            m_mainPanel.Destroy();
            m_mainPanel = null;
        }

        if (m_bagPanel != null)
        {
            m_bagPanel.Destroy();
            m_bagPanel = null;
        }

        if (m_shopPanel != null)
        {
            m_shopPanel.Destroy();
            m_shopPanel = null;
        }

        if (m_fusePanel != null)
        {
            m_fusePanel.Destroy();
            m_fusePanel = null;
        }

        if (m_upgradePanel != null)
        {
            m_upgradePanel.Destroy();
            m_upgradePanel = null;
        }

        if (m_equipFashionDialog != null)
        {
            m_equipFashionDialog.Destroy();
            m_equipFashionDialog = null;
        }

        if (m_fashionShopDialog != null)
        {
            m_fashionShopDialog.Destroy();
            m_fashionShopDialog = null;
        }

        if (m_fashionPreviewDialog != null)
        {
            m_fashionPreviewDialog.Destroy();
            m_fashionPreviewDialog = null;
        }

        if (m_fuseStoneDialog != null)
        {
            m_fuseStoneDialog.Destroy();
            m_fuseStoneDialog = null;
        }

        if (m_fashionTipsDialog != null)
        {
            m_fashionTipsDialog.Destroy();
            m_fashionTipsDialog = null;
        }
    }
    #endregion

    /// <summary>
    /// 设置显示法贝切换按钮的名字
    /// </summary>
    /// <param name="text"></param>
    public void SetShowFashionToggleText(string text)
    {
        // Main-panel forwarders are safe to call before any ShowSubSys, since m_mainPanel is
        // created in the constructor.
        m_mainPanel.SetShowFashionToggleText(text);
    }

    public void SetShowDisplayColorButton(bool bo)
    {
        m_mainPanel.SetShowDisplayColorButton(bo);   
    }

    /// <summary>
    /// 设置展示属性面板标题
    /// </summary>
    /// <param name="title"></param>
    public void SetPropertyTitle(string title)
    {
        m_mainPanel.SetPropertyTitle(title);
    }

    public void RefreshFashionProperty(List<AllFashionPropertyData> datas, List<FashionEffectData> effectDatas)
    {
        m_mainPanel.RefreshFashionProperty(datas, effectDatas);
    }

    public void SetPlayerName(string name)
    {
        m_mainPanel.SetPlayerName(name);
    }

    public void SetShowFashion(bool show)
    {
        m_mainPanel.SetShowFashion(show);
    }

    public void RefreshEquipFashions(List<FashionItemData> datas, List<int> lockLevel)
    {
        m_mainPanel.RefreshEquipFashions(datas, lockLevel);
    }

    public void SetShowFashionToggle(bool value)
    {
        m_mainPanel.SetShowFashionToggle(value);
    }

    public void SetEquipFashionLockLevel(List<int> level)
    {
        // Passes the list to the main panel's SetLockText.
        m_mainPanel.SetLockText(level);
    }

    public void ShowEquipItemTips(List<bool> tips)
    {
        m_mainPanel.ShowEquipItemTips(tips);
    }


    public void ShowBagPanelEquipBtn(bool show)
    {
        // Dereferences m_bagPanel, which exists only after ShowSubSys(FashionSubSys.Bag).
        m_bagPanel.ShowEquipFashion(show);
    }

    public void RefreshBagFashionInfo(FashionItemData data)
    {
        m_bagPanel.RefreshFashionInfo(data);
    }

    public void RefreshBagFashions(List<FashionItemData> datas)
    {
        m_bagPanel.RefreshBagFashions(datas);
    }

    public void SetCurSelectBagFashion(int select)
    {
        m_bagPanel.SetCurSelect(select);
    }

    public void RefreshShopPanel(string playerName, List<FashionItemData> datas, PlayerFashionType type)
    {
        // Needs ShowSubSys(FashionSubSys.Shop) to have created m_shopPanel.
        m_shopPanel.Refresh(playerName, datas, type);
    }


    public void ShowFuseTips(bool show)
    {
        // The fuse forwarders need ShowSubSys(FashionSubSys.Fuse) to have created m_fusePanel.
        m_fusePanel.ShowTips(show);
    }

    /// <summary>
    /// 播放古宝熔炼, 材料加载到上面的动画
    /// </summary>
    public void PlayFuseTween()
    {
        m_fusePanel.PlayTween();
    }

    public void RefreshFuseFashionInfo(FashionItemData data)
    {
        m_fusePanel.RefreshFashionInfo(data);
    }

    public void RefreshAddFuseFashions(List<FashionItemData> addDatas, PlayerFashionType type, int quality)
    {
        m_fusePanel.RefreshAddFuseFashions(addDatas, type, quality);
    }

    public void RefreshFuseFashion(FashionEquipType type, FashionItemData fuseData)
    {
        m_fusePanel.RefreshFuseFashion(type, fuseData);
    }

    public void RefreshFuseFashionList(List<FashionItemData> datas)
    {
        m_fusePanel.RefreshFashionList(datas);
    }

    public void RefreshSelectFuseFashions(List<int> selectList)
    {
        m_fusePanel.RefreshSelectFashions(selectList);
    }

    public void SetCurSelectFuseFashion(int select)
    {
        m_fusePanel.SetCurSelect(select);
    }

    public void SetSelectFuseQuality(int quality)
    {
        m_fusePanel.SetSelectQuality(quality);
    }

    public void PlayFuseParticle()
    {
        m_fusePanel.PlayFuseParticle();

    }


    public void RefreshUpgradeFashionInfo(FashionItemData data, bool showValueChange)
    {
        // The upgrade forwarders need ShowSubSys(FashionSubSys.Upgrade) to have created
        // m_upgradePanel.
        m_upgradePanel.RefreshFashionInfo(data, showValueChange);
    }

    public void SetUpgradeCost(FashionUpgradeType type, int money, int itemCount, int own, int itemId)
    {
        // money is an int here and is widened to the double that FashionUpgradeCostPanel.Refresh
        // takes.
        m_upgradePanel.SetUpgradeCost(type, money, itemCount, own, itemId);
    }

    public void SetUpgradeType(FashionUpgradeType type)
    {
        m_upgradePanel.SetUpgradeType(type);
    }

    public void SetStrengthCostType(GameClient.EBuyType type)
    {
        m_upgradePanel.SetStrengthCostType(type);
    }

    public void RefreshLockProperty(List<int> lockList)
    {
        m_upgradePanel.RefreshLockProperty(lockList);
    }

    public void RefreshLockEffect(List<int> lockList)
    {
        m_upgradePanel.RefreshLockEffect(lockList);
    }

    public void PlayUpgradeParticle()
    {
        m_upgradePanel.PlayUpgradeParticle();
    }

    public void PlayUpgradePropertyParticle()
    {
        m_upgradePanel.PlayPropertyParticle();
    }

    public void ShowUpgradeToggle(List<FashionUpgradeType> types)
    {
        m_upgradePanel.ShowUpgradeToggle(types);
    }


    public void RefreshEquipFashionDialog(FashionItemData data)
    {
        // The first call builds the dialog; later calls reuse it. Each call shows it before
        // filling it in.
        if (m_equipFashionDialog == null)
        {
            var go = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/EquipFashionDialog", m_root);
            m_equipFashionDialog = new EquipFashionDialog(go, m_callback);
        }

        m_equipFashionDialog.Show(true);
        m_equipFashionDialog.Refresh(data);

    }


    public void RefreshFashionShopDialog(FashionItemData data, GameClient.EBuyType type)
    {
        if (m_fashionShopDialog == null)
        {
            var go = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/FashionShopDialog", m_root);
            m_fashionShopDialog = new FashionShopDialog(go, m_callback);
        }

        m_fashionShopDialog.Show(true);
        m_fashionShopDialog.Refresh(data);
        // The cost type is applied after Refresh on every call, not only when the dialog is
        // created.
        m_fashionShopDialog.SetCostType(type);
    }


    public void ShowFashionShopDialog(bool show)
    {
        // Does nothing until RefreshFashionShopDialog has created the dialog.
        if (m_fashionShopDialog != null)
        {
            m_fashionShopDialog.Show(show);
        }
    }

    public void ShowEquipFashionDialog(bool show)
    {
        if (m_equipFashionDialog != null)
        {
            m_equipFashionDialog.Show(false);
        }
    }

    public void RefreshFuseStoneDialog(List<FashionStoneData> items, int select)
    {
        if (m_fuseStoneDialog == null)
        {
            var go = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/FuseStoneDialog", m_root);
            m_fuseStoneDialog = new FashionFuseStoneDialog(go, m_callback);
        }

        m_fuseStoneDialog.Show(true);
        // select is passed along unchanged with the stone list.
        m_fuseStoneDialog.Refresh(items, select);
    }


    public void RefreshPreviewDialog(FashionItemData data)
    {
        if (m_fashionPreviewDialog == null)
        {
            var go = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/FashionPreviewDialog", m_root);
            m_fashionPreviewDialog = new FashionPreviewDialog(go, m_callback);
        }

        m_fashionPreviewDialog.Show(true);
        m_fashionPreviewDialog.Refresh(data);
    }


    public void RefreshTipsDialog(string text)
    {
        if (m_fashionTipsDialog == null)
        {
            var go = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/FashionTipsDialog", m_root);
            // The only dialog built without the callback.
            m_fashionTipsDialog = new FashionTipsDialog(go);
        }

        m_fashionTipsDialog.Show(true);
        m_fashionTipsDialog.Refresh(text);
    }
    

}
