/*
 * Draws the points lottery panel and runs its spinning selection. The constructor binds 14 fixed
 * reward slots, named RewardItem0 to RewardItem13, and the lottery and close buttons, which only
 * forward to the callback interface. Show fills the slots from the data list and sets the cost
 * label. StartLottery hides both buttons and runs a coroutine on the panel that moves a highlight
 * around the slots, slowing near the target, then restores the buttons and calls
 * OnLotteryShowFinish. Show, Hide and Destroy stop all coroutines on the panel, which also ends a
 * running spin.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PointLotteryDialogUI
{
    private GameObject m_dialogGO;
    private UIPanel m_dialogPanel;
    private List<PointItemBoxUI> m_itemList;
    private UILabel m_decrip;
    private UISprite m_costIcon;
    private UILabel m_costLabel;
    private GameObject m_lotteryBtn;

    private GameObject m_closeBtn;

    private IPointLotteryDialogCallBack m_callBack = null;

    public PointLotteryDialogUI(GameObject dialogGO, IPointLotteryDialogCallBack callBack)
    {
        m_dialogGO = dialogGO;
        m_callBack = callBack;
        m_dialogPanel = m_dialogGO.GetComponent<UIPanel>();
        m_itemList = new List<PointItemBoxUI>();

        // The slot count is fixed at 14 here; rewards beyond 14 are never displayed, and the spin
        // uses this count.
        for (int i = 0; i < 14; i++)
        {
            GameObject boxGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, "RewardItem"+i);
            PointItemBoxUI itemBoxUI = new PointItemBoxUI(boxGO);
            m_itemList.Add(itemBoxUI);
        }  

        m_decrip = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_Descrip");
        m_costIcon = TGCommonFunc.GetComponentByName<UISprite>(m_dialogGO, "Sprite_CostType");
        m_costLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_Cost");

        m_lotteryBtn = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Btn_LotteryOne");
        TGCommonFunc.AddBtnMsg(m_lotteryBtn, OnLotteryClick);
        m_closeBtn = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Button_Close");
        TGCommonFunc.AddBtnMsg(m_closeBtn, OnCloseClick);
    }

    //---------------------------------------------------
    public void Show(List<ItemNormalData> itemDataList, int costPoint, long havePoint, string costSprite, string decrip)
    {
        m_dialogGO.SetActive(true);
        m_dialogPanel.StopAllCoroutines();

        for (int i = 0; i < m_itemList.Count; i++)
        {
            if (i < itemDataList.Count)
            {
                m_itemList[i].Show(itemDataList[i]);
            }
            else
            {
                m_itemList[i].Hide();
            }
        }
        m_decrip.text = decrip;
        m_costIcon.spriteName = costSprite;
        string isEnough = string.Empty;
        // The NGUI color tag turns the label red when points are short: 30 points against a cost
        // of 50 gives [ff0000]30/50, while 60 points gives 60/50.
        if (costPoint > havePoint)
        {
            isEnough="[ff0000]";
        }
        m_costLabel.text = isEnough + havePoint + "/" + costPoint;
        
    }

    public void Hide()
    {
        m_dialogPanel.StopAllCoroutines();
        m_dialogGO.SetActive(false);
    }

    public void Destroy()
    {
        Hide();
        GameObject.Destroy(m_dialogGO);
        m_dialogGO = null;
    }
    
    //---------------------------------------------------
    public void StartLottery(int resultIndex)
    {
        // Both buttons stay hidden until the coroutine completes, so no new draw or close can
        // start mid-spin.
        m_lotteryBtn.SetActive(false);
        m_closeBtn.SetActive(false);

        // The coroutine is hosted by the panel component, so StopAllCoroutines on that component
        // ends the spin.
        m_dialogPanel.StartCoroutine(LotteryShowTime(resultIndex));
    }

    private IEnumerator LotteryShowTime(int resultIndex)
    {
        int itemCount = m_itemList.Count;
        int round = UnityEngine.Random.Range(3, 6);
        // Counts the steps before landing. With 14 slots, 3 rounds and target 5, totalTimes is
        // 2*14+5 = 33, and the loop stops on the third round at slot 5.
        int totalTimes = (round - 1) * itemCount + resultIndex;
        float perUseTime = 0.2f;
        int remainTimes = totalTimes;
        for (int i = 0; i < round; i++)
        {
            for (int j = 0; j < itemCount; j++)
            {
                //让原选中的框取消选中
                if (j > 0)
                {
                    // Moves the highlight one slot; at slot 0 it clears the last slot, wrapping
                    // from the previous round.
                    m_itemList[j - 1].SetSelected(false);
                }
                else
                {
                    m_itemList[itemCount - 1].SetSelected(false);
                }

                //使目标选中
                m_itemList[j].SetSelected(true);

                remainTimes = totalTimes - (i * itemCount + j);
                // Far from the target, each step takes 4/(itemCount*(round-i+1)) seconds: 4/56 on
                // the first of 3 rounds and 4/28 on the last. Within 5 steps of the target, each
                // wait adds 0.1, so from about 0.095 the waits grow to roughly 0.195, 0.295 and on
                // up to 0.595 seconds.
                if (remainTimes > 5)
                {
                    perUseTime = 4f / (itemCount * (round - i + 1));
                }
                else if (remainTimes == 0)
                {
                    // At zero the target is highlighted and the loop exits without waiting. When
                    // resultIndex is below the slot count, totalTimes lands inside the last round,
                    // so the outer loop ends too.
                    break;
                }
                else
                {
                    perUseTime = perUseTime + 0.1f;
                }
                yield return new WaitForSeconds(perUseTime);
            }
        }  
        // Holds the result on screen briefly before the buttons return and the callback fires.
        yield return new WaitForSeconds(0.5f);
        m_lotteryBtn.SetActive(true);
        m_closeBtn.SetActive(true);

        if (m_callBack != null)
        {
            m_callBack.OnLotteryShowFinish();
        }
    }

    #region 按钮事件
    private void OnLotteryClick(GameObject go)
    {
        if (m_callBack != null)
        {
            m_callBack.OnLotteryClick();
        }
    }

    private void OnCloseClick(GameObject go)
    {
        if (m_callBack != null)
        {
            m_callBack.OnCloseClick();
        }
    }
    #endregion
}



public class PointItemBoxUI
{
    private GameObject m_boxGO;
    private ItemNormalUI m_itemNormalUI;

    private GameObject m_selected;

    public PointItemBoxUI(GameObject boxGO)
    {
        m_boxGO = boxGO;
        m_itemNormalUI = new ItemNormalUI(m_boxGO);
        m_selected = TGCommonFunc.GetGameObjectByName(m_boxGO, "Sprite_SelectedBg");
    }

    /// <summary>
    /// Showing a slot also clears its highlight, so a refresh after a spin leaves no slot selected.
    /// </summary>
    public void Show(ItemNormalData itemData)
    {
        m_boxGO.SetActive(true);
        m_itemNormalUI.Show(itemData, string.Empty);
        SetSelected(false);
    }
    public bool Active
    {
        get {
            return m_boxGO.activeSelf;
        }
    }

    public void SetSelected(bool selected)
    {
        m_selected.SetActive(selected);
    }

    public ItemNormalData GetItemData()
    {
        return m_itemNormalUI.DialogData;
    }

    public void Hide()
    {
        m_boxGO.SetActive(false);
    }
}
