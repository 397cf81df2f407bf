/*
 * Builds the title panel from the TitleSys/TitleManagerSys prefab under the UI camera and fills
 * BtnsList with one TitleBtnMgr button per entry in TitleManagerSys.dataList. A title button
 * stores its title in the TitleManagerSys singleton and clears isHideTitle, while the hide button
 * sets it. OK reads that shared state to either hide the player's title or send the equip command,
 * then destroys the panel, and the next Show rebuilds it.
 */
using UnityEngine;
using static GameClient;

public class TitleManagerSysUI
{
    public GameObject gameObject;
    GameObject Btn_Close;
    GameObject Btn_Ok;
    UILabel DesLabel;
    UILabel Accesslabel;
    GameObject HaveObj;
    GameObject NoneObj;
    GameObject BtnsList;

    GameObject Btn_HideTitle;
    public bool isSelected = true;
    public TitleManagerSysUI()
    {
       
        Init();
    }

    void Init()
    {
        GameObject NguiCamera = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("TitleSys/TitleManagerSys", NguiCamera);
        Btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Back");
        Btn_Ok = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_OK");

        DesLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Deslabel");
        Accesslabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "HaveLabel");

        HaveObj = TGCommonFunc.GetGameObjectByName(gameObject, "haveHitle");
        NoneObj = TGCommonFunc.GetGameObjectByName(gameObject, "noneHitle");
        BtnsList = TGCommonFunc.GetGameObjectByName(gameObject, "BtnsList");

        Btn_HideTitle = TGCommonFunc.GetGameObjectByName(gameObject, "HideTitle");
        TGCommonFunc.AddBtnMsg(Btn_Close, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.ROLE_BTN);
        TGCommonFunc.AddBtnMsg(Btn_Ok, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.ROLE_BTN);
        TGCommonFunc.AddBtnMsg(Btn_HideTitle, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.ROLE_BTN);

        // Each new panel starts with hiding off, before Show switches it to the hide choice.
        TitleManagerSys.GetInstance().isHideTitle = false;
    }

    public void Show()
    {

        // After OnDestroy, the destroyed object compares equal to null under Unity's overloaded
        // ==, so reopening the panel runs Init again.
        if (gameObject == null)
        {
            Init();
        }

        if (TitleManagerSys.GetInstance().dataList.Count > 0)
        {
            ChangeTitlePanel(true);
            // Old buttons are cleared before new ones are added, so the list holds one button per
            // title.
            ClearList();
            for (int i = 0; i < TitleManagerSys.GetInstance().dataList.Count; i++)
            {
                GameObject go = PubMethod.GetInstanceGObyPath("TitleSys/TitleBtn", BtnsList);
                TitleBtnMgr mgr = new TitleBtnMgr(go);
                mgr.Show(TitleManagerSys.GetInstance().dataList[i]);
            }

            // Pressing the hide button in code makes hiding the default each time the panel opens.
            // OK hides the title unless a title button is clicked first.
            buttonClick(Btn_HideTitle);
        }
        else
        {
            ChangeTitlePanel(false);
        }
    }

    void buttonClick(GameObject btn)
    {
        if (btn == Btn_Close)
        {
            OnDestroy();
        }
        else if (btn == Btn_Ok)
        {
            // Hide path clears the name above the player; show path sends the equip command for
            // the picked title and displays that title's name.
            if (TitleManagerSys.GetInstance().isHideTitle)
            {
                TitleManagerSys.GetInstance().ChangeTitleType(NameActiveType.NameType_deactive);
                EldaRaCore.HandleGMCmd("hideSmartName");
                
                LobbyPlayerBase myself = CommonBuildingsMgr.getInstance().getMyPlayer();
                if (myself != null)
                {
                    myself.ChangeTitleLabel(string.Empty);
                    
                }
            }
            else
            {
                TitleManagerSys.GetInstance().ChangeTitleType(NameActiveType.NameType_active);
                // SelectedTitleID copies the picked title into TitleID. data is still null if no
                // title button was clicked, so the equip command is skipped and the label falls
                // back to the equipped title's name from game_client_.
                TitleManagerSys.GetInstance().SelectedTitleID();
                if (TitleManagerSys.GetInstance().data != null)
                {
                    EldaRaCore.HandleGMCmd("equipSmartName " + TitleManagerSys.GetInstance().data.name_id_);
                }
                LobbyPlayerBase myself = CommonBuildingsMgr.getInstance().getMyPlayer();
                if (myself != null)
                {
                    myself.ChangeTitleLabel(TitleManagerSys.GetInstance().data != null ? TitleManagerSys.GetInstance().data.smart_name_ : game_client_.getEuipSmartName().smart_name_);
                    
                }
            }
           
            OnDestroy();
        }
        else if (btn == Btn_HideTitle)
        {
            TitleManagerSys.GetInstance().isHideTitle = true;
            ChangeDesAndHave("不再向玩家展示你的称号", "无");
        }
    }

    public void OnDestroy()
    {
        ClearList();
        GameObject.Destroy(gameObject);
    }

    private void ClearList()
    {
        // Destroy is deferred to the end of the frame, so childCount stays the same while this
        // loop runs.
        for (int i = 0; i < BtnsList.transform.childCount; i++)
        {
            GameObject.Destroy(BtnsList.transform.GetChild(i).gameObject);
        }
    }

    public void ChangeDesAndHave(string des, string access)
    {
        DesLabel.text = des;
        Accesslabel.text = access;
    }

    /// <summary>
    /// Shows the title list panel when there are titles and the empty-state panel when there are
    /// none.
    /// </summary>
    void ChangeTitlePanel(bool IsHaveTitle)
    {
        HaveObj.SetActive(IsHaveTitle);
        NoneObj.SetActive(!IsHaveTitle);
    }

    void TitleBtnClick(int id)
    {

    }
}
/// <summary>
/// Wraps one instantiated TitleBtn prefab. It shows a title's name on both labels and, when
/// clicked, makes that title the pick in TitleManagerSys.
/// </summary>
public class TitleBtnMgr
{
    GameObject BtnGo;

    UISprite sprite;
    UILabel label1;
    UILabel label2;
    SSmartNameData data;
    public TitleBtnMgr(GameObject go)
    {
        BtnGo = go;
        sprite = TGCommonFunc.GetComponentByName<UISprite>(BtnGo, "TitleBtn");
        label1 = TGCommonFunc.GetComponentByName<UILabel>(BtnGo, "Label1");
        label2 = TGCommonFunc.GetComponentByName<UILabel>(BtnGo, "Label2");

        TGCommonFunc.AddBtnMsg(sprite.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.ROLE_BTN);
    }

    public void Show(SSmartNameData data)
    {
        this.data = data;
        label1.text = data.smart_name_;
        label2.text = data.smart_name_;
    }

    public void buttonClick(GameObject btn)
    {

        if (btn == sprite.gameObject)
        {
            // SelectedTitle updates the panel text. Clearing isHideTitle makes OK take the equip
            // path instead of the hide path.
            TitleManagerSys.GetInstance().SelectedTitle(data);
            TitleManagerSys.GetInstance().isHideTitle = false;
        }
    }

   

}
