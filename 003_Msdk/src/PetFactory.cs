/*
 * Loads pet assets through the game resource manager under fixed folder prefixes. Prefabs are
 * instantiated and kept across scene loads, materials are swapped onto a pet's skinned mesh, and
 * animation clips are gathered by appending fixed suffixes to a resource name. Prefab and clip
 * loading come in synchronous and callback forms, and the callback forms return before the asset
 * arrives. GeneratePosAround picks a random point on a ring around a position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PetFactory
{
	public static readonly string m_petPrefabPathPre = "Pet_Prefab/";
	public static readonly string m_petAnimationPathPre = "PetAnimation/";	
	public static readonly string m_petMaterialsPathPre = "Pet_Materials/";

	/// <summary>
	/// Suffixes appended to a pet's resource name to form clip paths; e.g. resName X gives
	/// PetAnimation/X_Idle, PetAnimation/X_Run and PetAnimation/X_Show.
	/// </summary>
	public static readonly List<string> m_petAnimationNameTailList = new List<string>(){"_Idle","_Run","_Show"};
	
	public delegate void CreatePetComplete(GameObject petGo);

	private static void CreatePetGo(string resName, CreatePetComplete complete)
	{
		GameObject petGo = null;
		GameObject create = null;

		// With an empty name, complete is never invoked, so a caller waiting on it gets no reply.
		if (string.IsNullOrEmpty(resName))
		{
			EldaRaCore.LogWarning("创建宠物时:resName IsNullOrEmpty");
		}
		else
		{
			GameResourceMgr mgr = EldaRaCore.GetIntance().GetResourceMgr();
			mgr.AnsycGetResourceByPath(m_petPrefabPathPre+resName,AssetType.AT_Pet,delegate(UnityEngine.Object _asset,object[] list){
				if(null == _asset)
				{
					EldaRaCore.LogWarning("Debug : 找不到宠物预制 "+m_petPrefabPathPre+resName);
				}
				else
				{
					petGo = PubMethod.GetInstanceGobyPrefab(_asset as GameObject,null);
					GameObject.DontDestroyOnLoad(petGo);
				}

				// Runs even when the prefab is missing, passing null, so callers must handle a
				// null pet.
				complete(petGo);
			});
		}
	}

	public static void CreatePetGo(PetCharacterInfo petCharacterInfo,CreatePetComplete complete)
	{
		if(petCharacterInfo != null)
		{
			CreatePetGo(petCharacterInfo.realResName,complete);
		}
		else
		{
			// A null info only logs; complete is not invoked.
			EldaRaCore.LogWarning("Debug : When CreatePetGo petCharacterInfo is null");
		}
	}
	
	public static GameObject CreatePetGo(string resName)
	{
		GameObject petGo = null;
		GameObject create = null;
		
		if (string.IsNullOrEmpty(resName))
		{
			EldaRaCore.LogWarning("创建宠物时:resName IsNullOrEmpty");
		}
		else
		{
			create = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>(m_petPrefabPathPre+resName);
			if(create != null)
			{
				petGo = PubMethod.GetInstanceGobyPrefab(create,null);
				GameObject.DontDestroyOnLoad(petGo);
			}
			else
			{
				EldaRaCore.LogWarning("找不到宠物预制:  "+resName);
			}
		}
		
		return petGo;
	}

	public static void ReplaceMaterials(GameObject petGo,string materialsName)
	{
		if(petGo != null && !string.IsNullOrEmpty(materialsName))
		{
			// The renderer is looked up as a child named like the pet object itself, before the
			// load starts; if none exists, the material still loads but is not applied.
			SkinnedMeshRenderer SMRenderer = TGCommonFunc.GetComponentByName<SkinnedMeshRenderer>(petGo,petGo.name);
			
			GameResourceMgr mgr = EldaRaCore.GetIntance().GetResourceMgr();
			mgr.AnsycGetResourceByPath(m_petMaterialsPathPre+materialsName,AssetType.AT_Material,delegate(UnityEngine.Object _asset,object[] list){
				if(null == _asset)
				{
					EldaRaCore.LogWarning("Debug : 找不到资源 "+m_petMaterialsPathPre+materialsName);
					return;
				}
				if(null != SMRenderer)
				{
					Material _material = _asset as Material;					
					SMRenderer.material = _material;	
				}
			});
		}
	}

	public static TGAnimatorController GetTGAnimatorController(Animator animator,string resName)
	{
		// Clips load synchronously and missing ones are skipped, so the list handed over can be
		// shorter than the suffix list, with positions shifted.
		TGAnimatorController tga = new TGAnimatorController(animator,GetResList<AnimationClip>(m_petAnimationNameTailList,m_petAnimationPathPre+resName));

		return tga;
	}


	/// <summary>
	/// 已后为统一式接口.
	/// </summary>
	/// <param name="resName">Res name.</param>
	/// <param name="complete">Complete.</param>
	public static void GetPetAnimationClipList(string resName,Action<List<AnimationClip>> complete)
	{
		int count = 0;
		List<AnimationClip> resList = new List<AnimationClip>();

		for(int i=0;i<m_petAnimationNameTailList.Count;i++)
		{
			EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(m_petAnimationPathPre+resName+m_petAnimationNameTailList[i],AssetType.AT_Clip,delegate(UnityEngine.Object _clip,object[] _params) {
				// Every reply is counted, found or not, so complete fires once after the last
				// request answers; clips are appended in reply order rather than suffix order, and
				// missing ones are left out.
				count++;
				if(_clip != null)
				{
					resList.Add(_clip as AnimationClip);
				}

				if(count >= m_petAnimationNameTailList.Count && complete != null)
				{
					complete(resList);
				}
			});
		}
	}

	public static List<T> GetResList<T>(List<string> resNameList,string pathPre = "") where T : UnityEngine.Object
	{
		List<T> resList = new List<T>();

		if(resNameList != null)
		{
			GameResourceMgr mgr = EldaRaCore.GetIntance().GetResourceMgr();
			for(int i=0;i<resNameList.Count;i++)
			{
				// pathPre is joined to each name with no separator, so it must end with the folder
				// slash.
				T tt = mgr.GetResourceByPath<T>(pathPre+resNameList[i]);

				if(tt != null)
				{
					resList.Add(tt);
				}
				else
				{
					EldaRaCore.LogWarning("找不到资源："+pathPre+resNameList[i]);
				}
			}
		}

		return resList;
	}
	
	public static Vector3 GeneratePosAround(Vector3 pos,float minDis,float maxDis,float radStart = 0f,float radEnd = 2f * Mathf.PI)
	{
		Vector3 output = pos;
		float dis = UnityEngine.Random.Range(minDis,maxDis);
		float angle = UnityEngine.Random.Range(radStart,radEnd);
		// Offsets on the XZ plane only, keeping y; e.g. dis 2 and angle π/2 move z by 2 and x by
		// about 0.
		output.x += dis*Mathf.Cos(angle);
		output.z += dis*Mathf.Sin(angle);
		
		return output;
	}
}
