/*
 * Builds and drives a dialog where the player fills rune slots and then starts a synthesis (dialog
 * type 1, four slots) or a smelt (type 2, two slots) through an IFuWenHandler. The constructor
 * instantiates the prefab under the UI camera. It wires every slot click to the handler's
 * OnSelectSynthItem and wires the buttons to the handler's close, synth, smelt and multi-synth
 * calls. The handler then pushes state back in: SetRuneData fills or clears slots and sets the
 * action button's sprite, SetPropListData stores the result text, and ShowSynthResult plays the
 * effect and schedules SetData, which reveals the outcome after a delay. ResetUI and SetData both
 * return every slot to its empty question-marker state.
 */
using UnityEngine;
using System.Collections.Generic;

public class FuWenSysSynthUI
{
    /// <summary>
    /// Root of the instantiated prefab; Destroy destroys it and then sets this field to null.
    /// </summary>
    public GameObject m_ui;
    #region 3
    private GameObject m_synthInfo;
    private GameObject m_synthPropsInfo;
    private GameObject m_synthResult;
    private GameObject m_crticle;
    private GameObject m_fail;
    private GameObject m_multiSynthBtn;
    private FuWenPropsListUI m_propList;
    private FuWenSysItemUI m_synthTop;
    private GameObject m_synthTopFlag;
    /// <summary>
    /// Maps slot index (1 left, 2 right, 3 upper left, 4 upper right) to its slot view; keys 3 and
    /// 4 exist only when the constructor received type 1.
    /// </summary>
    private Dictionary<int, FuWenSynthItemUI> m_dic;
    private UISprite m_synthBtnBg;
    private UISprite m_smeltBtnBg;

    private IFuWenHandler m_callBack;

    /// <summary>
    /// Each selection ID is -1 while its slot is empty and takes the rune's m_fuWenID once
    /// SetRuneData fills it; ResetUI and SetData put all four back to -1.
    /// </summary>
    public int m_selectLeftID;
    public int m_selectRightID;

    public int m_selectLeftID1;
    public int m_selectRightID1;

    /// <summary>
    /// Result rune stored by SetRuneData with type 0 and shown in the top slot when SetData runs;
    /// no code here clears it.
    /// </summary>
    private FuWenSysItemData m_itemData;
    /// <summary>
    /// Handle of the pending delayed SetData call, killed by SetData itself or by Destroy.
    /// </summary>
    private int m_timerID;
    #endregion 3

    private GameObject m_synth;
    private ScreenPannerHelper m_helper;
    private ScreenPannerHelper m_helper1;

    private string m_fuwenName;
    private string m_quality;
    private string m_equipState;
    private List<FuWenPropData> m_props;
    private List<FuWenPropData> m_suitProps;

    private bool m_iscrticle;
    /// <summary>
    /// 1 shows the synth button, the upper slots and the first tips label; 2 shows the smelt button
    /// and the second label. SetRuneData and ResetUI can overwrite it after construction.
    /// </summary>
    public int m_type;
    private bool m_success;
    private GameObject m_synthLabel;
    private GameObject m_smeltLabel;

    public FuWenSysSynthUI(IFuWenHandler callBack, int type)
    {
        // With no handler the constructor returns before any UI is created, leaving every field at
        // its default.
        if (callBack == null)
        {
            EldaRaCore.LogError("callBack is null");
            return;
        }

        m_type = type;
        m_callBack = callBack;

        m_selectLeftID = -1;
        m_selectRightID = -1;

        m_selectLeftID1 = -1;
        m_selectRightID1 = -1;

        // init UI
        GameObject camera = EldaRaCore.GetIntance().GetUICameraGO();
        m_ui = PubMethod.GetInstanceGObyPath(FuWenSysPredefine.m_fuWenSynthUIPath, camera);

        // synthInfo
        m_synthInfo = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_synthInfoStr);
        m_synthPropsInfo = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_synthFuWenInfoStr);
        m_synthResult = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_synthFuWenResultStr);
        m_crticle = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_critcleStr);
        m_crticle.SetActive(false);
        m_fail = TGCommonFunc.GetGameObjectByName(m_ui, "Faile");
        m_fail.SetActive(false);
        m_propList = new FuWenPropsListUI(m_synthPropsInfo, false);

        // synth top
        GameObject top = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_synthFuWenStr);
        GameObject runeItem = TGCommonFunc.GetGameObjectByName(top, FuWenSysPredefine.m_fuwenItemStr);
        FuWenSysItemUI topRune = new FuWenSysItemUI(runeItem);
        m_synthTop = topRune;
        m_synthTopFlag = TGCommonFunc.GetGameObjectByName(top, FuWenSysPredefine.m_synthQuestionStr);

        // left rune
        GameObject left = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_synthFuWenLeftStr);
        runeItem = TGCommonFunc.GetGameObjectByName(left, FuWenSysPredefine.m_fuwenItemStr);
        FuWenSysItemUI ruleLeft = new FuWenSysItemUI(runeItem);
        ruleLeft.SetIndex(1);
        // Each slot gets its own index through SetIndex and forwards the first element of the
        // click payload, cast to int, to the handler, which decides what goes into the slot.
        ruleLeft.SetItemClickHandler(ItemClickType.OnRuneLeftRightCall, delegate(List<object> list)
        {
            m_callBack.OnSelectSynthItem((int)list[0]);
        });

        GameObject flag = TGCommonFunc.GetGameObjectByName(left, FuWenSysPredefine.m_synthQuestionStr);
        FuWenSynthItemUI left1 = new FuWenSynthItemUI(ruleLeft, flag);

        // right rune
        GameObject right = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_synthFuWenRightStr);
        runeItem = TGCommonFunc.GetGameObjectByName(right, FuWenSysPredefine.m_fuwenItemStr);
        FuWenSysItemUI runeRight = new FuWenSysItemUI(runeItem);
        runeRight.SetIndex(2);
        runeRight.SetItemClickHandler(ItemClickType.OnRuneLeftRightCall, delegate(List<object> list)
        {
            m_callBack.OnSelectSynthItem((int)list[0]);
        });

        flag = TGCommonFunc.GetGameObjectByName(right, FuWenSysPredefine.m_synthQuestionStr);
        FuWenSynthItemUI right1 = new FuWenSynthItemUI(runeRight, flag);

        // The upper slots are always built, but they are shown and entered into m_dic only for
        // type 1.
        FuWenSynthItemUI rightTop = null;
        FuWenSynthItemUI leftTop = null;
        GameObject synthFuWenRightStr1 = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_synthFuWenRightStr1);
        FuWenSysItemUI runeRightTop = null;
        runeItem = TGCommonFunc.GetGameObjectByName(synthFuWenRightStr1, FuWenSysPredefine.m_fuwenItemStr);
        runeRightTop = new FuWenSysItemUI(runeItem);
        runeRightTop.SetIndex(4);
        runeRightTop.SetItemClickHandler(ItemClickType.OnRuneLeftRightCall, delegate(List<object> list)
        {
            m_callBack.OnSelectSynthItem((int)list[0]);
        });
        flag = TGCommonFunc.GetGameObjectByName(synthFuWenRightStr1, FuWenSysPredefine.m_synthQuestionStr);
        rightTop = new FuWenSynthItemUI(runeRightTop, flag);

        synthFuWenRightStr1.SetActive(type == 1);

        GameObject synthFuWenLeftStr1 = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_synthFuWenLeftStr1);
        FuWenSysItemUI runeLeftTop = null;
        runeItem = TGCommonFunc.GetGameObjectByName(synthFuWenLeftStr1, FuWenSysPredefine.m_fuwenItemStr);
        runeLeftTop = new FuWenSysItemUI(runeItem);
        runeLeftTop.SetIndex(3);
        runeLeftTop.SetItemClickHandler(ItemClickType.OnRuneLeftRightCall, delegate(List<object> list)
        {
            m_callBack.OnSelectSynthItem((int)list[0]);
        });
        flag = TGCommonFunc.GetGameObjectByName(synthFuWenLeftStr1, FuWenSysPredefine.m_synthQuestionStr);
        leftTop = new FuWenSynthItemUI(runeLeftTop, flag);

        synthFuWenLeftStr1.SetActive(type == 1);

        // save dic
        m_dic = new Dictionary<int, FuWenSynthItemUI>();
        m_dic.Add(1, left1);
        m_dic.Add(2, right1);
        // Keys 3 and 4 are added only here, so SetRuneData with type 3 or 4 on a window built with
        // type 2 finds no entry and throws.
        if (type == 1)
        {
            m_dic.Add(3, leftTop);
            m_dic.Add(4, rightTop);
        }

        // bind close button
        GameObject close = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_closeBtnStr);
        // The close and back buttons behave the same way: they notify the handler first, then
        // destroy the prefab and kill any pending result timer.
        TGCommonFunc.AddBtnMsg(close, delegate(GameObject obj)
        {
            callBack.OnCloseSynhtUI();
            Destroy();
        }
        );

        close = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_backBtnStr);
        TGCommonFunc.AddBtnMsg(close, delegate(GameObject obj)
        {
            callBack.OnCloseSynhtUI();
            Destroy();
        }
        );

        close = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_closeBgStr);
        UISprite sprBg = close.GetComponent<UISprite>();
        sprBg.alpha = 0.8784314f;

        GameObject synthBtn = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_synthBtnStr);
        // The button's enabled state is read from its background sprite name, which SetRuneData
        // sets. The prompt is chosen from the constructor's type, not the current m_type, so it
        // names four runes for type 1 and two otherwise. The guide step advances on every click,
        // whether or not the handler was called.
        TGCommonFunc.AddBtnMsg(synthBtn, delegate(GameObject obj)
        {
            if (m_synthBtnBg.spriteName == FuWenSysPredefine.m_synthBtnCanClick)
            {
                callBack.OnSynthFuWen();
            }
            else
            {
                if (type == 1)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("请选择4个相同品质的符文进行合成");
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("请选择2个相同品质的符文进行熔炼");
                }
            }
            GuideSys.GetInstance().ExcuteNextGuide();
        }
        );
        m_synthBtnBg = TGCommonFunc.GetComponentByName<UISprite>(synthBtn, FuWenSysPredefine.m_backgroundStr);

        m_multiSynthBtn = TGCommonFunc.GetGameObjectByName(m_ui.gameObject, "Button_MultiSynth");        
        TGCommonFunc.AddBtnMsg(m_multiSynthBtn, OnClickMultiSynthBtn);
        if (m_multiSynthBtn != null)
        {
            m_multiSynthBtn.SetActive(type == 1);
        }

        var smeltBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_SmeltUI");
        // Uses the same sprite-name check as the synth button, but calls OnSmeltFuWen and does not
        // advance the guide.
        TGCommonFunc.AddBtnMsg(smeltBtn, delegate(GameObject obj)
        {
            if (m_smeltBtnBg.spriteName == FuWenSysPredefine.m_synthBtnCanClick)
            {
                callBack.OnSmeltFuWen();
            }
            else
            {
                if (type == 1)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("请选择4个相同品质的符文进行合成");
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("请选择2个相同品质的符文进行熔炼");
                }
            }
        }
        );
        m_smeltBtnBg = TGCommonFunc.GetComponentByName<UISprite>(smeltBtn, FuWenSysPredefine.m_backgroundStr);

        // Must run after both button backgrounds are looked up, since ResetUI toggles their
        // parents; it also puts every slot into the empty state.
        ResetUI(type);

        // The effect object starts hidden; ShowSynthResult re-enables it to play.
        m_synth = TGCommonFunc.GetGameObjectByName(m_ui, "FXU_HeCheng");
        m_synth.SetActive(false);
        m_helper = TGCommonFunc.GetComponentByName<ScreenPannerHelper>(m_synth, "FXU_PannerTileable03");
        m_helper1 = TGCommonFunc.GetComponentByName<ScreenPannerHelper>(m_synth, "FXU_PannerTileable03_1");

        m_synthBtnBg.transform.parent.gameObject.SetActive(m_type == 1);
        m_smeltBtnBg.transform.parent.gameObject.SetActive(m_type == 2);

        m_synthLabel = TGCommonFunc.GetGameObjectByName(m_ui, "Label_MaxLevelTips");
        m_smeltLabel = TGCommonFunc.GetGameObjectByName(m_ui, "Label_MaxLevelTips1");
        if (m_synthLabel != null)
        {
            m_synthLabel.SetActive(type == 1);
        }

        if (m_smeltLabel != null)
        {
            m_smeltLabel.SetActive(type == 2);
        }
    }

    public void Destroy()
    {
        // Cancels the delayed SetData so it cannot run against a destroyed UI; the null check on
        // m_ui lets Destroy be called more than once.
        TimerHelper.KillTimer(m_timerID);
        if (m_ui != null)
        {
            GameObject.Destroy(m_ui);
            m_ui = null;
        }
    }

    /// <summary>
    /// it's > 0: the idx in click list, others the last synth result
    /// </summary>
    public void SetRuneData(int dialogType, int type, FuWenSysItemData data)
    {
        // The dialog type passed here replaces m_type and decides which button and label are shown
        // below.
        m_type = dialogType;

        GameObject cancle = null;
        FuWenSysItemUI ui = null;

        // Type 0 addresses the top result slot: non-null data is only stored for SetData to show
        // later, while null hides the top rune and both info panels.
        if (type == 0)
        {
            if (data != null)
            {
                m_itemData = data;
            }
            else
            {
                m_synthTopFlag.SetActive(true);
                m_synthTop.SetActive(false, true, false);
                m_synthInfo.SetActive(false);
                m_synthPropsInfo.SetActive(false);
            }
        }
        else if (type >= 1 && type <= 4)
        {
            // Types 1 to 4 address the input slots: the question marker shows exactly when data is
            // null, and the rune view shows when it is not.
            cancle = m_dic[type].m_synthFlag;
            ui = m_dic[type].m_synthUI;
            if (cancle != null && ui != null)
            {
                cancle.SetActive(data == null);
                ui.SetActive(data != null, true, true);
            }

            // Clearing a slot returns here, before the button sprite below is recomputed, so the
            // sprite keeps its previous value.
            if (data == null)
            {
                return;
            }

            if (ui != null)
            {
                ui.SetData(data);
            }

            // Records the placed rune's ID in the field matching the slot; a type outside 0 to 4
            // changes no slot and goes straight to the button check.
            if (type == 1)
            {
                m_selectLeftID = data.m_fuWenID;
            }
            else if (type == 2)
            {
                m_selectRightID = data.m_fuWenID;
            }
            else if (type == 3)
            {
                m_selectLeftID1 = data.m_fuWenID;
            }
            else if (type == 4)
            {
                m_selectRightID1 = data.m_fuWenID;
            }

            // Any change to an input slot hides the previous result display and puts the top back
            // to its question marker.
            m_synthTopFlag.SetActive(true);
            m_synthTop.SetActive(false, true, false);
            m_synthInfo.SetActive(false);
            m_synthPropsInfo.SetActive(false);
        }

        // canClick stays true only if no checked slot is still showing its question marker. When
        // m_type is 2 the loop stops after the first two entries, so only those markers are
        // checked.
        bool canClick = true;
        int i = 0;
        foreach (KeyValuePair<int, FuWenSynthItemUI> de in m_dic)
        {
            if (de.Value.m_synthFlag.activeSelf)
            {
                canClick = false;
            }
            i++;
            if (m_type == 2 && i == 2)
            {
                break;
            }
        }

        m_synthBtnBg.transform.parent.gameObject.SetActive(m_type == 1);
        m_smeltBtnBg.transform.parent.gameObject.SetActive(m_type == 2);
        if (m_synthLabel != null)
        {
            m_synthLabel.SetActive(m_type == 1);
        }
        if (m_smeltLabel != null)
        {
            m_smeltLabel.SetActive(m_type == 2);
        }

        // Example: with m_type 1, slots 1, 2 and 3 filled and slot 4 empty, slot 4's marker stays
        // active, so canClick is false and the synth button gets the unclickable sprite. With
        // m_type 2 and slots 1 and 2 filled, canClick stays true even if markers 3 and 4 are
        // showing.
        if (m_type == 1)
        {
            if (canClick)
            {
                m_synthBtnBg.spriteName = FuWenSysPredefine.m_synthBtnCanClick;
            }
            else
            {
                m_synthBtnBg.spriteName = FuWenSysPredefine.m_synthBtnUNClick;
            }
        }
        else
        {
            if (canClick)
            {
                m_smeltBtnBg.spriteName = FuWenSysPredefine.m_synthBtnCanClick;
            }
            else
            {
                m_smeltBtnBg.spriteName = FuWenSysPredefine.m_synthBtnUNClick;
            }
        }
    }

    /// <summary>
    /// Only stores the values; SetData displays them after ShowSynthResult's delay, so this must be
    /// called before that timer fires.
    /// </summary>
    public void SetPropListData(string fuWenName, string quality, string equipState, 
        List<FuWenPropData> runeProps, List<FuWenPropData> suitProps)
    {
        m_fuwenName = fuWenName;
        m_props = runeProps;
        m_suitProps = suitProps;
        m_quality = quality;
        m_equipState = equipState;
    }

    public void ShowSynthResult(bool success, bool crticle = false)
    {
        // Turning the effect off and on again restarts it even if it is still showing from a
        // previous result.
        m_synth.SetActive(false);
        m_synth.SetActive(true);
        if (m_helper != null)
        {
            m_helper.Reset();
            m_helper.gameObject.SetActive(false);
            m_helper.gameObject.SetActive(true);
        }

        if (m_helper1 != null)
        {
            // The second panner is shown and restarted only for type 1.
            m_helper1.gameObject.SetActive(m_type == 1);
            if (m_helper1.gameObject.activeSelf)
            {
                m_helper1.Reset();
                m_helper1.gameObject.SetActive(false);
                m_helper1.gameObject.SetActive(true);
            }
        }

        m_iscrticle = crticle;

        m_success = success;
        m_crticle.SetActive(false);
        m_fail.SetActive(false);
        // The result panels stay hidden until SetData runs after the 1.4 delay; a second call
        // before then replaces m_timerID with the new timer's handle.
        m_timerID = TimerHelper.SetTimer(SetData, 1.4f);
    }

    /// <summary>
    /// Returns the dialog to its empty state for the given type: all selections become -1, every
    /// slot shows its marker, and the top and info panels are hidden. It does not change the button
    /// sprite or hide m_fail.
    /// </summary>
    public void ResetUI(int dialogType = 1)
    {
        m_type = dialogType;
        m_selectLeftID = -1;
        m_selectRightID = -1;

        m_selectLeftID1 = -1;
        m_selectRightID1 = -1;

        
        m_synthTop.SetActive(false, true, false);
        m_synthTopFlag.SetActive(true);
        m_synthInfo.SetActive(false);
        m_synthPropsInfo.SetActive(false);
        m_crticle.SetActive(false);

        foreach (var it in m_dic)
        {
            it.Value.m_synthFlag.SetActive(true);
            it.Value.m_synthUI.SetActive(false, true, true);
        }
        
        m_synthBtnBg.transform.parent.gameObject.SetActive(m_type == 1);
        m_smeltBtnBg.transform.parent.gameObject.SetActive(m_type == 2);

        GameObject inFuwenRight1 = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_synthFuWenRightStr1);
        inFuwenRight1.SetActive(m_type == 1);

        GameObject inFuwenLeft1 = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_synthFuWenLeftStr1);
        inFuwenLeft1.SetActive(m_type == 1);

        if (m_synthLabel != null)
        {
            m_synthLabel.SetActive(m_type == 1);
        }

        if (m_smeltLabel != null)
        {
            m_smeltLabel.SetActive(m_type == 2);
        }
    }

    private void SetData()
    {
        // Killing the timer here makes the scheduled call run only once.
        TimerHelper.KillTimer(m_timerID);

        m_selectLeftID = -1;
        m_selectRightID = -1;

        m_selectLeftID1 = -1;
        m_selectRightID1 = -1;

        // The last write decides each panel: success without a critical shows m_synthResult,
        // success with a critical shows m_crticle, and failure shows m_fail.
        m_synthResult.SetActive(false);
        m_crticle.SetActive(m_success && m_crticle);
        m_fail.SetActive(!m_success);
        m_synthResult.SetActive(m_success && !m_iscrticle);
        m_crticle.SetActive(m_success && m_iscrticle);
        // The top slot shows the rune stored through SetRuneData with type 0, or its question
        // marker if none was stored.
        m_synthTopFlag.SetActive(m_itemData == null);
        m_synthTop.SetActive(m_itemData != null, true, true);
        if (m_itemData != null)
        {
            m_synthTop.SetData(m_itemData);
        }

        // Every input slot returns to its empty marker after the result is shown, whether the
        // attempt succeeded or failed.
        foreach (var it in m_dic)
        {
            it.Value.m_synthFlag.SetActive(true);
            it.Value.m_synthUI.SetActive(false, true, true);
        }
        m_synthPropsInfo.SetActive(true);
        m_synthInfo.SetActive(false);
        // Uses the text stored earlier by SetPropListData.
        m_propList.SetData(m_fuwenName, m_quality, m_equipState, m_props, m_suitProps);        
        // On failure ResetUI hides the top rune and the property panel again, while m_fail stays
        // visible because ResetUI does not touch it.
        if (!m_success)
        {
            ResetUI(m_type);
        }
    }

    private void OnClickMultiSynthBtn(GameObject go)
    {
        // Does nothing when no handler is set.
        if (null == m_callBack)
        {
            return;
        }

        m_callBack.OnClickMultiSynthBtn();
    }
}
