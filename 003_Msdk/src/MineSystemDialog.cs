/*
 * Builds the mining system's UI. A lazily created singleton manager instantiates the MineSystem
 * prefab under the UI camera. Its init then creates each sub-panel against that root and hands
 * them the IMineSystem callback, so button clicks go back to the game logic. Two small panels are
 * defined here: a description popup that can only hide itself, and a finish panel that lists up to
 * three distinct robbers and turns taps into reward or revenge requests. Sub-panels exist only
 * after init has run, and Destroy removes the root and the singleton so the next getInstance
 * builds everything again.
 */
using System.Collections.Generic;
using UnityEngine;
using Cross;
using ProtoTable;

public class MineDescriptionUI
{
    GameObject gameObject;

    public MineDescriptionUI(GameObject parent)
    {
        gameObject = TGCommonFunc.GetGameObjectByName(parent, "MineDescriptionUI");
        GameObject shelter = TGCommonFunc.GetGameObjectByName(gameObject, "Shelter");
        GameObject Close_Btn = TGCommonFunc.GetGameObjectByName(gameObject, "Close_Btn");
        // The close button and the shelter backdrop both hide the panel.
        TGCommonFunc.AddBtnMsg(Close_Btn, OnCloseDialog);
        TGCommonFunc.AddBtnMsg(shelter, OnCloseDialog);
    }

    public bool show
    {
        set
        {
            gameObject.SetActive(value);
        }
    }

    void OnCloseDialog(GameObject go)
    {
        show = false;
    }
}
/// <summary>
/// 矿点抢夺完毕界面 挑战结束界面
/// </summary>
public class MineFinishUIScript
{
    IMineSystem m_callBack;
    GameObject gameObject;
    UIGrid Grid;
    UISprite Sprite_Box;
    UISprite Sprite_CloseBg;
    public MineFinishUIScript(GameObject parent, IMineSystem callBack)
    {
        m_callBack = callBack;
        gameObject = TGCommonFunc.GetGameObjectByName(parent, "MineFinishUI");
        Grid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Grid");
        Sprite_Box = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Box");
        Sprite_CloseBg = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_CloseBg");

        // Tapping either the box or the background asks the callback for the reward. The panel
        // does not hide itself here.
        TGCommonFunc.AddBtnMsg(Sprite_Box.gameObject, requestReward);
        TGCommonFunc.AddBtnMsg(Sprite_CloseBg.gameObject, requestReward);
    }

    void requestReward(GameObject obj)
    {
        m_callBack.OnGetReward();
    }

    void requestRevange(GameObject obj)
    {
        // Reads the two ids back out of the item name that setEnemyList builds. A name of "12_345"
        // gives OnRevangePlayer(12, 345), with the first part parsed as int and the second as
        // long.
        string[] str = obj.name.Split('_');
        m_callBack.OnRevangePlayer(int.Parse(str[0]), long.Parse(str[1]));
    }

    public void setEnemyList(List<GameClient.SMineRobbedLog_Pack> robLogs)
    {
        show = true;
        for (int i = 0; i < Grid.transform.childCount; i++)
        {
            Object.Destroy(Grid.transform.GetChild(i).gameObject);
        }
        // Destroy only takes effect at the end of the frame, so the old items are also detached
        // here. Otherwise they would still be grid children when Reposition lays out the new ones.
        Grid.transform.DetachChildren();
        // Tracks robbers already shown so each one appears once, keeping the first log of each in
        // list order and stopping at three. For robbers A, A, B, C, D the grid shows A, B and C.
        List<string> playerIds = new List<string>();
        for (int i = 0; i < robLogs.Count; i++)
        {
            if (playerIds.Count >= 3)
            {
                break;
            }
            if (playerIds.Contains(robLogs[i].s_p_id.ToString()))
            {
                continue;
            }
            GameObject Item = PubMethod.GetInstanceGObyPath("MineSystem/MineEnemyItem", Grid.gameObject);         
            Item.GetComponentInChildren<UILabel>().text = robLogs[i].robber_name_;           
            UITexture Texture_Head = Item.transform.Find("Texture_Head").gameObject.GetComponent<UITexture>();
            if (Texture_Head != null)
            {
                Texture_Head.mainTexture = null;
                Texture_Head.material = PubMethod.GetPlayerIconMaterialById(robLogs[i].headIcon_id_);
                
            }            
            UISprite _revange = Item.transform.Find("Sprite_Revange").gameObject.GetComponent<UISprite>();
            // The revenge marker is visible for any non-zero revenge_flag.
            _revange.gameObject.SetActive(!(robLogs[i].revenge_flag == 0));            
            // Encodes the robber id and log id as "<s_p_id>_<log_id>" so requestRevange can
            // recover both from the clicked object.
            Item.name = robLogs[i].s_p_id.ToString() + "_" + robLogs[i].log_id_;
            TGCommonFunc.AddBtnMsg(Item, requestRevange);
            playerIds.Add(robLogs[i].s_p_id.ToString());
        }
        Grid.Reposition();
    }

    public bool show
    {
        set
        {
            gameObject.SetActive(value);
        }
    }
}

public class MineUIManager
{
    static MineUIManager instance;
    GameObject fatherObject;
    IMineSystem m_callBack;
    
    GameObject Button_Back;
    GameObject Button_Record;
    public MineMainUI mineMainUI;
    public MineRecordUI mineRecordUI;
    public MineSceneUI mineSceneUI;
    public MineGetRewardUI mineRewardUI;
    public MinePointCheckUI minePointCheckUI;
    public MinePlunderFailUI minePlunderFailUI;
    public MinerInfoUI minerInfoUI;
    public MineDescriptionUI mineDescriptionUI;
    public MineFinishUIScript mineFinishUI;
    
    public GameObject WaitingUI;
	public MineExtraBoxRewardUI mineExtraBoxRewardUI;

    GameObject FXU_CloudOpen;
    public MineUIManager()
    {
        // Stops every coroutine on the core before building the UI, which also ends a pending
        // hideRefreshEfx started by an earlier manager.
        EldaRaCore.GetIntance().StopAllCoroutine();
        GameObject uiCameraGo = EldaRaCore.GetIntance().GetUICameraGO();
        fatherObject = PubMethod.GetInstanceGObyPath("MineSystem/MineSystem", uiCameraGo);

        Button_Back = TGCommonFunc.GetGameObjectByName(fatherObject, "Button_Back");
        Button_Record = TGCommonFunc.GetGameObjectByName(fatherObject, "Button_MineRecord");
        FXU_CloudOpen = TGCommonFunc.GetGameObjectByName(fatherObject, "FXU_CloudOpen");
        TGCommonFunc.AddBtnMsg(Button_Back, OnBackBtn);
        TGCommonFunc.AddBtnMsg(Button_Record, OnRecordBtn);
    }

    public static MineUIManager getInstance()
    {
        if (instance == null)
        {
            instance = new MineUIManager();
        }
        return instance;
    }

    /// <summary>
    /// Shows the cloud effect and uses the core's coroutine runner to turn it off two seconds
    /// later.
    /// </summary>
    public void showRefreshEfx()
    {
        FXU_CloudOpen.SetActive(true);
        EldaRaCore.GetIntance().StartCoroutine(hideRefreshEfx());
    }

    IEnumerator<WaitForSeconds> hideRefreshEfx()
    {
        yield return new WaitForSeconds(2);
        FXU_CloudOpen.SetActive(false);
    }

    /// <summary>
    /// Must run before any sub-panel field is used. Each panel looks up its own child of the root
    /// created in the constructor.
    /// </summary>
    public void init(IMineSystem callBack)
    {
        m_callBack = callBack;
        mineMainUI = new MineMainUI(fatherObject, callBack);
        mineRecordUI = new MineRecordUI(fatherObject, callBack);
        mineSceneUI = new MineSceneUI(fatherObject, m_callBack);
        mineRewardUI = new MineGetRewardUI(fatherObject, m_callBack);
        minePointCheckUI = new MinePointCheckUI(fatherObject, callBack);
        minePlunderFailUI = new MinePlunderFailUI(fatherObject, callBack);
        minerInfoUI = new MinerInfoUI(fatherObject, callBack);
        mineDescriptionUI = new MineDescriptionUI(fatherObject);
        mineFinishUI = new MineFinishUIScript(fatherObject, callBack);
        WaitingUI = TGCommonFunc.GetGameObjectByName(fatherObject, "WaitingUI");
        mineExtraBoxRewardUI = new MineExtraBoxRewardUI(fatherObject,callBack);
    }

    void OnBackBtn(GameObject go)
    {
        // The buttons are wired in the constructor, before init supplies the callback, so clicks
        // in that gap are ignored.
        if (m_callBack != null)
            m_callBack.OnBackBtn();
    }

    void OnRecordBtn(GameObject go)
    {
        if (m_callBack != null)
            m_callBack.OnMineRecordBtn();
    }
    
    public void Destroy()
    {
        if (fatherObject != null)
        {
            Object.Destroy(fatherObject);
            // Clearing the singleton makes the next getInstance instantiate a new root prefab.
            instance = null;
        }
    }
}
