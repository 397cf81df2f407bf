/*
 * Runs the pet screens: a bag view that lists owned pets or pet fragments, and a per-pet info view
 * with base, strengthen, star-up and awakening tabs. Which view and tab is shown depends on the
 * current child-system type held in m_dataHolder. UI callbacks change that type, the current pet
 * or the fragment index, then redraw through RefreshChildSys, RefreshToggle, ShowPet and
 * RefreshRedTips. Actions that change server state are sent as command strings through
 * EldaRaCore.HandleGMCmd, and the replies reach the handlers named in RegisterHandler, which patch
 * the cached pet data and redraw. Holding a strengthen item starts a loop in which each exp reply
 * calls AddExp to send a larger batch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using ProtoTable;
public class PetSys : SubSysBase,
    IPetBagCallback,
    IPetChangeNameCallback,
    IPetDecompositionCallback,
    IPetSynthesisCallback,
    IPetInfoCallback
{
    /// <summary>
    /// Holds the pet and fragment lists together with the current child type, pet index and
    /// fragment index. It is created once in the constructor and only cleared on ExitSys, so the
    /// object itself outlives each visit to the system.
    /// </summary>
    private PetSysDataHolder m_dataHolder;
    /// <summary>
    /// UI instances created on demand by GetUiByType, at most one per type. The list is null
    /// outside the span from EnterSys to ExitSys, and while it is null GetUiByType returns null, so
    /// UI calls made then do nothing.
    /// </summary>
    private List<UIBase> m_uiList;
    private PetSysPara m_petSysPara;
    /// <summary>
    /// Render camera instanced on entry and destroyed on exit; ShowPet passes it to SetPos when it
    /// places a loaded model.
    /// </summary>
    private GameObject m_camera;
    /// <summary>
    /// Model currently shown in the info view. It is replaced only when an async load finishes and
    /// is still the latest one.
    /// </summary>
    private PetCharacter m_pet;
    /// <summary>
    /// True while a strengthen item is held down. AddExp sends a batch only while this flag is set,
    /// and releasing the item or running out of stock clears it.
    /// </summary>
    private bool m_expUse;
    /// <summary>
    /// Size of the next exp batch. It starts at 1 on press, and AddExp raises it by 2 after each
    /// send.
    /// </summary>
    private int m_expUseNum;
    /// <summary>
    /// Use-item command with a literal "{0}" left in it, which AddExp fills with the batch count on
    /// each send.
    /// </summary>
    private string m_expUseCmd;
    /// <summary>
    /// Requirement entry for the held exp item. AddExp reads its count to cap each batch.
    /// </summary>
    private PetStrengthenItemData m_expItemData;
    /// <summary>
    /// Pet level at the moment the press began. The exp animation uses it to report how many levels
    /// were gained during the hold.
    /// </summary>
    private int m_lastLevel;
    /// <summary>
    /// Generation counter for async model loads. ShowPet increments it for each load and ExitSys
    /// increments it too, so a callback that finishes late sees a different value and discards its
    /// object.
    /// </summary>
    private int m_petLoadId;

    #region init
    public PetSys()
        : base(ESubSys.Pet)
    {
        m_dataHolder = new PetSysDataHolder();
    }
    /// <summary>
    /// Maps server message names to handlers. Each lambda casts entries of m_paraList by position,
    /// so the count, order and exact runtime types of the parameters must match. A boxed value of
    /// another type makes the cast throw an InvalidCastException.
    /// </summary>
    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
             { "HandleActivePetCmd", data => HandleActivePetCmd((List<int>)data.m_paraList[0]) },
             { "HandlePetDecomposeCmd", data => HandlePetDecomposeCmd((int)data.m_paraList[0],(List<PlayerReward>)data.m_paraList[1]) },
             { "HandlePetExpChangeCmd", data => HandlePetExpChangeCmd((int)data.m_paraList[0],(float)data.m_paraList[1]) },
             { "HandlePetLevelUpCmd", data => HandlePetLevelUpCmd((int)data.m_paraList[0],(int)data.m_paraList[1]) },
             { "HandlePetStarUpCmd", data => HandlePetStarUpCmd((int)data.m_paraList[0],(int)data.m_paraList[1]) },
             { "HandlePetAwakenRankUpCmd", data => HandlePetAwakenRankUpCmd((int)data.m_paraList[0],(int)data.m_paraList[1]) },
             { "HandlePetRenameCmd", data => HandlePetRenameCmd((int)data.m_paraList[0],(string)data.m_paraList[1]) }
         };
    }
    /// <summary>
    /// Resets the exp-feed flag and creates a fresh UI list and camera. It then rebuilds the pet
    /// and fragment lists from client data before it reads the para.
    /// </summary>
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        m_expUse = false;
        m_uiList = new List<UIBase>();
        m_camera = PubMethod.GetInstanceGObyPath("SharePrefab/NormalRenderCamera");
        m_dataHolder.InitPetItemDataList();
        m_dataHolder.InitPetFragmentDataList();
        if (changeSysPara is PetSysPara)
        {
            m_petSysPara = (PetSysPara)changeSysPara;
            // With m_bForward set, the system opens straight onto the requested child view and
            // pet. Otherwise it keeps whatever type and index m_dataHolder still holds.
            if (m_petSysPara.m_bForward)
            {
                m_dataHolder.curType = (PetChildSysType)m_petSysPara.m_childSysType;
                m_dataHolder.curPetIndex = m_dataHolder.GetPetIndexByPid(m_petSysPara.m_petId);
            }
            // RefreshChildSys has to run first, because it creates and enables the right UI.
            // ShowPet loads a model only when PetInfoMainUI is already in m_uiList and active.
            RefreshChildSys();
            RefreshToggle();
            ShowPet();
            RefreshRedTips();
        }else
        {
            // When the para has the wrong type, no view is built and no UI is created, but the
            // guide check below still runs.
            EldaRaCore.LogError("PetSys.EnterSys, but changeSysPara is not PetSysPara");
        }
        GuideSys.GetInstance().CheckGuide(ESubSys.Pet);
    }
    public override void ExitSys()
    {
        m_expUse = false;
        // Incremented before the model is destroyed, so a CreatePetGo callback still pending
        // destroys its object instead of building a PetCharacter after exit.
        ++m_petLoadId;
        m_dataHolder.Clear();
        if (m_uiList != null)
        {
            for (int i = 0; i < m_uiList.Count; ++i)
            {
                m_uiList[i].Destroy();
            }
            m_uiList.Clear();
            m_uiList = null;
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
        base.ExitSys();
    }
    /// <summary>
    /// Static check that other code can call without entering the system, so it reads client data
    /// directly instead of using m_dataHolder. It returns false while the pet system is locked,
    /// which shows as a non-empty warning string. Otherwise it returns true as soon as one fragment
    /// can be synthesized or one owned pet has a strengthen, star-up or awakening tip.
    /// </summary>
    public static bool CheckShowRedTips()
    {
        bool result = false;
        bool enable = string.IsNullOrEmpty(PubMethod.CheckSysOpenWithWarningString(ELimitSystemType.ELST_PET));
        if(enable)
        {
            List<int> fragIdAry = getAllPetFragIds(game_client_.local_client_id_);
            if (fragIdAry != null)
            {
                for (int i = 0; i < fragIdAry.Count; ++i)
                {
                    ItemData itemData = EldaRaCore.GetIntance().getItemData((ushort)fragIdAry[i]);
                    PetFragmentData data = new PetFragmentData(itemData);
                    if (data.canSynthesis)
                    {
                        result = true;
                        break;
                    }
                }
            }

            // Owned pets are checked only when no fragment has already set the tip.
            if (!result)
            {
                PetBag bag = EldaRaCore.GetIntance().pet_bag_;
                if (bag != null && bag.sid_pets_ != null)
                {
                    // Wraps each raw pet in a new PetItemData so the same tip checks as the bag
                    // view apply.
                    var petIter = bag.sid_pets_.GetEnumerator();
                    while(petIter.MoveNext())
                    {
                        PetItemData data = new PetItemData(petIter.Current.Value);
                        if (data.StrengthenRedTips() ||
                            data.StarUpRedTips() ||
                            data.AwakeningRedTips())
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
        }
        return result;
    }
    #endregion

    #region ui event
    void IPetBagCallback.OnBack()
    {
        // Back from the bag leaves the pet system. Back from the info view, by contrast, only
        // returns to the bag list.
        PubMethod.NormalBackToLastSysCall();
    }
    void IPetBagCallback.OnToggle(int index)
    {
        // Maps the tab index to a bag child type. RefreshChildSys then redraws the list or the
        // fragments for that type.
        m_dataHolder.curType = m_dataHolder.GetBagChildSysTypeByIndex(index);
        RefreshChildSys();
    }
    /// <summary>
    /// Stores the clicked index as the current pet index in every mode. In list mode it opens the
    /// info view for that pet. In fragment mode it previews the pet the fragment makes. The guide
    /// advances in every case.
    /// </summary>
    void IPetBagCallback.OnClickPet(int index)
    {
        m_dataHolder.curPetIndex = index;
        if(m_dataHolder.curType == PetChildSysType.BagList)
        {
            m_dataHolder.curType = PetChildSysType.InfoBase;
            RefreshChildSys();
            RefreshToggle();
            ShowPet();
            RefreshRedTips();
        }else if(m_dataHolder.curType == PetChildSysType.BagFragment)
        {
            PetFragmentData data = m_dataHolder.GetPetFragmentDataByIndex(index);
            if(data != null)
            {
                PetShowDialogMgr.GetInstance().ShowBySid(data.petSid);
            }
        }
        GuideSys.GetInstance().ExcuteNextGuide();
    }
    void IPetBagCallback.OnSynthesis(int index)
    {
        // The fragment index is kept so the confirm callback IPetSynthesisCallback.OnSynthesis can
        // find the same fragment when the dialog reports a count.
        m_dataHolder.curPetFragmentIndex = index;
        PetFragmentData petFrag = m_dataHolder.GetPetFragmentDataByIndex(index);
        if(petFrag != null)
        {
            PetSynthesisDialogUI dialog = GetUiByType(typeof(PetSynthesisDialogUI)) as PetSynthesisDialogUI;
            if(dialog != null)
            {
                dialog.SetData(petFrag,100);
            }
        }
    }
    void IPetBagCallback.OnGet(int index)
    {
        PetFragmentData petFrag = m_dataHolder.GetPetFragmentDataByIndex(index);
        if (petFrag != null)
        {
            // Opens the acquisition-path dialog for the fragment item itself.
            PublicDialogSys.GetInstance().ShowGetPathDialog((ushort)petFrag.sId);
        }
    }


    void IPetInfoCallback.OnBack()
    {
        // Returns to the owned-pet list. The model is not reloaded here, because ShowPet needs the
        // info UI to be active.
        m_dataHolder.curType = PetChildSysType.BagList;
        RefreshChildSys();
        RefreshToggle();
        RefreshRedTips();
    }
    void IPetInfoCallback.OnToggle(int index)
    {
        m_dataHolder.curType = m_dataHolder.GetInfoChildSysTypeByIndex(index);
        RefreshChildSys();
    }
    /// <summary>
    /// Protected pets only get a tip. For any other pet, a local reward preview from
    /// getDecomposeRewards fills the confirm dialog. The decompose command is sent only when that
    /// dialog calls OnDecompos.
    /// </summary>
    void IPetInfoCallback.OnDecomposition()
    {
        PetItemData data = m_dataHolder.GetCurPetItemData();
        if(data != null)
        {
            if (data.protecting)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(PetPredefine.cannotDecompositionTips);
            }else
            {
                PetDecompositionDialogUI dialog = GetUiByType(typeof(PetDecompositionDialogUI)) as PetDecompositionDialogUI;
                if (dialog != null)
                {
                    List<PlayerReward> rewards = null;
                    game_client_.getDecomposeRewards(data.pid, out rewards);
                    dialog.Show(string.Format(PetPredefine.decompositionLine1, data.nameWithQualityAndRank), rewards);
                }
            }
        }
    }
    void IPetInfoCallback.OnLeft()
    {
        // PrevPet and NextPet move the current pet index. The view, the model and the tab tips are
        // then redrawn for the new pet.
        m_dataHolder.PrevPet();
        RefreshChildSys();
        ShowPet();
        RefreshRedTips();
    }
    void IPetInfoCallback.OnRight()
    {
        m_dataHolder.NextPet();
        RefreshChildSys();
        ShowPet();
        RefreshRedTips();
    }
    void IPetInfoCallback.OnChangeName()
    {
        PetChangeNameDialogUI dialog = GetUiByType(typeof(PetChangeNameDialogUI)) as PetChangeNameDialogUI;
        if(dialog != null)
        {
            dialog.Show();
        }
    }
    /// <summary>
    /// Tapping a requirement item in the star-up or awakening tab opens its acquisition path, but
    /// only when the stock is short. Indexes below 0 or past the list end are ignored. The
    /// strengthen tab is handled by the press and release callbacks instead.
    /// </summary>
    void IPetInfoCallback.OnStrengthenItem(int index)
    {
        if(index >=0)
        {
            PetItemData data = m_dataHolder.GetCurPetItemData();
            if (data != null)
            {
                if (m_dataHolder.curType == PetChildSysType.InfoStarUp)
                {
                    if(data.GetStarUpNeedList().Count > index)
                    {
                        PetCommonUpItemData commonData = data.GetStarUpNeedList()[index];
                        if (!commonData.enough)
                        {
                            PublicDialogSys.GetInstance().ShowGetPathDialog((ushort)commonData.sId);
                        }
                    }
                }
                else if (m_dataHolder.curType == PetChildSysType.InfoAwakening)
                {
                    if (data.GetAwakeningNeedList().Count > index)
                    {
                        PetCommonUpItemData commonData = data.GetAwakeningNeedList()[index];
                        if (!commonData.enough)
                        {
                            PublicDialogSys.GetInstance().ShowGetPathDialog((ushort)commonData.sId);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Starts hold-to-feed on the strengthen tab. It saves the item, sets the batch size to 1 and
    /// sends the first batch at once. Each later batch is sent from HandlePetExpChangeCmd as
    /// replies arrive.
    /// </summary>
    void IPetInfoCallback.OnPressStrengthenItem(int index)
    {
        if(index >= 0)
        {
            PetItemData data = m_dataHolder.GetCurPetItemData();
            if (data != null)
            {
                if (m_dataHolder.curType == PetChildSysType.InfoStrengthen)
                {
                    if(data.GetStrengthenNeedList().Count > index)
                    {
                        m_expItemData = data.GetStrengthenNeedList()[index];
                        m_expUseNum = 1;
                        // For item sId S and pet pid P the stored string is "useItem S {0} 1 P".
                        // The {0} stays as it is so AddExp can insert the count later.
                        m_expUseCmd = string.Format("useItem {0} {1} {2} {3}", m_expItemData.sId, "{0}", 1,data.pid);
                        m_expUse = true;
                        // Saved so the exp animation can show the number of levels gained since
                        // the press.
                        m_lastLevel = data.level;
                        AddExp();
                    }
                }
            }
        }
    }
    void IPetInfoCallback.OnReleaseStrengthenItem(int index)
    {
        // Only clears the flag. A reply already in flight is still handled, but AddExp then sends
        // nothing.
        m_expUse = false;
    }
    /// <summary>
    /// The star-up and awakening tabs check items first and show a lack-of-resources tip when they
    /// are short. Only then do they check coins through CheckCanCost. The command is sent only if
    /// both checks pass. The other tabs do nothing here.
    /// </summary>
    void IPetInfoCallback.OnCommonUpBtn()
    {
        PetItemData data = m_dataHolder.GetCurPetItemData();
        if (data != null)
        {
            if(m_dataHolder.curType == PetChildSysType.InfoStarUp)
            {
                if (!data.StarUpItemEnough())
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog(PetPredefine.lackRes);
                }else
                {
                    if(PubMethod.CheckCanCost(ECostType.COST_COIN,data.starUpNeedCoin))
                    {
                        EldaRaCore.HandleGMCmd(string.Format("petStarUp {0}", data.pid));
                    }
                }
            }else if(m_dataHolder.curType == PetChildSysType.InfoAwakening)
            {
                if (!data.AwakeningItemEnough())
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog(PetPredefine.lackRes);
                }
                else
                {
                    if (PubMethod.CheckCanCost(ECostType.COST_COIN, data.awakeningNeedCoin))
                    {
                        EldaRaCore.HandleGMCmd(string.Format("petAwakenRankUp {0}", data.pid));
                    }
                }
            }
        }
    }
    void IPetInfoCallback.RotateRole(float x)
    {
        if(m_pet != null)
        {
            m_pet.RotateRoleModel(x);
        }
    }
    void IPetInfoCallback.OnPreview()
    {
        PetItemData data = m_dataHolder.GetCurPetItemData();
        if (data != null)
        {
            PetShowDialogMgr.GetInstance().Show(data.pid, true);
        }
    }
    /// <summary>
    /// Toggles the follow setting. If the current pet is already the follower, it is set to -1;
    /// otherwise it becomes this pet's pid. The lobby pet is then reset, and the toggle is redrawn
    /// from data.isFollow after the change.
    /// </summary>
    void IPetInfoCallback.OnSetFollow()
    {
        PetItemData data = m_dataHolder.GetCurPetItemData();
        if (data != null)
        {
            if(PreserveSetting.GetInstance().PetFollow == data.pid)
            {
                PreserveSetting.GetInstance().PetFollow = -1;
            }else
            {
                PreserveSetting.GetInstance().PetFollow = data.pid;
            }
            PubMethod.ResetLocalLobbyPlayerPet();
            PetInfoMainUI dialog = (PetInfoMainUI)GetUiByType(typeof(PetInfoMainUI));
            if (dialog != null)
            {
                dialog.SetFollowToggle(data.isFollow);
            }
        }
    }
    /// <summary>
    /// Validates the name in a fixed order: empty, longer than 12 by GetStringUtf8Len, special
    /// characters, then Checkname. The first failure shows its tip and stops. Only a name that
    /// passes every check is sent.
    /// </summary>
    void IPetChangeNameCallback.OnChangeName(string name)
    {
        int len = PubMethod.GetStringUtf8Len(name);
        if(len == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(PetPredefine.nameInNull);
            return;
        }
        if(len > 12)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(PetPredefine.nameTooLong);
            return;
        }

        string tipStr = PubMethod.CheckNameSpecialChar(name);
        if(tipStr != null && tipStr != "")
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(tipStr);
            return;
        }

        if (PubMethod.Checkname(name))
        {
            PetChangeNameDialogUI dialog = GetUiByType(typeof(PetChangeNameDialogUI)) as PetChangeNameDialogUI;
            if (dialog != null)
            {
                // The dialog is disabled before the command is sent. The reply in
                // HandlePetRenameCmd does not reopen it.
                dialog.Enable(false);
                PetItemData data = m_dataHolder.GetCurPetItemData();
                if (data != null)
                {
                    EldaRaCore.HandleGMCmd(string.Format("petRename {0} {1}", data.pid, name));
                }
            }
        }else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(PetPredefine.nameIllegal);
        }        
    }
    void IPetDecompositionCallback.OnDecompos()
    {
        PetItemData data = m_dataHolder.GetCurPetItemData();
        if (data != null)
        {
            // Confirm from the decomposition dialog. The reply arrives in HandlePetDecomposeCmd.
            EldaRaCore.HandleGMCmd(string.Format("petDecompose {0}", data.pid));
        }
    }
    void IPetSynthesisCallback.OnSynthesis(int num)
    {
        // A count of zero or less sends nothing. The fragment is found through the index that the
        // bag's OnSynthesis stored.
        if(num > 0)
        {
            PetFragmentData petFrag = m_dataHolder.GetPetFragmentDataByIndex(m_dataHolder.curPetFragmentIndex);
            if(petFrag != null)
            {
                EldaRaCore.HandleGMCmd(string.Format("activePet {0} {1}",petFrag.petSid,num));
            }
        }
    }
    #endregion

    #region server data
    /// <summary>
    /// Closes the synthesis dialog and adds each new pid to the holder. The variable data keeps
    /// only the pet added last. The reward box shows that pet's sid with the count set to the
    /// number of pids, so three pids give one entry with a count of 3.
    /// </summary>
    void HandleActivePetCmd(List<int> pet_pids)
    {
        PetSynthesisDialogUI dialog = GetUiByType(typeof(PetSynthesisDialogUI)) as PetSynthesisDialogUI;
        if(dialog != null)
        {
            dialog.Enable(false);
        }
        if(pet_pids != null)
        {
            PetItemData data = null;
            for (int i= 0; i < pet_pids.Count; ++i)
            {
                data = m_dataHolder.AddPetItemData(pet_pids[i]);
            }
            // If the last AddPetItemData returns null, no reward box is shown and no fragment
            // entry is refreshed. The view and the tips are still redrawn below.
            if(data != null)
            {
                List<PlayerReward> rewards = new List<PlayerReward>()
                {
                    new PlayerReward{reward_type_ = (int)ERewardType.ERewardType_Pet,reward_id_ = data.sid,reward_count_ = pet_pids.Count},
                };
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewards);
                m_dataHolder.RefreshPetFragmentData(data.fragmentId);
            }
        }
        RefreshChildSys();
        RefreshRedTips();
    }
    /// <summary>
    /// Shows the rewards and removes the pet. It then reuses the info view's back path, which sets
    /// the bag list and redraws, and finally resets the lobby pet.
    /// </summary>
    void HandlePetDecomposeCmd(int pet_pid,List<PlayerReward> rewards)
    {
        RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewards);
        m_dataHolder.DeletePetItemData(pet_pid);
        ((IPetInfoCallback)this).OnBack();
        RefreshRedTips();
        PubMethod.ResetLocalLobbyPlayerPet();
    }
    void HandlePetExpChangeCmd(int pet_pid,float exp)
    {
        // Stores the new exp and rebuilds the strengthen requirement list before redrawing, so the
        // view reads the new values.
        PetItemData data = m_dataHolder.GetPetItemDataByPid(pet_pid);
        if(data != null)
        {
            float oldExp = data.curExp;
            data.curExp = exp;
            data.RefreshStrengthenNeedList();
            RefreshChildSys();
            PetInfoMainUI dialog = (PetInfoMainUI)GetUiByType(typeof(PetInfoMainUI));
            if(dialog != null)
            {
                // Passes progress as fractions of needExp. For example, with needExp 200, old exp
                // 50 and new exp 150, the bar goes from 0.25 to 0.75. The last argument counts
                // levels gained since the press, using any level change HandlePetLevelUpCmd has
                // already applied.
                dialog.ShowExpChange(oldExp / data.needExp, exp / data.needExp,data.level - m_lastLevel);
            }
        }
        // Continues the hold loop even when the pet is not found; AddExp itself decides whether to
        // send.
        AddExp();
        RefreshRedTips();
    }
    void HandlePetLevelUpCmd(int pet_pid,int level)
    {
        PetItemData data = m_dataHolder.GetPetItemDataByPid(pet_pid);
        if(data != null)
        {
            data.level = level;
            // 更新经验信息
            SPetExpData expData = getPetExpData(level);
            data.needExp = expData != null ? expData.next_exp_ : 0;
            data.RefreshStrengthenNeedList();
            data.RefreshPropertyDataList(PetChildSysType.InfoStrengthen);
        }
        RefreshChildSys();
        // Plays the model's acting animation and the strengthen effect. The level-up sound follows
        // once the tips are redrawn.
        PetActing();
        PetInfoMainUI dialog = (PetInfoMainUI)GetUiByType(typeof(PetInfoMainUI));
        if(dialog != null)
        {
            dialog.ShowFXU(PetChildSysType.InfoStrengthen);
        }
        RefreshRedTips();
        PubMethod.PlaySound(AudioType.Pet_LevelUp);
    }
    void HandlePetStarUpCmd(int pet_pid, int star_level)
    {
        // The level-up dialog data is captured before star_level is applied. Its pet snapshot and
        // cloned property list therefore hold the old values, which lets the dialog show them
        // beside the new level.
        PetLevelUpDialogData dialogData = null;
        PetItemData data = m_dataHolder.GetPetItemDataByPid(pet_pid);
        if (data != null)
        {
            dialogData = new PetLevelUpDialogData();
            dialogData.title = EPetLevelUpTitle.StarUp;
            dialogData.petData = new PetCommonItemUIBaseData(data);
            dialogData.itemsDataList = data.ClonePropertyDataList();
            dialogData.newLevel = star_level;
            data.starLevel = star_level;
            data.RefreshStarUpNeedList();
            data.RefreshPropertyDataList(PetChildSysType.InfoStarUp);
        }
        RefreshChildSys();
        PetActing();
        PetInfoMainUI dialog = (PetInfoMainUI)GetUiByType(typeof(PetInfoMainUI));
        if (dialog != null)
        {
            // The dialog opens after the delay returned by ShowFXU, so it follows the effect. If
            // PetInfoMainUI is missing, no dialog opens. If the pet was not found, SetData
            // receives null.
            float delay = (float)dialog.ShowFXU(PetChildSysType.InfoStarUp);
            TimerHelper.SetTimer(() =>
            {
                PetLevelUpDialogUI levelUpDialog = (PetLevelUpDialogUI)GetUiByType(typeof(PetLevelUpDialogUI));
                if(levelUpDialog != null)
                {
                    levelUpDialog.SetData(dialogData);
                }
            },delay);
        }
        RefreshRedTips();
        PubMethod.PlaySound(AudioType.Pet_StarUp);
    }
    void HandlePetAwakenRankUpCmd(int pet_pid, int awaken_rank)
    {
        PetLevelUpDialogData dialogData = null;
        PetItemData data = m_dataHolder.GetPetItemDataByPid(pet_pid);
        bool upToBeHuman = false;
        if (data != null)
        {
            dialogData = new PetLevelUpDialogData();
            dialogData.title = EPetLevelUpTitle.Awakening;
            dialogData.petData = new PetCommonItemUIBaseData(data);
            dialogData.itemsDataList = data.ClonePropertyDataList();
            dialogData.newLevel = awaken_rank;
            data.awakenRank = awaken_rank;
            data.RefreshAwakeningNeedList();
            data.RefreshPropertyDataList(PetChildSysType.InfoAwakening);
            // Reaching beHumanAwakenRank_ changes how the pet is shown. The lobby pet is reset,
            // the acting animation is held back now, and ShowFXU is told about the change.
            if (data.awakenRank == data.beHumanAwakenRank_)
            {
                upToBeHuman = true;
                PubMethod.ResetLocalLobbyPlayerPet();
            }
        }
        RefreshChildSys();
        if (!upToBeHuman)
        {
            PetActing();
        }
        PetInfoMainUI dialog = (PetInfoMainUI)GetUiByType(typeof(PetInfoMainUI));
        if (dialog != null)
        {
            float delay = (float)dialog.ShowFXU(PetChildSysType.InfoAwakening, upToBeHuman);
            TimerHelper.SetTimer(() =>
            {
                PetLevelUpDialogUI levelUpDialog = (PetLevelUpDialogUI)GetUiByType(typeof(PetLevelUpDialogUI));
                if (levelUpDialog != null)
                {
                    levelUpDialog.SetData(dialogData);
                }
            },delay);
            // 同化宠想
            if(upToBeHuman)
            {
                // One second later the model is reloaded from the pet data and acting is played,
                // in place of the acting that was skipped earlier.
                TimerHelper.SetTimer(()=>{
                    ShowPet();
                    PetActing();
                },1.0f);
            }
        }
        RefreshRedTips();
    }
    void HandlePetRenameCmd(int pet_pid, string pet_name)
    {
        // Only the cached name changes. The info view is redrawn and the lobby pet is reset so it
        // picks up the new name.
        PetItemData data = m_dataHolder.GetPetItemDataByPid(pet_pid);
        if(data != null)
        {
            data.name = pet_name;
        }
        RefreshChildSys();
        PubMethod.ResetLocalLobbyPlayerPet();
    }
    #endregion

    #region logic
    /// <summary>
    /// In bag mode, the fragment tab's tip is on when any fragment can be synthesized, and the list
    /// tab's tip is on when any pet has a strengthen, star-up or awakening tip. In info mode, the
    /// base tab's tip is always off and each other tab reflects the matching check on the current
    /// pet.
    /// </summary>
    private void RefreshRedTips()
    {
        switch(m_dataHolder.curType)
        {
            case PetChildSysType.BagList:
            case PetChildSysType.BagFragment:
                {
                    PetBagUI bagUI = (PetBagUI)GetUiByType(typeof(PetBagUI));
                    if(bagUI != null)
                    {
                        bool redTips = false;
                        List<PetFragmentData> fragList = m_dataHolder.GetPetFragmentDataList();
                        if(fragList != null)
                        {
                            for(int i = 0; i < fragList.Count;++i)
                            {
                                if (fragList[i].canSynthesis)
                                {
                                    redTips = true;
                                    break;
                                }
                            }
                        }
                        bagUI.SetRedTipsActive(m_dataHolder.GetBagIndexByChildSysType(PetChildSysType.BagFragment), redTips);

                        redTips = false;
                        List<PetItemData> petList = m_dataHolder.GetPetItemDataList();
                        // When the pet list is null the method returns here, so the list tab's tip
                        // keeps its previous state.
                        if (petList == null) return;
                        for(int i = 0; i < petList.Count; ++i)
                        {
                            if(petList[i].StarUpRedTips() || petList[i].AwakeningRedTips() || petList[i].StrengthenRedTips())
                            {
                                redTips = true;
                                break;
                            }
                        }
                        bagUI.SetRedTipsActive(m_dataHolder.GetBagIndexByChildSysType(PetChildSysType.BagList), redTips);
                    }
                    break;
                }
            case PetChildSysType.InfoBase:
            case PetChildSysType.InfoStrengthen:
            case PetChildSysType.InfoStarUp:
            case PetChildSysType.InfoAwakening:
                {
                    PetInfoMainUI infoUI = (PetInfoMainUI)GetUiByType(typeof(PetInfoMainUI));
                    PetItemData petData = m_dataHolder.GetCurPetItemData();
                    if(infoUI != null && petData != null)
                    {
                        bool redTips = false;
                        infoUI.SetRedTipsActive(m_dataHolder.GetInfoIndexByChildSysType(PetChildSysType.InfoBase), redTips);
                        redTips = petData.StrengthenRedTips();
                        infoUI.SetRedTipsActive(m_dataHolder.GetInfoIndexByChildSysType(PetChildSysType.InfoStrengthen), redTips);
                        redTips = petData.StarUpRedTips();
                        infoUI.SetRedTipsActive(m_dataHolder.GetInfoIndexByChildSysType(PetChildSysType.InfoStarUp), redTips);
                        redTips = petData.AwakeningRedTips();
                        infoUI.SetRedTipsActive(m_dataHolder.GetInfoIndexByChildSysType(PetChildSysType.InfoAwakening), redTips);
                    }
                    break;
                }
        }
    }
    /// <summary>
    /// Selects the tab that matches curType in the active view. An index of -1 means the type has
    /// no tab there, and nothing is selected.
    /// </summary>
    private void RefreshToggle()
    {
        switch(m_dataHolder.curType)
        {
            case PetChildSysType.BagList:
            case PetChildSysType.BagFragment:
                {
                    int index = m_dataHolder.GetBagIndexByChildSysType(m_dataHolder.curType);
                    if (index != -1)
                    {
                        PetBagUI bagUI = (PetBagUI)GetUiByType(typeof(PetBagUI));
                        if(bagUI != null)
                        {
                            bagUI.SetToggle(index);
                        }
                    }
                    break;
                }
            case PetChildSysType.InfoBase:
            case PetChildSysType.InfoStrengthen:
            case PetChildSysType.InfoStarUp:
            case PetChildSysType.InfoAwakening:
                {
                    int index = m_dataHolder.GetInfoIndexByChildSysType(m_dataHolder.curType);
                    if(index != -1)
                    {
                        PetInfoMainUI infoUI = (PetInfoMainUI)GetUiByType(typeof(PetInfoMainUI));
                        if(infoUI != null)
                        {
                            infoUI.SetToggle(index);
                        }
                    }
                    break;
                }
        }
    }
    /// <summary>
    /// Shows the view for curType. Before that, it disables the other view, but only if that view
    /// is already in m_uiList; the Exists check keeps GetUiByType from creating it just to hide it.
    /// Lists are sorted before display.
    /// </summary>
    private void RefreshChildSys()
    {
        switch(m_dataHolder.curType)
        {
            case PetChildSysType.BagList:
            case PetChildSysType.BagFragment:
                {
                    // close info ui first
                    if (m_uiList.Exists(ui => typeof(PetInfoMainUI) == ui.GetType()))
                    {
                        PetInfoMainUI infoUI = (PetInfoMainUI)GetUiByType(typeof(PetInfoMainUI));
                        if (infoUI != null)
                        {
                            infoUI.Enable(false);
                        }
                    }

                    PetBagUI bagUI = (PetBagUI)GetUiByType(typeof(PetBagUI));
                    if (bagUI != null)
                    {
                        if (m_dataHolder.curType == PetChildSysType.BagList)
                        {
                            m_dataHolder.SortPetItemDataList();
                            bagUI.ShowPet(m_dataHolder.GetPetItemDataList());
                        }
                        else
                        {
                            m_dataHolder.SortPetFragmentDataList();
                            bagUI.ShowPetFragment(m_dataHolder.GetPetFragmentDataList());
                        }
                    }
                    break;
                }
            case PetChildSysType.InfoBase:
            case PetChildSysType.InfoStrengthen:
            case PetChildSysType.InfoStarUp:
            case PetChildSysType.InfoAwakening:
                {
                    // When there is no current pet, the info branch changes nothing, so the bag
                    // stays as it was.
                    PetItemData data = m_dataHolder.GetCurPetItemData();
                    if (data != null)
                    {
                        // Rebuilds the pet's data for the selected tab before SetData reads it.
                        data.RefreshDataByChildSys(m_dataHolder.curType);
                        // close bag ui first
                        if (m_uiList.Exists(ui => typeof(PetBagUI) == ui.GetType()))
                        {
                            PetBagUI bagUI = (PetBagUI)GetUiByType(typeof(PetBagUI));
                            if (bagUI != null)
                            {
                                bagUI.Enable(false);
                            }
                        }

                        PetInfoMainUI infoUI = (PetInfoMainUI)GetUiByType(typeof(PetInfoMainUI));
                        if (infoUI != null)
                        {
                            infoUI.SetData(data, m_dataHolder.curType);
                        }
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Returns the cached instance of the type, or creates one, adds it to m_uiList and returns it.
    /// Unknown types return null and are not added. While m_uiList is null it returns null for
    /// every type. Only PetLevelUpDialogUI is created without this class as its callback.
    /// </summary>
    private UIBase GetUiByType(System.Type type)
    {
        UIBase ui = null;
        if (m_uiList != null)
        {
            ui = m_uiList.Find(u => type == u.GetType());
            if (ui == null)
            {
                if (type == typeof(PetBagUI))
                {
                    ui = new PetBagUI(this);
                }
                else if (type == typeof(PetInfoMainUI))
                {
                    ui = new PetInfoMainUI(this);
                }
                else if (type == typeof(PetChangeNameDialogUI))
                {
                    ui = new PetChangeNameDialogUI(this);
                }
                else if (type == typeof(PetDecompositionDialogUI))
                {
                    ui = new PetDecompositionDialogUI(this);
                }
                else if (type == typeof(PetSynthesisDialogUI))
                {
                    ui = new PetSynthesisDialogUI(this);
                }
                else if (type == typeof(PetLevelUpDialogUI))
                {
                    ui = new PetLevelUpDialogUI();
                }
                if (ui != null)
                {
                    m_uiList.Add(ui);
                }
            }
        }
        return ui;
    }
    /// <summary>
    /// Loads a model only when the info UI exists and is active. The old model is destroyed first.
    /// The load runs asynchronously through PetFactory.
    /// </summary>
    private void ShowPet()
    {
        if(m_uiList != null && m_uiList.Exists(ui => typeof(PetInfoMainUI) == ui.GetType()))
        {
            PetInfoMainUI infoUI = (PetInfoMainUI)GetUiByType(typeof(PetInfoMainUI));
            if (infoUI != null && infoUI.gameObject != null && infoUI.gameObject.activeSelf)
            {
                if (m_pet != null)
                {
                    m_pet.Destroy();
                }
                PetItemData data = m_dataHolder.GetCurPetItemData();
                if (data != null)
                {
                    PetCharacterInfo charInfo = new PetCharacterInfo()
                    {
                        resName = data.res,
                    };
                    // Guards against stale loads: two quick OnRight calls take ids 5 and 6. When
                    // load 5 finishes, m_petLoadId is already 6, so its object is destroyed and
                    // only load 6 becomes m_pet.
                    int loadId = ++m_petLoadId;
                    PetFactory.CreatePetGo(charInfo, (GameObject petGo) =>
                    {
                        if (loadId != m_petLoadId)
                        {
                            if (petGo != null)
                            {
                                GameObject.Destroy(petGo);
                            }
                            return;
                        }
                        m_pet = new PetCharacter(charInfo, petGo);
                        m_pet.SetPos(Vector3.zero, m_camera);
                    });
                }
            }
        }
    }
    /// <summary>
    /// Does nothing when no model has finished loading.
    /// </summary>
    private void PetActing()
    {
        if(m_pet != null)
        {
            m_pet.Acting();
        }
    }

    /// <summary>
    /// Sends one batch while the hold flag is set. Each batch is the smaller of m_expUseNum and the
    /// item count, and the batch size then grows by 2. For example, with 10 items the batches are
    /// 1, 3 and 5, then the cap. The count is read at each send.
    /// </summary>
    private void AddExp()
    {
        if (m_expUse)
        {
            if (!string.IsNullOrEmpty(m_expUseCmd) && m_expItemData != null && m_expItemData.count > 0)
            {
                int count = Math.Min(m_expUseNum, m_expItemData.count);
                EldaRaCore.HandleGMCmd(string.Format(m_expUseCmd, count));
                m_expUseNum += 2;
            }else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(PetPredefine.lackExpItem);
                m_expUse = false;
            }
        }
    }
    #endregion
}
