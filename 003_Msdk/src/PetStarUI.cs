/*
 * Shows a pet's star level using the star sprites that are the root's children, and plays an
 * upgrade effect on the last lit star. SetStarNum must run before ShowFXU, because it chooses the
 * star the effect attaches to.
 */
using System;
using UnityEngine;

/// <summary>
/// 宠物星级UI
/// </summary>
public class PetStarUI : UIBase
{
    UISprite[] StarArray;
    GameObject FXU_SoulType_UpStars;

    int m_fxuIndex = 0;

    public PetStarUI(GameObject go)
        : base(go)
    {
        // Every child of the root counts as a star, in child order. A child without a UISprite
        // leaves a null entry.
        int StarNum = m_root.transform.childCount;
        StarArray = new UISprite[StarNum];
        for (int i = 0; i < StarNum; i++)
        {
            StarArray[i] = m_root.transform.GetChild(i).GetComponent<UISprite>();
        }
    }

    /// <summary>
    /// 释放
    /// </summary>
    public override void Destroy()
    {
        StarArray = null;
        FXU_SoulType_UpStars = null;
        base.Destroy();
    }

    /// <summary>
    /// 设置显示的星星数量
    /// </summary>
    /// <param name="num"></param>
    public void SetStarNum(int num)
    {
        // Stars wrap into tiers: level picks the sprite tier and show is the lit count. Example
        // with 5 stars: num 7 gives level 1 and show 2; num 5 gives level 0 and show 5; num 0
        // gives show 0, so no star is lit and m_fxuIndex is -1.
        int level = (num - 1) / StarArray.Length;
        int show = (num - 1) % StarArray.Length + 1;
        m_fxuIndex = show-1;
        for (int i = 0; i < StarArray.Length; i++)
        {
            StarArray[i].enabled = false;
        }
        for (int i = 0; i < Math.Min(show, StarArray.Length); i++)
        {
            StarArray[i].spriteName = "star3_" + level;
            StarArray[i].enabled = true;
        }
        if (FXU_SoulType_UpStars != null)
        {
            FXU_SoulType_UpStars.SetActive(false);
        }
    }

    public void ShowFXU()
    {
        // Does nothing when no star is lit. The effect is instantiated once, reparented to the
        // chosen star, and toggled off and on so it restarts.
        if (m_fxuIndex >= 0 && StarArray.Length > m_fxuIndex && StarArray[m_fxuIndex] != null)
        {
            if (FXU_SoulType_UpStars == null)
            {
                FXU_SoulType_UpStars = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_SoulType_UpStars");
            }
            ParticleRenderQSetter particleRender = FXU_SoulType_UpStars.GetComponent<ParticleRenderQSetter>(); ;
            particleRender.m_useSprite = StarArray[m_fxuIndex];
            FXU_SoulType_UpStars.transform.SetParent(StarArray[m_fxuIndex].transform, false);
            FXU_SoulType_UpStars.SetActive(false);
            FXU_SoulType_UpStars.SetActive(true);
        }
    }
}
