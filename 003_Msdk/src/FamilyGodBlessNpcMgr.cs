/*
 * Places and tracks the bless chests in the dating scene. InitGodBlessNpcMgr instantiates a path
 * prefab under Scene_Dating and records its children, by index, as spawn points. RefreshBox must
 * run after that: it rebuilds one BoxItem per server chest at the spawn point whose index equals
 * the chest's pos_id. TriggerBox maps a touched object's name back to a chest id. The statue is
 * shown or hidden by a name lookup. DestoryAllBox tears down the chests and the path object and
 * sets the list to null, which RefreshBox later replaces.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;


public class FamilyGodBlessNpcMgr
{
    /// <summary>
    /// Prefix joined to each clip name to form the resource path that BoxItem loads.
    /// </summary>
    public static readonly string m_animPre = "Npc_AutoAnimation/";

    /// <summary>
    /// Keyed by ChestAnimType cast to byte; a type missing here cannot be played.
    /// </summary>
    public static readonly Dictionary<byte, string> m_chestAnimNames = new Dictionary<byte, string>
    {
        {(byte)ChestAnimType.CloseIdle, "Npc_Home_TreasureBox_Idle" },
        {(byte)ChestAnimType.Open, "Npc_Home_TreasureBox_Open" },
        {(byte)ChestAnimType.OpenIdle, "Npc_Home_TreasureBox_Idle02" },
    };

    /// <summary>
    /// Prefix of every chest object's name, followed by the chest id.
    /// </summary>
    public static readonly string m_boxName = "BlessBox_";

    GameObject m_boxParentObj;

    /// <summary>
    /// Spawn points keyed by child index, 0 to childCount-1.
    /// </summary>
    Dictionary<int, GameObject> m_BoxPathList;

    public List<BoxItem> m_boxs;

    public FamilyGodBlessNpcMgr()
    {
        m_boxs = new List<BoxItem>();
    }

    public void InitGodBlessNpcMgr()
    {
        GameObject dateScene = GameObject.Find("Scene_Dating");

        // The prefab instance is reused if it already exists, but the index map is rebuilt from it
        // on each call.
        if (m_boxParentObj == null)
        {
            m_boxParentObj = PubMethod.GetInstanceGObyPath("BoxPrefab/BoxPath", dateScene);
        }

        int count = m_boxParentObj.transform.childCount;
        m_BoxPathList = new Dictionary<int, GameObject>();

        for (int i = 0; i < count; i++)
        {
            Transform t = m_boxParentObj.transform.GetChild(i);
            m_BoxPathList.Add(i, t.gameObject);
        }
    }

    public void DestoryAllBox()
    {
        if (m_boxs == null) { return; }

        if (m_boxs.Count > 0)
        {
            for (int i = 0; i < m_boxs.Count; i++)
            {
                m_boxs[i].Destroy();
            }

            // The path object and spawn map are removed only when boxes existed; an empty list
            // leaves them in place.
            if (m_boxParentObj != null)
            {
                GameObject.Destroy(m_boxParentObj);
                m_boxParentObj = null;
                m_BoxPathList.Clear();
            }

            m_boxs = null;
        }
    }

    public void ShowGodNpc()
    {
        GameObject dateScene = GameObject.Find("Scene_Dating");

        GameObject statue = TGCommonFunc.GetGameObjectByName(dateScene, "Npc_Home_Statue");
        if (statue != null)
        {
            statue.SetActive(true);
        }
    }

    public void HideGodNpc()
    {
        GameObject dateScene = GameObject.Find("Scene_Dating");

        GameObject statue = TGCommonFunc.GetGameObjectByName(dateScene, "Npc_Home_Statue");
        if (statue != null)
        {
            statue.SetActive(false);
        }
    }

    public bool TriggerBox(string boxName , ref int id)
    {
        BoxItem item = GetBoxItem(boxName);

        if( item == null ) { return false; }
        
        // Stripping the prefix leaves the id, e.g. BlessBox_12 yields 12. If the remainder is not
        // an integer, the call fails even though a box matched.
        string idStr = boxName.Replace(m_boxName, string.Empty);

        if (!int.TryParse(idStr, out id)) { return false; }

        return true;
    }

    BoxItem GetBoxItem( string boxName)
    {
        BoxItem item = null;

        if (m_boxs.Count > 0)
        {
            for (int i = 0; i < m_boxs.Count; i++)
            {
                if (m_boxs[i].Getobj() != null && 
                    m_boxs[i].Getobj().name == boxName)
                {
                    item = m_boxs[i];
                    break;
                }
            }
        }

        return item;
    }

    /// <summary>
    /// 刷新宝箱
    /// </summary>
    public void RefreshBox()
    {
        if( m_boxs != null)
        {
            for( int i =0; i<m_boxs.Count; i++)
            {
                m_boxs[i].Destroy();
            }
        }
        else
        {
            m_boxs = new List<BoxItem>();
        }

        // Destroyed items are dropped so that the list holds only the chests built below.
        m_boxs.Clear();

        List<SFamily_ChestInfo> chestList = game_client_.family_chests;

        if( chestList == null) { return ; }

        for( int i =0; i < chestList.Count; i++)
        {
            if (i > m_BoxPathList.Count) { continue ; }

            SFamily_ChestInfo chest = chestList[i];

            // Each chest goes to the spawn point whose index equals pos_id; a pos_id with no such
            // index creates nothing.
            for (int j = 0; j < m_BoxPathList.Count; j++)
            {
                if (chest.pos_id == j)
                {
                    BoxItem item = new BoxItem(m_BoxPathList[j]);
                    // A get_ of 1 means opened; any other value means unopened.
                    BoxStatusType status = chest.get_ == 1 ? BoxStatusType.Get : BoxStatusType.NotGet;
                    item.SetBoxData(chest.chest_id, status);
                    m_boxs.Add(item);
                }
            }
        }
    }
}
