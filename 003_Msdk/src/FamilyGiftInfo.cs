/*
 * One gift entry in the family chamber list, created from a prefab under a parent and filled from
 * a FamilyGiftData row. Its open button routes by toggle type and gift type. Toggle type 2 either
 * handles Fete, Slots and South directly or passes the button type and NPC name to the callback.
 * Other toggle types open the shop, salary or warehouse screens. When the entry is grayed, a click
 * only shows the row's gray tip.
 */
using UnityEngine;
using Family.FamilySysChamber;

public class FamilyGiftInfo
{
    GameObject m_ui;
    GameObject m_openBtn;
    UISprite m_icon;
    UILabel m_name;
    UILabel m_content;
    UILabel m_openLabel;
    public string m_npcName;
    FamilyGiftBtnType m_btnType;

    IFamilySysChamber m_callBack;

    GameObject m_redPoint;
    FamilyGiftType m_giftType;

    UISprite m_btnBg;
    bool    m_grayBg;
    string m_grayTips;

    /// <summary>
    /// The row from the latest SetData; the click handler reads its toggle type, so a click before
    /// SetData fails.
    /// </summary>
    FamilyGiftData data;

    public FamilyGiftInfo(UnityEngine.Object ui, GameObject parent, IFamilySysChamber callBack)
    {
        m_callBack = callBack;
        m_ui = PubMethod.GetInstanceGobyPrefab((GameObject)ui, parent);

        m_openBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Open");
        m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_ui, "Sprite_Icon");
        m_name = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_Name");
        m_content = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_Content");
        m_openLabel = TGCommonFunc.GetComponentByName<UILabel>(m_openBtn, "Label");

        m_redPoint = TGCommonFunc.GetGameObjectByName(m_ui, "Sprite_Point");
        TGCommonFunc.AddBtnMsg(m_openBtn, delegate(GameObject obj)
        {
            // m_grayBg is set by SetData and SetBtnBgActive, so a grayed entry shows a tip instead
            // of acting.
            if (!m_grayBg)
            {

                if (m_callBack != null)
                {
                    // The chamber is exited before any routing, including the branches that return
                    // early.
                    callBack.ExitFamilyChamberSys();

                    if (data.m_toggleType == 2)
                    {
                        if (m_giftType == FamilyGiftType.GodBless || m_giftType == FamilyGiftType.GodRobber)
                        {
                            // For GodBless and GodRobber the NPC name is cleared, so GiftBtnHandle
                            // below receives an empty name.
                            m_npcName = string.Empty;
                        }
                        else if (m_giftType == FamilyGiftType.Fete)
                        {
                            EldaRaCore.HandleGMCmd("familyEnterPray");
                            FamilyFeteSysPredefine.isGetData = false;
                            // Fete, Slots and South return here and never reach GiftBtnHandle.
                            return;
                        }
						else if(m_giftType == FamilyGiftType.Slots)
						{//捕鱼机入口
							ChangeSysPara changeSysPara = new ChangeSysPara(true, ESubSys.ESubSysFishMachine);
							GameEvent myEvt = new GameEvent()
							{
								EvtType = EventMainType.ChangeSys,
								Para = changeSysPara
							};
							EldaRaCore.GetIntance().GetEventMgr().SendEvent(myEvt);
							return;
						}
                        else if (m_giftType == FamilyGiftType.South) //南公会战
                        {
                            // A non-empty result from the open check is shown as a flash message;
                            // nothing else happens in this branch.
                            string change = PubMethod.ChangeSysCheckOpen(new ChangeSysPara(ESubSys.ESubSysFamilySouthWar));
                            if (!string.IsNullOrEmpty(change))
                            {
                                PublicDialogSys.GetInstance().ShowFlashDialog(change);
                            }
                            return;
                        }
                        m_callBack.GiftBtnHandle(m_btnType, m_npcName);
                    }
                    else if (m_giftType == FamilyGiftType.Shop)
                    {
                        FamilyLevelUpData levelUpData = TGLocalDataManager.GetLocalDataMap<FamilyLevelUpDataMap>().GetFamilyLevelUpData(FamilyFuncType.Shop);
                        // The shop opens only when both the family data and the shop level row
                        // exist and the family level is at least the row's limit; otherwise it
                        // shows the required level, and nothing happens if either is missing.
                        if (GameClient.game_client_.family_data_ != null && levelUpData != null)
                        {
                            if (GameClient.game_client_.family_data_.lev_ >= levelUpData.m_limitLevel)
                            {
                                EldaRaCore.HandleGMCmd("enterShop");
                            }
                            else
                            {
                                PublicDialogSys.GetInstance().ShowFlashDialog("军团商店" + levelUpData.m_limitLevel + "级开启");
                            }
                        }
                    }
                    else if (m_giftType == FamilyGiftType.Salary)
                    {
                        FamilySalaryUI.GetInstance().openUI();
                    }
                    else if (m_giftType == FamilyGiftType.Donate)
                    {
                        FamilyWareHouseSys.GetInstance().Enter();
                    }
                }
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(m_grayTips);
            }
        }
        );
        // The red point starts hidden until the list marks it.
        ShowRedPoint(false);
        m_btnBg = TGCommonFunc.GetComponentByName<UISprite>(m_openBtn, "Sprite");
    }


    public FamilyGiftType GiftType
    {
        get
        {
            return m_giftType;
        }
    }
    public void SetData(FamilyGiftData data, bool grayBg = false)
    {
        if (data == null)
        {
            return;
        }
        // The row is kept for the click handler's toggle-type check.
        this.data = data;

        if (m_openBtn != null)
        {
            m_openBtn.SetActive(data.m_showBtn);
        }
        if (m_icon != null)
        {
            m_icon.spriteName = data.m_icon;
        }
        if (m_name != null)
        {
            m_name.text = data.m_name;
        }
        if (m_content != null)
        {
            m_content.text = data.m_content;
        }
        if (m_openLabel != null)
        {
            m_openLabel.text = data.m_btnName;
        }

        
        m_npcName = data.m_npcName;
        m_btnType = data.m_type;
        m_giftType = data.m_giftType;


        // The background is updated before m_grayBg is stored; both set the same flag.
        SetBtnBgActive(grayBg);
        m_grayBg = grayBg;
        m_grayTips = data.m_grayTips;
    }

    /// <summary>
    /// Shows the red point.
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    public void ShowRedPoint(bool active)
    {
        m_redPoint.SetActive(active);
    }

    public void SetBtnBgActive(bool grayBg)
    {
        m_grayBg = grayBg;
        // Gray state swaps the button sprite between two fixed sprite names.
        m_btnBg.spriteName = grayBg ? "button2_0" : "button4";
    }

    /// <summary>
    /// Destory this instance.
    /// </summary>
    public void Destory()
    {
        m_ui = null;
        m_openBtn = null;
        m_icon = null;
        m_name = null;
        m_content = null;
        m_openLabel = null;
        m_redPoint = null;
        m_btnBg = null;
    }

}
