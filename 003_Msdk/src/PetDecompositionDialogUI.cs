/*
 * Shows the pet decomposition dialog: a first-line message and a grid of rewards. The background,
 * close and cancel controls hide it, while confirm hides it and then calls the callback's
 * OnDecompos. Show fills reward slots from a pool of ItemNormalUI built from the shared reward
 * prefab. It grows the pool only when more rewards arrive than slots exist and hides the unused
 * slots. Pressing a slot shows its tip through CommonTipsManager, and releasing it hides the tip.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 宠物兑换灵魂界面
/// </summary>
public class PetDecompositionDialogUI : UIBase
{
    GameObject Sprite_BlackBg;
    GameObject Btn_Close;
    /// <summary>
    /// 标签 显示第一行信息
    /// </summary>
    UILabel Label_Line1;
    GameObject Btn_Cancel;
    GameObject Btn_Confirm;
    List<ItemNormalUI> m_rewards;
    UIGrid Rewards;

    public PetDecompositionDialogUI(IPetDecompositionCallback callback)
        : base("PetSys/PetDecompositionDialog")
    {
        Sprite_BlackBg = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_BlackBg");
        Btn_Close = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Close");
        Label_Line1 = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Line1");
        Btn_Cancel = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Cancel");
        Btn_Confirm = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Confirm");
        Rewards = TGCommonFunc.GetComponentByName<UIGrid>(m_root, "Rewards");

        // The pool starts empty. Show creates slots lazily and keeps them for reuse across
        // openings.
        m_rewards = new List<ItemNormalUI>();
        TGCommonFunc.AddBtnMsg(Sprite_BlackBg, go => { Enable(false); }, UIButtonMsg.Trigger.OnClick, AudioType.CLICK);
        TGCommonFunc.AddBtnMsg(Btn_Close, go => { Enable(false); }, UIButtonMsg.Trigger.OnClick, AudioType.CLICK);
        TGCommonFunc.AddBtnMsg(Btn_Cancel, go => { Enable(false); }, UIButtonMsg.Trigger.OnClick, AudioType.CLICK);
        // Confirm hides the dialog first, then calls OnDecompos.
        TGCommonFunc.AddBtnMsg(Btn_Confirm, go => { Enable(false); callback.OnDecompos(); }, UIButtonMsg.Trigger.OnClick, AudioType.CLICK);
    }

    /// <summary>
    /// 释放
    /// </summary>
    public override void Destroy()
    {
        Sprite_BlackBg = null;
        Btn_Close = null;
        Label_Line1 = null;
        Btn_Cancel = null;
        Btn_Confirm = null;
        base.Destroy();
    }

    public void Show(string line1, List<GameClient.PlayerReward> rewards)
    {
        Enable(true);
        Label_Line1.text = line1;

        // With a null list only the label changes, and the slots keep whatever they showed before.
        if (rewards!=null)
        {
            int i = 0;
            for (i = 0; i < rewards.Count; i++)
            {
                // A new slot is created exactly when i reaches the pool size. Example: a first
                // call with 3 rewards builds 3 slots; a later call with 2 reuses the first 2 and
                // hides the third in the loop below.
                if (m_rewards.Count == i)
                {
                    GameObject go = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Rewards.gameObject);
                    TGCommonFunc.AddBtnMsg(go, ShowTips, UIButtonMsg.Trigger.OnPress);
                    TGCommonFunc.AddBtnMsg(go, HideTips, UIButtonMsg.Trigger.OnRelease);
                    ItemNormalUI ui = new ItemNormalUI(go);
                    m_rewards.Add(ui);
                }
                m_rewards[i].Show(PubMethod.GetItemNormalData(rewards[i]), string.Empty);
                m_rewards[i].nameShow = false;
            }
            for (; i < m_rewards.Count; i++)
            {
                m_rewards[i].Hide();
            }
            // Asks the grid to lay out its children again after slots were shown or hidden.
            Rewards.repositionNow = true;
        }
    }

    void ShowTips(GameObject btn)
    {
        // Finds the slot whose BoxGO is the pressed object and shows its DialogData. If none
        // matches, no tip is shown.
        for (int i = 0; i < m_rewards.Count; i++)
        {
            if (m_rewards[i].BoxGO == btn)
            {
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), m_rewards[i].DialogData, btn);
                break;
            }
        }
    }
    void HideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }


}
