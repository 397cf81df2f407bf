/*
 * Drives the view for one formation slot on top of the shared hero-info view. The constructor
 * collects the children of the "State" object into an array that is indexed by EStateType. It also
 * wires clicks on the root and on the Out child to the caller's callbacks, and wires a long press
 * to show card tips. SetData stores the slot data, hides every state child and then turns each one
 * back on from the slot's flags and the current selection mode. The handlers check m_data, so
 * clicks do nothing until SetData has run. The slot-open animation is played at most once per
 * instance, because hasShowAnim stays true after the first SetData.
 */
using UnityEngine;
using System;
using static GameClient;
using ProtoTable;

public class FormationHeroInSlotUI : FormationHeroInfoUI
{
    private GameObject m_stateGo;
    /// <summary>
    /// Indexed by EStateType values, so the children of "State" must be ordered to match the enum;
    /// for example, child 1 is the Out button.
    /// </summary>
    private GameObject[] m_stateTypeGos;


    /// <summary>
    /// SetData plays entry 0 the first time it sees showOpenAnim set.
    /// </summary>
    private string[] m_slotOpenAnimName = new string[]{
                "FXU_Ulock01",//锁定动态
                "FXU_Lock01"//锁定动态
            };
    /// <summary>
    /// Set to true at the end of every SetData. Later calls therefore never replay the animation,
    /// and they hide the children of the animation sprite instead.
    /// </summary>
    private bool hasShowAnim = false;
    //获取数据
    private FormationHeroInSlotData m_data;

    /// <summary>
    /// Each value is the child index of its state object under "State".
    /// </summary>
    private enum EStateType : byte
    {
        Locked = 0,
        Out = 1,
        Switch = 2,
        Add = 3,
        Selected = 4,
        Active = 5,
        HeroOn = 6,//出战英雄红色禁止
        SlotOpen = 7,
        Plot = 8
    }

    public FormationHeroInSlotUI(GameObject go, Action<byte> ClickSlot, Action<byte> ClickOut)
        : base(go)
    {
        // The constructor assumes a "State" child exists. Its child count fixes the array length,
        // and that array must reach index 8 (Plot).
        m_stateGo = TGCommonFunc.GetGameObjectByName(m_root, "State");
        int childCount = m_stateGo.transform.childCount;
        m_stateTypeGos = new GameObject[childCount];
        for (int i = 0; i < childCount; i++)
        {
            m_stateTypeGos[i] = m_stateGo.transform.GetChild(i).gameObject;
        }

        TGCommonFunc.AddBtnMsg(m_root,
            delegate(GameObject senderObj)
            {
                // Both null checks let clicks arriving before SetData, or on data without a slot,
                // be ignored.
                if (m_data != null)
                {
                    if (m_data.slot != null)
                    {
                        ClickSlot((byte)m_data.slot.slotId);
                    }
                }
            }
            , UIButtonMsg.Trigger.OnClick, AudioType.AUDIO_TYPE_CLICK_BUTTON);

        TGCommonFunc.AddBtnMsg(m_stateTypeGos[(int)EStateType.Out],
            delegate(GameObject senderObj)
            {
                if (m_data != null)
                {
                    if (m_data.slot != null)
                    {
                        ClickOut((byte)m_data.slot.slotId);
                    }
                }
               
            }
           , UIButtonMsg.Trigger.OnClick, AudioType.AUDIO_TYPE_CLICK_BUTTON);

        // Fires only when the pressed object is the root itself, and only for an occupied slot,
        // whose card id is passed to the tips dialog.
        TGCommonFunc.AddLongPressListener(m_root, (GameObject g) =>
        {
            if (g == m_root)
            {
                if (m_data != null)
                {
                    if (m_data.slot != null && !m_data.slot.isEmpty)
                    {
                        CardTipsDialogMgr.GetInstance().ShowTips(m_data.slot.cardId);
                    }
                }
            }
        });
       
    }
    public override void SetData(FormationHeroInfoData data)
    {
        base.SetData(data);
        // The cast throws if data is not FormationHeroInSlotData. The lines below also dereference
        // slot without a check, so slot must be set.
        m_data =(FormationHeroInSlotData) data;

        // Every state starts hidden, so each flag combination below decides visibility from
        // scratch.
        ClearState();
        
        m_stateTypeGos[(int)EStateType.Locked].SetActive(m_data.slot.isOpen && m_data.slot.isLocked);
        // Out appears only on the selected slot in Slot mode, when that selection is occupied, the
        // slot is unlocked and leaderCanOut allows it.
        m_stateTypeGos[(int)EStateType.Out].SetActive(m_data.slot.isSelected && m_data.selectModel == EFormationOprType.Slot && !m_data.selectEmptySlot && !m_data.slot.isLocked && m_data.leaderCanOut);
       
        // Because && binds tighter than ||, the Hero-mode clause stands alone without the isOpen
        // check. In Slot mode, an open unselected slot shows Switch unless both it and the
        // selected slot are empty.
        m_stateTypeGos[(int)EStateType.Switch].SetActive(m_data.slot.isOpen && !m_data.slot.isSelected && (m_data.selectModel == EFormationOprType.Slot && (!m_data.slot.isEmpty || !m_data.selectEmptySlot))
           || (m_data.selectModel == EFormationOprType.Hero && !m_data.slot.isEmpty && m_data.leaderCanOut));
        // Example: in Slot mode with an occupied slot selected, selectEmptySlot is false and the
        // mode is Slot, so empty slots hide Add and show Switch instead.
        m_stateTypeGos[(int)EStateType.Add].SetActive(m_data.slot.isOpen
            &&!m_data.enough
            && m_data.slot.isEmpty
            && m_data.selectModel != EFormationOprType.Hero
            && (m_data.selectEmptySlot || (!(m_data.selectModel == EFormationOprType.Slot))));
        m_stateTypeGos[(int)EStateType.Selected].SetActive(m_data.slot.isSelected);
        m_stateTypeGos[(int)EStateType.Active].SetActive(m_data.slot.isOpen
            && !m_data.enough
            && m_data.selectModel == EFormationOprType.Hero
            && m_data.slot.isEmpty);
        m_stateTypeGos[(int)EStateType.HeroOn].SetActive(m_data.heroOn);
        m_stateTypeGos[(int)EStateType.Plot].SetActive(m_data.slot.isPlot);
        // The tween is only enabled here; SetData never disables it when heroOn later becomes
        // false.
        if (m_data.heroOn)
        {
            TweenAlpha al = m_stateTypeGos[(int)EStateType.HeroOn].transform.GetChild(0).GetComponent<TweenAlpha>();
            al.enabled = true;
        }
        //槽子开启动画
        m_stateTypeGos[(int)EStateType.SlotOpen].SetActive(true);
        // Both lookups rely on "Sprite" and "Label" children under the SlotOpen object.
        Animation ani = TGCommonFunc.GetComponentByName<Animation>(m_stateTypeGos[(int)EStateType.SlotOpen], "Sprite");
        UILabel lab =TGCommonFunc.GetComponentByName<UILabel>(m_stateTypeGos[(int)EStateType.SlotOpen], "Label");

        // After the first call, or for a closed slot, the sprite's children are hidden so no
        // animation frame stays visible.
        if (hasShowAnim || !m_data.slot.isOpen)
        {
            for (int i = 0; i < ani.transform.childCount; i++)
            {
                ani.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        if (m_data.showOpenAnim)
        {

            if (!hasShowAnim)
            {
                ani.Play(m_slotOpenAnimName[0]);
            }
            lab.gameObject.SetActive(false);
        }
        else
        {
            if (!m_data.slot.isOpen)
            {
                lab.text = m_data.openDesc;
                lab.gameObject.SetActive(true);
            }
            else
            {
                // An open slot without an animation has nothing to show, so the SlotOpen object
                // turned on above is hidden again.
                m_stateTypeGos[(int)EStateType.SlotOpen].SetActive(false);
            }

        }
        hasShowAnim = true;
       
    }


    private void ClearState()
    {
        foreach (GameObject go in m_stateTypeGos)
        {
            go.SetActive(false);
        }
    }
    /// <summary>
    /// Drops this class's references before the base cleanup runs.
    /// </summary>
    public override void Destory()
    {
        m_stateGo = null;
        if (m_stateTypeGos != null)
        {
            m_stateTypeGos = null;
        }
        m_data = null;
        base.Destory();

    }
}
