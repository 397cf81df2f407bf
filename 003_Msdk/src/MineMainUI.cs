/*
 * Main entry panel of the mining system. It finds its UI under the parent, shows the player's
 * mining state as text and forwards button presses to the IMineSystem callback. The mine and
 * plunder buttons share one handler, which picks the area type by comparing the pressed object
 * with Button_Mine. setUIEnabled switches every BoxCollider2D under the panel on or off, and
 * ShowTips can add a double-revenue marker on top.
 */
using UnityEngine;
using static GameClient;
/** 
*@Description: 开采掠夺主界面
*/

public class MineMainUI
{
	private GameObject gameObject;

	private UILabel Label_MineState;
	private GameObject Button_Info;
	private GameObject Button_Mine;
	private GameObject Button_Plunder;
    private IMineSystem m_callBack;

	public MineMainUI(GameObject parent, IMineSystem callBack)
    {
        m_callBack = callBack;
        
		gameObject = TGCommonFunc.GetGameObjectByName (parent, "MineMainUI");

		Label_MineState = TGCommonFunc.GetComponentByName<UILabel> (gameObject, "Label_Info");
        Button_Mine = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Mine");
        Button_Plunder = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Plunder");
        Button_Info = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Info");

		TGCommonFunc.AddBtnMsg (Button_Info, OnInfoBtn);
        TGCommonFunc.AddBtnMsg(Button_Mine, OnRequestEnterMineBtn);
        // This uses the same handler as Button_Mine, and OnRequestEnterMineBtn tells the two apart
        // by object reference.
        TGCommonFunc.AddBtnMsg(Button_Plunder, OnRequestEnterMineBtn);
	}

    /// <summary>
    /// 设置UI数据
    /// </summary>
    public void setUIInfo(EMinePlayerStatus playerState)
    {
		gameObject.SetActive (true);
        // Any status other than the three handled below leaves the label empty.
        string stateLabel = string.Empty;

        if (playerState == EMinePlayerStatus.EMPS_Nothing)
        {
            stateLabel = "可以开采";
        }
        else if (playerState == EMinePlayerStatus.EMPS_Mining)
        {
            // The remaining time comes from the client's last-time value for the current
            // miner_db_id_ and is formatted by GetRemainTimeFromSeconds.
            stateLabel = "开采中\n" + PubMethod.GetRemainTimeFromSeconds(game_client_.getMineLastTime(game_client_.miner_db_id_));
        }
        else if (playerState == EMinePlayerStatus.EMPS_MiningOver)
        {
            stateLabel = "开采完成";
        }

		Label_MineState.text = stateLabel;
	}

    public void setUIEnabled(bool enable)
    {
        // GetComponentsInChildren returns the panel's own Transform as well, and by default it
        // skips inactive children, so colliders on hidden objects keep their current state.
        Transform[] uiTrans=gameObject.GetComponentsInChildren<Transform>();
        foreach (var item in uiTrans)
        {
            if (item.GetComponent<BoxCollider2D>()!=null)
            {
                item.GetComponent<BoxCollider2D>().enabled=enable;
            }
        }

    }

	public bool show
    {
		// Returns false instead of throwing when the panel was not found.
		get{ if (gameObject != null) {return  gameObject.activeSelf;}
            return false;
        }
		set
        {
			if (gameObject != null) {gameObject.SetActive (value);}
		}
	}

    /// <summary>
    /// 添加双倍效果
    /// </summary>
    public void ShowTips()
    {
        // The marker is added only when sysType equals 59. It is placed at the panel's origin with
        // unit scale, and its UIPanel depth is set to 100.
        int type = DoubleRevenueSys.GetInstance().sysType;
        if (type == 59)
        {
            GameObject obj = PubMethod.GetInstanceGObyPath("DoubleRevenueSysPrefab/DoubleRevenueTipsCircle", this.gameObject);
            if (obj != null)
            {
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                UIPanel panle = obj.GetComponent<UIPanel>();
                if (panle != null)
                {
                    panle.depth = 100;
                }
            }
        }
    }

    private void OnInfoBtn(GameObject go)
    {
        m_callBack.OnInfoBtn();
    }

    private void OnMineRecordBtn(GameObject go)
    {
        m_callBack.OnMineRecordBtn();
    }

    private void OnRequestEnterMineBtn(GameObject go)
    {
        // Any object other than Button_Mine, which in practice is Button_Plunder, maps to
        // MAT_HotArea.
        EMineAreaType type = go == Button_Mine ? EMineAreaType.MAT_PrivateArea : EMineAreaType.MAT_HotArea;
        m_callBack.OnRequestEnterMineBtn(type);
    }
}
