/*
 * Builds the role-creation UI under the UI camera and routes its input to an ICreateUICallBack.
 * The constructor maps each panel name to its head texture, side sprite and bottom text, then
 * instantiates the prefab. It wraps every child of Panel_SelectedHero in a SelectedHeroUI and
 * wires the submit and random-name buttons to the callback. The owner reads and writes the typed
 * name through RoleName and marks the chosen profession with SetSelectHero.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateRoleSysUI 
{
    private ICreateUICallBack m_callBack;
    private GameObject m_createRoleGo;
    private GameObject m_submitBtn;
    private Dictionary<string, SelectedHeroUI> m_selectHeroDic;
    private UIInput m_input;
    private Dictionary<string , SelectedHeroUI.ProfessionStringInfo> m_roleProfessionToStringDic;
    private UILabel m_bottomLabel;

    /// <summary>
    /// selectHeroName is the panel name shown as selected at start.
    /// </summary>
    public CreateRoleSysUI(ICreateUICallBack callBack,string selectHeroName)
    {
        m_callBack = callBack ;
        // The keys must match the child names of Panel_SelectedHero, since the lookup in the loop
        // below throws for a child with any other name.
        m_roleProfessionToStringDic = new Dictionary<string, SelectedHeroUI.ProfessionStringInfo>();

        m_roleProfessionToStringDic.Add("Role1", new SelectedHeroUI.ProfessionStringInfo()
        {
            HeadName = "LoadTexture/role1",
            RightLabel = "HeadLabel1",
            BottomLabel = "重视单次攻击的物理系角色"
        });
        m_roleProfessionToStringDic.Add("Role2", new SelectedHeroUI.ProfessionStringInfo()
        {
            HeadName = "LoadTexture/role2",
            RightLabel = "HeadLabel2",
            BottomLabel = "重视多次攻击的物理系角色"
        });
        m_roleProfessionToStringDic.Add("Role3", new SelectedHeroUI.ProfessionStringInfo()
        {
            HeadName = "LoadTexture/role3",
            RightLabel = "HeadLabel3",
            BottomLabel = "重视召唤系伤害的法术攻击角色"
        });
        m_roleProfessionToStringDic.Add("Role4", new SelectedHeroUI.ProfessionStringInfo()
        {
            HeadName = "LoadTexture/role4",
            RightLabel = "HeadLabel4",
            BottomLabel = "重视全体爆发伤害的法术攻击角色"
        });

        GameObject uiParent = EldaRaCore.GetIntance().GetUiCameraParent();
        // Without a UI camera parent the constructor stops here and leaves the UI objects unset.
        if (uiParent == null) return;
        uiParent.transform.position = new Vector3(0, 1000, 0);
        uiParent.transform.localScale = Vector3.one;

        GameResourceMgr resourceMgr = EldaRaCore.GetIntance().GetResourceMgr();

        var cameraGo = TGCommonFunc.GetComponentByName<UICamera>(uiParent, "Camera");
        var camera = TGCommonFunc.GetComponentByName<Camera>(uiParent, "Camera");
        // Depth 2 makes this camera render after any camera with a lower depth.
        camera.depth = 2;
        GameObject createRoleSys = resourceMgr.GetResourceByPath<GameObject>("CreateRoleSystemPrefab/CreateRoleSys");
        m_createRoleGo = TGCommonFunc.InstantiatePrefab(createRoleSys, cameraGo.gameObject);

        m_selectHeroDic = new Dictionary<string, SelectedHeroUI>();
        GameObject roleParent = TGCommonFunc.GetGameObjectByName(m_createRoleGo, "Panel_SelectedHero");
        for (int i = 0; i < roleParent.transform.childCount; i++)
        {
            GameObject roleProfession = roleParent.transform.GetChild(i).gameObject;
            SelectedHeroUI selectedHeroUICtrl = new SelectedHeroUI(roleProfession, m_roleProfessionToStringDic[roleProfession.name], callBack);
            m_selectHeroDic.Add(roleProfession.name, selectedHeroUICtrl);
        }

        m_input = TGCommonFunc.GetComponentByName<UIInput>(m_createRoleGo, "Input_Name");
        // Cleared so the field stays empty until a random name arrives or the player types one.
        m_input.value = string.Empty;
        m_submitBtn = TGCommonFunc.GetGameObjectByName(m_createRoleGo, "Button_Submit");
        TGCommonFunc.AddBtnMsg(m_submitBtn, OnSubmit, UIButtonMsg.Trigger.OnClick);

        GameObject randomNameBtn = TGCommonFunc.GetGameObjectByName(m_createRoleGo, "Btn_RandomName");
        TGCommonFunc.AddBtnMsg(randomNameBtn, (go) => m_callBack.OnRandomName(), UIButtonMsg.Trigger.OnClick);

        m_bottomLabel = TGCommonFunc.GetComponentByName<UILabel>(m_createRoleGo, "Label_BottomDecrip");

        SetSelectHero(selectHeroName);
    }


    /// <summary>
    /// DestroyImmediate removes the UI objects before this method returns.
    /// </summary>
    public void UnInstantiate()
    {
        MonoBehaviour.DestroyImmediate(m_createRoleGo);
        m_createRoleGo = null;
        m_selectHeroDic.Clear();
        m_selectHeroDic = null;
    }

    /// <summary>
    /// Read by OnSubmit and written when a random name arrives from the server.
    /// </summary>
    public string RoleName
    {
        get
        {
            return m_input.value;
        }
        set
        {
            m_input.value = value;
        }
    }
    
    void OnSubmit(GameObject go)
    {
        m_callBack.OnSubmit();
    }

    /// <summary>
    /// Selects the panel whose name matches and deselects all others; an unknown name deselects
    /// every panel and leaves the bottom text unchanged.
    /// </summary>
    public void SetSelectHero(string name)
    {
        foreach (var item in m_selectHeroDic)
        {
            item.Value.SetSelect(item.Key == name);
        }
        if (m_roleProfessionToStringDic.ContainsKey(name))
        {
            m_bottomLabel.text = m_roleProfessionToStringDic[name].BottomLabel;
        }
    }
}
