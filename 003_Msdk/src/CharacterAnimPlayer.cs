/*
 * Loads a player model asynchronously through the character factory. Once it arrives, it attaches
 * an Animator driven by a TGAnimatorController built from the given clips, and the owner can then
 * place, animate, relayer and drag-rotate it. Every constructor fills a PlayerModelInfoData and
 * goes through Init, and Init's load callback is the only place the avatar and controller are set.
 * Until that callback runs, placement requests are cached and play calls do nothing. Update must
 * be called each frame for touch rotation, and UnInstantiate marks the player released so a load
 * that finishes later is destroyed instead of kept.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 角色动作播放类
/// </summary>
public class CharacterAnimPlayer
{
    GameObject m_avatar = null;
    TGAnimatorController m_animatorController = null;
    string m_rotateColliderName = string.Empty;
    Vector3 m_lastMousePos = new Vector3();
    /// <summary>
    /// True from a single-touch Began over the object named m_rotateColliderName until that touch
    /// Ends; only while it is true do Moved events rotate the avatar.
    /// </summary>
    bool m_isRect = false;
    bool m_isReleased = false;
    /// <summary>
    /// m_catchePos, m_catcheRotation and m_catchParent hold a placement requested before the model
    /// loaded; Init's callback replays it when m_catchParent is set, and SetAvatarPos resets all
    /// three once a placement is applied.
    /// </summary>
    Vector3 m_catchePos = Vector3.zero;
    Vector3 m_catcheRotation = Vector3.zero;
    GameObject m_catchParent = null;
    /// <summary>
    /// Filled only by the string-path constructor; handed back as the third element of the load
    /// callback's array.
    /// </summary>
    List<string> m_animationClipList = new List<string>();
    ParaDelegate cb = null;

    /// <summary>
    /// Wraps the caller's bundle callback so it receives the loaded avatar, the fourth element of
    /// the array Init passes, together with this player. The artifact level comes from ArtifactSys
    /// when isShowArtifact is true, otherwise -1.
    /// </summary>
    public CharacterAnimPlayer(string roleName, List<UnityEngine.AnimationClip> animationClipList, PlayerFashion fashion, int wingId, byte showFashion, int proId, string rotateColliderName,bool isShowArtifact = true, string realCtrName = "TemplateController", AssetBundleManager.BundleLoadedCallback _cb = null)
    {
        PlayerModelInfoData modelData = new PlayerModelInfoData();
        modelData.PlayerRes = roleName;
        modelData.PlayerFashionData = fashion;
        modelData.WingId = wingId;
        modelData.ShowFashion = (showFashion == 1);	// 是否显示时装
        modelData.ProfId = proId;
        modelData.RotateColliderName = rotateColliderName;
        if (isShowArtifact)
        {
            modelData.artifactLv = ArtifactSys.GetMyArtifactLv();
        }
        else
        {
            modelData.artifactLv = -1;
        }
        Init(modelData, animationClipList, realCtrName, new ParaDelegate((_list) =>
        {
            if (_cb != null && _list.Length >= 3)
            {
                _cb(_list[3] as Object, new object[]{ this});
            }
        }));
        
    }

	/// <summary>
	/// Keeps the path list for the callback and resolves it to clips first, so paths that fail to
	/// load never reach the controller.
	/// </summary>
	public CharacterAnimPlayer(string roleName, List<string> animationClipList, PlayerFashion fashion, int wingId, byte showFashion, int proId, string rotateColliderName,string realCtrName = "TemplateController", ParaDelegate _cb = null)
	{
        m_animationClipList = animationClipList;
        PlayerModelInfoData modelData = new PlayerModelInfoData();
        modelData.PlayerRes = roleName;
        modelData.PlayerFashionData = fashion;
        modelData.WingId = wingId;
        modelData.ShowFashion = (showFashion == 1);	// 是否显示时装
		modelData.ProfId = proId;
		modelData.RotateColliderName = rotateColliderName;

		Init(modelData, GetAnimationList(animationClipList), realCtrName, _cb);
	}

    /// <summary>
    /// Resolves the model data's AnimationPathList to clips; m_animationClipList stays empty with
    /// this constructor.
    /// </summary>
    public CharacterAnimPlayer(PlayerModelInfoData modelData, string realCtrName = "TemplateController", ParaDelegate _cb = null)
    {
        Init(modelData, GetAnimationList(modelData.AnimationPathList), realCtrName, _cb);
    }

	/// <summary>
	/// Resolves each path in order; a missing clip is logged and skipped, so the result can be
	/// shorter than the input, e.g. paths [a, b, c] with b missing give [a, c] and c moves down to
	/// index 1.
	/// </summary>
	List<AnimationClip> GetAnimationList(List<string> animationPathList)
	{
		List<AnimationClip> animationClipList = new List<AnimationClip>();
		GameResourceMgr resourceMgr = EldaRaCore.GetIntance().GetResourceMgr();
		string animPath = string.Empty;
		AnimationClip animTemp = null;

		for (int i = 0; i < animationPathList.Count; ++i)
		{
			animPath = animationPathList[i];

			if (resourceMgr != null)
			{
				animTemp = resourceMgr.GetResourceByPath<AnimationClip>(animPath);
			}
			
			if (animTemp != null)
			{
				animationClipList.Add(animTemp);
			}
			else
			{
				EldaRaCore.LogError("Debug  :Can't fount animationClip at " + animPath);
			}
		}

		return animationClipList;
	}

	/// <summary>
	/// Stores the callback and collider name, then asks the factory for the model; everything after
	/// that happens in the load callback, which may run later.
	/// </summary>
	void Init(PlayerModelInfoData modelData, List<AnimationClip> animationClipList, string realCtrName, ParaDelegate _cb = null)
    {
		cb = _cb;
		m_rotateColliderName = modelData.RotateColliderName;
		
		EldaRaCore.GetIntance().GetCharacterFactory().CreateCharacter(AssetType.AT_Player, modelData, new ObjectCallback((_object) => 
		{ 
			// A null result ends here without calling cb, so the owner gets no notice of the
			// failed load.
			if (null == _object) 
				return; 
			
			// UnInstantiate ran while the load was pending; the new object is destroyed so nothing
			// is left in the scene.
			if (m_isReleased)
			{
				GameObject loadedObj = _object as GameObject;
				if (loadedObj != null)
					MonoBehaviour.Destroy(loadedObj);
				return;
			}
			
			m_avatar = _object as GameObject;
			
			// The loaded object was not a GameObject, so a "BasicBoy" model is instantiated at the
			// origin and the player still gets an avatar.
			if (m_avatar == null)
			{
				EldaRaCore.LogError(string.Format("Debug  :avatarName:  {0}", modelData.PlayerRes));
				GameObject defaultObj = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByName<GameObject>("BasicBoy");
				m_avatar = (GameObject)MonoBehaviour.Instantiate(defaultObj, Vector3.zero, Quaternion.identity);
			}

			Animator n_animator = TGCommonFunc.AddSingleComponent<Animator>(m_avatar);
			 
			if (n_animator != null)
			{
                m_animatorController = new TGAnimatorController(n_animator, animationClipList, realCtrName);
			}

			// Applies a placement that was requested before the load finished.
			if (m_catchParent != null)
				SetAvatarPos(m_catchePos, m_catcheRotation, m_catchParent);

            if (cb != null)
            {
                // Array layout the callbacks rely on: [0] this player, [1] the model data, [2]
                // m_animationClipList, [3] the avatar.
                cb(new object[] { this, modelData, m_animationClipList, m_avatar });
            }
			
		}));
    }

    /// <summary>
    /// Applies position and Euler rotation as local values; the parent changes only when a non-null
    /// parent is given. Before the avatar exists the values are cached instead, and Init replays
    /// them only if a parent was given.
    /// </summary>
    public void SetAvatarPos(Vector3 pos, Vector3 rotation, GameObject parent)
    {
        if (m_avatar != null)
        {
            if (parent != null)
                m_avatar.transform.parent = parent.transform;
            
            m_avatar.transform.localPosition = pos;
            m_avatar.transform.localRotation = Quaternion.Euler(rotation);
            
            m_catchParent = null;
            m_catchePos = Vector3.zero;
            m_catcheRotation = Vector3.zero;
        }
        else
        {
            m_catchePos = pos;
            m_catcheRotation = rotation;
            m_catchParent = parent;
        }
    }

    /// <summary>
    /// Adds to the current local position, so calls accumulate, e.g. two calls with (0, 1, 0) raise
    /// the model by 2.
    /// </summary>
    public void SetAvatarOffsetPos(Vector3 pos)
    {
        m_avatar.transform.localPosition += pos;
    }


    /// <summary>
    /// Empty names are ignored; before the model loads the controller is null and the call does
    /// nothing.
    /// </summary>
    public void  Play(string animationName)
	{
		if (string.IsNullOrEmpty(animationName))
			return;
			
		if(m_animatorController != null)
		{
			m_animatorController.play(animationName);
		}
    }
    
    /// <summary>
    /// Like the string overload, this does nothing until the controller exists.
    /// </summary>
    public void Play(AnimationClip animationClip)
    {
        if (m_animatorController != null)
        {
            m_animatorController.PlayClip(animationClip);
        }
    }
    /// <summary>
    /// Ignored until the load callback has created the controller.
    /// </summary>
    public void CrossFade(string animName, float duration)
    {
        if (m_animatorController != null)
        {
            m_animatorController.CrossFade(animName, duration);
        }
    }

    public GameObject GetAvatar()
    {
        return m_avatar;
    }

    /// <summary>
    /// Puts the loaded model and all its children on the layer; before loading there is none.
    /// </summary>
    public void SetLayer(int layer)
    {
        if (m_avatar != null)
        {
            // Passing true includes inactive children, so hidden parts change layer too.
            foreach (Transform t in m_avatar.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.layer = layer;
            }
        }
    }

    void CheckCollider()
    {
        // Uses the object under the pointer as reported by the UI camera; rotation is enabled only
        // when its name matches exactly.
        m_isRect = UICamera.hoveredObject != null && UICamera.hoveredObject.name == m_rotateColliderName;
    }

    /// <summary>
    /// Handles one-finger drag rotation and must be called every frame; with zero or several
    /// touches nothing changes.
    /// </summary>
    public void Update()
    {
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                CheckCollider();
                m_lastMousePos = Input.GetTouch(0).position;
            }
        }

        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Moved && m_isRect)
            {
                // Horizontal finger movement in pixels becomes a negated yaw in degrees, e.g.
                // moving from x = 100 to x = 130 gives dy = 30 and Rotate(0, -30, 0). Updating the
                // last position each frame makes every rotation step incremental.
                float dy = Input.GetTouch(0).position.x - m_lastMousePos.x;
                m_lastMousePos = Input.GetTouch(0).position;

                if (m_avatar != null)
                    m_avatar.transform.Rotate(0, -dy, 0);
            }
        }

        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Ended)
            {
                m_isRect = false;
            }
        }
    }

    public void UnInstantiate()
    {
        // Set first so that a load still in flight destroys its object in Init's callback instead
        // of assigning it.
        m_isReleased = true;
        if (m_animatorController != null)
        {
            m_animatorController.ReleaseAnimatorController();
        }
        if (m_avatar != null)
        {
            MonoBehaviour.Destroy(m_avatar);
            m_avatar = null;
        }
        m_animatorController = null;
    }
}
