/*
 * Single shared controller for the pet showcase dialog, which also renders a 3D pet model through
 * an offscreen camera. Show builds everything only when no dialog is open. It plays a sound,
 * creates PetShowDialogUI, places the render camera far from the origin with its output on a
 * shared render texture, fills the name, icons, type, greeting, destiny and element, and asks
 * PetFactory for the model. OnClose tears down the dialog, camera and model, then runs the
 * caller's close callback. ShowBySid and the pid overload resolve the pet data and forward to the
 * main Show.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PetShowDialogMgr : IPetShowDialogCallback
{
    private static PetShowDialogMgr m_instance;

    private PetShowDialogUI m_petShowDialogUI;
    private GameObject m_camera;
    private PetCharacter m_pet;
    private Action m_closeCall;

    private PetShowDialogMgr() { }

    void IPetShowDialogCallback.OnClose()
    {
        if (m_petShowDialogUI != null)
        {
            m_petShowDialogUI.Destroy();
            m_petShowDialogUI = null;
        }
        if (m_camera != null)
        {
            GameObject.Destroy(m_camera);
            m_camera = null;
        }
        if (m_pet != null)
        {
            m_pet.Destroy();
            m_pet = null;
        }
        // The callback runs after teardown, so it can open the dialog again from scratch.
        if (m_closeCall != null)
        {
            m_closeCall();
        }
    }

    public static PetShowDialogMgr GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new PetShowDialogMgr();
        }
        return m_instance;
    }

    public void Show(GameClient.SPetData sPetData, string petName, int awakenRank, int starLevel, bool preview,Action closeCall)
    {
        // This is stored even when a dialog is already open; in that case it is the only thing
        // that changes.
        m_closeCall = closeCall;
        if (m_petShowDialogUI == null)
        {
            PubMethod.PlaySound(AudioType.BattleVictory);

            m_petShowDialogUI = new PetShowDialogUI(this);

            m_camera = PubMethod.GetInstanceGObyPath("SharePrefab/NormalRenderCamera");
            m_camera.transform.position = new Vector3(3000, 0, 0);
            var funcRenderTexture = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<RenderTexture>("ShareTexture/SystemUseRenderTexture1");

            var camera = TGCommonFunc.GetComponentByName<Camera>(m_camera.gameObject, "Camera");
            camera.targetTexture = funcRenderTexture;

            if (sPetData != null)
            {
                m_petShowDialogUI.SetName(PetDataHelper.GetNameWithQuality((byte)sPetData.quality_, petName));

                List<PetCommonItemUIBaseData> iconList = new List<PetCommonItemUIBaseData>();
                iconList.Add(new PetCommonItemUIBaseData()
                {
                    atlasName = sPetData.normalAtlas_,
                    iconName = sPetData.normalIcon_,
                    quality = (byte)sPetData.quality_,
                });
                // A second icon with the human look is added only when PetCanBeHuman accepts
                // be_human_awaken_rank_. It fills the second of the two slots in PetShowDialogUI.
                bool petCanBeHuman = PetDataHelper.PetCanBeHuman(sPetData.be_human_awaken_rank_);
                if (petCanBeHuman)
                {
                    iconList.Add(new PetCommonItemUIBaseData()
                    {
                        atlasName = sPetData.humanAtlas_,
                        iconName = sPetData.humanIcon_,
                        quality = (byte)sPetData.quality_,
                    });
                }
                
                m_petShowDialogUI.SetPetIcon(iconList);

                m_petShowDialogUI.SetType(PetDataHelper.GetPetTypeStr((GameClient.EPetType)sPetData.pet_type_));
                m_petShowDialogUI.SetHello(sPetData.petTalk_);

                m_petShowDialogUI.SetDestinyInfo(PetDataHelper.GetPetDestinyItemData(sPetData.pet_sid_));

                string elementStr;
                // A missing attribute type leaves elementStr null, and null is then passed as the
                // sprite name.
                PetPredefine.petElementSpriteDict.TryGetValue(sPetData.attribute_type_, out elementStr);
                m_petShowDialogUI.SetElement(elementStr);

                PetCharacterInfo petCharacterInfo = new PetCharacterInfo();
                // preview picks the human model resource; otherwise the resource comes from the
                // pet data and awakenRank.
                petCharacterInfo.resName = preview ? sPetData.humanModelRes_ : PetDataHelper.GetPetResBySPetDataAndARank(sPetData, awakenRank);
                // The model is created by callback; if the dialog closes first, the model is
                // destroyed instead of being kept in m_pet.
                GameObject showCamera = m_camera;
                PetFactory.CreatePetGo(petCharacterInfo, (petGo) =>
                {
                    PetCharacter pet = new PetCharacter(petCharacterInfo, petGo);
                    // Because showCamera is captured, a model from a dialog that was closed and
                    // reopened with a new camera is discarded too, not only one whose dialog is
                    // closed.
                    if (m_camera == null || m_camera != showCamera)
                    {
                        pet.Destroy();
                        return;
                    }
                    m_pet = pet;
                    m_pet.SetPos(Vector3.zero, m_camera);
                });
            }
        }
    }

    public void ShowBySid(int sid, bool preview = false, Action closeCall = null)
    {
        GameClient.SPetData sPetData = GameClient.getPetData(sid);
        if (sPetData != null)
        {
            // Without a live pet, awaken rank and star level both default to 1.
            Show(sPetData, sPetData.petName_, 1, 1, preview, closeCall);
        }
    }

    public void Show(int pid, bool preview,Action closeCall = null)
    {
        GamePet gamePet = PetDataHelper.GetGamePetByPid(pid);
        if (gamePet != null)
        {
            // Both the pet instance and its static data are required; otherwise nothing is shown
            // and closeCall is not stored.
            if (gamePet.game_pet_ != null && gamePet.pet_data_ != null)
            {
                Show(gamePet.pet_data_, gamePet.game_pet_.petName_, (int)gamePet.game_pet_.pet_awaken_rank_, (int)gamePet.game_pet_.pet_star_level_, preview,closeCall);
            }
        }
    }
}
