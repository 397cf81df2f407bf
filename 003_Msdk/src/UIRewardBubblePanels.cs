/*
 * Keeps one reward bubble for each child of the scene's Scene01/IconPoint node and places each
 * bubble over its 3D point on screen. The constructor builds the bubbles once, in child order, so
 * bubble i, icon point i and list entry i share an index. SetBubblesData sets visibility and
 * position, while FlashIconData updates position and icon; both hide the bubbles of empty tiles.
 * Positions come from getPos, which maps a world point seen by Camera2 onto the UI camera.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRewardBubblePanels
{
    public GameObject gameObject;
    /// <summary>
    /// Filled in init and cleared in Destory; its indices follow the order of the IconPoint
    /// children.
    /// </summary>
    private List<UIRewardBubble> bubbles;
    private Transform iconRoot;
    /// <summary>
    /// Both cameras are looked up on first use in getPos and then cached.
    /// </summary>
    private Camera cam;
    private Camera uiCam;

    public UIRewardBubblePanels(GameObject obj)
    {
        init(obj);
    }

    private void init(GameObject obj)
    {
        gameObject = obj;
        bubbles = new List<UIRewardBubble>();
        Transform tr = GameObject.Find("Scene01/IconPoint").transform;
        for (int i = 0; i < tr.childCount; i++)
        {
            UIRewardBubble bubble = new UIRewardBubble(gameObject);
            bubbles.Add(bubble);
        }
    }

    public void Destory()
    {
        for (int i = 0; i < bubbles.Count; i++)
        {
            if (bubbles[i] != null)
            {
                bubbles[i].Destory();
            }
        }
        cam = null;
        uiCam = null;
        bubbles.Clear();
        gameObject = null;
    }

    public void SetBubblesData(GameClient.CTravelChinaData data, List<GameClient.CTravelChinaItems> _list, bool _isShow = true)
    {
        // Null data or an empty list leaves every bubble as it is. Otherwise _list needs at least
        // as many entries as IconPoint has children, because it is indexed by child index.
        if (data == null || _list.Count == 0)
        {
            return;
        }
        if (null == iconRoot)
        {
            iconRoot = GameObject.Find("Scene01/IconPoint").transform;
        }
        for (int i = 0; i < iconRoot.childCount; i++)
        {
            // A tile whose sign_ is 0, or that has no rewards, hides its bubble whatever _isShow
            // says.
            if (_list[i].sign_ == 0 || _list[i].getPlayerReward().Count == 0)
            {
                bubbles[i].gameObject.SetActive(false);
                continue;
            }
            bubbles[i].gameObject.SetActive(_isShow);
            bubbles[i].gameObject.transform.position = getPos(iconRoot.GetChild(i).position);
        }
    }

    public void FlashIconData(GameClient.CTravelChinaData data, List<GameClient.CTravelChinaItems> _list)
    {
        if (data == null || _list.Count == 0)
        {
            return;
        }

        if (null == iconRoot)
        {
            iconRoot = GameObject.Find("Scene01/IconPoint").transform;
        }
        for (int i = 0; i < iconRoot.childCount; i++)
        {
            // Unlike SetBubblesData, this leaves the active state of bubbles for valid tiles
            // unchanged. Only their position and their icon, taken from the tile's first reward,
            // are updated.
            if (_list[i].sign_ == 0 || _list[i].getPlayerReward().Count == 0)
            {
                bubbles[i].gameObject.SetActive(false);
                continue;
            }
            bubbles[i].gameObject.transform.position = getPos(iconRoot.GetChild(i).position);
            bubbles[i].SetData((GameClient.ETravelChinaItemsType)_list[i].type_, _list[i].getPlayerReward()[0]);
        }

    }

    private Vector3 getNGUIPos(int index)
    {
        Vector3 position;
        position = new Vector3();
        float offset = 30;
        Transform tr = GameObject.Find("Scene01/Transform_P").transform;
        switch (index)
        {
            case 0:
                position = getPos(tr.TransformPoint(new Vector3(810.2f, 14.5f + offset, -36.9f)));
                break;
            case 1:
                position = getPos(tr.TransformPoint(new Vector3(709.3f, 14.5f + offset, 21.6f)));
                break;
            case 2:
                position = getPos(tr.TransformPoint(new Vector3(614.8f, 14.5f + offset, -84.1f)));
                break;
            case 3:
                position = getPos(tr.TransformPoint(new Vector3(472f, 14.5f + offset, -48.7f)));
                break;
            case 4:
                position = getPos(tr.TransformPoint(new Vector3(362.7f, 14.5f + offset, 56.3f)));
                break;
            case 5:
                position = getPos(tr.TransformPoint(new Vector3(114f, 14.5f + offset, 38.7f)));
                break;
            case 6:
                position = getPos(tr.TransformPoint(new Vector3(55.4f, 14.5f + offset, -116.7f)));
                break;
            case 7:
                position = getPos(tr.TransformPoint(new Vector3(-96.8f, 14.5f + offset, 54.9f)));
                break;
        }
        return position;
    }

    private Vector3 getPos(Vector3 worldPos)
    {
        if (null == cam)
        {
            cam = GameObject.Find("Camera2").GetComponent<Camera>();
        }
        // Example: a point at the centre of Camera2's view gives viewport (0.5, 0.5). With z
        // cleared, the UI camera maps it to the centre of its own view, at distance zero from that
        // camera.
        Vector3 viewPos = cam.WorldToViewportPoint(worldPos);
        viewPos.z = 0;
        if (null == uiCam)
        {
            uiCam = EldaRaCore.GetIntance().GetUICameraGO().GetComponent<Camera>();
        }
        Vector3 uiPos = uiCam.ViewportToWorldPoint(viewPos);
        return uiPos;
    }
}
