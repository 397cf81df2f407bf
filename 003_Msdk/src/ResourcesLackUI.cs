/*
 * Shows a reusable resource-shortage dialog, built once from a prefab under the UI camera. It
 * fills the dialog from the CommonWindowTipsData table and reports the player's choice through the
 * event manager. showJumpOrTipWindow turns a tip type into a table row and hands off to
 * showFunctionWindow. That method stores tipType, the title, the button captions and myPara, then
 * lays out cloned label and sprite templates inside Con_Comtent. OnBtnClick reads the tipType and
 * myPara left by the last show, may route to another system, destroys the clones and hides the
 * dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using DataTable;
public class ResourcesLackUI
{
    public GameObject gameObject = null;
    UILabel Label_title = null;
    UILabel Label_Left = null;
    UILabel Label_Right = null;
    /// <summary>
    /// Set by showFunctionWindow from the table row and read by OnBtnClick to choose where the
    /// right button leads; a show whose row is missing keeps the previous value.
    /// </summary>
    public ETipWindownType tipType = ETipWindownType.None;
    /// <summary>
    /// Parent of every cloned label and icon; it is recentred after each layout and emptied on
    /// every button click.
    /// </summary>
    public UIWidget Con_Comtent = null;
    /// <summary>
    /// Templates that showFunctionWindow clones once per text segment and once per icon; the
    /// templates themselves are only read.
    /// </summary>
    UILabel LabelExample = null;
    UISprite SpriteExample = null;
    /// <summary>
    /// Caller value that is not interpreted here and is sent back as the second parameter of
    /// CommonAlertWinEvent when the dialog closes.
    /// </summary>
    private string myPara;

    public ResourcesLackUI()
    {
        // Resolves every widget once by child name; the close, left and right buttons all share
        // OnBtnClick, which tells them apart by GameObject name.
        GameObject uicamera = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("CommonTopInfo/TipWindowDialog", uicamera);
        Con_Comtent = TGCommonFunc.GetComponentByName<UIWidget>(gameObject, "Con_Comtent");
        Label_title = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Title");
        LabelExample = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "LabeExample");
        SpriteExample = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "SpriteExample");
        GameObject btn_Left = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Left");
        GameObject btn_Right = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Right");
        GameObject btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close");
        Label_Left = TGCommonFunc.GetComponentByName<UILabel>(btn_Left, "Label");
        Label_Right = TGCommonFunc.GetComponentByName<UILabel>(btn_Right, "Label");
        TGCommonFunc.AddBtnMsg(btn_Close, OnBtnClick, UIButtonMsg.Trigger.OnClick,AudioType.WindowOpenOrClose);
        TGCommonFunc.AddBtnMsg(btn_Left, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.WindowOpenOrClose);
        TGCommonFunc.AddBtnMsg(btn_Right, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.WindowOpenOrClose);
    }
    /// <summary>
    /// Forwards the row's id and title with no placeholder values or icons; if the table or the row
    /// for _tipType is missing, the dialog is not opened at all.
    /// </summary>
    public void showJumpOrTipWindow(ETipWindownType _tipType, string selfPara="", string _leftBtnName = "取 消", string _rightBtnName = "前 往")
    {
        CommonWindowTipsDataMap tipsMap = TGLocalDataManager.getInstance().GetDataMap<CommonWindowTipsDataMap>();
        CommonWindowTipsData data=null;
        if(tipsMap!=null)
        {
            data = tipsMap.getDataByType(_tipType);
        }
        if (data != null)
        {
            showFunctionWindow(data.id, null, null, data.title, selfPara, _leftBtnName, _rightBtnName);
        }
    }
    /// <summary>
    /// Builds one horizontal row of text segments with optional icons, plus an optional second line
    /// centred under it.
    /// </summary>
    public void showFunctionWindow(int id, List<string> countAndDecs, List<string> images, string title, string selfPara="",string _leftBtnName = "取 消", string _rightBtnName = "前 往")
    {
        if (gameObject == null)
            return;
        // The dialog is activated before the table lookup, so it stays visible even when the table
        // is missing and nothing is laid out.
        gameObject.SetActive(true);
        CommonWindowTipsDataMap tipsMap = TGLocalDataManager.getInstance().GetDataMap<CommonWindowTipsDataMap>();
        if (tipsMap == null)
        {
            return;
        }
        CommonWindowTipsData data = tipsMap.getDataById(id);
        if (data !=null )
        {
            tipType = data.type;
        }
        if (Label_title != null)
        {
            Label_title.text = title;
        }
        if (Label_Left != null)
        {
            Label_Left.text = _leftBtnName;
        }
        if (Label_Right != null)
        {
            Label_Right.text = _rightBtnName;
        }
        myPara = selfPara;
        // With no row the text is empty, and one empty label is still cloned below.
        string str = data==null?string.Empty: data.description;
        if (countAndDecs != null)
        {
            // Placeholders use full-width braces: description "Cost ｛0｝ to ｛1｝" with values ["50",
            // "open"] becomes "Cost 50 to open".
            for (int k = 0; k < countAndDecs.Count; k++)
            {
                str = str.Replace("｛" + k + "｝", countAndDecs[k]);
            }
        }
        // The character class matches a literal '|'. Text before the first pipe is the main row,
        // text after it is a second line, and any further sections are ignored.
        string[] strAll = System.Text.RegularExpressions.Regex.Split(str, "[|]", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (strAll == null || strAll.Length == 0)
            return;
        // '#' splits the main row into segments; image i, when present, is placed right after
        // segment i, and extra images beyond the segment count are ignored.
        string[] strs = strAll[0].Split('#');
        if (strs == null)
            return;
        // Running width of the row; every label and icon starts at the current value and pushes it
        // right by its own width.
        float PosX = 0;
        for (int i = 0; i < strs.Length; i++)
        {

            UILabel itemLabel = null;
            if (LabelExample != null)
            {
                itemLabel = (UnityEngine.GameObject.Instantiate(LabelExample.gameObject) as GameObject).GetComponent<UILabel>();
            }
            if (itemLabel == null)
                continue;
            itemLabel.transform.parent = Con_Comtent.transform;
            itemLabel.transform.localScale = new Vector3(1, 1, 1);
            itemLabel.text = strs[i];
            itemLabel.transform.localPosition = new Vector3(PosX, 0,0);
            PosX += itemLabel.width;
            if (images != null && i < images.Count)
            {
                UISprite itemSprite = null;
                if (SpriteExample.gameObject != null)
                {
                    itemSprite = (GameObject.Instantiate(SpriteExample.gameObject) as GameObject).GetComponent<UISprite>();
                }
                if (itemSprite != null)
                {
                    itemSprite.transform.parent = Con_Comtent.transform;
                    itemSprite.transform.localScale = new Vector3(1, 1, 1);
                    itemSprite.spriteName = images[i];
                    // Icons are raised 8 units relative to the labels and advance PosX like text
                    // does.
                    itemSprite.transform.localPosition = new Vector3(PosX,8,0);
                    PosX += itemSprite.width;
                }
            }
        }
        if (strAll.Length > 1&& LabelExample != null)
        {
            UILabel itemLabel = (UnityEngine.GameObject.Instantiate(LabelExample.gameObject) as GameObject).GetComponent<UILabel>();
            if (itemLabel != null)
            {
                itemLabel.transform.parent = Con_Comtent.transform;
                itemLabel.transform.localScale = new Vector3(1, 1, 1);
                itemLabel.text = strAll[1];
                // Centres the second line under the row: with PosX 200 and a label 120 wide, x =
                // 40, so the label spans 40..160 around the row's midpoint 100.
                itemLabel.transform.localPosition = new Vector3((PosX - itemLabel.width) / 2, -32, 0);
            }
        }
        // Shifts the container left by half the row width so the row is centred, e.g. PosX 200
        // puts the container at x = -100.
        Con_Comtent.transform.localPosition = new Vector3(-PosX / 2, 30f, 0);
    }

    void ToResSystem(ELimitSystemType type)
    {
        // A non-empty returned string is shown as a flash message; an empty one shows nothing
        // here.
        string checkStr = PubMethod.ChangeSysCheckOpen(type);
        if (!string.IsNullOrEmpty(checkStr))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(checkStr);
        }
    }

    private void OnBtnClick(GameObject _go)
    {
        bool toRes = false;
        // Close and left only dismiss the dialog; right marks toRes, announces the jump, then
        // routes by the tipType of the last show.
        switch (_go.name)
        {
            case "Btn_Close":
            case "Btn_Left":
                break;
            case "Btn_Right":
                toRes = true;
                GameEvent jumpSysEvt = new GameEvent() { EvtType = EventMainType.ResoucesLackSysJumpEvt };
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(jumpSysEvt);
                // Diamond and both VIP cases go to the diamond shop, gold to the BoJin dialog,
                // points to GuildBattle, JingPo to energy; skill points, level stars and None only
                // send the jump event.
                switch (tipType)
                {
                    case ETipWindownType.DiamondLack:
                        ToResSystem(ELimitSystemType.ELMT_DIAMOND_SHOP);
                        break;
                    case ETipWindownType.GoldMoneyLack:
                        PublicDialogSys.GetInstance().ShowSysTypeDialog(ESubSys.BoJin);
                        break;
                    case ETipWindownType.PointLack:
                        PublicDialogSys.GetInstance().ShowSysTypeDialog(ESubSys.GuildBattle);
                        break;
                    case ETipWindownType.VipLack:
                        ToResSystem(ELimitSystemType.ELMT_DIAMOND_SHOP);
                        break;
                    case ETipWindownType.VipLackOpen:
                        ToResSystem(ELimitSystemType.ELMT_DIAMOND_SHOP);
                        break;
                    case ETipWindownType.SkillPointLack:
                        break;
                    case ETipWindownType.LevelStarLack:
                        break;
                    case ETipWindownType.JingPoLack:
                        ToResSystem(ELimitSystemType.ELMT_ENERGY);
                        break;
                    case ETipWindownType.None:
                        break;
                }
                break;
        }
        // Unity defers Destroy to the end of the frame, so childCount stays stable while this
        // index loop runs, and the next show starts with an empty container.
        for (int i = 0; i < this.Con_Comtent.transform.childCount; i++)
        {
            GameObject.Destroy(this.Con_Comtent.transform.GetChild(i).gameObject);
        }
        this.gameObject.SetActive(false);
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.CommonAlertWinEvent;
        // Listeners get whether the right button was chosen and the caller's myPara, which lets
        // several callers share this single dialog.
        evt.Para = new List<object>
        {
            toRes,
            myPara
        };
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }
}
