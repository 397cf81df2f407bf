/*
 * Shows a talk-style dialog made of a text panel, a button group and an NPC model held by a
 * separate half-body camera. NewSysOpenTalkDialog owns the camera, the model and the button group,
 * and passes text on to NewSysOpenTalkDialogUI. That class owns the panel and reports a click on
 * its collider through the handler given at construction. Models load asynchronously, and m_loadId
 * makes loads that finish after a newer request discard themselves.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

/// <summary>
/// 有人物谈话型的对话框，含有特效
/// </summary>
public class NewSysOpenTalkDialog
{
    private NewSysOpenTalkDialogUI m_dialogUI;
    public System.Action<int, string> m_dialogBtnAction;

    public GameObject m_camera;
    public DialogNpcHero m_player;
    private string m_prePrefabName = string.Empty;
    private int m_loadId;

    private string m_npcName;

    public DialogBtnGroupsUI m_btnGroupsUI;

    /// <summary>
    /// When there is no UI camera, only an error is logged and both UI parts stay null.
    /// </summary>
    public NewSysOpenTalkDialog(DialogUIMgr.m_dialogUIHandler callBack)
    {
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        if (parent != null)
        {
            m_dialogUI = new NewSysOpenTalkDialogUI(parent, callBack);
            m_btnGroupsUI = new DialogBtnGroupsUI(parent);
        }
        else
        {
            EldaRaCore.LogError("Debug  :Camera is null");
        }
    }

    public void ShowTips(bool isShow, Vector3 pos)
    {
        if (m_btnGroupsUI != null)
        {
            m_btnGroupsUI.ShowTips(isShow, pos);
        }
    }

    public void Destroy()
    {
        if (m_dialogUI != null)
        {
            m_dialogUI.Destroy();
            m_dialogUI = null;
        }

        DestroyPlayer();

        if (m_camera != null)
        {
            GameObject.Destroy(m_camera);
        }

        if (m_btnGroupsUI != null)
        {
            m_btnGroupsUI.Destroy();
            m_btnGroupsUI = null;
        }
    }

    /// <summary>
    /// 显示dialog
    /// </summary>
    /// <param name="content">的内容</param>
    /// <param name="showPrefabName">模型名字</param>
    /// <param name="npcName">的名字</param>
    public void ShowDialog(DialogContent content, string showPrefabName, string npcName)
    {
        m_npcName = npcName;

        // The camera is created before the model is requested, so the load callback can parent the
        // model to it.
        InitDialogCamera();
        SetNPCPrefab(showPrefabName);
        m_dialogUI.ShowDialog(content);
    }


    public void SetBtnGroupsEvents(System.Action<int, string> dialogEvent, List<string> btnNameList)
    {
        m_dialogBtnAction = dialogEvent;
        m_btnGroupsUI.SetBtnGroupsEvents(OnBtnEvent, btnNameList);
    }

    /// <summary>
    /// Adds the current NPC name to the button index before it reaches the caller's action.
    /// </summary>
    private void OnBtnEvent(int index)
    {
        if (m_dialogBtnAction != null)
        {
            m_dialogBtnAction(index, m_npcName);
        }
    }


    /// <summary>
    /// 设置显示的模型
    /// </summary>
    /// <param name="prefabName"></param>
    private void SetNPCPrefab(string prefabName)
    {
        // A new load starts only for a non-empty name that differs from the last one, so showing
        // the same NPC again reuses the model already loaded.
        if (!string.IsNullOrEmpty(prefabName) && !string.Equals(m_prePrefabName, prefabName))
        {
            DestroyPlayer();
            // DestroyPlayer has just incremented m_loadId, so the captured value marks this
            // request. Requesting A and then B before A arrives leaves m_loadId at 2, and A's
            // callback, holding 1, destroys its object.
            int loadId = m_loadId;

            EldaRaCore.GetIntance().GetCharacterFactory().CreateCharacter(AssetType.AT_Npc, prefabName, null, 0, 0, 0, 0, true, false, new ObjectCallback((UnityEngine.Object obj) =>
            {
                if (obj == null)
                {
                    return;
                }

                if (loadId != m_loadId)
                {
                    GameObject.Destroy(obj);
                    return;
                }

                GameObject npcGo = obj as GameObject;
                if (npcGo != null)
                {
                    if (m_camera != null)
                    {
                        // The model becomes a child of the render camera with its local position,
                        // rotation and scale reset, so it sits at the camera's origin.
                        npcGo.transform.parent = m_camera.transform;
                    }
                    npcGo.transform.localPosition = Vector3.zero;
                    npcGo.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    npcGo.transform.localScale = Vector3.one;
                }

                m_player = new DialogNpcHero(npcGo, prefabName);
                m_player.Appear(true);
                m_prePrefabName = prefabName;
            }));
        }

        // A model exists here only on the reuse path, because a new load has already cleared
        // m_player.
        if (m_player != null)
        {
            m_player.Appear(true);
        }
        // The name is recorded before the load finishes, so a second call with the same name skips
        // another load.
        m_prePrefabName = prefabName;

    }
    /// <summary>
    /// Besides freeing the model, this clears the remembered name and increments m_loadId, which
    /// makes any pending load discard its result.
    /// </summary>
    private void DestroyPlayer()
    {
        if (m_player != null)
        {
            m_player.Destory();
            GameObject.Destroy(m_player.GetGameObject());
            m_player = null;
        }
        m_prePrefabName = string.Empty;
        m_loadId++;
    }

    /// <summary>
    /// 隐藏dialog
    /// </summary>
    public void HideDialog()
    {
        // The model is only hidden, not destroyed, so the next ShowDialog with the same prefab
        // shows it again without loading.
        m_dialogUI.HideDialog();
        m_btnGroupsUI.HideBtnGroups();
        if (m_player != null)
        {
            m_player.Appear(false);
        }
    }


    /// <summary>
    /// 显示人物位置的
    /// </summary>
    private void InitDialogCamera()
    {
        // The half-body camera is instantiated with no parent and kept across dialogs until
        // Destroy.
        if (m_camera == null)
        {

            m_camera = PubMethod.GetInstanceGObyPath("SharePrefab/HalfBodyRenderCamera", null);
        }
    }
}

/// <summary>
/// Owns the dialog panel instantiated under the given parent; the constant strings are names of
/// children looked up inside it.
/// </summary>
public class NewSysOpenTalkDialogUI
{
    private const string m_dialogResStr = "PublicDialog/NewSysOpenTalkDialog";
    private const string m_colliderStr = "Collider";
    private const string m_contentStr = "Label_Dialog";
    private const string m_textureStr = "Texture";
    private const string m_nameStr = "Label_Name";

    private GameObject m_dialogPanel;
    private UILabel m_heroName;
    private UITexture m_heroImage;
    private UILabel m_dialogContent;
    private DialogUIMgr.m_dialogUIHandler m_callBack;

    public NewSysOpenTalkDialogUI(GameObject parent, DialogUIMgr.m_dialogUIHandler callBack)
    {
        m_callBack = callBack;

        m_dialogPanel = PubMethod.GetInstanceGObyPath(m_dialogResStr, parent);
        GameObject collider = TGCommonFunc.GetGameObjectByName(m_dialogPanel, m_colliderStr);

        m_heroName = TGCommonFunc.GetComponentByName<UILabel>(m_dialogPanel, m_nameStr);

        m_heroImage = TGCommonFunc.GetComponentByName<UITexture>(m_dialogPanel, m_textureStr);

        m_dialogContent = TGCommonFunc.GetComponentByName<UILabel>(m_dialogPanel, m_contentStr);

        TGCommonFunc.AddBtnMsg(collider, OnCloseDialog, UIButtonMsg.Trigger.OnClick, AudioType.AT_UI_BUTTON);
    }


    public void ShowDialog(DialogContent content)
    {
        m_dialogPanel.SetActive(true);
        m_heroName.text = content.m_name;
        m_dialogContent.text = content.m_dialog;

    }

    public void HideDialog()
    {
        m_dialogPanel.SetActive(false);
    }
    public void SetRenderTexture(RenderTexture texture)
    {
        m_heroImage.mainTexture = (Texture)texture;
    }

    public void Destroy()
    {
        if (m_dialogPanel != null)
        {
            GameObject.Destroy(m_dialogPanel);
            m_dialogPanel = null;
        }
    }

    /// <summary>
    /// Clicking the collider only calls the handler; hiding the panel is left to the caller, for
    /// instance through HideDialog.
    /// </summary>
    private void OnCloseDialog(GameObject go)
    {
        m_callBack();
    }
}
