/*
 * Creates one effect object from a prefab under a parent and shows it briefly on demand. The
 * constructor picks the prefab by effect kind: hit effects take the first prefab and look up two
 * digit sprites, while forge effects pick the first or second prefab from an integer code. Each
 * show call switches the object on and sets the flag read through ItemEmbled. It then schedules a
 * timer that switches the object off again after a delay of 2. Every change of visibility goes
 * through SetItemGOActive, which keeps the flag and the object in step.
 */
using UnityEngine;
using Engine.Utility;
using Engine;

/// <summary>
/// 命中、打造特效gameobject管理
/// </summary>
public class ArtifactItemMgr
{
    GameObject itemGo;
    UISprite HitFoldSprite;
    UISprite HitFoldSprite2;
    /// <summary>
    /// Forge code passed to the constructor; it stays 0 for hit effects.
    /// </summary>
    public int forgeType=0;
    /// <summary>
    /// 播放动画
    /// </summary>
    UITweener[] Tweens;
    /// <summary>
    /// 特效是否在播放并active
    /// </summary>
    bool m_itemEnbled = false;

    /// <summary>
    /// 构造
    /// </summary>
    public ArtifactItemMgr(GameObject parent, ArtifactItemType itemType, object obj, GameObject fuxGO1, GameObject fuxGO2 = null)
    {
        switch (itemType)
        { 
            case ArtifactItemType.hitItem:
                itemGo = PubMethod.GetInstanceGobyPrefab(fuxGO1, parent);
                // The first digit sprite shares the instance's own name; the second is found by a
                // fixed name.
                HitFoldSprite = TGCommonFunc.GetComponentByName<UISprite>(itemGo, itemGo.name);
                HitFoldSprite2 = TGCommonFunc.GetComponentByName<UISprite>(itemGo, "ArtifactForgeHit2");
                break;
            case ArtifactItemType.forge:
                // For forge effects obj must hold a boxed int, or the cast throws. Codes other
                // than 1 and 10 leave itemGo null, so later show calls only change the flag.
                int type = (int)obj;
                forgeType = type;
                if (type==1)
                {
                    itemGo = PubMethod.GetInstanceGobyPrefab(fuxGO1, parent);
                }
                else if (type==10)
                {
                    itemGo = PubMethod.GetInstanceGobyPrefab(fuxGO2, parent);
                }
                break;
            default:
                break;
        }
        // Every effect starts hidden until a show call.
        SetItemGOActive(false);
    }

    public bool ItemEmbled { get { return m_itemEnbled; } }

    /// <summary>
    /// 展示被暴击次数
    /// </summary>
    public void ShowHintGo(int hitFold)
    {
        if (HitFoldSprite != null && HitFoldSprite2 != null)
        {
            // Two-digit values are split into characters: 12 sets baoji_1 on the first sprite and
            // baoji_2 on the second. Single digits use only the first sprite and hide the second.
            if (hitFold >= 10)
            {
                string hitFoldStr = hitFold.ToString();
                HitFoldSprite2.gameObject.SetActive(true);
                HitFoldSprite.spriteName = "baoji_" + hitFoldStr[0];
                HitFoldSprite2.spriteName = "baoji_" + hitFoldStr[1];
            }
            else
            {
                HitFoldSprite.spriteName = "baoji_" + hitFold;
                HitFoldSprite2.gameObject.SetActive(false);
            }
        }
        SetItemGOActive(true);
        TimerHelper.SetTimer(() =>
        {
            SetItemGOActive(false);
        }, 2);
    }

    /// <summary>
    /// 打造完成特效展示
    /// </summary>
    public void ShowForgeFux()
    {
        SetItemGOActive(true);
        TimerHelper.SetTimer(() =>
        {
            SetItemGOActive(false);
        }, 2);
    }

    void SetItemGOActive(bool active)
    {
        m_itemEnbled = active;
        // itemGo is null for unknown forge codes, so only the flag changes then.
        if (itemGo != null)
        {
            itemGo.SetActive(m_itemEnbled);
        }
    }

    /// <summary>
    /// 特效类型
    /// </summary>
    public enum ArtifactItemType
    {
        /// <summary>
        /// 命中特效
        /// </summary>
        hitItem = 0,
        /// <summary>
        /// 打造特效
        /// </summary>
        forge,
    }
}
