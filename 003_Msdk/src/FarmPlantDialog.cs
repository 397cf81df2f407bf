/*
 * Runs the dialog for a crop growing on the player's own plot. It shows the crop's reward icon,
 * name with yield, and a time string set by the caller. Cancel calls OnDeletePlant, Confirm calls
 * OnShowSpeedupTipsDialog and Close calls OnClosePlantDialog. Refresh reads SeedData, so it
 * expects a plot that holds a plant.
 */
using UnityEngine;

public class FarmPlantDialog
{
    GameObject m_dialog;
    ItemNormalUI m_item;                      //作物图标
    UILabel m_nameAndCountLabel;              //作物名字和个数
    UILabel m_timeLabel;                      //剩余时间

    public FarmPlantDialog(GameObject dialog, IFarmSysCallback callback)
    {
        m_dialog = dialog;

        GameObject itemObj = TGCommonFunc.GetGameObjectByName(m_dialog, "RewardItemPrefab");
        m_item = new ItemNormalUI(itemObj);
        m_nameAndCountLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_NameAndCount");
        m_timeLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_Time");

        //铲除回调
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Cancel"), delegate(GameObject obj)
        {
            callback.OnDeletePlant();
        });
        //加速回调
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Confirm"), delegate(GameObject obj)
        {
            callback.OnShowSpeedupTipsDialog();
        });
        //关闭回调
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Close"), delegate(GameObject obj)
        {
            callback.OnClosePlantDialog();
        });
    }

    public void Show(bool show)
    {
        m_dialog.SetActive(show);
    }

    public void Refresh(FarmLandData data)
    {
        ItemNormalData rewardData = data.SeedData.Item;
        m_item.Show(rewardData,string.Empty);
        m_item.HideItemName();
        // The count badge is hidden because the yield is shown in the label instead.
        m_item.HideCount();
        int add = data.GetBuffAddProduct();
        if (add > 0)
        {
            // The base yield (fertilize and steal adjusted) is shown in yellow and the buff bonus
            // in green. Example: base 80 with bonus 20 reads "Name  80(+20)"; with no bonus, the
            // "(+n)" part is dropped.
            m_nameAndCountLabel.text = string.Format("{0}  [ffe957]{1}[-][5aff7d](+{2})", rewardData.ItemName, data.GetProduct().ToString(), add.ToString());
        }
        else
        {
            m_nameAndCountLabel.text = string.Format("{0}  [ffe957]{1}", rewardData.ItemName, data.GetProduct().ToString());
        }
    }

    public void SetTime(string time)
    {
        m_timeLabel.text = time;
    }
}
