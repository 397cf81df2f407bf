/*
 * Builds and drives a vertically scrolling 3D scene: the local player's stage sits at the bottom,
 * with one enemy stage per story entry stacked upward at a fixed Y spacing, and a camera pans
 * along that column. LoadScene loads the level asynchronously, and OnLevelLoaded then reads the
 * template stages, camera and spacing from the scene, so GenerateEnemy has to run after it.
 * GenerateEnemy starts a coroutine that builds the selected enemy first and then its neighbours,
 * alternating above and below, but only inside a five-slot window. Vertical mouse movement
 * reported through MouseMoveEvent reaches MoveY, which clamps the camera between its start and top
 * heights and moves the player's stage along with it. MoveY also slides the window, building
 * stages that enter it and destroying stages that leave it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

public class HeroLegendSceneMgr
{
    private const string SCENENAME = "Scene_WuJiangZhuan";

    private const int MAXDISPLAYENEMY = 5; // 前端最大显示5个敌方角色

    /// <summary>
    /// Starts at 2 but is overwritten in OnLevelLoaded with the Y distance between the two template
    /// stages. Enemy i sits at local height i * this value, and the camera targets the same
    /// spacing.
    /// </summary>
    private float m_enemyPosYOffset = 2f; // 敌方Y轴间隔

    // 敌方坐标和角度
    private Vector3 m_enemyPos1;
    private Vector3 m_enemyPos2;
    private Quaternion m_enemyRotate1;
    private Quaternion m_enemyRotate2;
    
    public Action OnLevelLoadedCall;
    /// <summary>
    /// OnMoveYCall receives the clamped delta actually applied to the camera. The two int events
    /// both fire with an enemy's index once its model has loaded and been stored.
    /// </summary>
    public Action<float> OnMoveYCall;
    public Action<int> OnGenerateEnemyPlayerOk;
    public Action<int> OnEnableEnemyPlayer;

    private MouseMoveEvent m_mouseMoveEvent;

    private HeroLegendScenePlayer m_myself;
    private GameObject m_cameraParent;
    private Camera m_playerCamera;
    private Camera m_uiCamera;

    /// <summary>
    /// Holds one slot per story entry. A slot is null until that enemy's model finishes loading,
    /// and it is set back to null when MoveY destroys an enemy that has left the window.
    /// </summary>
    private HeroLegendScenePlayer[] m_enemyList;
    private GameObject m_enemuStageParent;
    /// <summary>
    /// These are the camera travel bounds; the top bound is set in GenerateEnemy as the start
    /// position plus (count - 1) spacings.
    /// </summary>
    private Vector3 m_playerCameraInitPos;
    private Vector3 m_playerCameraMaxPos;

    private GameObject m_selectFx;
   
    /// <summary>
    /// Kept so that Destroy can stop the generation part-way through.
    /// </summary>
    private IEnumerator m_generateEnemyPlayerCoroutine;

    // 敌方对象显示的起始和结束下标
    private int m_firstDisplayEnemyIndex;
    private int m_lastDisplayEnemyIndex;
    /// <summary>
    /// Accumulates scrolled distance that has not yet added up to a whole-spacing shift of the
    /// window.
    /// </summary>
    private float m_moveDelta;

    private List<SGeneralStoryData> m_storyDataList; 

	public HeroLegendSceneMgr()
    {
        m_mouseMoveEvent = new MouseMoveEvent();
        // The UI camera is looked up once here; if it is not found, m_uiCamera stays null and is
        // still passed to the screen-position conversions.
        GameObject obj = EldaRaCore.GetIntance().GetUICameraGO();
        if (obj != null)
        {
            m_uiCamera = obj.GetComponent<Camera>();
        }
        m_moveDelta = 0;
    }

    // 析构
    public void Destroy()
    {
        // Clears callbacks and references, destroys every built enemy stage and the selection
        // effect, and stops the coroutine so it builds nothing more once the list is gone.
        OnLevelLoadedCall = null;
        OnMoveYCall = null;
        m_mouseMoveEvent = null;
        m_cameraParent = null;
        m_playerCamera = null;
        m_myself = null;
        if (m_enemyList != null)
        {
            for (int i = 0; i < m_enemyList.Length; i++)
            {
                if (m_enemyList[i] != null)
                {
                    m_enemyList[i].Destroy();
                }
            }
            m_enemyList = null;
        }
        if (m_selectFx != null)
        {
            GameObject.Destroy(m_selectFx);
            m_selectFx = null;
        }
        if (m_generateEnemyPlayerCoroutine != null)
        {
            EldaRaCore.GetIntance().StopCoroutine(m_generateEnemyPlayerCoroutine);
            m_generateEnemyPlayerCoroutine = null;
        }
    }

    public void Update(double time)
    {
        // The time argument is unused; each frame only polls the mouse handler, which can call
        // MouseMoveY after the level has loaded.
        if (m_mouseMoveEvent != null)
        {
            m_mouseMoveEvent.Update();
        }
    }

    public void LoadScene()
    {
        // The loading screen shown here is hidden again in OnLevelLoaded.
        LoadingUIMgr.GetInstance().ShowLoading(true, true);
        EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync(SCENENAME, OnLevelLoaded);
    }

    public Vector3 GetMyselfPos()
    {
        // Needs the level to be loaded, since m_myself and m_playerCamera are set only in
        // OnLevelLoaded.
        return PubMethod.WorldPosToScreenPos(m_playerCamera, m_uiCamera, m_myself.GetPos());
    }

    private void InitDisplayEnemyIndex(int index)
    {
        // Centres the window on the selected index. For example, index 7 gives 5..9, and index 0
        // gives -2..2.
        m_firstDisplayEnemyIndex = index - 2;
        m_lastDisplayEnemyIndex = m_firstDisplayEnemyIndex + MAXDISPLAYENEMY - 1;
    }

    /// <summary>
    /// 敌方角色在这个下标范围内需要显示
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool EnemyNeedShow(int index)
    {
        return index >= m_firstDisplayEnemyIndex && index <= m_lastDisplayEnemyIndex;
    }

    public void GenerateEnemy(List<SGeneralStoryData> storyDataList, int selectedIndex)
    {
        // The slot array is allocated before the coroutine starts, and the coroutine waits one
        // frame before building anything. With 6 entries and a spacing of 2, the top camera height
        // is the start height + 10, which is level with the stage at index 5.
        m_storyDataList = storyDataList;
        InitDisplayEnemyIndex(selectedIndex);
        m_enemyList = new HeroLegendScenePlayer[storyDataList.Count];
        m_generateEnemyPlayerCoroutine = GenerateEnemyPlayerCoroutine(storyDataList, selectedIndex);
        EldaRaCore.GetIntance().StartCoroutine(m_generateEnemyPlayerCoroutine);

        Vector3 deltaPos = Vector3.zero;
        if (storyDataList.Count > 0)
        {
            deltaPos.y = (storyDataList.Count - 1) * m_enemyPosYOffset;
        }
        m_playerCameraMaxPos = m_playerCameraInitPos + deltaPos;
    }

    // 协程动态初始化角色模型
    private IEnumerator GenerateEnemyPlayerCoroutine(List<SGeneralStoryData> storyDataList, int selectedIndex)
    {
        yield return 0;
        // The selected enemy is built first. The camera then jumps to it with init set, which
        // leaves the window and m_moveDelta unchanged.
        GenerateEnemyPlayer(storyDataList, selectedIndex);
        SetCameraPos(selectedIndex, true);
        SetSelectFx(selectedIndex);
        int deltaIndex = 1;
        // Builds one stage per frame, working outward and alternating above and below. For
        // selected index 7 in window 5..9, the order is 7, 8, 6, 9, 5. At deltaIndex 3, 10 > 9 and
        // 4 < 5, so the loop stops. The bounds are reread on every pass, so a window shifted by
        // MoveY changes what gets built.
        while(true)
        {
            if (selectedIndex + deltaIndex <= m_lastDisplayEnemyIndex)
            {
                GenerateEnemyPlayer(storyDataList, selectedIndex + deltaIndex);
            }
            yield return 1;
            if (selectedIndex - deltaIndex >= m_firstDisplayEnemyIndex)
            {
                GenerateEnemyPlayer(storyDataList, selectedIndex - deltaIndex);
            }
            deltaIndex++;
            if (selectedIndex + deltaIndex > m_lastDisplayEnemyIndex
                && selectedIndex - deltaIndex < m_firstDisplayEnemyIndex)
            {
                break;
            }
            else
            {
                yield return 1;
            }   
        }
    }

    private void GenerateEnemyPlayer(List<SGeneralStoryData> storyDataList, int i)
    {
        EldaRaCore.Log("---GenerateEnemyPlayer---" + i);
        if (storyDataList != null && i >= 0 && i < storyDataList.Count)
        {
            // A chest_flag_ of 1 picks the first stage prefab; any other value picks the second.
            // Index 3, for instance, takes position 2's x and z with a y of 3 * spacing.
            string scene_path = storyDataList[i].chest_flag_ == 1 ? "HeroLegendSys/Scene_JJC_NO1" : "HeroLegendSys/Scene_JJC_NO4";
            Vector3 stageLocalPos = i % 2 == 0 ? m_enemyPos1 : m_enemyPos2;
            stageLocalPos.y = m_enemyPosYOffset * i;
            GameObject parent = PubMethod.GetInstanceGObyPath(scene_path, m_enemuStageParent);
            if (parent == null)
            {
                return;
            }
            parent.transform.localPosition = stageLocalPos;
            GameObject playerPos = TGCommonFunc.GetGameObjectByName(parent, "PlayerPos");
            playerPos.transform.localRotation = i % 2 == 0 ? m_enemyRotate1 : m_enemyRotate2;
            HeroLegendScenePlayer player = new HeroLegendScenePlayer(parent, playerPos);
            player.SetPlayer(GetEnemyModelData(storyDataList[i]), () => 
            {
                // Several builds of one index can be pending at once, for example from the
                // coroutine and from MoveY. The first to finish keeps the slot, and any later one
                // destroys itself along with its stage.
                if (m_enemyList[i] != null && m_enemyList[i] != player)
                {
                    player.Destroy();
                    return;
                }
                m_enemyList[i] = player;
                if (OnGenerateEnemyPlayerOk != null)
                {
                    OnGenerateEnemyPlayerOk(i);
                }
                if (OnEnableEnemyPlayer != null)
                {
                    OnEnableEnemyPlayer(i);
                }
            });
        }
    }

    public static PlayerModelInfoData GetEnemyModelData(SGeneralStoryData data)
    {
        PlayerModelInfoData modelData = new PlayerModelInfoData();
        // Integer division picks the card: a boss_id_ of 123456 gives card 12. If no card is
        // found, PlayerRes keeps whatever value it was constructed with, and the idle animation
        // path is built from that.
        SCardData card_data = GameClient.game_client_.getCardData(data.boss_id_ / 10000);
        if (card_data != null)
        {
            modelData.PlayerRes = PubMethod.GetRealModelRes(card_data.cardRes_);
        }
        modelData.AnimationPathList.Add(modelData.PlayerRes + "_Panel_Idle");
        modelData.UseDefautController = false;

        return modelData;
    }

    /// <summary>
    /// 检测敌方Index的角色是否在可视范围内 0:在可视范围内，1：在下面，-1：在上面
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int ChekcEnemyIsVisible(int index)
    {
        int result = 0;
        // Returns -1 when the camera is more than two spacings above the enemy's height, and 1
        // when it is more than two spacings below. For example, with a start height of 0, a
        // spacing of 2 and index 3 (height 6), a camera above 10 gives -1 and a camera below 2
        // gives 1.
        if (m_cameraParent.transform.position.y > m_playerCameraInitPos.y + index * m_enemyPosYOffset + m_enemyPosYOffset * 2)
        {
            result = -1;
        }
        else if (m_cameraParent.transform.position.y < m_playerCameraInitPos.y + index * m_enemyPosYOffset - m_enemyPosYOffset * 2)
        {
            result = 1;
        }
        return result;
    }

    public void SetSelectFx(int index)
    {
        // Also returns early before the effect exists or while the slot is still null.
        if (m_enemyList.Length > index && index >= 0 && m_selectFx != null && m_enemyList[index] != null)
        {
            m_selectFx.transform.position = m_enemyList[index].GetPos();
        }
    }

    public void SetCameraPos(int index, bool init)
    {
        if (m_cameraParent != null)
        {
            // Turns the target height into a delta so that MoveY's clamp still applies. Passing
            // init as false would count the jump as a scroll and shift the window.
            MoveY(m_playerCameraInitPos.y + index * m_enemyPosYOffset - m_cameraParent.transform.position.y, init);
        }
    }

    public Vector3 GetEnemyPos(int index)
    {
        Vector3 result = Vector3.zero;
        // Returns a zero vector when the index is out of range or the slot is still empty.
        if (m_enemyList.Length > index && index >= 0 && m_enemyList[index] != null)
        {
            result = PubMethod.WorldPosToScreenPos(m_playerCamera, m_uiCamera, m_enemyList[index].GetPos());
        }
        return result;
    }

    private void OnLevelLoaded(string levelName)
    {
        // 初始化自己的形象
        GameObject myselfStage = GameObject.Find("Scene_JJC_Taizi");
        // Everything below depends on fixed object names in the loaded scene. The two enemy
        // templates supply the positions, rotations and spacing that GenerateEnemyPlayer copies.
        GameObject playerPos = TGCommonFunc.GetGameObjectByName(myselfStage, "PlayerPos");
        m_myself = new HeroLegendScenePlayer(myselfStage, playerPos);
        m_myself.SetPlayer(GetLocalPlayer(), null);
        // 初始化敌方
        m_enemuStageParent = GameObject.Find("TaiParent");
        // 初始化摄像机
        m_cameraParent = GameObject.Find("Camera");
        m_playerCamera = m_cameraParent.GetComponent<Camera>();
        // The object called "Camera" is both the camera and the transform that MoveY moves, so the
        // start height is read before any scrolling.
        m_playerCameraInitPos = m_playerCamera.transform.position;
        // 初始化选中特效
        m_selectFx = PubMethod.GetInstanceGObyPath("BattleParticle/FX_Select_wjz", null);
        // 获取敌方坐标和旋转值
        GameObject specialNPC = TGCommonFunc.GetGameObjectByName(m_enemuStageParent, "Scene_JJC_NO1");
        GameObject normalNPC = TGCommonFunc.GetGameObjectByName(m_enemuStageParent, "Scene_JJC_NO4");
        m_enemyPos1 = specialNPC.transform.localPosition;
        m_enemyPos2 = normalNPC.transform.localPosition;
        m_enemyPosYOffset = Math.Abs(specialNPC.transform.localPosition.y - normalNPC.transform.localPosition.y);
        playerPos = TGCommonFunc.GetGameObjectByName(specialNPC, "PlayerPos");
        m_enemyRotate1 = playerPos.transform.localRotation;
        playerPos = TGCommonFunc.GetGameObjectByName(normalNPC, "PlayerPos");
        m_enemyRotate2 = playerPos.transform.localRotation;

        m_mouseMoveEvent.SetWorldCamera(m_playerCamera);
        m_mouseMoveEvent.SetMoveYEvent(MouseMoveY, 10f);

        LoadingUIMgr.GetInstance().SetLoadingProgress(1f);
        LoadingUIMgr.GetInstance().ShowLoading(false, true);
        // OnLevelLoadedCall fires only after the loading screen has been hidden, and it is the
        // point from which GenerateEnemy can be used.
        if (OnLevelLoadedCall != null)
        {
            OnLevelLoadedCall();
        }
    }

    private void MouseMoveY(float screenY)
    {
        // Reverses the sign and scales down by ten, so a screen delta of 30 becomes a world move
        // of -3.
        float worldY = -screenY / 10;
        MoveY(worldY);
    }

    private void MoveY(float addY, bool init = false)
    {
        // Clamps the step to the travel range. For example, with a range of 0..10, the camera at 9
        // and a requested +3, the step becomes +1.
        if (m_cameraParent.transform.position.y + addY > m_playerCameraMaxPos.y)
        {
            addY = m_playerCameraMaxPos.y - m_cameraParent.transform.position.y;
        }
        else if (m_cameraParent.transform.position.y + addY < m_playerCameraInitPos.y)
        {
            addY = m_playerCameraInitPos.y - m_cameraParent.transform.position.y;
        }
        if (m_myself != null)
        {
            m_myself.MoveY(addY);
        }
        m_cameraParent.transform.position += new Vector3(0, addY);
        if (OnMoveYCall != null)
        {
            OnMoveYCall(addY);
        }
        if (!init)
        {
            // With a spacing of 2, accumulating 1.5 and then 1.0 gives 2.5, so o = 1, the window
            // moves up one, and 0.5 remains. The cast truncates toward zero, so -4.5 gives o = -2
            // with -0.5 left over.
            m_moveDelta += addY;
            if (Math.Abs(m_moveDelta) >= m_enemyPosYOffset)
            {
                int o = (int)(m_moveDelta / m_enemyPosYOffset);
                m_firstDisplayEnemyIndex += o;
                m_lastDisplayEnemyIndex += o;
                // 刷新在可视范围内的敌方显示与销毁
                if (m_storyDataList != null)
                {
                    // Rechecks every entry after the shift: entries inside the window with an
                    // empty slot are built, and entries outside it with a filled slot are
                    // destroyed. Stages still loading are not in the slots yet, so they can be
                    // requested again; the load callback then discards the duplicates.
                    for (int i = 0; i < m_storyDataList.Count; i++)
                    {
                        if (EnemyNeedShow(i) && m_enemyList[i] == null)
                        {
                            GenerateEnemyPlayer(m_storyDataList, i);
                            continue;
                        }
                        if (!EnemyNeedShow(i) && m_enemyList[i] != null)
                        {
                            m_enemyList[i].Destroy();
                            m_enemyList[i] = null;
                        }
                        else if (EnemyNeedShow(i) && m_enemyList[i] == null)
                        {
                            GenerateEnemyPlayer(m_storyDataList, i);
                        }
                    }
                }
                m_moveDelta -= o * m_enemyPosYOffset;
            }
        }
    }

    private PlayerModelInfoData GetLocalPlayer()
    {
        PlayerModelInfoData modelData = new PlayerModelInfoData();
        // The local player's model is assembled from their profession, fashion, wing and artifact
        // level.
        byte profId = GameClient.game_client_.player_.player_pro_id_;
        modelData.PlayerRes = PubMethod.GetPlayerResByProfession((EPlayerProfession)profId);
        modelData.AnimationPathList.Add(modelData.PlayerRes + "_Panel_Idle");

        modelData.PlayerDBId = (int)ClientImport.getPlayerDBId((int)GameClient.game_client_.local_client_id_);
        modelData.PlayerFashionData = PubMethod.GetLocalPlayerFashionData();
        modelData.ProfId = profId;
        modelData.WingId = PubMethod.GetLocalPlayerWingId();
        modelData.UseDefautController = false;
        modelData.artifactLv = ArtifactSys.GetMyArtifactLv();
        return modelData;
    }
}

/// <summary>
/// Wraps one instantiated stage together with the child object that the character model is attached
/// to.
/// </summary>
public class HeroLegendScenePlayer
{
    private GameObject m_stage;
    private GameObject m_playerPos;
    private CharacterAnimPlayer m_player;

    public HeroLegendScenePlayer(GameObject stage, GameObject player)
    {
        m_stage = stage;
        m_playerPos = player;
    }

    public void Destroy()
    {
        // Destroying the stage object also removes its children, including the PlayerPos object;
        // the model is unloaded separately.
        if (m_stage != null)
        {
            GameObject.Destroy(m_stage);
            m_stage = null;
        }
        m_playerPos = null;
        if (m_player != null)
        {
            m_player.UnInstantiate();
            m_player = null;
        }
    }

    public void SetPlayer(PlayerModelInfoData modelData, Action complete)
    {
        // Any previous model is unloaded first, so one wrapper never holds two models.
        if (m_player != null)
        {
            m_player.UnInstantiate();
            m_player = null;
        }

        m_player = new CharacterAnimPlayer(modelData, "TemplateController", (object[] _params) => 
        {
            object[] paramList = _params;
            // The load counts as finished only when the callback's array has more than three
            // entries and the fourth is not null. Otherwise complete never runs, and an enemy's
            // slot stays empty. On success, the model is placed at PlayerPos with zero offsets and
            // PlayerPos is scaled to 0.2.
            if (paramList != null && paramList.Length > 3 && paramList[3] != null)
            {
                CharacterAnimPlayer anim = paramList[0] as CharacterAnimPlayer;
                if (anim != null)
                {
                    anim.SetAvatarPos(Vector3.zero, Vector3.zero, m_playerPos);
                    m_playerPos.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
                }

                if (complete != null)
                {
                    complete();
                }
            }
        });
    }

    public void MoveY(float y)
    {
        // Moves the whole stage in world space, keeping it level with the camera as it pans.
        m_stage.transform.position += new Vector3(0, y);
    }

    public Vector3 GetPos()
    {
        return m_playerPos.transform.position;
    }

    public void Enable(bool enable)
    {
        if (m_stage != null)
        {
            m_stage.SetActive(enable);
        }
    }
}
