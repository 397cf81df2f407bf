/// <summary>
/// Binds one mine battle record to a prefab row: the constructor finds the child widgets by name
/// and hooks up the revenge button, SetRecordItem fills them from a MineRecordDialogInfo and stores
/// the player id, revenge id and flag, and the click handler reads those stored values to either
/// show a notice or call back into IMineSystem. SetRecordItem has to run before a click can forward
/// real ids. MineChangeSysPara adds a battle-confirm flag and a card list to the base subsystem
/// parameter.
/// </summary>
public class MineRecordItem
{

    #region variable

    public UnityEngine.GameObject gameObject;
    private UISprite m_result;
    private UISprite m_playerIcon;
    private UITexture Texture_Icon;


    private UILabel m_playerLevel;
    private UILabel m_playerName;
    private UILabel m_info;

    private UILabel m_Label_Result;
    private UnityEngine.GameObject getRewardObj;

    private IMineSystem m_callBack;
    private int m_playerID;
    private long revangeId;
    /// <summary>
    /// The revenge callback is blocked only when this is 1. The button art and text switch on 0
    /// versus any other value.
    /// </summary>
    private byte m_revengeFlag;
    private UnityEngine.GameObject revengeBtn;
    #endregion

    #region init
    public MineRecordItem(UnityEngine.GameObject go, IMineSystem callBack)
    {
        this.gameObject = go;
        m_callBack = callBack;


        m_result = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Result");
        m_playerIcon = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Icon");
        Texture_Icon = TGCommonFunc.GetComponentByName<UITexture>(this.gameObject, "Texture_Icon");
        m_playerLevel = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_PlayerLevel");
        m_playerName = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_PlayerName");
        m_info = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Info");
        m_Label_Result = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Result");

        revengeBtn = TGCommonFunc.GetGameObjectByName(this.gameObject, "Button_Revenge");
        TGCommonFunc.AddBtnMsg(revengeBtn, OnRevengeBtn, UIButtonMsg.Trigger.OnClick, AudioType.AT_COMMON_BUTTON);
        getRewardObj = TGCommonFunc.GetGameObjectByName(this.gameObject, "GetReward");

    }

    public void SetRecordItem(MineRecordDialogInfo data)
    {
        // Null data hides the row and returns early, so the stored ids and flag from the previous
        // record stay in place.
        gameObject.SetActive(data != null);
        if (null == data)
            return;


        m_result.spriteName = data.m_result;
        m_Label_Result.text = data.m_realResult ? "防守胜利" : "防守失败";
        m_result.MakePixelPerfect();
        // The sprite icon is cleared, and the head image comes only from the texture material
        // chosen by headId.
        m_playerIcon.spriteName = string.Empty;
        Texture_Icon.mainTexture = null;
        Texture_Icon.material = PubMethod.GetPlayerIconMaterialById(data.headId, false);
        m_playerLevel.text = data.m_playerLevel;
        m_playerName.text = data.m_playerName;
        m_info.text = data.m_info;
        m_playerID = (int)data.m_playerID;
        revangeId = data.revangeId;
        m_revengeFlag = data.revenge_flag;
        revengeBtn.GetComponent<UISprite>().spriteName = data.revenge_flag == 0 ? "button2" : "button2_0";
        revengeBtn.GetComponentInChildren<UILabel>().text = data.revenge_flag == 0 ? "复仇" : "已复仇";
        for (int i = 0; i < data.m_rewardInfoBox.Count; i++)
        {
            var tempObj = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", getRewardObj);
            // Rewards sit 136 units apart starting at -25, so indices 0, 1 and 2 land at -25, 111
            // and 247.
            tempObj.transform.localPosition = new UnityEngine.Vector3(i * 136 - 25, 0, 0);
            tempObj.transform.localScale = new UnityEngine.Vector3(0.4f, 0.4f, 0.4f);
            var itemIcon = new ItemNormalUI(tempObj);
            var itemData = data.m_rewardInfoBox[i];
            itemIcon.Show(itemData, string.Empty);
            itemIcon.nameAndCountShow = false;
            // This needs a child named Label_RewardCount plus the index for every reward, so the
            // prefab must have as many labels as rewards shown.
            getRewardObj.transform.Find("Label_RewardCount" + i).gameObject.GetComponent<UILabel>().text = data.m_rewardInfoBox[i].ItemCount.ToString();
        }
    }

    private void OnRevengeBtn(UnityEngine.GameObject go)
    {
        if (m_revengeFlag == 1)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("无法再次复仇");  //无法再次复仇
            return;
        }
        else
            m_callBack.OnRevangePlayer(m_playerID, revangeId);
    }


    #endregion
}

public class MineChangeSysPara : ChangeSysPara
{
    public bool confirmBattle;
    public System.Collections.Generic.List<GameClient.SCardDisplayInfo> card; //我的布阵信息

    public MineChangeSysPara(ESubSys subSys) : base(subSys)
    {

    }

}
