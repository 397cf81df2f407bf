/*
 * Represents a character in a dialog scene on top of BattleEntity. At construction it trims the
 * actor name, loads one face material per face type and hides everything attached to the two
 * weapon bones. SetContent then plays the line's animation and swaps the face material, and
 * Destory drops the face data before the base clean-up.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

//剧情对话里面的role对象
public class DialogHero : BattleEntity
{
    private int m_skillTypeNeedSet;
    private int m_skillType;

    private Transform m_faceTransform;
    private string m_actorName;
    private Dictionary<int, Material> m_faceTexture;

    private CharacterAnimPlayer m_player;

    public DialogHero(CharacterAnimPlayer animPlayer, string actorName, PlayerFashion fashion, int wingId, int proId, byte showFashion, List<string> animationList)
        : base(animPlayer.GetAvatar())
    {
        m_player = animPlayer;
        m_actorName = actorName;

        // Keeps only the part after the last '/': "Roles/Knight" becomes "Knight"; with no slash,
        // LastIndexOf gives -1 and Substring(0) keeps the whole name.
        int index = m_actorName.LastIndexOf('/');
        m_actorName = m_actorName.Substring(index + 1);

        var faceKey = m_actorName + "_Face";
        m_faceTransform = m_gameObject.transform.FindChild(faceKey);
        m_faceTexture = new Dictionary<int, Material>();
        // Every face type from Default up to, but not including, Max gets a key; the value stays
        // null when FaceMap has no suffix for it.
        for (var face = FaceMap.FaceType.Default; face < FaceMap.FaceType.Max; ++face)
        {
            Material faceTexture = null;
            if (FaceMap.m_faceMap.ContainsKey((int)face))
            {
                // Path is "PlayerFace/" + name + "_Face" + the FaceMap suffix of that face type.
                faceTexture = EldaRaCore.GetIntance().GetResourceMgr().
                    GetResourceByPath<Material>("PlayerFace/" + faceKey + FaceMap.m_faceMap[(int)face]);
            }
            m_faceTexture.Add((int)face, faceTexture);
        }

        //隐藏武器
        var leftWeaponBone = TGCommonFunc.GetGameObjectByName(m_gameObject, "WeaponBone_L");
        // Only the children of each weapon bone are deactivated; the bones stay active, and a
        // missing bone is skipped.
        var rightWeaponBone = TGCommonFunc.GetGameObjectByName(m_gameObject, "WeaponBone_R");
        var childCount = 0;
        if (leftWeaponBone != null)
        {
            childCount = leftWeaponBone.transform.childCount;
            for (var i = 0; i < childCount; ++i)
            {
                leftWeaponBone.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        if (rightWeaponBone != null)
        {
            childCount = rightWeaponBone.transform.childCount;
            for (var i = 0; i < childCount; ++i)
            {
                rightWeaponBone.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void SetContent(DialogContent content)
    {
        Debug.Log("content.m_animation:  " + content.m_animation + "  m_actorName:  " + m_actorName);
        string realname = content.m_animation;
        // The raw animation name is resolved through DialogMgr together with the line's actor
        // before it is played.
        realname = DialogMgr.GetRealAnimationName(realname, content.m_actor);
        if (m_player != null)
        {
            m_player.Play(realname);
        }

        // The material changes only when the face object exists and a material was loaded for that
        // face; otherwise the previous face stays.
        if (m_faceTransform != null && m_faceTexture.ContainsKey((int)content.m_face) && m_faceTexture[(int)content.m_face] != null)
        {
            m_faceTransform.renderer.material = m_faceTexture[(int)content.m_face];
        }
    }

    /// <summary>
    /// Clears the face table and the face reference before the base clean-up runs.
    /// </summary>
    public override void Destory()
    {
        if (m_faceTexture != null)
        {
            m_faceTexture.Clear();
        }
        m_faceTransform = null;
        base.Destory();
    }
}
