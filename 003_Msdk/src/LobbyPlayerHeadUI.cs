/*
 * Keeps a player's name, title, fighting marker and camp icons in a label prefab and positions it
 * over the player on the UI camera. The constructor taking player info parents the prefab under
 * the UI camera, caches its child parts and fills them through Refresh. The name-only constructor
 * instantiates the prefab without a parent and sets just the main label. Callers move the label by
 * passing the player's world position to UpdateHeadUI.
 */
using UnityEngine;
using static GameClient;

public class LobbyPlayerHeadUI {

	GameObject 	m_panelObj;
	Camera 		m_camera;
    UILabel m_uiLable;
	GameObject 	m_attackGo;
	Vector3 	m_position;
    GameObject m_forceType;
    GameObject m_qunType;
    GameObject m_lvType;
    UILabel TitleLabel;
    /// <summary>
    /// Copied from the player info; ChangeTitleName ignores updates for any other id.
    /// </summary>
    int PlayerId;
	public LobbyPlayerHeadUI(LobbyPlayerInfo playerInfo, Camera sceneCamera)
	{
		m_camera = sceneCamera;
        PlayerId = playerInfo.m_playerID;
		m_panelObj = PubMethod.GetInstanceGObyPath("LobbySys/LobbyCharLabel", EldaRaCore.GetIntance().GetUICameraGO());
		if( m_panelObj )
		{
			m_uiLable = m_panelObj.GetComponent<UILabel>();
            TitleLabel = TGCommonFunc.GetComponentByName<UILabel>(m_panelObj, "TitleName");
            m_forceType = TGCommonFunc.GetGameObjectByName(m_panelObj, "ForceType");
            m_qunType = TGCommonFunc.GetGameObjectByName(m_forceType, "Sprite_Qun");
            m_lvType = TGCommonFunc.GetGameObjectByName(m_forceType, "Sprite_Lv");
            // The camp icons start hidden and appear only once SetForceType is called.
            m_forceType.SetActive(false);
			Refresh(playerInfo);

			SetHeadUIPos(playerInfo.RoleInitPos);
		}
	}
    public LobbyPlayerHeadUI(string roleName, Vector3 initPos, Camera sceneCamera)
    {
        m_camera = sceneCamera;
        
        Object resPrefab = null;
        GameObject createObj = null;
        resPrefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Object>("LobbySys/LobbyCharLabel");
        createObj = Object.Instantiate(resPrefab) as GameObject;
        m_panelObj = createObj;
        m_uiLable = m_panelObj.GetComponent<UILabel>();
        m_uiLable.text = roleName;

        SetHeadUIPos(initPos);
    }
	public void Refresh(LobbyPlayerInfo playerInfo)
	{
		m_uiLable.text = playerInfo.m_playerName;
        TitleLabel.text = playerInfo.titleName;
		IsFighting(playerInfo.m_isFight);
	}
    public void ChangeTitleName(int p_id,string titleName)
    {
        if (p_id == PlayerId)
        {
            TitleLabel.text = titleName;
        }
    }
	public void UpdateHeadUI(Vector3 playerPos)
	{
		SetHeadUIPos(playerPos);
	}

	void SetHeadUIPos(Vector3 playerPos)
	{
		// If the scene camera or the current UI camera is missing, the label keeps its previous
		// position.
		if( m_camera && UICamera.currentCamera )
		{
			m_position = m_camera.WorldToScreenPoint(playerPos);
			m_position = UICamera.currentCamera.ScreenToWorldPoint(m_position);

			m_position.z = 0.0f;
			m_panelObj.transform.position = m_position;
		}
	}

	public void SetLabelInfo( string label )
	{
		m_uiLable.text = label;
	}

	public void SetLabelColor(Color color)
	{
        m_uiLable.color = color;
    }

	public void IsFighting( bool fight )
	{
		// The attack picture is created under the panel the first time fight is true and reused
		// afterwards; false only hides an existing one.
		if( fight && m_attackGo == null )
		{
            m_attackGo = PubMethod.GetInstanceGObyPath("LobbySys/AttackPic", m_panelObj);
		}

		if(m_attackGo != null)
		{
			m_attackGo.SetActive(fight);
		}
    }
    public void SetForceType(EHuLaoCamp camp)
    {
        m_forceType.SetActive(true);
        // One icon shows for QUN and the other for LV; any other camp shows the container with
        // both icons hidden.
        m_qunType.SetActive(camp == EHuLaoCamp.HULAO_CAMP_QUN);
        m_lvType.SetActive(camp == EHuLaoCamp.HULAO_CAMP_LV);
    }
    public void SetActive(bool active)
    {
        if (m_panelObj != null)
        {
            m_panelObj.SetActive(active);
        }
    }
    public void DestroyHeadUI()
    {
        if (m_panelObj!=null)
        {
            Object.Destroy(m_panelObj);
            m_panelObj = null;
        }
    }
}
