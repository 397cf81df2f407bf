/*
 * Builds one chapter marker on the 3D map. Assigning data instantiates the chapter's model at its
 * position, finds the marker, selection, text and hint children, and fills in the star text. The
 * select, unlock and showRedPoint setters then toggle those children. Each assignment creates a
 * new instance without removing the previous one, and destroy removes only the latest.
 */
using UnityEngine;

public class UIFightFieldChapterItemScript
{
    public GameObject gameObject;

    private GameObject normalBg;
    private GameObject eliteBg;
    private GameObject selectBg;
    private GameObject selectArrow;
    private GameObject glowEffect;
    private GameObject path;

    private GameObject redPoint;

    private TextMesh text;
    private TextMesh textShadow;

    private FightFieldChapterData _data;
    private GameClient.SSceneData m_currentSceneData;

    //初始化章节小图标
    public UIFightFieldChapterItemScript()
    {
        init();
    }

    private void init()
    {
    }

    /// <summary>
    /// Setting data builds the instance at once, so it must be set before select, unlock or
    /// showRedPoint are used.
    /// </summary>
    public FightFieldChapterData data
    {
        set
        {
            _data = value;
            refresh();
        }
        get
        {
            return _data;
        }
    }

    private void refresh()
    {
        gameObject = PubMethod.GetInstanceGObyPath("FightFieldMapSys/" + data.model);
        gameObject.transform.position = data.postion;

        // 蓝色点
        normalBg = gameObject.transform.Find("FX_S_SceneMap_Chapter/FX_S_Chapter01/FX_S_Chapter01").gameObject;
        // 橙色点
        eliteBg = gameObject.transform.Find("FX_S_SceneMap_Chapter/FX_S_Chapter01/FX_S_Chapter02").gameObject;
        // 选中背景
        selectBg = gameObject.transform.Find("FX_S_SceneMap_Chapter/FX_S_Chapter01/FX_S_Chapter03").gameObject;

        selectArrow = gameObject.transform.Find("FX_S_SceneMap_Chapter/FX_S_Chapter02/FX_S_Chapter_Arrow").gameObject;

        text = gameObject.transform.Find("FX_S_SceneMap_Chapter/FX_S_Chapter01/Text").gameObject.GetComponentInChildren<TextMesh>();
        textShadow = gameObject.transform.Find("FX_S_SceneMap_Chapter/FX_S_Chapter01/Text_Shadow").gameObject.GetComponentInChildren<TextMesh>();

        redPoint = gameObject.transform.Find("FX_S_SceneMap_Chapter/FX_S_Chapter01/Hint").gameObject;

        byte curStar = 0;
        byte curStarTotal = 0;
        m_currentSceneData = GameClient.game_client_.getSceneData(data.id.ToString());
        if (m_currentSceneData != null)
        {
            GameClient.game_client_.getSceneTotalStar(m_currentSceneData.scene_data_id_, ref curStar, ref curStarTotal);
        }
        
        // Shows "MAX" once the stars reach the total and "4/9" style text otherwise. With no scene
        // data both counts stay 0, so the text is "MAX".
        text.text = curStar >= curStarTotal ? "MAX" : curStar + "/" + curStarTotal;
        textShadow.text = text.text;
        // 首次达成时更换流光图
        Object[] _objects = GameObject.FindObjectsOfType(typeof(Transform));
        // Searches every active Transform in the scene for the objects named by the chapter's path
        // and glowEffect. If several objects share a name, the last one found is used.
        for (int i = 0; i < _objects.Length; i++)
        {
            if (_objects[i].name == _data.path)
            {
                path = (_objects[i] as Transform).gameObject;
            }
            else if (_objects[i].name == _data.glowEffect)
            {
                glowEffect = (_objects[i] as Transform).gameObject;
            }
        }
        if (path != null)
        {
            // The path gets Scene_Map_Icon02 once the chapter is maxed and Scene_Map_Icon01
            // otherwise.
            path.GetComponent<MeshRenderer>().material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>(curStar >= curStarTotal ? "Scene_Map_Icon02" : "Scene_Map_Icon01");
        }

        // 平常：蓝色标示
        if (m_currentSceneData != null && m_currentSceneData.scene_type_ == 0)
        {
            eliteBg.SetActive(false);
        }
        else
        {
            normalBg.SetActive(false);
        }
        // 隐藏箭头与背景
        selectBg.SetActive(false);
        selectArrow.SetActive(false);

        if (glowEffect != null)
        {
            glowEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Selecting hides the chapter's blue or orange marker and shows the selection background, the
    /// arrow and the glow effect. Deselecting reverses this.
    /// </summary>
    public bool select
    {
        set
        {
            selectBg.SetActive(value);
            selectArrow.SetActive(value);
            if (glowEffect != null)
            {
                glowEffect.SetActive(value);
            }
            // Missing scene data is shown with the elite marker, as in refresh.
            if (m_currentSceneData != null && m_currentSceneData.scene_type_ == 0)
            {
                normalBg.SetActive(!value);
            }
            else
            {
                eliteBg.SetActive(!value);
            }
        }
    }

    /// <summary>
    /// A locked chapter hides the whole FX_S_SceneMap_Chapter subtree, including the markers, the
    /// star text and the red point under it.
    /// </summary>
    public bool unlock
    {
        get
        {
            return gameObject.transform.Find("FX_S_SceneMap_Chapter").gameObject.activeSelf;
        }
        set
        {
            gameObject.transform.Find("FX_S_SceneMap_Chapter").gameObject.SetActive(value);
        }

    }

    public bool showRedPoint
    {
        set
        {
            if (redPoint != null)
            {
                redPoint.SetActive(value);
            }
        }
    }

    public void destroy()
    {
        Object.Destroy(gameObject);
    }
}
