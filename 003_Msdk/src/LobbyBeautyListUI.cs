/*
 * Builds the grid of selectable portraits for the love-omen feature and reports which one the
 * player taps. One of the two constructors clones or loads the prefab under the UI camera, and
 * each child of "Beautys" becomes a pressable UISprite. SetData then fills those sprites in child
 * order. Clicks on a portrait or on the back button go only to the ILobbyBeautyCallBack passed in,
 * and Destroy drops every reference and destroys the instance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 爱情预兆好感度选择UI
/// Piece_Details_LikeabiltyJudge
/// </summary>
public class LobbyBeautyListUI {

    private GameObject m_gameObject;                            // 挂载界面的父节点
    private GameObject Texture_Bg;                              // 背景大图(可点击)
    private GameObject Button_Back;                             // 返回按钮

    // 界面元素
    private GameObject Beautys;                                 // 美女的父节点
    /// <summary>
    /// One entry per child of "Beautys", in child order; a position in this list is the index
    /// passed to OnSelectBeauty.
    /// </summary>
    private List<UISprite> Texture_BeautyList;                  // 美女预制

    private ILobbyBeautyCallBack m_callBack;


    /// <summary>
    /// Loads the prefab by path itself; unlike the other constructor it does not check that the
    /// load succeeded.
    /// </summary>
    public LobbyBeautyListUI(ILobbyBeautyCallBack callBack) {
        m_callBack = callBack;
        GameObject uiCameraGO = EldaRaCore.GetIntance().GetUICameraGO();
        // 获取
        m_gameObject = PubMethod.GetInstanceGObyPath("LobbySys/LobbyBeautyList", uiCameraGO);

        Texture_Bg = TGCommonFunc.GetGameObjectByName(m_gameObject, "Texture_Bg");
        Button_Back = TGCommonFunc.GetGameObjectByName(m_gameObject, "Button_Back");

        Beautys = TGCommonFunc.GetGameObjectByName(m_gameObject, "Beautys");
        // Every child is assumed to carry a UISprite, since the loop uses the component without a
        // null check.
        int childCount = Beautys.transform.childCount;
        Texture_BeautyList = new List<UISprite>();
        for (int i = 0; i < childCount; i++) {
            // 获取子节点上的组件
            UISprite sprite = Beautys.transform.GetChild(i).GetComponent<UISprite>();

            // 按钮按下效果
            TGCommonFunc.AddBtnScaleAndColor(sprite.gameObject);
            // All portraits share one handler, which finds the clicked sprite by reference in
            // Texture_BeautyList.
            TGCommonFunc.AddBtnMsg(sprite.gameObject, OnBtnClick);

            Texture_BeautyList.Add(sprite);
        }
        // 按钮按下效果
        TGCommonFunc.AddBtnMsg(Button_Back, delegate(GameObject gg) { m_callBack.OnCloseBeautyList(); });
    }

    /// <summary>
    /// Takes an already loaded asset and clones it under the UI camera; on a null asset it returns
    /// with every field left null.
    /// </summary>
    public LobbyBeautyListUI(Object obj, ILobbyBeautyCallBack callBack) {
        if (obj == null) {
            return;
        }
        m_callBack = callBack;
        GameObject uiCameraGO = EldaRaCore.GetIntance().GetUICameraGO();
        // 获取
        m_gameObject = Object.Instantiate(obj) as GameObject;
        PubMethod.DefineChildPosition(m_gameObject, uiCameraGO);

        Texture_Bg = TGCommonFunc.GetGameObjectByName(m_gameObject, "Texture_Bg");
        Button_Back = TGCommonFunc.GetGameObjectByName(m_gameObject, "Button_Back");

        Beautys = TGCommonFunc.GetGameObjectByName(m_gameObject, "Beautys");
        int childCount = Beautys.transform.childCount;
        Texture_BeautyList = new List<UISprite>();
        for (int i = 0; i < childCount; i++) {
            // 获取子节点上的组件
            UISprite sprite = Beautys.transform.GetChild(i).GetComponent<UISprite>();

            // 按钮按下效果
            TGCommonFunc.AddBtnScaleAndColor(sprite.gameObject);
            TGCommonFunc.AddBtnMsg(sprite.gameObject, OnBtnClick);

            Texture_BeautyList.Add(sprite);
        }
        // 按钮按下效果
        TGCommonFunc.AddBtnMsg(Button_Back, delegate(GameObject gg) { m_callBack.OnCloseBeautyList(); });
    }

    /// <summary>
    /// Reports the list position of the clicked portrait; nothing is sent when no callback was
    /// given.
    /// </summary>
    private void OnBtnClick(GameObject go) {
        
        // 选择不同的美女
        for (int i = 0; i < Texture_BeautyList.Count; i++) {
            if (go == Texture_BeautyList[i].gameObject && m_callBack != null) {
                m_callBack.OnSelectBeauty(i);
            }
        }
    }

    /// <summary>
    /// Shows the panel and fills the slots in order. Each entry is "spriteName" or
    /// "spriteName|atlasName". Slots with no matching entry keep their current sprite, and extra
    /// entries are ignored.
    /// </summary>
    public void SetData(List<string> resList) {
        Enable(true);
        for (int i = 0; i < Texture_BeautyList.Count; i++) {
            // resList表为动态表,可能比界面上摆的数量多或者少
            if (resList.Count > i) {
                string[] strs = resList[i].Split('|');
                Texture_BeautyList[i].spriteName = strs[0];
                // With only a sprite name the slot keeps its existing atlas.
                if (strs.Length > 1) {
                    Texture_BeautyList[i].atlas = PubMethod.GetAtlasByAtlasName(strs[1], false, false);
                }
            }
        }
    }

    public void Enable(bool enable) {
        // Calls SetActive only when the state actually changes, and does nothing before a prefab
        // exists.
        if (m_gameObject != null && m_gameObject.activeSelf != enable) {
            m_gameObject.SetActive(enable);
        }
    }

    /// <summary>
    /// After this the object cannot be shown again; the owner must build a new one.
    /// </summary>
    public void Destroy() {
        Texture_Bg = null;
        Button_Back = null;
        Beautys = null;
        if (Texture_BeautyList != null) {
            Texture_BeautyList.Clear();
            Texture_BeautyList = null;
        }
        if (m_gameObject != null) {
            Object.Destroy(m_gameObject);
            m_gameObject = null;
        }
    }
}
