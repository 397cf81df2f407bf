/*
 * Shows one event line in a list. The constructor loads the EventInfo prefab asynchronously,
 * passing the parent along with the load call, and OverBundle instantiates the prefab under that
 * parent. SetData then shows or hides the line depending on its content and alternates the
 * background. SetData uses m_ui, m_content and m_background, which exist only after OverBundle has
 * run.
 */
using UnityEngine;

public class FamilySysChamberEventInfoUI
{
    private GameObject m_ui;
    private UILabel m_content;
    private UISprite m_background;

    public FamilySysChamberEventInfoUI(GameObject parent)
    {
        if (parent == null)
        {
            EldaRaCore.LogError("parent is null !!");
            return;
        }

        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("FamilySys/FamilySysChamber/EventInfo", AssetType.AT_Ui, OverBundle, parent);
    }

    private void OverBundle(Object bundle, params object[] _params)
    {
        // The parent arrives as the first extra load parameter. A missing bundle or parameter
        // leaves the line uncreated.
        if (bundle == null || _params.Length < 1)
        {
            return;
        }
        GameObject parent = (GameObject)_params[0];
        m_ui = PubMethod.GetInstanceGobyPrefab((GameObject)bundle, parent);
        m_content = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_Content");
        m_background = TGCommonFunc.GetComponentByName<UISprite>(m_ui, "Sprite_Background");
    }

    public void SetData(string content,int index)
    {
        bool t_active= !string.IsNullOrEmpty(content);
        m_ui.SetActive(t_active);

        if (t_active)
        {
            m_content.text = content;
        }

        // The background is set even when empty content has hidden the line, using the same odd
        // and even choice as the application rows.
        string t_path = string.Empty;
        if (index % 2 == 1)
        {
            t_path = "bar_astrology_1";
        }
        else
        {
            t_path = "bar_astrology_2";
        }

        m_background.spriteName = t_path;
    }
}
