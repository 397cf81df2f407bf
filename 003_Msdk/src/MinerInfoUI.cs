/*
 * Fills and drives the popup that shows another miner before a plunder or revenge fight. The
 * constructor caches the labels, the VIP digit sprites and one MinerFllowerInfoItem per EnemyList
 * child. SetMinerInfo then shows the panel and writes the player details, power and reward count
 * as per-digit sprites, the fight button state and the squad slots. The target id and revenge flag
 * it stores are what OnFightBtn passes to IMineSystem.OnRobPlayer, and closing resets the flag and
 * notifies the callback.
 */
using System.Collections.Generic;
using UnityEngine;
using Cross;

public class MinerInfoUI
{
    GameObject gameObject;
    UISprite Sprite_Icon;
    UITexture Texture_Icon;
    UILabel Label_PlayerLevel;
    UILabel Label_PlayerName;
    UILabel Label_Sociaty;
    UISprite[] m_vipInfo;
    UILabel Label_FightCostValue;
    UILabel Label_FightNumValue;
    UILabel Label_RewardCount;
    GameObject PlunderItemGroup;
    List<MinerFllowerInfoItem> m_memberList;
    public bool enterFromRevange = false;
    long m_playerID;
    UISprite m_fightBtn;
    IMineSystem m_callBack;

    public MinerInfoUI(GameObject parent, IMineSystem callBack)
    {
        m_callBack = callBack;
        gameObject = TGCommonFunc.GetGameObjectByName(parent, "MinerInfoUI");

        Sprite_Icon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Icon");
        Texture_Icon = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Icon");
        Label_PlayerLevel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_PlayerLevel");
        Label_PlayerName = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_PlayerName");
		Label_FightCostValue = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_FightCostValue");
		Label_FightNumValue = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_FightNumValue");
        Label_RewardCount = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_RewardCount");
        Label_Sociaty = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Sociaty");

        GameObject obj = TGCommonFunc.GetGameObjectByName(gameObject, "VipInfo");
        // Holds one sprite per child of VipInfo, and each shows one digit of the VIP level.
        m_vipInfo = new UISprite[obj.transform.childCount];
        for (int idx = 0; idx < obj.transform.childCount; ++idx)
        {
            m_vipInfo[idx] = obj.transform.GetChild(idx).GetComponent<UISprite>();
        }
        PlunderItemGroup = TGCommonFunc.GetGameObjectByName(gameObject, "PlunderItemGroup");
        m_memberList = new List<MinerFllowerInfoItem>();
        GameObject objMemberList = TGCommonFunc.GetGameObjectByName(gameObject, "EnemyList");
        for (int idx = 0; idx < objMemberList.transform.childCount; ++idx)
        {
            m_memberList.Add(new MinerFllowerInfoItem(objMemberList.transform.GetChild(idx).gameObject));
            // Each slot's root object is the click target, and ShowCardTips finds the slot by
            // comparing the clicked object against it.
            TGCommonFunc.AddBtnMsg(objMemberList.transform.GetChild(idx).gameObject, ShowCardTips);
        }

        GameObject Button_Fight = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Fight");
        TGCommonFunc.AddBtnMsg(Button_Fight, OnFightBtn);
        m_fightBtn = Button_Fight.GetComponent<UISprite>();

        GameObject Sprite_CloseBg = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_CloseBg");
        TGCommonFunc.AddBtnMsg(Sprite_CloseBg, OnCloseBtn);
    }


    void ShowCardTips(GameObject btn)
    {
        for (int i = 0; i < m_memberList.Count; ++i)
        {
            if (btn == m_memberList[i].GetBoxGo())
            {
                // The tip uses the clicked head's card data, the miner id stored by the last
                // SetMinerInfo and the MINE_ENEMY data type.
                PublicDialogSys.GetInstance().ShowLineupCardTips(m_memberList[i].GetHeadUI().BoxData, m_playerID, SealSiege.BoxData.ProtoDataType.MINE_ENEMY);
            }
        }
    }

    public void SetMinerInfo(PlayerMineInfoData data, bool _enterFromRevange)
    {
        enterFromRevange = _enterFromRevange;
        int playerPower = data.m_playerPower;
        List<EnemySquadMemberData> arrMemDatas = new List<EnemySquadMemberData>();
        for (int i = 0; i < data.m_displayInfoList.Count; i++)
        {
            EnemySquadMemberData member = new EnemySquadMemberData(data.m_displayInfoList[i], false, false);
            arrMemDatas.Add(member);
        }

        gameObject.SetActive(true);
        m_playerID = data.m_dbPlayerID;

        Sprite_Icon.spriteName = string.Empty;
        Texture_Icon.mainTexture = null;
        Texture_Icon.material = PubMethod.GetPlayerIconMaterialById(data.headIconId);
        Label_PlayerLevel.text = data.m_playerLv.ToString();
        Label_PlayerName.text = data.m_playerName;
        Label_FightCostValue.text = data.challangeCost.ToString();
        // Power is drawn digit by digit into children named num0, num1 and so on. A power of 1234
        // with six children sets fight_1 to fight_4 on num0 to num3 and plain fight_ on num4 and
        // num5. Digits beyond the child count are not drawn.
        char[] arrFightNum = playerPower.ToString().ToCharArray();
        for (int i = 0; i < Label_FightNumValue.transform.childCount; i++)
        {
            UISprite sprite = Label_FightNumValue.transform.FindChild("num" + i).gameObject.GetComponent<UISprite>();
            if (i < arrFightNum.Length)
            {
                sprite.spriteName = "fight_" + arrFightNum[i];
            }
            else
            {
                sprite.spriteName = "fight_";
            }
        }
        Label_Sociaty.text = data.faminlyName;

            // When m_canFight is false, the click and scale components are turned off and the
            // sprite and label gradient switch to their disabled look.
            m_fightBtn.gameObject.GetComponent<UIButton>().enabled = data.m_canFight;
            m_fightBtn.gameObject.GetComponent<UIButtonScale>().enabled = data.m_canFight;
            m_fightBtn.spriteName = data.m_canFight ? "button1" : "button2_0";
            UILabel lbl = m_fightBtn.gameObject.GetComponentInChildren<UILabel>();
            lbl.gradientTop = data.m_canFight ? new Color32(139, 70, 27, 255) : new Color32(178, 183, 190, 255);
            lbl.gradientBottom = data.m_canFight ? new Color32(105, 15, 11, 255) : new Color32(86, 97, 112, 255);

        // Each VIP digit gets its own sprite, and unused sprites are hidden. VIP 12 shows vip_1
        // and vip_2.
        char[] arrFightVip = data.m_vipLevel.ToString().ToCharArray();
        for (int i = 0; i < m_vipInfo.Length; i++)
        {
            m_vipInfo[i].gameObject.SetActive(i < arrFightVip.Length);
            if (i < arrFightVip.Length)
            {
                m_vipInfo[i].spriteName = "vip_" + arrFightVip[i].ToString();
            }
        }

        // Clears earlier reward icons before one new icon is instantiated at half scale.
        for (int i = 0; i < PlunderItemGroup.transform.childCount; i++)
        {
            Object.Destroy(PlunderItemGroup.transform.GetChild(i).gameObject);
        }
        GameObject itemIcon = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", PlunderItemGroup);
        itemIcon.transform.localPosition = new Vector3(0, 0, 0);
        itemIcon.transform.localScale = new Vector3(.5f, .5f, .5f);
        ItemNormalUI _normUI = new ItemNormalUI(itemIcon);
        GameClient.PlayerReward playerReward = GameClient.getMiningReward((int)data.mineralType);
        // If no reward is configured for the mineral type, the method stops here. The reward
        // digits, squad slots and fight label then keep what the previous call set.
        if (null == playerReward)
        {
            return;
        }
        // Replaces the configured count with the amount returned for the local client robbing this
        // player.
        playerReward.reward_count_ = ClientImport.getMineRobResNum(GameClient.game_client_.local_client_id_, data.m_dbPlayerID);
        ItemNormalData _normData = PubMethod.GetItemNormalData(playerReward);
        _normUI.Show(_normData);
        _normUI.nameAndCountShow = false;

        arrFightNum = playerReward.reward_count_.ToString().ToCharArray();
        // Uses the same digit scheme as power with the integral_ prefix, and empties unused digit
        // sprites.
        for (int i = 0; i < Label_RewardCount.transform.childCount; i++)
        {
            UISprite sprite = Label_RewardCount.transform.FindChild("num" + i).gameObject.GetComponent<UISprite>();
            if (i < arrFightNum.Length)
            {
                sprite.spriteName = "integral_" + arrFightNum[i];
            }
            else
            {
                sprite.spriteName = string.Empty;
            }
        }

        // Slot i gets the i-th display member or null, and null hides the slot. Members beyond the
        // slot count are not shown.
        for (int memIdx = 0; memIdx < m_memberList.Count; ++memIdx)
        {
            EnemySquadMemberData data1 = null;
            if (memIdx < arrMemDatas.Count)
            {
                data1 = arrMemDatas[memIdx];
            }
            m_memberList[memIdx].SetMemberInfo(data1);
        }

        // The button reads revenge or plunder depending on how the panel was opened.
        m_fightBtn.GetComponentInChildren<UILabel>().text = enterFromRevange ? "复仇" : "掠夺";
    }

    public bool show
    {
        set { gameObject.SetActive(value); }
        get { return gameObject.activeSelf; }
    }

    void OnFightBtn(GameObject go)
    {
        m_callBack.OnRobPlayer(m_playerID, enterFromRevange);
    }


    void OnCloseBtn(GameObject go)
    {
        show = false;
        // Resets the revenge flag before telling the callback that the panel closed.
        enterFromRevange = false;
        m_callBack.OnCloseMinerInfoUi();
    }
}
