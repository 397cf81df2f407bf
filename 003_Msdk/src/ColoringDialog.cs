/*
 * Runs a character dye screen, keyed per body part by the int value of EColorStyleType. It
 * previews choices on a PlayerSysCharacter, adds up the dye items they need, and sends the chosen
 * colors as a text command. The expected order is GetInstance, then Enter, which builds the UI,
 * registers for events and reads the cost settings. Next comes Show(true), which loads the worn
 * fashion and resets state, then the IColoringCallback clicks from ColoringDialogUI. Server
 * replies arrive through HandleMessage, and Exit tears everything down. Plan 0 means a custom free
 * color; any other plan picks a configured style whose color overrides the stored custom color.
 */
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

public class ColoringDialog : IEventHandler, IColoringCallback
{
    #region External
    /// <summary>
    /// All dictionaries are keyed by (int)EColorStyleType, except m_costItemDic, which is keyed by
    /// item id.
    /// </summary>
    public ColoringDialog()
    {
        m_curPlan = new Dictionary<int, int>();
        m_curColor = new Dictionary<int, int>();
        m_coloringTypes = new Dictionary<int, ColoringType>();
        m_costItemDic = new Dictionary<int, ColoringCostData>();
        m_planCount = new Dictionary<int, int>();
    }

    /// <summary>
    /// Creates the instance on the first call and returns that same object afterwards; Exit clears
    /// its state but keeps the instance.
    /// </summary>
    public static ColoringDialog GetInstance()
    {
        if (m_dialogInstance == null)
        {
            m_dialogInstance = new ColoringDialog();
        }
        return m_dialogInstance;
    }

    /// <summary>
    /// The character is replaced on every call, but the dialog object is built only when none
    /// exists, which means the first time or after Exit destroyed it.
    /// </summary>
    public void Enter(GameObject parent, PlayerSysCharacter playerSysCharacter)
    {
        m_character = playerSysCharacter;
        if (m_dialog == null && parent != null)
        {
            m_dialog = PubMethod.GetInstanceGObyPath("ColoringSys/ColoringSys", parent);
            m_dialogUi = new ColoringDialogUI(m_dialog, this);
        }
        m_proId = EldaRaCore.GetIntance().player_.player_pro_id_;
        // Registration lets HandleMessage receive server replies and alert-window results until
        // Exit unregisters this handler.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new[] { EventMainType.FromServer, EventMainType.CommonAlertWinEvent });
        // These cost settings are read again on every Enter, so changes to the global variables
        // take effect the next time the screen opens.
        m_freeColorItemId = (int)EldaRaCore.GetIntance().getGlobalVar("GV_CustomColorCostItem");
        m_freeColorItemCount = (int)EldaRaCore.GetIntance().getGlobalVar("GV_CustomColorCostcount");
        m_freeColorItemPrice = (int)EldaRaCore.GetIntance().getGlobalVar("GV_BuyCustomColorItemOfMoney");
        m_costPara = (float)EldaRaCore.GetIntance().getGlobalVar("GV_CustomColorOfPer");
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    public void Exit()
    {
        if (m_fashionData != null)
        {
            LobbyPlayerBase playerBase = CommonBuildingsMgr.getInstance().getMyPlayer();
            if (playerBase != null)
            {
                // Writes the fashion record's plan ids and custom colors onto the lobby player
                // before the record reference is dropped.
                playerBase.SetColor((byte)m_fashionData.hair_plant_id_, m_fashionData.custom_hair_color_, (byte)m_fashionData.body_plant_id_, m_fashionData.custom_body_color_);
            }
            m_fashionData = null;
        }
        if (m_character != null)
        {
            m_character.Destroy();
            m_character = null;
        }
        if (m_dialog != null)
        {
            Object.Destroy(m_dialog);
            m_dialog = null;
        }
        m_dialogUi = null;
        // m_planCount is not cleared here; Show rebuilds it each time.
        m_curPlan.Clear();
        m_curColor.Clear();
        m_coloringTypes.Clear();
        m_costItemDic.Clear();
        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
    }

    /// <summary>
    /// 刷新染色界面
    /// </summary>
    private void RefreshUi()
    {
        // A ColoringType.Null state refreshes nothing.
        if (m_curState == ColoringType.PlanColor)
        {
            RefreshPlanColorPanel();
        }
        else if (m_curState == ColoringType.FreeColor)
        {
            RefreshFreeColorPanel();
        }
    }
    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="show">是否显示</param>
    public void Show(bool show)
    {
        m_dialogUi.Show(show);
        if (show)
        {
            int fashionId = EldaRaCore.GetIntance().player_.player_fashion_id_;
            // If the worn fashion is not found, the panel is still shown but none of the state
            // below is reset.
            m_fashionData = EldaRaCore.GetIntance().Fashion_bag_.getPlayerFashion(fashionId);
            if (m_fashionData != null)
            {
                m_planCount.Clear();
                // Walks every EColorStyleType from EST_Hair up to EST_Body. It stores how many
                // plans each part has for this fashion and profession, which ColorPlanChange uses
                // as its wrap-around modulus.
                for (EColorStyleType type = EColorStyleType.EST_Hair; type <= EColorStyleType.EST_Body; type++)
                {
                    int count = EldaRaCore.GetIntance().getColorStyleDataNumOnProf(m_fashionData.guid_, (int)type, m_proId);
                    m_planCount.Add((int)type, count);
                }
                ResetPlayerColorData();
                m_curState = ColoringType.PlanColor;
                m_dialogUi.ShowSubPanel(m_curState);
                RefreshUi();
            }
        }
    }
    #endregion

    #region IEventHandler
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = (FromServerData)evt.Para;
            // Coloring succeeded: the screen reloads the part data from m_fashionData, which drops
            // the pending changes, and the event is marked handled.
            if (serverData.m_cmd == "HandleSetFashionColorCmd")
            {
                ResetPlayerColorData();
                RefreshUi();
                PublicDialogSys.GetInstance().ShowFlashDialog("染色成功!");
                PubMethod.PlaySound(AudioType.UI_Coloring);
                return true;
            }
            // A purchase success only refreshes the cost display. It falls through to return
            // false, so the event is not marked handled.
            if (serverData.m_cmd == "HandleBuyCustomColorSuccessCmd")
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("购买成功");
                RefreshUi();
            }
        }
        else if (evt.EvtType == EventMainType.CommonAlertWinEvent)
        {
            // The first parameter of the alert event is a bool; true closes the screen. Every
            // alert event is reported as handled, whatever its value.
            bool close = (bool)((List<object>)evt.Para)[0];
            if (close)
            {
                Exit();
            }
            return true;
        }
        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return true;
    }
    #endregion

    #region IColoringCallback
    public void Close()
    {
        Exit();
    }

    /// <summary>
    /// Charges money only for the shortfall of each needed item. Example: Num 5, owned 2, Price 10
    /// and m_costPara 1.5 give floor(3 × 10 × 1.5) = 45. m_costItemDic comes from the last
    /// RefreshPlanColorPanel, so it covers only the parts that were changed.
    /// </summary>
    public void ClickColoring()
    {
        int cost = 0;
        foreach (var data in m_costItemDic)
        {
            int own = EldaRaCore.GetIntance().item_bag_.getItemCount((ushort)data.Key);
            ColoringCostData item = data.Value;
            if (item.Num > own)
            {
                cost += Mathf.FloorToInt((item.Num - own) * item.Price * m_costPara);
            }
        }
        if (cost > 0)
        {
            CostMoneyDialog.GetInstance().Refresh(CostMoneyType.Coloring, cost, () =>
            {//点了自动扣除钻石
                GameClient.SUserPlayer player = EldaRaCore.GetIntance().player_;
                if (player != null)
                {
                    // Money is checked again when the player confirms. Passing 1 marks the
                    // coloring as paid with money for the missing items.
                    if (player.money_ >= cost)
                    {
                        StartColoring(1);
                    }
                    else
                    {
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                    }
                }
                
            });
        }
        else
        {
            StartColoring(0);
        }
    }

    public void ClickRevert()
    {
        ResetPlayerColor();
    }

    public void ClickBack()
    {
        m_curState = ColoringType.PlanColor;
        m_dialogUi.ShowSubPanel(m_curState);
        // Leaves free coloring without saving. It reapplies the stored plan and color to undo
        // previews made by FreeColorChange.
        foreach (var curPlan in m_curPlan)
        {
            SetPlayerColor((EColorStyleType)curPlan.Key, curPlan.Value, m_curColor[curPlan.Key]);
        }
    }

    public void ClickSaveFreeColor()
    {
        m_curState = ColoringType.PlanColor;
        // Plan 0 marks this part as free-colored. The color is packed from 0–255 channels, so 0.5
        // becomes (int)127.5 = 127.
        m_curPlan[(int)m_curType] = 0;
        m_curColor[(int)m_curType] = EldaRaCore.GetIntance().serialRGB((int)(m_color.r * 255), (int)(m_color.g * 255), (int)(m_color.b * 255));
        // Any state other than Null counts as a pending change, so this part now adds to the cost
        // and is included by StartColoring.
        m_coloringTypes[(int)m_curType] = ColoringType.FreeColor;
        m_dialogUi.ShowSubPanel(m_curState);
        RefreshUi();
    }

    public void ClickFreeColoring(EColorStyleType type)
    {
        m_curType = type;
        m_curState = ColoringType.FreeColor;
        m_dialogUi.ShowSubPanel(m_curState);
        // Going through RefreshUi in the FreeColor state resets both color pickers.
        RefreshUi();
    }

    public void FreeColorChange(Color color, float alpha)
    {
        // Multiplying a Color by a float scales every channel, so alpha darkens the RGB. Example:
        // (1, 0.5, 0) with alpha 0.5 gives (0.5, 0.25, 0). This is only a preview until
        // ClickSaveFreeColor stores it.
        m_color = color * alpha;
        m_character.SetPartColor(m_curType, m_color, m_fashionData.guid_, m_proId);
        m_dialogUi.RefreshFreeColor(m_color);
    }

    public void ColorPlanChange(EColorStyleType type, int add)
    {
        // Both part keys exist once ResetPlayerColorData has run; before that, arrow clicks change
        // nothing.
        if (m_coloringTypes.ContainsKey((int)type))
        {
            if (m_curPlan[(int)type] == 0)
            {
                m_curPlan[(int)type] = 1; //如果此时方案为0，则设置为1
            }
            else
            {
                // Keeps plans within 1..count. With count 3, plan 3 + 1 gives 4 % 3 = 1, and plan
                // 1 − 1 gives 0, which becomes 3. Plan 0 cannot be reached from the arrows.
                m_curPlan[(int)type] = (m_curPlan[(int)type] + add) % m_planCount[(int)type];
                if (m_curPlan[(int)type] == 0)
                {
                    m_curPlan[(int)type] = m_planCount[(int)type];
                }
            }
            SetPlayerColor(type, m_curPlan[(int)type], m_curColor[(int)type]);
            if (type == EColorStyleType.EST_Body)
            {
                // Returning to the plan that is already saved marks the part as unchanged, so it
                // is left out of the cost and out of the command.
                m_coloringTypes[(int)type] = m_curPlan[(int)type] == m_fashionData.body_plant_id_ ? ColoringType.Null : ColoringType.PlanColor;
            }
            else if (type == EColorStyleType.EST_Hair)
            {
                m_coloringTypes[(int)type] = m_curPlan[(int)type] == m_fashionData.hair_plant_id_ ? ColoringType.Null : ColoringType.PlanColor;
            }
            RefreshUi();
        }
        // The guide step advances on every arrow click, whether or not a plan changed.
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    public void RotateRole(float x)
    {
        m_character.RotateRoleModel(x);
    }
    #endregion

    #region Inner
    private void RefreshPlanColorPanel()
    {
        List<string> names = new List<string>();
        // Rebuilt from scratch so the costs follow the current plans. ClickColoring reads this
        // dictionary.
        m_costItemDic.Clear();
        // Names are added in the order of m_curPlan, and RefreshPlanName assigns them to labels by
        // position.
        foreach (var curPlan in m_curPlan)
        {
            int costItemId = 0, costCount = 0, money = 0;
            if (curPlan.Value == 0)
            {
                names.Add("自由染色");
                costItemId = m_freeColorItemId;
                costCount = m_freeColorItemCount;
                money = m_freeColorItemPrice;
            }
            else
            {
                // When the style lookup returns null, no name is added and the item id, count and
                // money stay 0.
                SColorStyleData data = EldaRaCore.GetIntance().getColorStyleData(m_fashionData.guid_, curPlan.Key, curPlan.Value);
                if (data != null)
                {
                    names.Add(data.name_);
                    costItemId = data.cost_item_id_;
                    costCount = data.cost_item_cout_;
                    money = data.money_;
                }
            }
            if (m_coloringTypes.ContainsKey(curPlan.Key))
            {
                if (m_coloringTypes[curPlan.Key] != ColoringType.Null)
                {
                    // Parts that need the same item add their counts into one entry. Example: hair
                    // and body both free-colored with a count of 2 give Num 4. The price is taken
                    // from the first part that adds the item.
                    if (!m_costItemDic.ContainsKey(costItemId))
                    {
                        m_costItemDic.Add(costItemId, new ColoringCostData() { Price = money });
                    }
                    m_costItemDic[costItemId].Num += costCount;
                }
            }
        }
        m_dialogUi.RefreshPlanName(names);
        List<ColoringItemData> datas = new List<ColoringItemData>();
        foreach (var data in m_costItemDic)
        {
            GameClient.ItemData item = EldaRaCore.GetIntance().getItemData((ushort)data.Key);
            if (item != null)
            {
                // Cost is the raw required count; ColoringItem applies any time-limited discount
                // only to the label it shows.
                var itemData = new ColoringItemData() { Name = item.itemName_, Atlas = item.itemAtlas_, Icon = item.itemIcon_, Quality = item.sitem_data_.quality_level_, Cost = m_costItemDic[data.Key].Num, Own = EldaRaCore.GetIntance().item_bag_.getItemCount((ushort)data.Key) };
                datas.Add(itemData);
            }
        }
        m_dialogUi.RefreshColoringItem(datas);
    }

    private void RefreshFreeColorPanel()
    {
        m_dialogUi.ResetFreeColor();
    }

    /// <summary>
    /// Reloads the saved fashion colors, applies them to the preview model and redraws the panel,
    /// dropping every unsaved choice.
    /// </summary>
    private void ResetPlayerColor()
    {
        ResetPlayerColorData();
        foreach (var curPlan in m_curPlan)
        {
            SetPlayerColor((EColorStyleType)curPlan.Key, curPlan.Value, m_curColor[curPlan.Key]);
        }
        RefreshUi();
    }

    /// <summary>
    /// Needs m_fashionData to be set. It copies the saved plan and custom color for hair and body,
    /// and marks both parts as unchanged.
    /// </summary>
    private void ResetPlayerColorData()
    {
        m_curPlan[(int)EColorStyleType.EST_Hair] = (int)m_fashionData.hair_plant_id_;
        m_curPlan[(int)EColorStyleType.EST_Body] = (int)m_fashionData.body_plant_id_;
        m_curColor[(int)EColorStyleType.EST_Hair] = m_fashionData.custom_hair_color_;
        m_curColor[(int)EColorStyleType.EST_Body] = m_fashionData.custom_body_color_;
        foreach (var curPlan in m_curPlan)
        {
            m_coloringTypes[curPlan.Key] = ColoringType.Null;
        }
    }

    private void SetPlayerColor(EColorStyleType type, int plan, int color)
    {
        // For a nonzero plan whose style data exists, the style's profession-specific color
        // replaces the packed color passed in. Plan 0 or a missing style uses the packed color as
        // given.
        if (plan != 0)
        {
            SColorStyleData data = EldaRaCore.GetIntance().getColorStyleData(m_fashionData.guid_, (int)type, plan);
            if (data != null)
            {
                color = data.getFashionColor(m_proId);
            }
        }
        int r = 0, g = 0, b = 0;
        EldaRaCore.GetIntance().unserialRGB(color, ref r, ref g, ref b);
        // Unpacked 0–255 channels are divided by 255 to give the 0–1 range that Color expects.
        m_character.SetPartColor(type, new Color(r / 255f, g / 255f, b / 255f), m_fashionData.guid_, m_proId);
    }

    private void StartColoring(int costMoneyPara)
    {
        // Chooses a body-only, hair-only or combined command from the parts that changed. When
        // neither part changed, nothing is sent.
        if (m_coloringTypes[(int)EColorStyleType.EST_Hair] == ColoringType.Null && m_coloringTypes[(int)EColorStyleType.EST_Body] != ColoringType.Null)
        {
            EldaRaCore.HandleGMCmd(string.Format("setFashionBodyColor {0} {1} {2} {3}",
                                                m_fashionData.id_.ToString(),
                                                m_curPlan[(int)EColorStyleType.EST_Body].ToString(),
                                                m_curColor[(int)EColorStyleType.EST_Body].ToString(),
                                                costMoneyPara.ToString()));
        }
        else if (m_coloringTypes[(int)EColorStyleType.EST_Hair] != ColoringType.Null && m_coloringTypes[(int)EColorStyleType.EST_Body] == ColoringType.Null)
        {
            EldaRaCore.HandleGMCmd(string.Format("setFashionHairColor {0} {1} {2} {3}",
                                                m_fashionData.id_.ToString(),
                                                m_curPlan[(int)EColorStyleType.EST_Hair].ToString(),
                                                m_curColor[(int)EColorStyleType.EST_Hair].ToString(),
                                                costMoneyPara.ToString()));
        }
        else if (m_coloringTypes[(int)EColorStyleType.EST_Hair] != ColoringType.Null && m_coloringTypes[(int)EColorStyleType.EST_Body] != ColoringType.Null)
        {
            EldaRaCore.HandleGMCmd(string.Format("setFashionAllColor {0} {1} {2} {3} {4} {5}",
                                                m_fashionData.id_.ToString(),
                                                m_curPlan[(int)EColorStyleType.EST_Hair].ToString(),
                                                m_curColor[(int)EColorStyleType.EST_Hair].ToString(),
                                                m_curPlan[(int)EColorStyleType.EST_Body].ToString(),
                                                m_curColor[(int)EColorStyleType.EST_Body].ToString(),
                                                costMoneyPara.ToString()));
        }
    }

    /// <summary>
    /// Opens a purchase dialog for the free-color dye, capped at 99. It fills in icon, name, owned
    /// count and quality when the item data exists.
    /// </summary>
    private void ShowBuyItemDialog(int need)
    {
        ItemData data = EldaRaCore.GetIntance().getItemData((ushort)m_freeColorItemId);
        BuyItemDialogUI.ItemData itemData = new BuyItemDialogUI.ItemData();
        itemData.Count = need;
        itemData.MaxCount = 99;
        itemData.Price = m_freeColorItemPrice;
        if (data != null)
        {
            itemData.ItemIcon = data.itemIcon_;
            itemData.ItemName = data.itemName_;
            GameItemBag itemBag = EldaRaCore.GetIntance().item_bag_;
            if (itemBag != null)
            {
                itemData.OwnCount = itemBag.getItemCount((ushort)m_freeColorItemId);
            }
            if (data.sitem_data_ != null)
            {
                itemData.QualityBgName = PubMethod.GetQualityBGName(data.sitem_data_.quality_level_);
            }
            itemData.UseAtlas = PubMethod.GetAtlasByAtlasName(data.itemAtlas_, false);
            if (data.sitem_data_ != null)
            {
                itemData.Quality = data.sitem_data_.quality_level_;
            }
        }
        PublicDialogSys.GetInstance().ShowBuyItemDialog(itemData, (type, para) =>
        {//点了Dialog（自动扣除）
            if (type == DialogEventType.CenterBtn)
            {
                if (para != null)
                {
                    int count = (int)para;
                    GameClient.SUserPlayer player = EldaRaCore.GetIntance().player_;
                    // Money is checked against price × chosen count before the buy command is
                    // sent. The success reply is handled in HandleMessage.
                    if (player != null && player.money_ >= m_freeColorItemPrice * count)
                    {
                        EldaRaCore.HandleGMCmd(string.Format("buy_custom_color_item {0} {1}", count.ToString(), m_freeColorItemId.ToString()));
                    }
                    else
                    {//钻石不够
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                    }
                }
            }
        });
    }
    #endregion

    #region Fields
    private static ColoringDialog m_dialogInstance;
    private GameObject m_dialog;
    private ColoringDialogUI m_dialogUi;

    private PlayerSysCharacter m_character;              //角色
    private EColorStyleType m_curType = EColorStyleType.EST_Hair;   //当前颜色类型
    private ColoringType m_curState;                     //当前着色状态
    private PlayerFashion m_fashionData;         //角色时装数据
    private Color m_color;                    //自由调色颜色

    /// <summary>
    /// Number of plans per part, filled in Show.
    /// </summary>
    private Dictionary<int, int> m_planCount;          //当前色彩方案数目
    /// <summary>
    /// Plan per part; 0 means a free custom color.
    /// </summary>
    private Dictionary<int, int> m_curPlan;            //当前色彩方案
    /// <summary>
    /// Packed RGB per part, used only when the plan is 0 or its style data is missing.
    /// </summary>
    private Dictionary<int, int> m_curColor;           //当前颜色
    /// <summary>
    /// Null means the part matches the saved fashion; PlanColor or FreeColor marks a pending
    /// change.
    /// </summary>
    private Dictionary<int, ColoringType> m_coloringTypes; //各个部位方案类型
    /// <summary>
    /// Total count needed and unit price per dye item id for the pending changes.
    /// </summary>
    private Dictionary<int, ColoringCostData> m_costItemDic;

    private int m_freeColorItemId;                        //自由染色消耗染料
    private int m_freeColorItemCount;                    //自由染色消耗数量
    private int m_freeColorItemPrice;                    //自由染色单价
    private float m_costPara;                            //自由染色消耗价格系数
    private int m_proId; //职业Id
    #endregion
}
