/*
 * Drives the creation-screen camera from a bone in the character's rig. StartEffect finds the
 * direct child named HeroCamera_Bone and looks up CameraBone beneath it. It then parents the
 * camera there at zero local offset and rotation with the configured field of view, so the camera
 * follows that bone's animation. EndEffect detaches the camera and restores a fixed pose and
 * projection, whether or not the bone was found.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateRoleCameraBoneEffect : CreateRoleEffectBase
{
    public GameObject m_hero;                  // 角色
    public Dictionary<string, Transform> m_effectAttachPoints;
    public CreateRoleCameraBoneEffectInfo m_effectInfo;

    public Animation m_animation;
    public Camera m_camera;

    public CreateRoleCameraBoneEffect(GameObject avatar, Dictionary<string, Transform> effectAttachPoints, CreateRoleEffectInfoBase effectInfo,Camera camera)
        : base(CreateRoleEffectMgr.CreateRoleEffectType.BoneCamera)
    {
        m_hero = avatar;
        m_effectAttachPoints = effectAttachPoints;
        m_effectInfo = new CreateRoleCameraBoneEffectInfo((CreateRoleCameraBoneEffectInfo)effectInfo);
        // Times are made absolute by adding Time.time here, so the time passed to the manager's
        // Update must be on that same clock.
        m_effectInfo.m_startTime += Time.time;
        m_effectInfo.m_endTime += Time.time;

        m_camera = camera;
    }

    public override void StartEffect(double time)
    {
        Transform bone = null;
        if (m_hero == null)
        {
            return;
        }
        // Only direct children of the avatar are searched, and the first match wins.
        for (int ct = 0; ct < m_hero.transform.childCount; ++ct)
        {
            if (m_hero.transform.GetChild(ct).name == "HeroCamera_Bone")
            {
                bone = m_hero.transform.GetChild(ct);
                break;
            }
        }
        // 挂骨骼镜头
        if (bone != null)
        {
            GameObject cameraFatherbone = TGCommonFunc.GetGameObjectByName(bone.gameObject, "CameraBone");
            // If any of the three is missing, the camera is not moved and the same not-found error
            // is logged.
            if (cameraFatherbone != null  && m_camera != null && m_effectInfo != null)
            {
                m_animation = m_camera.gameObject.GetComponent<Animation>();

                m_camera.transform.parent = cameraFatherbone.transform;
                m_camera.transform.localPosition = Vector3.zero;
				m_camera.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));
                m_camera.fieldOfView = m_effectInfo.m_fov;
            }
            else
            {
                EldaRaCore.LogError("Debug  :can not found CameraBone");
            }
        }
        else
        {
            EldaRaCore.LogError("Debug  :bone        " + bone);
        }
    }

    public override void UpdateEffect(double time)
    {
    }


    public override void EndEffect()
    {
        if (m_camera != null)
        {
            // Unparents first so the following world position and rotation are not taken relative
            // to the bone.
            m_camera.transform.parent =  null;
			m_camera.gameObject.transform.position = new Vector3(-0.758f,0.041f,14.0f);
			m_camera.gameObject.transform.rotation = Quaternion.Euler(new Vector3(-3.553f,-178.895f,0.079f));
            
            m_camera.backgroundColor = new Color(0,0,0,0);

			m_camera.orthographic = false;
            m_camera.fieldOfView = 15;
			m_camera.nearClipPlane =0.3f;
			m_camera.farClipPlane = 4000;
			m_camera.clearFlags = CameraClearFlags.SolidColor;
        }
    }

    public override CreateRoleEffectInfoBase GetEffectInfo()
    {
        return m_effectInfo;
    }
};
