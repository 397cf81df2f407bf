/*
 * Shows a result panel after a war soul operation. It lists each affected attribute with its value
 * before, the gain, and the value after. SoulSys builds one instance around the LevUp prefab and
 * calls UpLev with the soul id and the operation type. The panel stays hidden until then and hides
 * again when its background is clicked. Attribute rows are pooled and reused across calls, and new
 * rows are built from the LevUpItem prefab held in SoulSys.m_ObjDic, so that cache must already be
 * loaded; DestoryQuote drops every reference when the owning system exits.
 */
using System;
using System.Collections.Generic;
using Games.SoulData;
using Games.Guide;
using GameCmd;
using Games.GlobeDefine;
using static GameClient;
using ProtoBuf;
using ManagerData;
using Games.GlobeData;

using UnityEngine;

public class SoulLevUp
{
    /// <summary>
    /// Root panel object; the constructor looks up every other UI field beneath it.
    /// </summary>
    private GameObject m_go;
    private UISprite m_icon;
    private UISprite m_itemIcon;
    private UIGrid m_grid;
    /// <summary>
    /// Pool of row objects that UpLev grows and never shrinks; rows beyond the current list are
    /// hidden rather than destroyed.
    /// </summary>
    private List<GameObject> m_attris;
    /// <summary>
    /// Fixed local position the grid is put back to on every show, hide and UpLev, so the list
    /// always starts at the same place.
    /// </summary>
    private Vector3 m_gridPos = new Vector3(-143, 94, 0);

    public SoulLevUp(GameObject go)
    {
        m_go = go;
        // Hidden at creation, so it appears only when UpLev runs. This call comes before m_grid is
        // found, so SetActive skips the grid reset here.
        SetActive(false);
        m_attris = new List<GameObject>();

        m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_go, "Sprite_Des");
        m_itemIcon = TGCommonFunc.GetComponentByName<UISprite>(m_go, "Sprite_ItemIcon");
        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_go, "Grid");

        GameObject button = TGCommonFunc.GetGameObjectByName(m_go, "Button_Background");
        // Clicking the background closes the panel and moves the guide on, which is how a guide
        // step waiting on this panel continues.
        TGCommonFunc.AddBtnMsg(button, (o) =>
        {
            SetActive(false);
            GuideSys.GetInstance().ExcuteNextGuide();
        }, UIButtonMsg.Trigger.OnClick, AudioType.AC_ClickButton);
    }

    /// <summary>
    /// type picks the table and the live attribute map: 1 is star up, 2 is strengthen, 6 and 7 use
    /// the star and strengthen data under their own title, and 3 is awaken. Any other type leaves
    /// the title and list empty, so every pooled row is hidden. id must be a key in all_war_soul_,
    /// and each attribute index from the table must be a key in the chosen map, or the dictionary
    /// indexer throws.
    /// </summary>
    public void UpLev(int id, int type)
    {
        SetActive(true);
        string title = string.Empty;
        string itemIconPath = string.Empty;
        List<upLevAttriData> attrs = new List<upLevAttriData>();

        LanguageMap globalLocalData = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        if (globalLocalData == null)
            return;
        if (type == 1)
        {
            title = "txt_shengxingchenggong";
            CommonalityData sData = SoulDataHelp.GetSoulDataByType(EWarSoulAttriType.Star, id, true);
            Dictionary<int, SAttriPair> curData = GameClient.game_client_.war_soul_bag_.all_war_soul_[id].star_attri_map_;
            if (sData == null || curData == null)
                return;
            // Each table entry is the gain of this step, and the live map already holds the new
            // total, so the old value is worked back: a live value of 150 with a gain of 30 shows
            // cur 120, next 150 and "(+30)".
            for (int i = 0; i < sData.m_attridata.Count; i++)
            {
                upLevAttriData data = new upLevAttriData();
                string str = EldaRaCore.GetIntance().getPropName(sData.m_attridata[i].attri_index_);
                data.m_des = globalLocalData.Translate(str, true);
                data.m_cur = curData[sData.m_attridata[i].attri_index_].attri_value_ - sData.m_attridata[i].attri_value_;
                data.m_add = sData.m_attridata[i].attri_value_;
                data.m_next = curData[sData.m_attridata[i].attri_index_].attri_value_;
                attrs.Add(data);
            }
        }
        else if (type == 2)
        {
            title = "txt_qianghuachenggong";
            CommonalityData sData = SoulDataHelp.GetSoulDataByType(EWarSoulAttriType.Strengthen, id, true);
            Dictionary<int, SAttriPair> curData = GameClient.game_client_.war_soul_bag_.all_war_soul_[id].strengthen_attri_map_;
            if (sData == null || curData == null)
                return;
            for (int i = 0; i < sData.m_attridata.Count; i++)
            {
                upLevAttriData data = new upLevAttriData();
                string str = EldaRaCore.GetIntance().getPropName(sData.m_attridata[i].attri_index_);
                data.m_des = globalLocalData.Translate(str, true);
                data.m_cur = curData[sData.m_attridata[i].attri_index_].attri_value_ - sData.m_attridata[i].attri_value_;
                data.m_add = sData.m_attridata[i].attri_value_;
                data.m_next = curData[sData.m_attridata[i].attri_index_].attri_value_;
                attrs.Add(data);
            }
        }
        else if (type == 6 || type == 7)
        {
            title = "txt_tupochenggong";
            CommonalityData sData =null;
            if (type == 6)
            {
                sData = SoulDataHelp.GetSoulDataByType(EWarSoulAttriType.Star, id, true);
                Dictionary<int, SAttriPair> curData = GameClient.game_client_.war_soul_bag_.all_war_soul_[id].star_attri_map_;
                if (sData == null || curData == null)
                    return;
                for (int i = 0; i < sData.m_attridata.Count; i++)
                {
                    upLevAttriData data = new upLevAttriData();
                    string str = EldaRaCore.GetIntance().getPropName(sData.m_attridata[i].attri_index_);
                    data.m_des = globalLocalData.Translate(str, true);
                    data.m_cur = curData[sData.m_attridata[i].attri_index_].attri_value_ - sData.m_attridata[i].attri_value_;
                    data.m_add = sData.m_attridata[i].attri_value_;
                    data.m_next = curData[sData.m_attridata[i].attri_index_].attri_value_;
                    attrs.Add(data);
                }
            }
            else
            {
                Dictionary<int, SAttriPair> curData = GameClient.game_client_.war_soul_bag_.all_war_soul_[id].strengthen_attri_map_;
                sData = SoulDataHelp.GetSoulDataByType(EWarSoulAttriType.Strengthen, id, true);
                if (sData == null || curData == null)
                    return;
                for (int i = 0; i < sData.m_attridata.Count; i++)
                {
                    upLevAttriData data = new upLevAttriData();
                    string str = EldaRaCore.GetIntance().getPropName(sData.m_attridata[i].attri_index_);
                    data.m_des = globalLocalData.Translate(str, true);
                    data.m_cur = curData[sData.m_attridata[i].attri_index_].attri_value_ - sData.m_attridata[i].attri_value_;
                    data.m_add = sData.m_attridata[i].attri_value_;
                    data.m_next = curData[sData.m_attridata[i].attri_index_].attri_value_;
                    attrs.Add(data);
                }
            }
        }
        else if (type == 3)
        {
            title = "txt_juexingchenggong";
            CommonalityData sData = SoulDataHelp.GetSoulDataByType(EWarSoulAttriType.Awaken, id, true);
            Dictionary<int, SAttriPair> starData = GameClient.game_client_.war_soul_bag_.all_war_soul_[id].star_awaken_attri_map_;
            Dictionary<int, SAttriPair> curData = GameClient.game_client_.war_soul_bag_.all_war_soul_[id].strengthen_awaken_attri_map_;
            if (sData == null || curData == null || starData== null)
                return;
            // The awaken table is split across two live maps: the first curData.Count entries are
            // read from the strengthen awaken map and the rest from the star awaken map, so the
            // table must list strengthen entries first. With 2 strengthen entries and 5 table
            // entries, entries 0–1 use curData and 2–4 use starData.
            for (int i = 0; i < curData.Count; i++)
            {
                upLevAttriData data = new upLevAttriData();
                string str = EldaRaCore.GetIntance().getPropName(sData.m_attridata[i].attri_index_);
                data.m_des = globalLocalData.Translate(str, true);
                data.m_cur = curData[sData.m_attridata[i].attri_index_].attri_value_ - sData.m_attridata[i].attri_value_;
                data.m_add = sData.m_attridata[i].attri_value_;
                data.m_next = curData[sData.m_attridata[i].attri_index_].attri_value_;
                attrs.Add(data);
            }
            for (int i = curData.Count; i < sData.m_attridata.Count; i++)
            {
                upLevAttriData data = new upLevAttriData();
                string str = EldaRaCore.GetIntance().getPropName(sData.m_attridata[i].attri_index_);
                data.m_des = globalLocalData.Translate(str, true);
                data.m_cur = starData[sData.m_attridata[i].attri_index_].attri_value_ - sData.m_attridata[i].attri_value_;
                data.m_add = sData.m_attridata[i].attri_value_;
                data.m_next = starData[sData.m_attridata[i].attri_index_].attri_value_;
                attrs.Add(data);
            }
        }
        // Only the last three digits of the id pick the portrait, so id 2003 shows "avatar_3".
        itemIconPath = string.Format("avatar_{0}", id % 1000);
        m_icon.spriteName = title;
        m_itemIcon.spriteName = itemIconPath;
        if (attrs != null)
        {
            GameObject go;
            for (int i = 0; i < attrs.Count; i++)
            {
                // Reuse a pooled row when one exists; otherwise build one from the cached row
                // prefab with the grid as parent and keep it in the pool.
                if (i< m_attris.Count)
                {
                    go = m_attris[i];
                }
                else
                {
                    go = PubMethod.GetInstanceGobyPrefab((GameObject)SoulSys.m_ObjDic["PlayerSys/SoulSys/LevUpItem"], m_grid.gameObject);
                    m_attris.Add(go);
                }
                // A reused row may have been hidden after an earlier, shorter list, so it is shown
                // again.
                go.SetActive(true);
                UILabel label = TGCommonFunc.GetComponentByName<UILabel>(go, "name");
                label.text = attrs[i].m_des;
                label = TGCommonFunc.GetComponentByName<UILabel>(go, "cur");
                label.text = attrs[i].m_cur.ToString();
                label = TGCommonFunc.GetComponentByName<UILabel>(go, "next");
                label.text = attrs[i].m_next.ToString();
                label = TGCommonFunc.GetComponentByName<UILabel>(go, "add");
                label.text = string.Format("(+{0})", attrs[i].m_add);
            }
            // Rows past attrs.Count, left from a longer earlier list, are hidden.
            for (int i = attrs.Count; i < m_attris.Count; i++)
            {
                m_attris[i].SetActive(false);
            }
        }
        // Asks the grid to lay out its children again now that rows were shown or hidden, then
        // puts it back at its fixed position.
        m_grid.repositionNow = true;
        m_grid.transform.localPosition = m_gridPos;
    }



    /// <summary>
    /// Shows or hides the panel, and each call also returns the grid to its fixed position. Does
    /// nothing once DestoryQuote has cleared m_go.
    /// </summary>
    private void SetActive(bool active)
    {
        if (m_go != null)
        {
            m_go.SetActive(active);
            if (m_grid != null)
                m_grid.transform.localPosition = m_gridPos;
        }
    }
    /// <summary>
    /// Clears every reference so the scene objects are no longer held here; the instance is not
    /// usable afterwards, and SoulSys drops it straight away.
    /// </summary>
    public void DestoryQuote()
    {
        m_go = null;
        m_icon = null;
        m_itemIcon = null;
        m_grid = null;
        if (m_attris != null)
        {
            m_attris.Clear();
            m_attris = null;
        }
    }
}
