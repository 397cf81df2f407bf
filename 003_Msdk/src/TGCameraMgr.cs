/*
 * Builds and drives the battle camera rig. A parent object holds the camera, the camera has an
 * opaque mask plane and an attach point as children, and a separate zero root is used for mirrored
 * animations. The view is reset from a table of camera parameters indexed by the current view
 * point, while animations on the camera or its parent, and attachment to a hero or a hero's camera
 * bone, move it temporarily. A count of active camera effects ties these together: starts add to
 * it, stops and detaches remove from it, and when it reaches zero the camera snaps back to the
 * view point's parameters. Team skills instead bind the camera for a fixed time that UpdateCamera
 * checks on each call.
 */
using System;
using System.Collections.Generic;
using Proto;
using GameLoader.Utils;
using UnityEngine;

/*
 *   摄像机系统1: 相机参数
 *   CameraPara m_CameraPara;   1. 场景固定相机的参数
 *                              2. 场景固定相机中附属世界相机
 *   
 *   摄像机系统2: 使用动画
 *   TGCameraAnimationEffect        1.Effect             动画ID或动画资源
 *   TGParentCameraAnimationEffect  2.ParentEffect       动画ID或动画资源
 *                                                       1.编辑器动画
 *                                                       2.绝对路径/Resources目录下动画路径
 *                                                       
 *   
 *   摄像机系统3: 跟随自动
 *   TGAttachToHeroEffect           1.AttachToHero       跟随目标（英雄或target节点下的一个Effect）
 *   TGAttachToHeroBoneEffect       2.AttachToHeroBone   跟随目标（特定FOV的英雄或target节点下的一个Effect）
 *   TGHeroSkillAffectEffect        3.HeroSkillAffect    英雄技能释放绑定相机
 *   DetachFromHero()                                    取消跟随目标
 *   
 *   
 * */

public class TGCameraMgr
{
	private Camera                          m_camera;
	                                   
	private GameObject                      m_cameraParent;
	private GameObject                      m_cameraGO;
	                                   
	private Animation                       m_animation; //WorldCameraAnimation
	private Animation                       m_parentAnimation;
	                                   
	private GameObject                      m_zero;
	
	/// <summary>
	/// Index into the camera parameter table, set by HandleCameraCmd and read by ResetCameraPara.
	/// </summary>
	private int                             m_viewPoint;
	                                        
	private List<string>                    m_cameraAnimationNames;  //WorldCameraAnimation
	private List<string>                    m_parentCameraAnimationNames;
	
	/// <summary>
	/// Start time and length of the current team skill shot. A length of 0 or less means no shot is
	/// running.
	/// </summary>
	private double 							m_startTime;
	private TGTeamCameraInfo 				m_cameraCharInfo;
	private float 							m_teamSkillTimeLength;
	
	private GameObject 						m_mask;			//场景贴图,不透明遮罩
	
	private GameObject 						m_attachPoint;	//摄像机攻击特效节点Point
	
	/// <summary>
	/// Never left below zero. ResetCameraPara sets it back to zero, so any later stop only triggers
	/// another reset.
	/// </summary>
	private int                             m_animationEffectCount;//正在播放的摄像机动画数量
	
	public TGCameraMgr()
	{
		///镜头所属坐标系根节点
		m_zero = new GameObject();
		m_zero.transform.position = Vector3.zero;
		m_zero.transform.rotation = Quaternion.identity;
		m_zero.name = "camaraZero";

		///主镜头
		m_cameraGO = new GameObject();

		///保存世界基准镜头
		m_cameraParent = new GameObject();
		m_cameraParent.name = "CameraParent";
		m_cameraGO.name = "BattleCamera";

		///创建镜头
		m_camera = m_cameraGO.AddComponent<Camera>();
		SetCameraBgColor(Color.black);

		///保持摄像机大小不变
		var cameraAdapter = m_cameraGO.AddComponent<CameraAdapter>();
		CameraAdapter.AddFastBloom(m_cameraGO);
		cameraAdapter.RefreshCameraRect();

		//创建动画系统
		m_parentAnimation = m_cameraParent.AddComponent<Animation>();
		m_animation = m_cameraGO.AddComponent<Animation>();

		///放置镜头
		m_cameraGO.transform.parent = m_cameraParent.transform;
		m_cameraGO.transform.localPosition = Vector3.zero;
		m_cameraGO.transform.localRotation = Quaternion.identity;
		m_cameraGO.transform.localScale = Vector3.one;

		///创建镜头遮罩
		m_mask = GameObject.CreatePrimitive(PrimitiveType.Plane);
		m_mask.name = "CameraMask";
		m_mask.transform.parent = m_cameraGO.transform;
		// The mask plane sits 7.5 units ahead of the lens, turned to stand across the view. It
		// stays hidden until StartMask.
		m_mask.transform.localPosition = new Vector3(0.0f, 0.0f, 7.5f);
		m_mask.transform.localRotation = Quaternion.Euler(90.0f, 180.0f, 0.0f);
		m_mask.SetActive(false);

		///摄像机附加攻击贴图
		m_attachPoint = new GameObject();
		m_attachPoint.name = "attachPoint";
		m_attachPoint.transform.parent = m_cameraGO.transform;
		// Objects attached through AttackToCamera hang 1 unit in front of the camera.
		m_attachPoint.transform.localPosition = new Vector3(0, 0, 1);
		m_attachPoint.transform.localRotation = Quaternion.identity;

		m_cameraAnimationNames = new List<string>();
		m_parentCameraAnimationNames = new List<string>();

		//动画初始化
		Dictionary<int, List<string>> animationDic = new Dictionary<int, List<string>>();
		// Groups every resource path by its type, using the type cast to byte as the key. Only the
		// last path segment is kept as the clip name, so a path a/b/Cam01 adds Cam01.
		ResourcePathStore resourcesPath = TGLocalDataManager.GetLocalDataMap<ResourcePathStore>();
		if ( resourcesPath != null )
		{
			foreach (KeyValuePair<string, ResourceType> pair in resourcesPath.m_resourcePathList)
			{
				string path = pair.Key;
				ResourceType resourceType = resourcesPath.m_resourcePathList[path];

				string name = path.Substring(path.LastIndexOf("/") + 1); //路径名

				if (animationDic.ContainsKey((byte)resourceType))
				{
					animationDic[(byte)resourceType].Add(name);
				}
				else
				{
					animationDic.Add((byte)resourceType, new List<string>() { name });
				}
			}
		}

		// The three camera-local types go to the camera's own Animation, ParentCameraAnim goes to
		// the parent's, and other types are ignored.
		foreach (KeyValuePair<int, List<string>> pair in animationDic)
		{
			ResourceType resourceType = (ResourceType)((byte)pair.Key);
			switch (resourceType)
			{
				case ResourceType.HeroSkillCamera:
				case ResourceType.CameraHeroResource:
				case ResourceType.ZeroAnimation:
					for (int i = 0; i < animationDic[(byte)resourceType].Count; i++)
					{
						m_cameraAnimationNames.Add(animationDic[(byte)resourceType][i]);
					}
					break;
				case ResourceType.ParentCameraAnim:
					for (int i = 0; i < animationDic[(byte)resourceType].Count; i++)
					{
						m_parentCameraAnimationNames.Add(animationDic[(byte)resourceType][i]);
					}
					break;
				default:
					break;
			}
		}

		// Clips the resource manager cannot find are skipped. A missing asset therefore shows up
		// later as a missing animation state rather than failing here.
		AnimationClip animationClip = null;

		//摄像机动画加载
		for (int i = 0; i < m_cameraAnimationNames.Count; ++i)
		{
			animationClip = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByName<AnimationClip>(m_cameraAnimationNames[i]);
			if (animationClip != null)
			{
				m_animation.AddClip(animationClip, m_cameraAnimationNames[i]);
			}
		}

		//摄像机世界动画添加
		for (int i = 0; i < m_parentCameraAnimationNames.Count; ++i)
		{
			animationClip = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByName<AnimationClip>(m_parentCameraAnimationNames[i]);
			if (animationClip != null)
			{
				m_parentAnimation.AddClip(animationClip, m_parentCameraAnimationNames[i]);
			}
		}


		// Places the rig at view point 0, the default, when the table has entries.
		ResetCameraPara();

		m_animationEffectCount = 0;
	}
	
	public void EnableCamera(bool enable)
	{
		m_camera.enabled = enable;
	}
	
	/// <summary>
	/// Shows the mask with the named material. An unknown material name leaves the mask as it was.
	/// </summary>
	public void StartMask(string materialName)
	{
		Material mat = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByName<Material>(materialName);
		if (mat != null)
		{
			m_mask.SetActive(true);
			m_mask.renderer.material = mat;
		}
	}
	
	public void StopMask()
	{
		m_mask.SetActive(false);
	}
	
	/// <summary>
	/// Parents the object to the attach point and applies the offset and Euler-angle rotation
	/// locally, so the object moves with the camera.
	/// </summary>
	public void AttackToCamera(GameObject attackGameObject, Vector3 relativePos, Vector3 relativeRotation)
	{
		attackGameObject.transform.parent      = m_attachPoint.transform;
		attackGameObject.transform.localPosition = relativePos;
		attackGameObject.transform.localRotation = Quaternion.Euler(relativeRotation);
	}

	//使用摄像机父节点控制镜头并且当前镜头是父节点
	public bool IsParent(GameObject heroGO)
	{
		bool result = false;
		if (heroGO != null && m_cameraGO != null)
		{
			// IsChildOf also returns true when the camera object is the given object itself.
			result = m_cameraGO.transform.IsChildOf(heroGO.transform);
		}

		return result;
	}

	public void DetachFromCamera(GameObject attackGameObject)
	{
		// Unparenting keeps the object's current world pose.
		attackGameObject.transform.parent = null;
	}

	/// <summary>
	/// 处理摄像机指令
	/// </summary>
	/// <param name="cameraID"
	/// *攻5 守8 6级近景镜头
	/// *攻1 守2 近景镜头
	/// *攻4 守3 中景镜头
	/// *攻7 守6 远景镜头
	/// *攻9 守10 限制镜头</param>
	public void HandleCameraCmd(byte cameraID)
	{
		// Any cameraID is stored, but an index at or past the end of the parameter table makes
		// ResetCameraPara a no-op, leaving the previous pose and effect count in place.
		m_viewPoint = cameraID;
		ResetCameraPara();
	}

	public int GetViewPoint()
	{
		return m_viewPoint;
	}

	public void SetCameraBgColor(Color color)
	{
		m_camera.backgroundColor = color;
	}

	public Camera GetCamera()
	{
		return m_camera;
	}

	//  更新摄像机动画
	public void PlayZeroAnimation(string animationName, bool localAttack)
	{
		// Non-local attacks rotate the zero root 180 degrees around Y, mirroring the animation to
		// the other side. The camera is moved under this root so the clip plays relative to it.
		m_zero.transform.rotation =  localAttack ? Quaternion.identity : Quaternion.Euler(new Vector3(0, 180, 0));
		m_cameraGO.transform.parent = m_zero.transform;

		// Component.animation finds the Animation on the camera object, the one filled with camera
		// clips. An unknown name is logged but still counted, so every call must be matched by
		// StopZeroAnimation.
		AnimationState state = m_camera.animation[animationName];
		if (state != null)
		{
			m_animation.Play(animationName);
		}
		else
		{
			EldaRaCore.LogError("Debug  :animationName:  " + animationName + "  localAttack:  " + localAttack);
		}
		++m_animationEffectCount;
	}

	public void StopZeroAnimation()
	{
		ReduceCameraEffect();
	}

	/// <summary>
	/// Restores the camera to the view point's stored pose. It stops both animations, moves the
	/// parent to the stored position and rotation, sets the field of view, re-parents the camera
	/// under the parent with an identity local transform, and clears the effect count.
	/// </summary>
	public void ResetCameraPara()
	{
		TGCameraParaMap cameraParaMap = TGLocalDataManager.GetLocalDataMap<TGCameraParaMap>();

		// An out-of-range view point skips every step, including clearing the count.
		if (m_viewPoint < cameraParaMap.m_cameraParas.Count)
		{
			if (m_animation != null)
			{
				m_animation.Stop();
			}

			if (m_parentAnimation != null)
			{
				m_parentAnimation.Stop();
			}

			CameraPara cameraPara = cameraParaMap.m_cameraParas[m_viewPoint];

			if (m_cameraParent != null)
			{
				m_cameraParent.transform.position = cameraPara.m_position;
				m_cameraParent.transform.rotation = cameraPara.m_rotation;
			}

			if (m_cameraGO != null)
			{
				// 摄像机FOV控制
				m_camera.fieldOfView = cameraPara.m_fov;

				m_cameraGO.transform.parent = null;

				if (m_cameraParent != null)
				{
					m_cameraGO.transform.parent = m_cameraParent.transform;
				}

				m_cameraGO.transform.localPosition = Vector3.zero;
				m_cameraGO.transform.localRotation = Quaternion.identity;
				m_cameraGO.transform.localScale = Vector3.one;
			}

			m_animationEffectCount = 0;
		}
	}

	/// <summary>
	/// Destroys the camera object, together with its mask and attach point children, and the zero
	/// root, then drops their references.
	/// </summary>
	public void UninitiateCamera()
	{
		GameObject.Destroy(m_cameraGO);
		m_cameraGO = null;
		m_camera = null;

		GameObject.Destroy(m_zero);
		m_zero = null;
	}

    public void PlayAnimation(string animationName)
	{
		if (m_camera != null)
		{
			AnimationState state = m_camera.animation[animationName];
			if (state != null && m_animation != null)
			{
				m_animation.Play(animationName);
			}

			// Counted whenever the camera exists, even if the clip is not registered.
			++m_animationEffectCount;    		
		}
	}

	public void StopAnimation()
	{
		ReduceCameraEffect();
	}
	
	public void ParentPlayAnimation(string animationName)
	{
		// When the view point is in range, the reset stops any running clip and zeroes the count,
		// so the count is 1 after this call.
		ResetCameraPara();
		AnimationState state = m_parentAnimation.animation[animationName];
		if (state != null)
		{
			m_parentAnimation.Play(animationName);
		}
			
		++m_animationEffectCount;
	}
	
	public void ParentStopAnimation()
	{
		ReduceCameraEffect();
	}
	
	public void AttachToHero(BattleHeroEntity targetHero)
	{
		// Unlike the bone variant, this does not add to the effect count and keeps the world pose
		// left by the reset, so the camera follows the hero from where the view point placed it.
		// With no other effect active, one DetachFromHero resets it.
		ResetCameraPara();
		m_cameraGO.transform.parent = targetHero.GetGameObject().transform;
	}
	
	public void AttachToHeroBone(BattleHeroEntity targetHero, float fov)
	{
		ResetCameraPara();
		m_cameraGO.transform.parent = targetHero.GetEffectAttachPoint(EffectAttachPoint.CameraBone);
		m_cameraGO.transform.localPosition = Vector3.zero;
		m_cameraGO.transform.localRotation = Quaternion.identity;
		m_cameraGO.transform.localScale = Vector3.one;
		// The field of view is clamped to 1 to 100, so a requested 120 becomes 100.
		m_camera.fieldOfView = Mathf.Clamp(fov, 1, 100);
		m_animationEffectCount++;
	}
	
	/// <summary>
	/// Removes one effect and, once none remain, clamps the count at zero and restores the view
	/// point pose. Extra stops therefore just reset again.
	/// </summary>
	private void ReduceCameraEffect()
	{
		m_animationEffectCount--;
		if (m_animationEffectCount <= 0)
		{
			m_animationEffectCount = 0;
			ResetCameraPara();
		}
	}
	
	public void DetachFromHero()
	{
		ReduceCameraEffect();
	}
	
	public void DetachFromHeroBone()
	{
		ReduceCameraEffect();
	}
	
	/// <summary>
	/// Binds the camera to the camera bone of the attacker or the defender, as the skill's camera
	/// info chooses, and records when the shot started and how long it lasts. The effect count is
	/// not changed.
	/// </summary>
	public void TeamSkillHappened(BattleHeroEntity positive, BattleHeroEntity passive, string presentID, double time)
	{
		m_startTime = time;
		TGTeamSkillMap teamSkillMap = TGLocalDataManager.GetLocalDataMap<TGTeamSkillMap>();
		TGTeamSkillInfo teamSkillInfo = teamSkillMap.m_teamSkills[presentID];
		m_teamSkillTimeLength = teamSkillMap.m_teamSkills[presentID].m_timeLength;
		m_cameraCharInfo = teamSkillInfo.m_cameraInfo;
		
		m_cameraGO.transform.parent = m_cameraCharInfo.m_positiveHero ? positive.GetEffectAttachPoint(EffectAttachPoint.CameraBone) : passive.GetEffectAttachPoint(EffectAttachPoint.CameraBone);
		m_cameraGO.transform.localPosition = Vector3.zero;
		m_cameraGO.transform.localScale = Vector3.one;
		m_cameraGO.transform.localRotation = Quaternion.identity;
		// Clamped to 1 to 200 here, a wider range than AttachToHeroBone allows.
		m_camera.fieldOfView = Mathf.Clamp(m_cameraCharInfo.m_fov, 1, 200);
	}
	
	public void UpdateCamera(double time)
	{
		// Fires once per shot. For a shot started at time 10 lasting 3, the first call with a time
		// above 13 resets the camera and sets the length to -1, so later calls skip.
		if (m_teamSkillTimeLength > 0 && (time - m_startTime > m_teamSkillTimeLength))
		{
			ResetCameraPara();
			m_cameraCharInfo = null;
			m_teamSkillTimeLength = -1;
		}
	}
}
