/*
 * Drives the panel that lists the fields of one chosen scene. The constructor finds the panel's
 * labels once and wraps each grid child in a MysteryFieldInfoUI, whose clicks route through
 * OnEnterField to the IMysteryValleySys callback. SetFieldPanelData runs each time the panel
 * opens. It fills the labels, gives each slot its data entry, picks the slots that get the
 * highlight effect and rebuilds the reward strip. The strip keeps its ItemNormalUI wrappers in
 * rewards, so the press handler can map a pressed box back to its item data.
 */
using UnityEngine;
using System.Collections.Generic;
using DataTable;
using System;


public class MysteryValleyFieldsUI
{   
    const string m_fieldsPanelStr = "FieldsPanel";
    const string m_strengthPointValStr = "Label_StrengthPointValue";
    const string m_challegeCountValStr = "Label_ChallegeCountValue";
    const string m_sceneDesStr = "Label_SceneDes";

    const string m_labelTitleStr = "Label_Title";
    //////////////////////////field panel///////////////////////////
    const string m_fieldPanelStr = "FieldPanel";  
    const string m_fieldPanelStr_Grid = "Grid";
    const string m_renderTextureStr = "RenderTexture";

    const string m_fieldInfo = "MysteryValleySys/FieldInfo";

    public const string m_fieldFgStr = "Sprite_FieldFg";  
    public const string m_fieldLevelStr = "Label_OpenInfo";
    #region Private Vars
    GameObject m_fieldPanelGo;
    GameObject m_fieldGo_Grid;
    UILabel m_strengthPointVal;
    UILabel m_challegeCountVal;
    UILabel m_labelTitle;
    UILabel m_sceneDes;
    GameObject RewardList;
    /// <summary>
    /// One wrapper per grid child, in child order; slot i is paired with entry i of the panel
    /// data's field list.
    /// </summary>
    List<MysteryFieldInfoUI> m_fieldList;
    IMysteryValleySys m_callBack;
    List<ItemNormalUI> rewards = new List<ItemNormalUI>();
    #endregion
    public MysteryValleyFieldsUI(GameObject parent, Material material, IMysteryValleySys callBack)
    {
        m_callBack = callBack;
        m_fieldPanelGo = TGCommonFunc.GetGameObjectByName(parent, m_fieldsPanelStr);
        m_fieldGo_Grid = TGCommonFunc.GetGameObjectByName(m_fieldPanelGo, m_fieldPanelStr_Grid);        
        m_strengthPointVal = TGCommonFunc.GetComponentByName<UILabel>(m_fieldPanelGo, m_strengthPointValStr);
        m_challegeCountVal = TGCommonFunc.GetComponentByName<UILabel>(m_fieldPanelGo, m_challegeCountValStr);          
        m_labelTitle = TGCommonFunc.GetComponentByName<UILabel>(m_fieldPanelGo, m_labelTitleStr);
        m_sceneDes = TGCommonFunc.GetComponentByName<UILabel>(m_fieldPanelGo, m_sceneDesStr);
        RewardList = TGCommonFunc.GetGameObjectByName(m_fieldPanelGo, "RewardGrid");
        


        m_fieldList = new List<MysteryFieldInfoUI>();
        // The number of field slots is fixed by the prefab's grid children. SetFieldPanelData
        // loops over these slots, so data entries beyond them are never shown.
        int childCount = m_fieldGo_Grid.transform.childCount ;
      
        Action<int> action = OnEnterField;
        for (int i = 0; i < childCount; ++i)
        {
            MysteryFieldInfoUI info = new MysteryFieldInfoUI(m_fieldGo_Grid.transform.GetChild(i).gameObject, action);
            m_fieldList.Add(info);
        }
    }
   

    /// <summary>
    /// Shows one grid child per non-zero item id, using the child at index i for rewardArray[i]. A
    /// zero leaves that child hidden and the grid reposition closes the gap; e.g. [101, 0, 205]
    /// shows children 0 and 2 and hides 1.
    /// </summary>
    void CreatRewards(int[] rewardArray)
    {
        // Every child is hidden first, so slots left from an earlier, longer reward list do not
        // stay visible.
        rewards.Clear();
        for (int i = 0; i < RewardList.transform.childCount; i++)
        {
            RewardList.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < rewardArray.Length; i++)
        {
            if (rewardArray[i] != 0)
            {
                GameObject itemob = RewardList.transform.GetChild(i).gameObject;
                itemob.SetActive(true);
                ItemNormalUI itemui = new ItemNormalUI(itemob);

                ItemNormalData itemData = PubMethod.GetItemNormalData(rewardArray[i], false);
                itemui.Show(itemData, string.Empty);
                itemui.nameAndCountShow = false;
                rewards.Add(itemui);
            }           
        }
        RewardList.GetComponent<UIGrid>().repositionNow = true;

        for (int i = 0; i < rewards.Count; ++i)
        {
            // Press opens the item tip and release closes it, so the tip shows only while the box
            // is held.
            TGCommonFunc.AddBtnMsg(rewards[i].BoxGO, new UIMsgDelegate(ShouTips), UIButtonMsg.Trigger.OnPress, AudioType.BUTTON_SOUND);
            TGCommonFunc.AddBtnMsg(rewards[i].BoxGO, new UIMsgDelegate(HideTips), UIButtonMsg.Trigger.OnRelease, AudioType.BUTTON_SOUND);
        }
       
        RewardList.GetComponent<UIGrid>().Reposition();
    }

    public void SetFieldPanelData(MysterySceneFieldPanelData data)
    {
         m_fieldPanelGo.SetActive(true);       

         m_labelTitle.text = data.m_labelTitle;

      
         m_strengthPointVal.text = data.m_strengthPointVal;        
         m_challegeCountVal.text = data.m_challegeCountVal;

        // Only the first two '*'-separated parts are kept, joined by a line break; e.g. "A*B*C"
        // becomes "A\nB", and a string without '*' is shown unchanged.
        string[] strSceneDesArr = data.m_sceneDes.Split(new char[] { '*' });
         string sceneDesStr = strSceneDesArr.Length > 1 ? (strSceneDesArr[0] + "\n" + strSceneDesArr[1]) : strSceneDesArr[0];
         m_sceneDes.text = sceneDesStr;
     
        //读取副本状态
       
        GameObject unLockGo = null;
      
        // Highlights depend on which entries have an empty m_openInfo, and unLockGo ends as the
        // object from the last FXUActive(true) call. Trace with open infos ["", "", "x"]: i=0
        // lights slot 0, and i=1 takes the else branch and switches off slots 0, 1 and 2. At i=2
        // the last entry has text and the one before is empty, so slot 1 ends lit.
        for (int i = 0; i < m_fieldList.Count; ++i)
        {            
            MysterySceneFieldData fieldData = null;
            // Slots past the end of the data list keep fieldData null, which SetInfo receives
            // below.
            if (i < data.m_fieldDataList.Count)
            {
                fieldData = data.m_fieldDataList[i];

                // The first slot is lit whenever the data has any entry, though a later pass can
                // switch it off.
                if (i == 0)
                {
                    unLockGo = m_fieldList[i].FXUActive(true);
                }
                else if (i == data.m_fieldDataList.Count - 1)
                {
                    //最后一个高亮特效
                    if (data.m_fieldDataList[i].m_openInfo == string.Empty)
                            unLockGo = m_fieldList[i].FXUActive(true);
                    else
                    {
                        //最后一个为解锁，则倒数第二个高亮
                        if (data.m_fieldDataList[i-1].m_openInfo == string.Empty)
                            unLockGo = m_fieldList[i - 1].FXUActive(true);
                    }
                }
                else
                {
                    // An entry with open info that follows one without marks the boundary, and the
                    // earlier, empty one is lit.
                    if (data.m_fieldDataList[i].m_openInfo != string.Empty &&
                        data.m_fieldDataList[i - 1].m_openInfo == string.Empty)
                    {
                        unLockGo = m_fieldList[i - 1].FXUActive(true);
                    }
                    else
                    {
                        // Otherwise the effects around this index are cleared, including the next
                        // slot when it exists, so a highlight from the previous pass can be undone
                        // here.
                        m_fieldList[i - 1].FXUActive(false);
                        m_fieldList[i].FXUActive(false);
                        if (i + 1 < m_fieldList.Count)
                        {
                            m_fieldList[i + 1].FXUActive(false);
                        }
                    }
                }
            }
            m_fieldList[i].SetInfo(fieldData);
        }
        // Whether the component already existed or was just added, it ends disabled on the chosen
        // slot.
        if (unLockGo != null)
        {
            UICenterOnChild center=unLockGo.GetComponent<UICenterOnChild>();
            if (center)
            {
                UICenterOnChild script = unLockGo.GetComponent<UICenterOnChild>();
                script.enabled = true;
            }
            else
            {
                unLockGo.AddComponent<UICenterOnChild>();
            }
            unLockGo.GetComponent<UICenterOnChild>().enabled = false;
        }


        CreatRewards(data.RewardArr);
    }

    /// <summary>
    /// Looks up the pressed box among the current rewards and shows its item tip at the box, offset
    /// by (-180, 0, 0). A box not in the list shows nothing.
    /// </summary>
    void ShouTips(GameObject senderObj)
    {
        ItemNormalData itemData=null;
        for (int i = 0; i < rewards.Count; i++)
        {
            if (rewards[i].BoxGO == senderObj)
            {
                itemData = rewards[i].DialogData;
                break;
            }
        }
        if (itemData != null)
            CommonTipsManager.getInstance().showTips(m_fieldPanelGo, itemData, senderObj.transform.position, new Vector3(-180f, 0f, 0f), true, string.Empty, 0);
    }

    /// <summary>
    /// Hides whatever tip is open, whichever box was released.
    /// </summary>
    void HideTips(GameObject senderObj)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    public void HideFieldPanel()
    {
        m_fieldPanelGo.SetActive(false);
    }

    void OnEnterField(int fieldID)
    {
        m_callBack.OnEnterField(fieldID);
    }
}
