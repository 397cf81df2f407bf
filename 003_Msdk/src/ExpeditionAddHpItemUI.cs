/*
 * Shows one card in a heal list with its health bar, power and a heal button. It keeps the data it
 * was last given so the button handler can act on it. ExpeditionAddHpItemData carries everything
 * the row needs, including the node and skill IDs and the star cost used when healing. A tap
 * checks remaining uses, full health and the player's star total before sending a heal command.
 */
using UnityEngine;
using TG;

public class ExpeditionAddHpItemUI
{
    public GameObject gameObject;
    private NormalCardHeadUI NormalCardHead;
    private UISlider Slider_HealthPercent;
    private UISpriteLabel FightNumLabel;
    private GameObject Button_AddHp;
    private UISprite Sprite_Button_AddHp;
    private UILabel Label_Button_AddHp;
    private UILabel Label_Health;
    private GameObject FXU_ExpeditionAddHp;

    private ExpeditionAddHpItemData data;
    public ExpeditionAddHpItemUI(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("ExpeditionSys/ExpeditionAddHpItem", parent);

        NormalCardHead = new NormalCardHeadUI(TGCommonFunc.GetGameObjectByName(gameObject, "NormalCardHead"));
        Slider_HealthPercent = TGCommonFunc.GetComponentByName<UISlider>(gameObject, "Slider_HealthPercent");
        FightNumLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "FightNumLabel");
        Button_AddHp = TGCommonFunc.GetGameObjectByName(gameObject, "Button_AddHp");
        // The button's sprite and label are looked up, and its tap handler wired, only when a
        // Button_AddHp child exists.
        if (Button_AddHp)
        {
            Sprite_Button_AddHp = Button_AddHp.GetComponent<UISprite>();
            Label_Button_AddHp = TGCommonFunc.GetComponentByName<UILabel>(Button_AddHp, "Label");
        }
        Label_Health = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Health");
        FXU_ExpeditionAddHp = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_ExpeditionAddHp");
        if (Button_AddHp)
        {
            TGCommonFunc.AddBtnMsg(Button_AddHp, AddCardHp);
        }
    }

    /// <summary>
    /// Checks run in order. With no uses left, a message naming buttonName is shown. At full health
    /// (1.0 or more), a message is shown. Otherwise the heal command is sent only if the star total
    /// covers cost; if not, a shortage message is shown. Nothing happens before SetData has
    /// supplied data with a card.
    /// </summary>
    private void AddCardHp(GameObject go)
    {
        if (data != null && data.headData != null)
        {
            if (data.hasTimes)
            {
                if (data.healthPercent >= 1.0f)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("该武将血量已满，不需要再恢复");
                    return;
                }
                if (EldaRaCore.GetIntance().getExpTotalStar() >= data.cost)
                {
                    // The command is a space-separated string. For example, node 5, skill 12 and
                    // card 300 give "addExpeditionHp 5 12 300".
                    EldaRaCore.HandleGMCmd("addExpeditionHp " + data.nodeId + " " + data.skillId + " " + data.headData.Id);
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("星数不足");
                }
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("主公，每次只能" + data.buttonName + "一个武将。");
            }  
        }
    }

    public void SetData(ExpeditionAddHpItemData data)
    {
        // The row is enabled even when data is null. In that case it keeps showing whatever it
        // showed before.
        Enable(true);
        if (data != null)
        {
            this.data = data;
            NormalCardHead.SetData(data.headData, true);
            Slider_HealthPercent.value = data.healthPercent;
            FightNumLabel.text = string.Format("{0}", data.fightNum);
            Label_Health.text = data.health;
            FXU_ExpeditionAddHp.SetActive(data.showAddHpFx);
            Label_Button_AddHp.text = data.buttonName;
            // The button sprite switches between two names depending on whether uses remain.
            Sprite_Button_AddHp.spriteName = data.hasTimes ? "button2" : "button2_0";
        }
    }

    public void Enable(bool enable)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }

    public void Destroy()
    {
        NormalCardHead = null;
        Slider_HealthPercent = null;
        FightNumLabel = null;
        Button_AddHp = null;
        Label_Button_AddHp = null;
        Label_Health = null;
        FXU_ExpeditionAddHp = null;
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}

public class ExpeditionAddHpItemData
{
    public NormalCardHeadData headData;
    public float healthPercent;
    public int fightNum;
    public int cost;
    public string health;
    public bool showAddHpFx;
    public int skillId;
    public int nodeId;
    public string buttonName;
    public bool hasTimes;
}
