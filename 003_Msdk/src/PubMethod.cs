/*
 * Turns table ids and the logged-in player's state, read through GameClient.game_client_ and
 * EldaRaCore, into sprite names, atlases, colors, display strings and dialog data. It also dresses
 * player models with fashion meshes, part colors and wings, using asynchronous resource loads
 * whose callbacks finish the work after the call returns. A second group decides whether a limit
 * system may open. It builds a warning through IsServerCloseSys, CheckSpecialOpen and
 * GetUnOpenWarningString, and when the warning is empty it sends a ChangeSys event with a
 * parameter from GetChangeSysPara. Static dictionaries hold the lookup tables for qualities,
 * professions, forces, attack types and dialog systems, plus a small prefab cache that the
 * DeleteResourcePathRegister methods reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GF;
using GamePlayer;
using static GameClient;
using TCommonEvent;
using System.Security.Cryptography;
using System.Text;
using Table;
using TEventMainType = EventMainType;
using EMysteryEffect = ItemEffect;

/// <summary>
/// Static UI helpers shared across screens. Nearly everything reads global client state through
/// GameClient.game_client_ or EldaRaCore, so most methods assume a logged-in player is present.
/// </summary>
public class PubMethod
{
    /// <summary>
    /// Quality level to background sprite names, keyed 1 to 23. Every key has a card sprite, but
    /// only keys 1, 2, 4, 7, 12 and 17 to 23 set item and debris sprites. The other keys keep the
    /// empty strings from QulitySpriteNameInfo's initializers, so GetQualityBGName returns an empty
    /// name for, say, an item of quality 3.
    /// </summary>
    private static Dictionary<byte, QulitySpriteNameInfo> m_qualityToSpriteNameDic = new Dictionary<byte, QulitySpriteNameInfo>()
    {
        //卡牌，装备，碎片
        {1,new QulitySpriteNameInfo(){CardQualityName="settingprofession1", ItemQualityName="settinggoods1" , DebrisQualityName="settingfragment1"   }},
        {2,new QulitySpriteNameInfo(){CardQualityName="settingprofession2", ItemQualityName="settinggoods2"  , DebrisQualityName="settingfragment2" }},
        {3,new QulitySpriteNameInfo(){CardQualityName="settingprofession3" }},
        {4,new QulitySpriteNameInfo(){CardQualityName="settingprofession4", ItemQualityName="settinggoods3"  , DebrisQualityName="settingfragment3"    }},
        {5,new QulitySpriteNameInfo(){CardQualityName="settingprofession5" }},
        {6,new QulitySpriteNameInfo(){CardQualityName="settingprofession6" }},

        {7,new QulitySpriteNameInfo(){CardQualityName="settingprofession7", ItemQualityName="settinggoods4" , DebrisQualityName="settingfragment4"   }},
        {8,new QulitySpriteNameInfo(){CardQualityName="settingprofession8" }},
        {9,new QulitySpriteNameInfo(){CardQualityName="settingprofession9" }},
        {10,new QulitySpriteNameInfo(){CardQualityName="settingprofession10" }},
        {11,new QulitySpriteNameInfo(){CardQualityName="settingprofession11" }},

        {12,new QulitySpriteNameInfo(){CardQualityName="settingprofession12", ItemQualityName="settinggoods5" , DebrisQualityName="settingfragment5"   }},
        {13,new QulitySpriteNameInfo(){CardQualityName="settingprofession13" }},
        {14,new QulitySpriteNameInfo(){CardQualityName="settingprofession14" }},
        {15,new QulitySpriteNameInfo(){CardQualityName="settingprofession15" }},
        {16,new QulitySpriteNameInfo(){CardQualityName="settingprofession16" }},
        //新增紫装
        {17,new QulitySpriteNameInfo(){CardQualityName="settingprofession17" , ItemQualityName = "settinggoods6" , DebrisQualityName="settingfragment6"  }},
        {18,new QulitySpriteNameInfo(){CardQualityName="settingprofession18" , ItemQualityName = "settinggoods6" , DebrisQualityName="settingfragment6"  }},
        {19,new QulitySpriteNameInfo(){CardQualityName="settingprofession19" , ItemQualityName = "settinggoods6" , DebrisQualityName="settingfragment6"  }},
        {20,new QulitySpriteNameInfo(){CardQualityName="settingprofession20" , ItemQualityName = "settinggoods6" , DebrisQualityName="settingfragment6"  }},
        {21,new QulitySpriteNameInfo(){CardQualityName="settingprofession21" , ItemQualityName = "settinggoods6" , DebrisQualityName="settingfragment6"  }},
        {22,new QulitySpriteNameInfo(){CardQualityName="settingprofession22" , ItemQualityName = "settinggoods6" , DebrisQualityName="settingfragment6"  }},        
        {23,new QulitySpriteNameInfo(){CardQualityName="settingprofession22" , ItemQualityName = "settinggoods6" , DebrisQualityName="settingfragment6"  }},        
    };


    /// <summary>
    /// Maps a rune color index 0 to 4 onto a quality key. Each target key (1, 2, 4, 7, 12) has item
    /// and debris sprites in m_qualityToSpriteNameDic, so a mapped rune color can be passed
    /// straight to GetQualityBGName. Indexes outside 0 to 4 have no entry and throw on the
    /// dictionary indexer.
    /// </summary>
    public static Dictionary<byte, byte> m_runeColorToSpriteNameDic = new Dictionary<byte, byte>()
    {
        {0,1},//wihte
        {1,2},//green
        {2,4},//blue
        {3,7},//purple
        {4,12},//orange
    };

    /// <summary>
    /// Quality to display color, keyed 1 to 17, with one color repeated across each tier: 2–3, 4–6,
    /// 7–11 and 12–16 share values. Qualities 18 and up have no entry, so GetQualityColor and
    /// GetQualityStringColor fall back to white for them.
    /// </summary>
    public static Dictionary<byte, Color> m_qualityToColorDic = new Dictionary<byte, Color>()
    {
        //卡牌，装备，碎片
        {1,new Color(202/255f,239/255f,1)},
        {2,new Color(90/255f,1,125/255f)},
        {3,new Color(90/255f,1,125/255f)},
        {4,new Color(23/255f,198/255f,1)},
        {5,new Color(23/255f,198/255f,1)},
        {6,new Color(23/255f,198/255f,1)},

        {7,new Color(224/255f,82/255f,254/255f)},
        {8,new Color(224/255f,82/255f,254/255f)},
        {9,new Color(224/255f,82/255f,254/255f)},
        {10,new Color(224/255f,82/255f,254/255f)},
        {11,new Color(224/255f,82/255f,254/255f)},

        {12,new Color(1,233/255f,87/255f)},
        {13,new Color(1,233/255f,87/255f)},
        {14,new Color(1,233/255f,87/255f)},
        {15,new Color(1,233/255f,87/255f)},
        {16,new Color(1,233/255f,87/255f)},
        //新增紫装
        {17,new Color(1,58/255f,104/255f)},
    };

    /// <summary>
    /// Per-profession resource names keyed by the EPlayerProfession value. Every profession lookup
    /// below reads the Player_Boy01 entry first as its fallback, so that entry must stay in the
    /// table or those helpers throw even for valid professions.
    /// </summary>
    public static readonly Dictionary<int, PlayerProfessionInfo> m_playerInfoDic = new Dictionary<int, PlayerProfessionInfo>
    {
        {
            (int)EPlayerProfession.Player_Boy01, new PlayerProfessionInfo()
            {
                PrefabName = "Player_Boy01",
                IconName = "NanZhuJue",
                CircleIconName = "protagonist1",
                CreateRoleAnimList = new List<string>{"Player_Boy01_In","Player_Boy01_Show","Player_Boy01_Panel_Idle","Player_Boy01_Out"},
                RewardArmyEatAnim = "Player_Boy01_Eat",
                CreateRoleTexture = "Role1",
                RoleSex = ESexType.Man,
                FullTexturePath = "PlayerFullTexture/boy_1"
            }
        },

        {
            (int)EPlayerProfession.Player_Girl01, new PlayerProfessionInfo()
            {
                PrefabName = "Player_Girl01",
                IconName = "NvZhuJue",
                CircleIconName = "protagonist3",
                CreateRoleAnimList = new List<string>{"Player_Girl01_In","Player_Girl01_Show","Player_Girl01_Panel_Idle","Player_Girl01_Out"},
                RewardArmyEatAnim = "Player_Girl01_Eat",
                CreateRoleTexture = "Role2",
                RoleSex = ESexType.Woman,
                FullTexturePath = "PlayerFullTexture/girl_1"
            }
        },

        {
            (int)EPlayerProfession.Player_Boy02, new PlayerProfessionInfo()
            {
                PrefabName = "Player_Boy02",
                IconName = "NanZhuJue1",
                CircleIconName = "protagonist2",
                CreateRoleAnimList = new List<string>{"Player_Boy02_In","Player_Boy02_Show","Player_Boy02_Panel_Idle","Player_Boy02_Out"},
                RewardArmyEatAnim = "Player_Boy02_Eat",
                CreateRoleTexture = "Role3",
                RoleSex = ESexType.Man,
                FullTexturePath = "PlayerFullTexture/boy_2"
            }
        },

        {
            (int)EPlayerProfession.Player_Girl02, new PlayerProfessionInfo()
            {
                PrefabName = "Player_Girl02",
                IconName = "NvZhuJue1",
                CircleIconName = "protagonist4",
                CreateRoleAnimList = new List<string>{"Player_Girl02_In","Player_Girl02_Show","Player_Girl02_Panel_Idle","Player_Girl02_Out"},
                RewardArmyEatAnim = "Player_Girl02_Eat",
                CreateRoleTexture = "Role4",
                RoleSex = ESexType.Woman,
                FullTexturePath = "PlayerFullTexture/girl_2"
            }
        },
    };

    /// <summary>
    /// Resource names for one profession, filled only through the initializers in m_playerInfoDic.
    /// CreateRoleAnimList holds four clip names per profession, ending in _In, _Show, _Panel_Idle
    /// and _Out in that order.
    /// </summary>
    public class PlayerProfessionInfo
    {
        public string PrefabName;
        public string IconName;
        public string CircleIconName;
        public List<string> CreateRoleAnimList;
        public string RewardArmyEatAnim;
        public string CreateRoleTexture;
        public ESexType RoleSex;
        /// <summary>
        /// Loaded as a Material, not a Texture, by GetPlayerFullTexture.
        /// </summary>
        public string FullTexturePath;
    }

    /// <summary>
    /// Month, day and hour of each end, none zero-padded and minutes dropped. 5 March 08:30 to 7
    /// March 20:00 gives 3月5日8时-3月7日20时.
    /// </summary>
    public static string GetBeginEndTime(System.DateTime dt1, System.DateTime dt2)
    {
        return string.Format("{0}月{1}日{2}时-{3}月{4}日{5}时", dt1.Month.ToString(), dt1.Day.ToString(), dt1.Hour.ToString(), dt2.Month.ToString(), dt2.Day.ToString(), dt2.Hour.ToString());
    }

    /// <summary>
    /// Month and day only, unpadded, so 9 July gives 7月9日.
    /// </summary>
    public static string GetTimeForCollectionMaster(System.DateTime dt)
    {
        return string.Format("{0}月{1}日", dt.Month, dt.Day);
    }

    /// <summary>
    /// Uses the Player_Boy01 prefab name when the profession has no entry, then loads synchronously
    /// through the resource manager. The result can still be null when the resource itself is
    /// missing.
    /// </summary>
    public static GameObject GetPlayerPrefabByProfession(EPlayerProfession profession)
    {
        string resourceName = m_playerInfoDic[(int)EPlayerProfession.Player_Boy01].PrefabName;
        if(m_playerInfoDic.ContainsKey((int)profession))
        {
            resourceName = m_playerInfoDic[(int)profession].PrefabName;
        }
        GameObject prefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByName<GameObject>(resourceName);
        return prefab;
    }

    /// <summary>
    /// Same fallback as GetPlayerPrefabByProfession, but returns the sprite name only and loads
    /// nothing.
    /// </summary>
    public static string GetPlayerIconByProfession(EPlayerProfession profession)
    {
        string resourceName = m_playerInfoDic[(int)EPlayerProfession.Player_Boy01].IconName;
        if (m_playerInfoDic.ContainsKey((int)profession))
        {
            resourceName = m_playerInfoDic[(int)profession].IconName;
        }
        return resourceName;
    }

    /// <summary>
    /// Circle-shaped icon name, with the same Player_Boy01 fallback.
    /// </summary>
    public static string GetCirclePlayerIconByProfession(EPlayerProfession profession)
    {
        string resourceName = m_playerInfoDic[(int)EPlayerProfession.Player_Boy01].CircleIconName;
        if (m_playerInfoDic.ContainsKey((int)profession))
        {
            resourceName = m_playerInfoDic[(int)profession].CircleIconName;
        }
        return resourceName;
    }
    
    /// <summary>
    /// Resolves a head icon id to a resource path through HeadIconDataMap. A missing table or a
    /// missing id logs a warning and returns the built-in default path instead.
    /// </summary>
    public static string GetPlayerTextureIconById(int id)
    {
        string result = "HeadIcon/Nan1";
        HeadIconDataMap map = TGLocalDataManager.getInstance().GetDataMap<HeadIconDataMap>();
        if (map != null)
        {
            HeadIconData head = map.GetDataById(id);
            if (head != null)
            {
                result = head.icon;
            }
            else
                EldaRaCore.LogWarning("can't find HeadIcon, the id is " + id);
        }
        else
            EldaRaCore.LogWarning("can't find HeadIconDataMap");
        return result;
    }

    /// <summary>
    /// Loads the resolved head-icon path as a Texture. GetPlayerIconMaterialById loads the same
    /// path as a Material.
    /// </summary>
    public static Texture GetPlayerIconTextureById(int id)
    {
        return EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Texture>(GetPlayerTextureIconById(id));
    }

    /// <summary>
    /// With getInstance true the loaded material is cloned, so the caller can change its properties
    /// without touching every other user of the shared asset. A null load is returned as is,
    /// without cloning.
    /// </summary>
    public static Material GetPlayerIconMaterialById(int id,bool getInstance=false)
    {
        Material resourceMaterial = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>(GetPlayerTextureIconById(id));
        Material _Material = resourceMaterial;
        if (getInstance && _Material != null)
        {
            _Material = (Material)GameObject.Instantiate(resourceMaterial);
        }
        return _Material;
    }

    /// <summary>
    /// Builds the local player's header. Without a player every field keeps its
    /// NormalPlayerHeadData default.
    /// </summary>
    public static NormalPlayerHeadData GetLocalPlayerHead()
    {
        NormalPlayerHeadData data = new NormalPlayerHeadData();
        SUserPlayer player = GameClient.game_client_.player_;
        if (player != null)
        {
            data.PlayerName = player.playerName_;
            data.Level = player.player_level_.ToString();
            // CheckHeadIconId turns an unset icon id (0 or below) into the profession id, so the
            // header then shows the profession's head icon.
            data.HeadIcon = PubMethod.GetPlayerIconMaterialById(PubMethod.CheckHeadIconId(player.headIcon_id_));
            data.VipLevel = player.player_vip_level_;
            // BattleValue is the sum over the top six cards from GetBattleFightValue, not the
            // power of the player's own card.
            data.BattleValue = PubMethod.GetBattleFightValue().ToString();
        }
        return data;
    }

    /// <summary>
    /// Loads a head-icon Material by path, for callers that already hold the path string.
    /// </summary>
    public static Material GetPlayerIconMaterialByName(string icon)
    {
        return EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>(icon);
    }

    /// <summary>
    /// Ids of 0 or below fall back to the local player's profession id, so profession ids double as
    /// head-icon ids. This needs a logged-in player because it reads game_client_.player_.
    /// </summary>
    public static int CheckHeadIconId(int headIconId)
    {     
        int result = headIconId > 0 ? headIconId : GameClient.game_client_.player_.player_pro_id_;
        return result;
    }

    /// <summary>
    /// Resolves the full-body path with the Player_Boy01 fallback and loads it synchronously as a
    /// Material.
    /// </summary>
    public static Material GetPlayerFullTexture(EPlayerProfession profession)
    {
        Material fullTexture = null;
        string path = m_playerInfoDic[(int)EPlayerProfession.Player_Boy01].FullTexturePath;
        if (m_playerInfoDic.ContainsKey((int)profession))
        {
            path = m_playerInfoDic[(int)profession].FullTexturePath;
        }
        fullTexture = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>(path);
        return fullTexture;
    }

    //获取职业对应的资源字符串
    public static string GetPlayerResByProfession(EPlayerProfession profession)
    {
        // The same prefab name that GetPlayerPrefabByProfession loads, returned without loading,
        // for callers that only pass the name on, such as the VS dialog data.
        string res = m_playerInfoDic[(int)EPlayerProfession.Player_Boy01].PrefabName;
        if (m_playerInfoDic.ContainsKey((int)profession))
        {
            res = m_playerInfoDic[(int)profession].PrefabName;
        }
        return res;
    }

    /// <summary>
    /// Builds body and hair part data for a fashion the local player owns. The id is looked up in
    /// the fashion bag, then the bag entry's guid_ in the fashion table; the player's own plan ids
    /// and custom colors come from the bag entry. Returns null when either lookup fails or proId is
    /// outside 1 to 5, otherwise a list of zero, one or two entries with the body first.
    /// </summary>
    public static List<PlayerModelData> GetLocalModelDatasById(int fashionId, byte proId)
    {
        var localFashion = EldaRaCore.GetIntance().Fashion_bag_.getPlayerFashion(fashionId);
        if (null == localFashion)
            return null;

        var fashionData = GameClient.game_client_.getFashionData(localFashion.guid_);
        if (fashionData == null)
        {
            EldaRaCore.LogError("Debug  :" + localFashion.guid_ + " can't get sfashionData by fashionData.guid_");
            return null;
        }

        // Only profession ids 1 to 5 are accepted; 0 and 6 or above log and return null.
        if(proId <= 0 || proId >= 6)
        {
            EldaRaCore.LogError("Debug  : 找不到时装信息 proId：" + proId);
            return null;
        }
        List<PlayerModelData> datas = new List<PlayerModelData>();

        // Each resource string is space-separated as part name, mesh name and material name.
        // GetModelData rejects strings with fewer than three fields, and that part is then left
        // out of the list.
        string modelData = fashionData.getFashionBodyRes(proId);
        if (!string.IsNullOrEmpty(modelData))
        {
            PlayerModelData _data = GetModelData(modelData.Split(' '), localFashion.body_plant_id_, localFashion.custom_body_color_, localFashion.guid_, proId, EColorStyleType.Clothes);
            if (_data != null)
                datas.Add(_data);
        }

        string hairData = fashionData.getFashionHairRes(proId);
        if (!string.IsNullOrEmpty(hairData))
        {
	        PlayerModelData hairDataTmp = GetModelData(hairData.Split(' '), localFashion.hair_plant_id_, localFashion.custom_hair_color_, localFashion.guid_, proId, EColorStyleType.Hair);
            if (hairDataTmp != null)
                datas.Add(hairDataTmp);
        }

        return datas;
    }

    /// <summary>
    /// Same as GetLocalModelDatasById but for any fashion, with plan ids and colors passed in, so
    /// it can dress remote players and default outfits. fashionId is used directly both as the
    /// table id and as the color-style key.
    /// </summary>
    public static List<PlayerModelData> GetRemoteModelDatas(int fashionId, byte proId, int bodyPlan, int bodyColor, int hairPlan, int hairColor)
    {
        var fashionData = GameClient.game_client_.getFashionData(fashionId);
        if (fashionData == null)
        {
            EldaRaCore.LogError("Debug  : 找不到时装信息 fashionId：" + fashionId);
            return null;
        }

        if (proId <= 0 || proId >= 6)
        {
            EldaRaCore.LogError("Debug  : 找不到时装信息 proId：" + proId);
            return null;
        }
        List<PlayerModelData> datas = new List<PlayerModelData>();

        string modelData = fashionData.getFashionBodyRes(proId);
        if (!string.IsNullOrEmpty(modelData))
        {
            PlayerModelData _data = GetModelData(modelData.Split(' '), bodyPlan, bodyColor, fashionId, proId, EColorStyleType.Clothes);
            if (_data != null)
                datas.Add(_data);
        }

        string hairData = fashionData.getFashionHairRes(proId);
        if (!string.IsNullOrEmpty(hairData))
        {
            PlayerModelData hairDataTmp = GetModelData(hairData.Split(' '), hairPlan, hairColor, fashionId, proId, EColorStyleType.Hair);
            if (hairDataTmp != null)
                datas.Add(hairDataTmp);
        }

        return datas;
    }

    /// <summary>
    /// 获取模型信息
    /// </summary>
    /// <param name="resArray"></param>
    /// <param name="planId"></param>
    /// <param name="color"></param>
    /// <param name="fashionId"></param>
    /// <param name="proId"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static PlayerModelData GetModelData(string[] resArray, int planId, int color, int fashionId, byte proId, EColorStyleType type)
    {
        // Needs at least three fields, and fields after the third are ignored. For "Coat coat_mesh
        // coat_mat" the result has PartName Coat, mesh path PlayerSuitFBX/coat_mesh and material
        // path PlayerSuitMaterials/coat_mat.
        if (null == resArray || resArray.Length < 3)
        {
            EldaRaCore.LogError("Debug  : wheen call GetModelData(), resArray == null || resArray.Length < 3");
            return null;
        }

        PlayerModelData data = new PlayerModelData();
        if (resArray.Length >= 3)
        {
            data.PartName = resArray[0];
            data.ReplaceMeshModelPah = string.Concat("PlayerSuitFBX/", resArray[1]);
            data.MaterailPath = string.Concat("PlayerSuitMaterials/", resArray[2]);
        }

        // Channels start at 0, so when a non-zero planId has no color-style entry the part color
        // stays black (0,0,0) with full alpha.
        int r = 0, g = 0, b = 0;

        if (planId == 0)   //表示使用玩家自己设置的配置信息,具体去player的custom_body_color_;
        {
            // The packed custom color is unpacked into r, g and b through the ref parameters.
            GameClient.game_client_.unserialRGB(color, ref r, ref g, ref b);
        }
        else
        {
            // A non-zero plan picks a preset from the color-style table by fashion, part type
            // (clothes or hair) and plan. The preset then gives one color per profession.
            var data1 = EldaRaCore.GetIntance().getColorStyleData(fashionId, (int)type, planId);
            if (data1 != null)
            {
                // Masking with 0xffffff keeps only the low 24 bits, so bits above the three color
                // bytes are dropped before unpacking.
                var colorTmp = 0xffffff & data1.getFashionColor(proId);
                GameClient.game_client_.unserialRGB(colorTmp, ref r, ref g, ref b);
            }
        }

        // Alpha is always 255, whatever the source color.
        data.Color = new Color32((byte)r, (byte)g, (byte)b, 255);
        return data;
    }

    /// <summary>
    /// Requires a logged-in player, because it reads the current fashion and profession ids
    /// straight from game_client_.player_.
    /// </summary>
    public static List<PlayerModelData> GetLocalPlayerModelData()
    {
        return PubMethod.GetLocalModelDatasById(GameClient.game_client_.player_.player_fashion_id_, GameClient.game_client_.player_.player_pro_id_);
    }

    /// <summary>
    /// Returns null when the fashion bag or player is not set yet, or when the player owns no
    /// fashion under player_fashion_id_.
    /// </summary>
    public static PlayerFashion GetLocalPlayerFashionData()
    {
        PlayerFashion fashion = null;
        if (EldaRaCore.GetIntance().Fashion_bag_ != null && EldaRaCore.GetIntance().player_ != null)
        {
            fashion = EldaRaCore.GetIntance().Fashion_bag_.getPlayerFashion(EldaRaCore.GetIntance().player_.player_fashion_id_);
        }
        return fashion;
    }

    /// <summary>
    /// Returns the wing's guid_, or 0 when the player owns no wings under player_wings_id_.
    /// ResetLocalLobbyPlayerFashion uses -1 for the same case.
    /// </summary>
    public static int GetLocalPlayerWingId()
    {
        int wingId = 0;
        var wings_info = EldaRaCore.GetIntance().wings_bag_.getPlayerWings(EldaRaCore.GetIntance().player_.player_wings_id_);
        if (wings_info != null)
        {
            wingId = wings_info.guid_;
        }
        return wingId;
    }

    /// <summary>
    /// Collects what the lobby needs to draw the local player: name, level, profession, card power,
    /// wing, fashion plan and colors, equipped title and follow pet. Fields stay at their defaults
    /// when the player or fashion is missing, and m_initPosIndex is always 0.
    /// </summary>
    public static LobbyPlayerInfo GetLocalLobbyPlayerInfo()
    {
        GameCard card = EldaRaCore.GetIntance().getPlayerGameCard();
        SUserPlayer player = GameClient.game_client_.player_;
        int cardPower = 0;
        if (card != null)
        {
            // Power comes from the player's own game card only, not from GetBattleFightValue's
            // top-six sum.
            cardPower = EldaRaCore.GetIntance().getUnitZhanLi(card.game_card_.card_sid_);
        }
        PlayerFashion fashion = GetLocalPlayerFashionData();
        
        LobbyPlayerInfo lpInfo = new LobbyPlayerInfo();
        if (player != null)
        {
            lpInfo.m_playerName = player.playerName_;
            lpInfo.m_playerID = player.playerID_;
            lpInfo.m_playerLv = player.player_level_;
            lpInfo.m_playerType = (GameClient.EPlayerProfession)player.player_pro_id_;
            lpInfo.showFashion = player.show_appearace_;
        }
        lpInfo.m_playerPower = cardPower;
        lpInfo.m_initPosIndex = 0;
        lpInfo.wingId = GetLocalPlayerWingId();
        if (fashion != null)
        {
            lpInfo.fashionId = fashion.guid_;
            // Plan ids are cast to byte here, so only values 0 to 255 survive unchanged.
            lpInfo.hairPlantId = (byte)fashion.hair_plant_id_;
            lpInfo.customHairColor = fashion.custom_hair_color_;
            lpInfo.bodyPlantId = (byte)fashion.body_plant_id_;
            lpInfo.customBodyColor = fashion.custom_body_color_;
        }
        lpInfo.titleName = string.Empty;
        // The title stays empty when getEuipSmartName returns null, that is, when no title is
        // equipped.
        if(GameClient.game_client_.getEuipSmartName() != null)
        {
            lpInfo.titleName = GameClient.game_client_.getEuipSmartName().smart_name_;
        }
        // The follow pet is resolved fresh on every call, the same way ResetLocalLobbyPlayerPet
        // does it.
        lpInfo.m_petCharacterInfo = PetDataHelper.GetPetCharacterInfo(PetDataHelper.GetPlayerFollowPet(), true);

        return lpInfo;
    }

    /// <summary>
    /// Dresses a model from explicit appearance values. With showFashion the given fashion is
    /// applied and the wing equipped. Otherwise the default fashion named by global var
    /// GV_DefaultFashionGuid is applied and any wing removed. Parts load asynchronously, so the
    /// model changes over the next frames rather than on return.
    /// </summary>
    public static void SetPlayerFashion(bool showFashion, int fashionId,int wingId, byte hairPlantId, int customHairColor, byte bodyPlantId, int customBodyColor, byte proId, GameObject go)
    {
        if (showFashion)
        {
            var ret = GetRemoteModelDatas(fashionId, proId, bodyPlantId, customBodyColor, hairPlantId, customHairColor);
            if (ret != null)
            {
                for (int i = 0; i < ret.Count; i++)
                {
                    SetPlayerModel(go, ret[i]);
                }
            }
            EquipWing(go, wingId);
        }
        else
        {
            int defaultfashionId = (int)EldaRaCore.GetIntance().getGlobalVar("GV_DefaultFashionGuid");
            SFashionData ddefaultFashionData = EldaRaCore.GetIntance().getFashionData(defaultfashionId);

            if (ddefaultFashionData != null)
            {
                // For the default outfit the table's default body and hair values go into the plan
                // slots, with custom color 0. GetModelData therefore takes colors from the
                // color-style table, unless a default value is 0, in which case custom color 0
                // unpacks to black.
                var ret = GetRemoteModelDatas(defaultfashionId, proId, ddefaultFashionData.getDefaultBodyColor(proId), 0, ddefaultFashionData.getDefaultHairColor(proId), 0);
                if (ret != null)
                {
                    for (int i = 0; i < ret.Count; i++)
                    {
                        SetPlayerModel(go, ret[i]);
                    }
                }
            }
            // The default outfit never shows a wing, even if the player owns one.
            RemoveWing(go);
        }
    }

    /// <summary>
    /// 小人跟宠
    /// </summary>
    public static void ResetLocalLobbyPlayerPet()
    {
        var myPlayer = CommonBuildingsMgr.getInstance().getMyPlayer();
        if (null != myPlayer)
        {
            // The pet info is rebuilt from the current follow pet on each call; nothing happens
            // when getMyPlayer returns null.
            myPlayer.SetPetInfo(PetDataHelper.GetPetCharacterInfo(PetDataHelper.GetPlayerFollowPet(), true));
        }
    }

    /// <summary>
    /// Reapplies the local player's fashion, wing and show-appearance flag to the lobby player
    /// object. When the player owns no fashion under player_fashion_id_, nothing is reapplied, not
    /// even a wing change.
    /// </summary>
    public static void ResetLocalLobbyPlayerFashion()
    {
        var myPlayer = CommonBuildingsMgr.getInstance().getMyPlayer();
        if (null != myPlayer)
        {
            int fashionId = EldaRaCore.GetIntance().player_.player_fashion_id_;
            var localFashion = EldaRaCore.GetIntance().Fashion_bag_.getPlayerFashion(fashionId);
            if (null != localFashion)
            {
                int wingId = EldaRaCore.GetIntance().player_.player_wings_id_;
                var wingsData = EldaRaCore.GetIntance().wings_bag_.getPlayerWings(wingId);
                // Missing wings are passed as -1 here, whereas GetLocalPlayerWingId reports 0 for
                // the same case.
                int wingGuid = (wingsData == null) ? -1 : wingsData.guid_;
                myPlayer.SetFashion(localFashion.guid_, wingGuid, (byte)localFashion.hair_plant_id_, localFashion.custom_hair_color_
                    , (byte)localFashion.body_plant_id_, localFashion.custom_body_color_, EldaRaCore.GetIntance().player_.show_appearace_);
            }
        }
    }
    /// <summary>
    /// 给Player设置一个数据块
    /// </summary>
    /// <param name="modelGO"></param>
    /// <param name="modelData"></param>
    public static void SetPlayerModel(GameObject modelGO, PlayerModelData modelData)
    {
        // The mesh load is asynchronous, and modelGO and modelData are captured for the callback.
        // modelGO may be destroyed by then, and SetModelPartColor and SetModelPartMesh both
        // null-check it.
        if (null != modelData)
        {
            GameResourceMgr resMgr = EldaRaCore.GetIntance().GetResourceMgr();
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(modelData.ReplaceMeshModelPah, AssetType.AT_Fxb, delegate (UnityEngine.Object _asset, object[] list)
            {
                if (null == _asset)
                {
                    EldaRaCore.LogError("Debug : 找不到资源 " + modelData.ReplaceMeshModelPah);
                    return;
                }

                GameObject _MeshGO = _asset as GameObject;
                if (null != _MeshGO)
                {
                    // The loaded fbx carries its skinned renderer on a child named like the asset
                    // itself. That renderer supplies both the mesh and the bone list.
                    SkinnedMeshRenderer _replaceMesh = TGCommonFunc.GetComponentByName<SkinnedMeshRenderer>(_MeshGO, _MeshGO.name);
                    if (null != _replaceMesh)
                    {
                        // The callback recolors after the new material arrives, because the
                        // swapped-in material brings its own _ColorR value.
                        SetModelPartMesh(modelGO, modelData.PartName, _replaceMesh, modelData.MaterailPath,
                            () =>
                            {
                                SetModelPartColor(modelGO, modelData.PartName, modelData.Color);
                            });
                    }
                    else
                    {
                        EldaRaCore.LogError("Debug : meshGO中找不到 内容 " + _MeshGO.name);
                    }
                    // Also colors the part right away, on whatever material it has now, so the
                    // tint shows before the material load completes. This runs even when no
                    // replacement renderer was found.
                    SetModelPartColor(modelGO, modelData.PartName, modelData.Color);
                }
                else
                {
                    EldaRaCore.LogError("Debug : 找不到资源 " + modelData.ReplaceMeshModelPah);
                }
            }
            , new object[0]);
        }
        else
        {
            EldaRaCore.LogError("Debug  :modelData==null");
        }
    }

    /// <summary>
    /// Tints every material on the named part's renderer that has a _ColorR property and leaves the
    /// others alone. Renderer.materials returns per-renderer instances, so the shared asset is not
    /// changed. Nothing happens when the model or the part is missing.
    /// </summary>
    public static void SetModelPartColor(GameObject modelGO, string partName, Color color)
    {
        if (null != modelGO)
        {
            string colorName = "_ColorR";
            SkinnedMeshRenderer meshRender = TGCommonFunc.GetComponentByName<SkinnedMeshRenderer>(modelGO, partName);
            if (null != meshRender)
            {
                for (int i = 0; i < meshRender.materials.Length; i++)
                {
                    if (meshRender.materials[i].HasProperty(colorName))
                    {
                        meshRender.materials[i].SetColor(colorName, color);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Swaps a part's mesh and bones in place, then loads and assigns its material asynchronously.
    /// _cb runs when modelGO is null, when the material is missing and after the material is set.
    /// It does not run when no renderer named partName exists.
    /// </summary>
    public static void SetModelPartMesh(GameObject modelGO, string partName, SkinnedMeshRenderer replaceMesh, string materailPath, VoidDelegate _cb = null)
    {
        if (null == modelGO)
        {
            if (_cb != null)
                _cb();
            return;
        }
        SkinnedMeshRenderer meshRender = TGCommonFunc.GetComponentByName<SkinnedMeshRenderer>(modelGO, partName);
        if (null != meshRender)
        {
            // Inactive children are included, so bones on hidden nodes still match. With duplicate
            // names the last transform found wins.
            Transform[] trans = modelGO.GetComponentsInChildren<Transform>(true);
            var transform_dic = new Dictionary<string, Transform>(trans.Length);
            for (int i = 0; i < trans.Length; ++i)
            {
                transform_dic[trans[i].name] = trans[i];
            }

            // Skinning reads bones by index in replaceMesh.bones order, so every bone name of the
            // replacement mesh needs a same-named transform under modelGO for weights to line up.
            // Names not found are skipped.
            List<Transform> boneArr = new List<Transform>();
            Transform[] replaceBone = replaceMesh.bones;
            for (int i = 0; i < replaceBone.Length; ++i)
            {
                string name = replaceBone[i].name;
                Transform tranFind;
                if (transform_dic.TryGetValue(name, out tranFind))
                {
                    boneArr.Add(tranFind);
                }
            }

            // Bones and mesh are set before the material request, so the part shows the new mesh
            // with its old material until the load completes.
            meshRender.bones = boneArr.ToArray();
            meshRender.sharedMesh = replaceMesh.sharedMesh;
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(materailPath, AssetType.AT_Material, delegate (UnityEngine.Object _asset, object[] list)
            {
                if (null == _asset)
                {
                    if (_cb != null)
                        _cb();
                    EldaRaCore.LogError("Debug : 找不到资源 " + materailPath);
                    return;
                }

                // meshRender was captured before the load, and Unity's null check here catches a
                // renderer destroyed in the meantime.
                if (null != meshRender)
                {
                    Material _tmp1 = _asset as Material;
                    meshRender.material = _tmp1;
                    // Assigning .material gives the renderer its own instance. ChangeShaderEvent
                    // is raised after each swap and before _cb recolors the part.
                    ChangeShaderControlScript.ChangeShaderEvent();
                }
                if (_cb != null)
                    _cb();
            }
            , new object[0]);
        }
    }

    /// <summary>
    /// 装翅膀
    /// </summary>
    /// <param name="modelGO"></param>
    /// <param name="wingId"></param>
    public static void EquipWing(GameObject modelGO, int wingId)
    {
        // An id with no wings table entry removes the current wing instead of equipping one.
        var wings_info = EldaRaCore.GetIntance().getWingsData(wingId);
        if (wings_info != null)
        {
            EquipWing(modelGO, wings_info.res_);
        }
        else
        {
            RemoveWing(modelGO);
        }
    }

    /// <summary>
    /// 装翅膀
    /// </summary>
    /// <param name="modelGO"></param>
    /// <param name="wing"></param>
    public static void EquipWing(GameObject modelGO, string wing)
    {
        // The old wing is removed before the asynchronous load starts, so the model has no wing
        // until the new one arrives.
        RemoveWing(modelGO);
        // The wing attaches to the bone named Bip01 Spine1. If the model lacks it, trans is null
        // and SetParent(null) leaves the wing at the scene root.
        var trans = TGCommonFunc.GetComponentByName<Transform>(modelGO, "Bip01 Spine1");

        // _wingPath is used only in the missing-asset log. The load itself uses the WingsPrefab/
        // path with the AT_Wings asset type.
        string _wingPath = string.Format("{0}{1}{2}", BundlePath.WingPath, "WingsPrefab/", wing);

        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(string.Format("{0}{1}", "WingsPrefab/", wing),
            AssetType.AT_Wings, delegate (UnityEngine.Object _asset, object[] _params)
        {
            if (null == _asset)
            {
                EldaRaCore.Log(string.Format("{0}{1}", _wingPath, "is NULL."));
                return;
            }
            var model = _asset as GameObject;
            if (null != model)
            {
                // The clone is named PlayerWing so RemoveWing can find it. Its local scale,
                // position and rotation are reset so it sits on the bone regardless of the
                // prefab's own transform.
                var obj = GameObject.Instantiate(model) as GameObject;
                obj.name = "PlayerWing";
                obj.transform.SetParent(trans);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localRotation = Quaternion.Euler(-90, 90, 0);
            }
        }
        , new object[0]);
    }

    /// <summary>
    /// 卸下翅膀
    /// </summary>
    /// <param name="modelGO"></param> 
    public static void RemoveWing(GameObject modelGO)
    {
        // Destroys the PlayerWing child at once. DestroyImmediate is used instead of Destroy so
        // that a later lookup for PlayerWing in the same frame no longer finds it.
        var wing = TGCommonFunc.GetGameObjectByName(modelGO, "PlayerWing");
        if (null != wing)
        {
            wing.SetActive(false);
            GameObject.DestroyImmediate(wing);
        }
    }

    /// <summary>
    /// The local player's wing resource name, or empty when no wing is owned or the wings table has
    /// no row. Requires game_client_.player_.
    /// </summary>
    public static string GetLocalWingRes()
    {
        PlayerWings wings = EldaRaCore.GetIntance().wings_bag_.getPlayerWings(GameClient.game_client_.player_.player_wings_id_);
        if (wings != null)
        {
            var data = GameClient.game_client_.getWingsData(wings.guid_);
            if (data != null)
            {
                return data.res_;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// A special shop counts as open while its timer is positive or a VIP function grants it
    /// permanently. Only MysteryUnion and MysteryVip read a timer; every other type depends on
    /// CheckSpecialShopOpenForever.
    /// </summary>
    public static bool CheckSpecialShopOpen(EShopType shopType)
    {
        int cd = 0;
        bool forever = false;
        if (shopType == EShopType.MysteryUnion)
        {
            cd = EldaRaCore.GetIntance().getShopTimeCd((byte)EShopType.MysteryUnion);
        }
        else if (shopType == EShopType.MysteryVip)
        {
            cd = EldaRaCore.GetIntance().getShopTimeCd((byte)EShopType.MysteryVip);
        }
        forever = CheckSpecialShopOpenForever(shopType);
        return cd > 0 || forever;
    }

    /// <summary>
    /// state starts at 1, so with a logged-in player any shop type other than the two mystery shops
    /// counts as permanently open. Without a player it is 0. For the two mystery shops the VIP
    /// function count must be exactly 1.
    /// </summary>
    public static bool CheckSpecialShopOpenForever(EShopType shopType)
    {
        int state = 1;
        if (GameClient.game_client_.player_ != null)
        {
            if (shopType == EShopType.MysteryUnion)
            {
                state = GameClient.game_client_.getVipFuncNum(GameClient.game_client_.player_.player_vip_level_, (int)EVipFuncType.EVipFuncType_MonShop);
            }
            else if (shopType == EShopType.MysteryVip)
            {
                state = GameClient.game_client_.getVipFuncNum(GameClient.game_client_.player_.player_vip_level_, (int)EVipFuncType.EVipFuncType_MisShop);
            }
        }
        else
            state = 0;
        return state == 1;
    }

    /// <summary>
    /// The special-item row for a reward type, or null when the table is missing or has no such
    /// row.
    /// </summary>
    public static SpecialItemInfo GetSpecialItemInfo(ERewardType rewardType)
    {
        SpecialItemInfo info = null;
        SpecialItemInfoDataMap map = TGLocalDataManager.GetLocalDataMap<SpecialItemInfoDataMap>();
        if (map != null)
        {
            info = map.GetSpecialItemInfo(rewardType);
        }
        return info;
    }

    /// <summary>
    /// Same as the reward-type overload, but keyed by cost type.
    /// </summary>
    public static SpecialItemInfo GetSpecialItemInfo(ECostType costType)
    {
        SpecialItemInfo info = null;
        SpecialItemInfoDataMap map = TGLocalDataManager.GetLocalDataMap<SpecialItemInfoDataMap>();
        if (map != null)
        {
            info = map.GetSpecialItemInfo(costType);
        }
        return info;
    }

    /// <summary>
    /// Resolves icon, atlas and name for a reward. A SpecialItemInfo row for the reward type wins
    /// over every other source, and isGray is ignored on that path. Otherwise the reward type picks
    /// the table. Unknown types or missing rows leave empty strings and a null atlas.
    /// </summary>
    public static void GetIconNameAndAtlas(PlayerReward reward, out string iconName, out UIAtlas useAtlas, out string itemName, bool isGray = false )
    {
        ERewardType rewardType = (ERewardType)reward.reward_type_;
        int itemId = reward.reward_id_;
        useAtlas = null;
        iconName = string.Empty;
        itemName = string.Empty;

        SpecialItemInfo info = GetSpecialItemInfo(rewardType);
        if (info != null)
        {
            useAtlas = GetAtlasByAtlasName(info.Atlas, false);
            iconName = info.Icon;
            itemName = info.Name;
        }
        else
        {
            if (rewardType == ERewardType.ERT_Item)
            {
                // Item ids are ushort in the item table, so reward_id_ is narrowed here.
                ItemData fractionItem = GameClient.game_client_.getItemData((ushort)itemId);
                if (fractionItem != null)
                {
                    // Card fragments take the _Clip atlas variant, and items honor isGray.
                    useAtlas = GetAtlasByAtlasName(fractionItem.itemAtlas_, IsCardDebris(fractionItem.sitem_data_.item_type_), isGray);
                    iconName = fractionItem.itemIcon_;
                    itemName = fractionItem.itemName_;
                }
            }
            else if ( rewardType == ERewardType.ERT_Card )
            {
                SCardData card = GameClient.game_client_.getCardData(itemId);
                if (card != null)
                {
                    useAtlas = GetAtlasByAtlasName(card.atlasName_, false);
                    iconName = card.cardIcon_;
                    itemName = card.cardName_;
                }
            }
            else if (rewardType == ERewardType.RET_fashion)
            {
                SFashionData fashion = GameClient.game_client_.getFashionData(itemId);
                if (fashion != null)
                {
                    // Fashion and wing icons differ per profession, so the local player's
                    // profession is required here.
                    var proId = EldaRaCore.GetIntance().player_.player_pro_id_;
                    useAtlas = GetAtlasByAtlasName(fashion.getFashionAtlas(proId), false);
                    iconName = fashion.getFashionIcon(proId);
                    itemName = fashion.name_;
                }
            }
            else if (rewardType == ERewardType.RET_wing)
            {
                SWingsData wings = GameClient.game_client_.getWingsData(itemId);
                if (wings != null)
                {
                    var proId = EldaRaCore.GetIntance().player_.player_pro_id_;
                    useAtlas = GetAtlasByAtlasName(wings.getWingsAtlas(proId), false);
                    iconName = wings.icon_;
                    itemName = wings.name_;
                }
            }
            else if (rewardType == ERewardType.CardDebris)
            {
                SCardData cardData = GameClient.game_client_.getCardData(itemId);
                if (cardData != null)
                {
                    // Card-debris rewards carry the card id, so the icon and name come from that
                    // card's fragment item.
                    ItemData fractionItem = GameClient.game_client_.getItemData(cardData.fragment_id_);
                    if (fractionItem != null)
                    {
                        useAtlas = GetAtlasByAtlasName(fractionItem.itemAtlas_, IsCardDebris(fractionItem.sitem_data_.item_type_), isGray);
                        iconName = fractionItem.itemIcon_;
                        itemName = fractionItem.itemName_;
                    }
                }
            }
            else if (rewardType == ERewardType.ERT_PET)
            {
                SPetData cardData = GameClient.getPetData(itemId);
                if (cardData != null)
                {
                    useAtlas = GetAtlasByAtlasName(cardData.normalAtlas_, false);
                    iconName = cardData.normalIcon_;
                    itemName = cardData.petName_;
                }
            }
        }
    }
    
    /// <summary>
    /// Each shop type maps to a fixed refresh-scroll sprite. Unlisted types get an empty sprite
    /// name but still the shared atlas.
    /// </summary>
    public static void GetShopRefreshScrollIconNameAndAtlas(EShopType type,out string iconName, out UIAtlas useAtlas)
    {
        switch (type)
        {
            case EShopType.ES_Shop_PVP:
                iconName = "32313";//32313	item_0001_170.png	远征代币
                break;
            case EShopType.MysteryVip:
                iconName = "32319";// 32319	item_0002_170.png	元宝
                break;
            case EShopType.MysteryUnion:
                iconName = "32320";// 32320	item_0003_170.png	精钢
                break;
            case EShopType.ES_Shop_Copy:
                iconName = "32316";//32316  item_0004_170.png	   金币
                break;
            case EShopType.ES_Shop_Normal:
                iconName = "32317";//32317  item_0005_170.png	   商城积分
                break;
            case EShopType.ES_Shop_Family_Contribut:
                iconName = "32321";//32321  item_0006_170.png     军团贡献
                break;
            default:
                iconName = string.Empty;
                break;
        }

        useAtlas = GetAtlasByAtlasName("ShareResources/Props_Atlas1", false);
    }

    /// <summary>
    /// Cost-type version. A special-item row supplies atlas and icon but leaves itemName empty,
    /// unlike the reward overload. Without a row only ECostType.Item resolves, through the item
    /// table.
    /// </summary>
    public static void GetIconNameAndAtlas(ECostType costType, int costId, out string iconName, out UIAtlas useAtlas, out string itemName, bool isGray = false)
    {
        useAtlas = null;
        iconName = string.Empty;
        itemName = string.Empty;

        SpecialItemInfo info = GetSpecialItemInfo(costType);
        if (info != null)
        {
            useAtlas = GetAtlasByAtlasName(info.Atlas,false,isGray);
            iconName = info.Icon;
        }
        else
        {
            if (costType == ECostType.Item)
            {
                ItemData fractionItem = GameClient.game_client_.getItemData((ushort)costId);
                if (fractionItem != null)
                {
                    useAtlas = GetAtlasByAtlasName(fractionItem.itemAtlas_, IsCardDebris(fractionItem.sitem_data_.item_type_), isGray);
                    iconName = fractionItem.itemIcon_;
                    itemName = fractionItem.itemName_;
                }
            }
        }
        
    }

    /// <summary>
    /// Appends _Gray. GetAtlasByAtlasName applies _Clip before _Gray, so the two combine as
    /// name_Clip_Gray.
    /// </summary>
    public static string GetGrayAtlasName(string atlasName)
    {
        return atlasName + "_Gray";
    }

    /// <summary>
    /// Appends _Clip, the atlas variant used for card fragments.
    /// </summary>
    public static string GetClipAtlasName(string atlasName)
    {
        return atlasName + "_Clip";
    }
    
    /// <summary>
    /// Loads SkillIcon/ plus the name synchronously, using the fixed fallback name when skillRes is
    /// empty. A gray request clones the material before changing its shader, so the shared icon
    /// keeps its normal look. Shader.Find only finds shaders that are included in the build.
    /// </summary>
    public static Material GetSkillIcon(string skillRes, bool isGray = false)
    {
        if (string.IsNullOrEmpty(skillRes))
        {
            skillRes = "70001";
        }
        Material resourceIcon = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>("SkillIcon/" + skillRes);
        Material _icon = resourceIcon;
        if (isGray)
        {
            _icon = (Material)GameObject.Instantiate(resourceIcon);
            _icon.shader = Shader.Find("Unlit/Transparent ETC Mask Grayed");
        }
        return _icon;
    }

    /// <summary>
    /// Asynchronous form of GetSkillIcon. _cb receives the loaded material or its gray clone, and
    /// null when the asset is missing.
    /// </summary>
    public static void GetSkillIcon(string skillRes, bool isGray,ObjectCallback _cb)
    {
        if (string.IsNullOrEmpty(skillRes))
        {
            skillRes = "70001";
        }
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("SkillIcon/" + skillRes
        , AssetType.AT_Material
        , delegate (UnityEngine.Object _asset, object[] _list)
        {
            if (null == _asset)
            {
                EldaRaCore.Log(string.Format("{0}{1}", skillRes, "is null"));
                if (_cb != null)
                {
                    _cb(null);
                    return;
                }
            }
            Material resourceIcon = _asset as Material;
            Material _icon = resourceIcon;
            if (isGray)
            {
                _icon = (Material)GameObject.Instantiate(resourceIcon);
                _icon.shader = Shader.Find("Unlit/Transparent ETC Mask Grayed");
            }
            if (_cb != null)
            {
                _cb(_icon);
                return;
            }
        }
        , null);
    }

    /// <summary>
    /// Sends ChangeSys with false as the parameter's first flag and ESubSys.Invalid as target.
    /// ToLobby passes true in that same flag position.
    /// </summary>
    public static void NormalBackToLastSysCall()
    {
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.ChangeSys;
        evt.Para = new ChangeSysPara(false, ESubSys.Invalid);
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    /// <summary>
    /// Uppercase hex RGB with no alpha and no leading #, two digits per channel from the Color32
    /// conversion. Color.white gives FFFFFF. The result is embedded in square-bracket color tags in
    /// label text.
    /// </summary>
    public static string GetHexColorString(Color color)
    {
        Color32 color32 = color;//直接类型转换
        string hexColor = color32.r.ToString("X2") + color32.g.ToString("X2") + color32.b.ToString("X2");
        return hexColor;
    }

    /// <summary>
    /// 碎片类物品：碎片，卡牌碎片，符文碎片
    /// </summary>
    public static bool IsDebris(byte type)
    {
        // Three item types count as debris for display. Only card_fraction also counts as card
        // debris in IsCardDebris.
        bool result = (type == (byte)EItemType.fraction
            || type == (byte)EItemType.card_fraction
            || type == (byte)EItemType.Item_Rune_Fragment
            );
        return result;
    }

    /// <summary>
    /// 卡牌碎片类物品：卡牌碎片，
    /// </summary>
    public static bool IsCardDebris(byte type)
    {
        // Card debris alone selects the _Clip atlas and the debris quality sprite elsewhere in
        // this class.
        bool result = (type == (byte)EItemType.card_fraction);
        return result;
    }

    public static string GetDebrisBg(byte type)
    {
        // Only card fragments use settingfragment; every other type, including the other fragment
        // types, uses settinggoods.
        string bgName = "settinggoods";
        if (type == (byte)EItemType.card_fraction)
        {
            bgName = "settingfragment";
        }
        return bgName;
    }

    /// <summary>
    /// Corner badge sprite: corner1 for card fragments and corner2 for any other type.
    /// </summary>
    public static string DebrisIcon(byte type)
    {
        string iconName = (type == (byte)EItemType.card_fraction) ? "corner1" : "corner2";
        return iconName;
    }

    /// <summary>
    /// Sends ChangeSys into the scene system with the forward flag set, carrying a scene, a node
    /// and an item id.
    /// </summary>
    public static void ChangeToSceneSys(int sceneId, int noteId,int itemId)
    {
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.ChangeSys;
        evt.Para = new SceneSysPara(true, sceneId, noteId,itemId);
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    /// <summary>
    /// Appends the quality's hex color in brackets and a +N suffix. Qualities 3, 5, 8, 13 and 18
    /// get +1; 6, 9, 14 and 19 get +2; 10, 15 and 20 get +3; 11, 16 and 21 get +4; 22 gets +5; all
    /// others get none. "Sword" at quality 9 gives Sword, the bracketed hex of quality 9's color,
    /// then +2.
    /// </summary>
    public static string GetRealNameByQuality(string key, byte quality)
    {
        string result = key + "[" + GetQualityStringColor(quality) + "]";
        if (quality == 3 || quality == 5 || quality == 8 || quality == 13 || quality == 18)
        {
            result = result + "+1";
        }
        else if (quality == 6 || quality == 9 || quality == 14 || quality == 19)
        {
            result = result + "+2";
        }
        else if (quality == 10 || quality == 15 || quality == 20)
        {
            result = result + "+3";
        }
        else if (quality == 11 || quality == 16 || quality == 21)
        {
            result = result + "+4";
        }
        else if (quality == 22)
        {
            result = result + "+5";
        }
        return result;
    }

    //获取真实3d资源的路径和名称
    public static string GetRealModelRes(string modelName)
    {
        // Maps a logical model name to its real prefab name through FingureMap, and returns the
        // input unchanged when no mapping exists.
        string realModleRes = modelName;
        FingureMap fingureMap = TGLocalDataManager.GetLocalDataMap<FingureMap>();
        if (fingureMap.m_finfureMapDataDic.ContainsKey(modelName))
        {
            realModleRes = fingureMap.m_finfureMapDataDic[modelName].RealPrefabName;
        }
        return realModleRes;
    }

    /// <summary>
    /// Force type to flag sprite name. GetForceTypeIcon falls back to the number itself for any
    /// force without an entry.
    /// </summary>
    private static Dictionary<byte, string> m_forceIconDic = new Dictionary<byte, string>()
    {
        {(byte)EForceType.force_type_0,"country4"},
        {(byte)EForceType.force_type_1,"country5"},
        {(byte)EForceType.force_type_2,"country2"},
        {(byte)EForceType.force_type_3,"country1"},
        {(byte)EForceType.force_type_4,"country3"},
        {(byte)EForceType.force_type_5,"country6"},
    };

    /// <summary>
    /// A known force returns its sprite; any other value returns its decimal text, so 9 gives "9".
    /// </summary>
    public static string GetForceTypeIcon(byte forceType)
    {
        if (m_forceIconDic.ContainsKey(forceType))
        {
            return m_forceIconDic[forceType];
        }
        return forceType.ToString();
    }

    /// <summary>
    /// Translates the enum member's name, so the language table is keyed by EForceType names. A
    /// value with no enum member translates its number instead.
    /// </summary>
    public static string GetForceLanguageStr(byte forceType)
    {
        EForceType _type = (EForceType)forceType;
		LanguageMap _lagMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
		string _str = _lagMap.Translate(_type.ToString(), true);
        
        return _str;
    }

    //获取通用动画
    public static AnimationClip GetSystemCommonAnimClip(string cardRes,string ending)
    {
        // Tries the FingureMap-resolved name plus ending first, then the raw cardRes plus ending,
        // logging each miss. Returns null when both fail.
        AnimationClip clip = null;
        string aniRes = GetRealModelRes(cardRes) + ending;
        var resmgr = EldaRaCore.GetIntance().GetResourceMgr();
        clip = resmgr.GetResourceByPath<AnimationClip>(aniRes);
        if (clip == null)
        {
            EldaRaCore.LogError("Debug  :can't find animation at " + aniRes);
            aniRes = cardRes + ending;
            clip = resmgr.GetResourceByPath<AnimationClip>(aniRes);
        }
        if (clip == null)
        {
            EldaRaCore.LogError("Debug  :can't find animation at " + aniRes);
        }

        return clip;
    }

    /// <summary>
    /// White for any quality without an entry, for example 18 and above.
    /// </summary>
    public static Color GetQualityColor(byte quality)
    {
        Color tmpColor = Color.white;        
        if (m_qualityToColorDic.ContainsKey(quality))
        {
            tmpColor = m_qualityToColorDic[quality];
        }
        return tmpColor;
    }

    /// <summary>
    /// Same fallback as GetQualityColor, returned as hex for color tags.
    /// </summary>
    public static string GetQualityStringColor(byte quality)
    {
        Color tmpColor = Color.white;
        if (m_qualityToColorDic.ContainsKey(quality))
		{
			tmpColor = m_qualityToColorDic[quality];
		}
        return PubMethod.GetHexColorString(tmpColor);
    }

    /// <summary>
    /// type 0 picks the item sprite, 1 the card sprite, and any other type an empty name. Unknown
    /// qualities also return empty.
    /// </summary>
    public static string GetQualityBGName(byte quality, byte type = 0, bool isCardDebris = false)
    {
        string spriteName = string.Empty;
        if (m_qualityToSpriteNameDic.ContainsKey(quality))
		{
			switch (type)
			{
				case 0: //物品
					spriteName = m_qualityToSpriteNameDic[quality].ItemQualityName;
					break;
				case 1: //卡牌
					spriteName = m_qualityToSpriteNameDic[quality].CardQualityName;
					break;
				default:
					break;
			}
            // isCardDebris overrides either type with the debris sprite, so for quality 3 it
            // yields the empty debris name.
            if(isCardDebris)
            {
                spriteName = m_qualityToSpriteNameDic[quality].DebrisQualityName;
            }

		}
        return spriteName;
    }

    /// <summary>
    /// Attack type to career sprite name. GetCardAttackTypeName returns empty for any other type.
    /// </summary>
    private static Dictionary<byte, string> m_attackTypeDic = new Dictionary<byte, string>()
    {
        {(byte)EAttackType.EAT_Melee           , "career3"   },
        {(byte)EAttackType.EAT_Range           , "career2"   },
        {(byte)EAttackType.EAT_Magic           , "career1"   },
    }; 

    public static string GetCardAttackTypeName(byte attackType)
    {
        string result = string.Empty;
        if (m_attackTypeDic.ContainsKey(attackType))
        {
            result = m_attackTypeDic[attackType];
        }
        return result;
    }

    /// <summary>
    /// Card debris adds _Clip first, then grey adds _Gray, and the result is loaded synchronously
    /// as a UIAtlas. For "Item" with both flags the path is Item_Clip_Gray.
    /// </summary>
    public static UIAtlas GetAtlasByAtlasName(string atlasName, bool isCardDebris = false, bool grey = false)
    {
        if(isCardDebris)
        {
            atlasName = GetClipAtlasName(atlasName);
        }
        if(grey)
        {
            atlasName = GetGrayAtlasName(atlasName);
        }

        UIAtlas atlas = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<UIAtlas>(atlasName);
        return atlas;
    }

    /// <summary>
    /// 获取剩余时间的字符串，HH:mm:ss
    /// </summary>
    /// <param name="remainSeconds"></param>
    /// <returns></returns>
    public static string GetRemainTimeFromSeconds(int remainSeconds)
    {
        // TimeSpan.ToString gives hh:mm:ss under one day, so 3661 gives 01:01:01, and d.hh:mm:ss
        // from one day on.
        TimeSpan remain = TimeSpan.FromSeconds(remainSeconds);
        string time = remain.ToString();

        // Totals strictly over 24 hours are rewritten as plain hours, so 90000 gives 25:00:00.
        // Exactly 86400 is not over 24 and keeps the default form 1.00:00:00.
        if (remain.TotalHours > 24)
        {
            int hour = (int)remain.TotalHours;
            time = hour + ":" + remain.Minutes.ToString("d2") + ":" + remain.Seconds.ToString("d2");
        }

        return time;
    }

    /// <summary>
    /// 获取剩余时间的字符串，xx天xx小时xx分钟xx秒
    /// </summary>
    /// <param name="remainSeconds"></param>
    /// <returns></returns>
    public static string GetTimeDesBySeconds(long remainSeconds)
    {
        // Only non-zero parts appear, in day, hour, minute, second order. 90061 gives 1天1小时1分钟01秒
        // and 3600 gives 1小时. Seconds are padded to two digits while minutes are not, and 0
        // returns an empty string.
        TimeSpan remain = TimeSpan.FromSeconds(remainSeconds);
        string time = string.Empty;

        if (remain.Days >= 1)
        {
            time = time + remain.Days + "天";
        }

        if (remain.TotalHours > 0 && remain.Hours > 0 )
        {
            time = time + remain.Hours + "小时";
        }

        if (remain.TotalMinutes > 0 && remain.Minutes > 0 )
        {
            time = time + remain.Minutes.ToString() + "分钟";
        }
        
        if (remain.Seconds > 0)//秒
        {
            time = time + remain.Seconds.ToString("d2") + "秒";
        }

        return time;
    }

    public static string GetTimeDesBySecondsWithoutDay(int remainSeconds, out int day)
    {
        // Whole days go out through day and the remainder is formatted as hh:mm:ss, so 90061 gives
        // day 1 and 01:01:01. For non-negative input all three parts always appear; negative
        // components fail the sign checks and drop out.
        TimeSpan remain = TimeSpan.FromSeconds(remainSeconds);
        day = remain.Days;
        string time = string.Empty;

        if (remain.TotalHours >= 0 && remain.Hours >= 0)
        {
            time = time + remain.Hours.ToString("d2") + ":";
        }

        if (remain.TotalMinutes >= 0 && remain.Minutes >= 0)
        {
            time = time + remain.Minutes.ToString("d2") + ":";
        }

        if (remain.Seconds >= 0)//秒
        {
            time = time + remain.Seconds.ToString("d2") + string.Empty;
        }

        return time;
    }

    /// <summary>
    /// 根据  秒数   超过一天按天显示
    /// 用于离线时间显示,“前”和“后”
    /// </summary>
    /// <returns></returns>
    public static string GetDeltaTime(double targetTime)
    {
        // Relative time from server seconds. The absolute gap picks one unit, truncated, followed
        // by 前 when the target is past and 后 otherwise. A target 3599 seconds ago gives 59分钟前, and
        // one 90000 seconds ahead gives 1天后. The gap is held in a float, so very large values lose
        // precision.
        double nowTime = GameClient.getDateSec();
        float delta = Mathf.Abs((float)(nowTime - targetTime));
        string des = string.Empty;
        string before = (nowTime > targetTime) ? "前" : "后";
        if (delta < 60f)
        {
            des = ((int)delta).ToString() + "秒";
        }
        else if (delta < 3600f)
        {
            des = ((int)(delta / 60)).ToString() + "分钟";
        }
        else if (delta < 86400f)
        {
            des = ((int)(delta / 3600)).ToString() + "小时";
        }
        else
        {
            des = ((int)(delta / 86400)).ToString() + "天";
        }
        des += before;
        return des;
    }

    public static string GetEquipEffectStringUseForDialog(List<SEquipEffectData> equip_effect_, string effectNullShow, bool oneContent = true)
    {
        string effect = string.Empty;
        // Returns effectNullShow, or the built-in default text when it is empty, wrapped in a
        // color tag closed by [-].
        if (string.IsNullOrEmpty(effect))//武器没有效果，显示用途
        {
            if (string.IsNullOrEmpty(effectNullShow))
            {
                effectNullShow = "主角和武将晋升用的装备";
            }
            effect = @"[85d8ff]" + effectNullShow + @"[-]";
        }
        return effect;
    }

    /// <summary>
    /// Formats one effect line from its translated description, its value and its translated
    /// action. Returns empty when the language map or effectData is missing.
    /// </summary>
    public static string GetEquipEffectStringUseForDialog(SEquipEffectData effectData,bool oneContent = true)
    {
        string resultContent = string.Empty;

        LanguageMap lanMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
		if (lanMap == null)
			return resultContent;


        if (effectData == null)
		    return resultContent;

        string languageDes = lanMap.Translate(effectData.prop_desc_, true);
		float effectValue = effectData.value_;
        // setPropPer values are stored as fractions and multiplied by 100 for display, so 0.15
        // shows as 15.
        if (effectData.action_.Equals("setPropPer"))
        {
            effectValue = effectData.value_ * 100;
        }

        if (oneContent)
        {
            // oneContent gives description, spaces, +15 and the action on one line.
            resultContent = resultContent + @"[85d8ff]" + languageDes + @"[-]" + "      +";
            resultContent += effectValue+lanMap.Translate(effectData.action_, false);
        }
        else
        {
            // In this branch the result is description|+15action followed by a newline and |, so
            // consecutive entries chain into a bar-separated layout.
            string _left = oneContent ? string.Empty : "\n|";
            string _right = oneContent ? string.Empty : "|";
            resultContent = resultContent + @"[85d8ff]" + languageDes + @"[-]";
            resultContent = resultContent + _right + @"+" + effectValue + lanMap.Translate(effectData.action_, false) + _left;
        }

        return resultContent;
    }

    /// <summary>
    /// The whole sprite-name record for a quality, or null when the quality is unknown, so callers
    /// must null-check before reading its fields.
    /// </summary>
    public static QulitySpriteNameInfo GetQualityBothName(byte quality)
    {
        QulitySpriteNameInfo qualityInfo = null;
        if (m_qualityToSpriteNameDic.ContainsKey(quality))
        {
            qualityInfo = m_qualityToSpriteNameDic[quality];
        }
        return qualityInfo;
    }
    
    /// <summary>
    /// Sprite names for one quality. CardQualityName has no initializer, while the item and debris
    /// names default to empty strings.
    /// </summary>
    public class QulitySpriteNameInfo
    {
        public string CardQualityName;
        public string ItemQualityName = string.Empty;
        public string DebrisQualityName = string.Empty;
    }

    /// <summary>
    /// Qualities 7 and above get the special treatment. 7 is also the default quality used below
    /// for rewards whose real quality is not looked up.
    /// </summary>
    public static bool IsNeedSpecialShow(byte quality)
    {
        return quality >= 7;
    }

    #region 资源加载
    /// <summary>
    /// Prefab cache keyed by path, with values starting null and filled on first use. Only paths
    /// present as keys are cached, so this dictionary's two entries are the cached paths; the other
    /// two registries cache whatever keys they hold.
    /// </summary>
    private static Dictionary<string, GameObject> m_resourcePathRegister_UIDotClear = new Dictionary<string, GameObject>()
    {
        {"CardInfoSys/CardInfoWeaponPanel" ,null},
        {"CardInfoSys/WeaponIntensifyItem" ,null},
    };
    static Dictionary<string, GameObject> m_resourcePathRegister_UITimingClear = new Dictionary<string, GameObject>();
    static Dictionary<string, GameObject> m_resourcePathRegister_FightingDotClear = new Dictionary<string, GameObject>();
    /// <summary>
    /// Instantiates a prefab by path. When the path is a key in one of the three registries the
    /// loaded prefab is cached there, otherwise it is loaded synchronously each time. The copy
    /// takes the prefab's name and local transform and is put under parent when one is given.
    /// </summary>
    public static GameObject GetInstanceGObyPath(string prefabPath, GameObject parent = null)
    {
        var _resMgr = EldaRaCore.GetIntance().GetResourceMgr();
        GameObject prefab = null;
        if (_resMgr != null)
        {
            if (m_resourcePathRegister_UIDotClear.ContainsKey(prefabPath))
            {
                if (m_resourcePathRegister_UIDotClear[prefabPath] == null)
                {
                    prefab = _resMgr.GetResourceByPath<GameObject>(prefabPath);
                    m_resourcePathRegister_UIDotClear[prefabPath] = prefab;
                }
                else
                {
                    prefab = m_resourcePathRegister_UIDotClear[prefabPath];
                }
            }
            else if (m_resourcePathRegister_UITimingClear.ContainsKey(prefabPath))
            {
                if (m_resourcePathRegister_UITimingClear[prefabPath] == null)
                {
                    prefab = _resMgr.GetResourceByPath<GameObject>(prefabPath);
                    m_resourcePathRegister_UITimingClear[prefabPath] = prefab;
                }
                else
                {
                    prefab = m_resourcePathRegister_UITimingClear[prefabPath];
                }
            }
            else if (m_resourcePathRegister_FightingDotClear.ContainsKey(prefabPath))
            {
                if (m_resourcePathRegister_FightingDotClear[prefabPath] == null)
                {
                    prefab = _resMgr.GetResourceByPath<GameObject>(prefabPath);
                    m_resourcePathRegister_FightingDotClear[prefabPath] = prefab;
                }
                else
                {
                    prefab = m_resourcePathRegister_FightingDotClear[prefabPath];
                }
            }
            else
            {
                // Paths in no registry are loaded on every call without caching.
                prefab = _resMgr.GetResourceByPath<GameObject>(prefabPath);
            }

        }

        if (prefab == null)
        {
            // For weapon prefabs, a missing synchronous load also starts an asynchronous AT_Weapon
            // load whose callback only logs a missing asset. This call still returns null.
            if (prefabPath.Contains("WeaponPrefab"))
            {
                //异步读取
                EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(prefabPath
                                        , AssetType.AT_Weapon
                                        , delegate(UnityEngine.Object _asset, object[] list)
                {
                    if (null == _asset)
                    {
                        EldaRaCore.LogError("Debug : 找不到资源 " + prefabPath);
                        return;
                    }

                    prefab = _asset as GameObject;
                    return;
                }
                , new object[0]);

            }
            return null;
        }

        GameObject _go = GameObject.Instantiate(prefab) as GameObject;
        if (_go == null)
            return null;
        _go.name = prefab.name;
        if (parent != null)
        {
            // Setting transform.parent keeps the world position, so the local values are copied
            // from the prefab right after.
            _go.transform.parent = parent.transform;
        }
        _go.transform.localScale = prefab.transform.localScale;
        _go.transform.localPosition = prefab.transform.localPosition;
        _go.transform.localRotation = prefab.transform.localRotation;
        return _go;
    }

    /// <summary>
    /// Clears cached prefabs but keeps the keys, so the next GetInstanceGObyPath for a registered
    /// path reloads and caches again. Keys are copied first because writing a dictionary value
    /// while enumerating its Keys throws.
    /// </summary>
    public static void DeleteResourcePathRegister_UIDotClear()
    {
        if (m_resourcePathRegister_UIDotClear != null)
        {
            List<string> tmpKeys = new List<string>(m_resourcePathRegister_UIDotClear.Keys);
            for (int i = 0; i < tmpKeys.Count; ++i)
            {
                m_resourcePathRegister_UIDotClear[tmpKeys[i]] = null;
            }
        }
    }
    /// <summary>
    /// Same reset for the timing registry.
    /// </summary>
    public static void DeleteResourcePathRegister_UITimingClear()
    {
        if (m_resourcePathRegister_UITimingClear != null)
        {
            List<string> tmpKeys = new List<string>(m_resourcePathRegister_UITimingClear.Keys);
            for (int i = 0; i < tmpKeys.Count; ++i)
            {
                m_resourcePathRegister_UITimingClear[tmpKeys[i]] = null;
            }
        }
    }
    /// <summary>
    /// Same reset for the fighting registry.
    /// </summary>
    public static void DeleteResourcePathRegister_FightingDotClear()
    {
        if (m_resourcePathRegister_FightingDotClear != null)
        {
            List<string> tmpKeys = new List<string>(m_resourcePathRegister_FightingDotClear.Keys);
            for (int i = 0; i < tmpKeys.Count; ++i)
            {
                m_resourcePathRegister_FightingDotClear[tmpKeys[i]] = null;
            }
        }
    }

    /// <summary>
    /// The object must be a GameObject; for anything else the cast yields null.
    /// </summary>
    public static GameObject GetInstanceGobyPrefab(UnityEngine.Object prefab, GameObject parent)
    {
        return GetInstanceGobyPrefab(prefab as GameObject, parent);
    }

    /// <summary>
    /// Unlike GetInstanceGObyPath this does not handle a null prefab, so the caller must pass a
    /// loaded one. Name and local transform are copied from the prefab.
    /// </summary>
    public static GameObject GetInstanceGobyPrefab(GameObject prefab, GameObject parent)
    {
        GameObject _go = GameObject.Instantiate(prefab) as GameObject;
        _go.name = prefab.name;
        if (parent != null)
        {
            _go.transform.parent = parent.transform;
        }
        _go.transform.localScale = prefab.transform.localScale;
        _go.transform.localPosition = prefab.transform.localPosition;
        _go.transform.localRotation = prefab.transform.localRotation;
        return _go;
    }

    /// <summary>
    /// Turns a bag item id into its static table id. When the bag has no such item the id itself is
    /// narrowed to ushort and returned, so a static id passes through unchanged.
    /// </summary>
    public static ushort GetSIdById(int id)
    {
        ushort sId = (ushort)id;
        GameItem gItem = EldaRaCore.GetIntance().GetDataMgr().GetItemBag().getGameItem(id);
        if (gItem != null)
        {
            sId = gItem.item_data_.sitem_data_.item_sid_;
        }

        return sId;
    }
    #endregion
    /// <summary>
    /// Builds sell-dialog data for a bag item, and returns null when the bag lacks itemId.
    /// </summary>
    public static SaleItemDialogUI.SaleItemDialogData GetSaleDialogData(int itemId)
    {
        SaleItemDialogUI.SaleItemDialogData data = new SaleItemDialogUI.SaleItemDialogData();

        int sId = GetSIdById(itemId);

        GameItem gItem = EldaRaCore.GetIntance().GetDataMgr().GetItemBag().getGameItem(itemId);
        if (gItem == null)
        {
            return null;
        }

        data.ItemNormalData.ItemId = sId;
        // Card fragments use the _Clip atlas for the icon.
        data.ItemNormalData.UseAtlas = PubMethod.GetAtlasByAtlasName(gItem.item_data_.itemAtlas_, IsCardDebris(gItem.item_data_.sitem_data_.item_type_));
        data.ItemNormalData.ItemCount = gItem.count_;

        var useItem = gItem.item_data_;
        var qualityLevel = useItem.sitem_data_.quality_level_;

        data.ItemNormalData.ItemName = gItem.item_data_.itemName_;
        data.OnePrice = gItem.item_data_.sitem_data_.sell_coin_;
        data.ItemNormalData.QualityBgName = PubMethod.GetQualityBGName(qualityLevel, 0, IsCardDebris(gItem.item_data_.sitem_data_.item_type_));
        data.ItemNormalData.QualityColor = PubMethod.GetQualityColor(qualityLevel);
        data.ItemNormalData.ItemIcon = useItem.itemIcon_;
        data.ItemNormalData.IsDebris = IsDebris(gItem.item_data_.sitem_data_.item_type_);
        data.ItemNormalData.BgSprite = GetDebrisBg(gItem.item_data_.sitem_data_.item_type_);

        // The left-number sprite always uses the plain atlas, even for card fragments.
        data.ItemNormalData.m_leftNumAtlas = PubMethod.GetAtlasByAtlasName(gItem.item_data_.itemAtlas_, false);
        data.ItemNormalData.m_leftNumSprit = gItem.item_data_.itemIcon_left_;

        return data;
    }

    /// <summary>
    /// Builds the drop-path dialog for a static item id: one box per scene drop path, then one per
    /// system listed in drop_sys_. Returns null when the item is not in the table.
    /// </summary>
    public static ItemGetPathDialogUI.GetPathDialogData GetPathDialogDataBySId(ushort sId)
    {
        ItemGetPathDialogUI.GetPathDialogData data = new ItemGetPathDialogUI.GetPathDialogData();

        ItemData useItem = GameClient.game_client_.getItemData(sId);

        if(useItem == null)
        {
            return null;
        }

        data.ItemNormalData = GetItemNormalData(sId);

        List<DropPathData> dataList = GameClient.game_client_.getDropPathData(sId);

        if (dataList != null)
        {
            for (int i = 0; i < dataList.Count; ++i)
            {
                DropPathData pathData = dataList[i];


                ItemGetPathDialogUI.PathBoxData boxData = new ItemGetPathDialogUI.PathBoxData();
                boxData.SceneId = pathData.scene_data_id_;
                boxData.NodeId = pathData.scene_node_id_;
                boxData.Difficulty = (int)pathData.scene_type_;
                boxData.m_bossNode = pathData.fieldicon_ == "Boss";

                boxData.downContent = pathData.fieldName_;
                string sceneTitle = pathData.sceneTitle_;
                // Only the first space-separated word of the scene title is shown.
                string[] titleArray = sceneTitle.Split(' ');

                boxData.DayliyCountMax = pathData.daily_count_max_;

                string upContent = string.Empty;

                upContent += titleArray[0];
                boxData.m_nodeType = pathData.scene_type_ == ESceneType.ElitMap ? "【精英】" : string.Empty;
                // checkNodeField results 3 and 5 both mark the node locked, with the lock sprite
                // and the setting14 background. Any other result gets the arrow and setting14_1.
                int openState = GameClient.game_client_.checkNodeField(pathData.scene_data_id_, pathData.scene_node_id_);
                boxData.m_openSprite = (openState == 3 || openState == 5) ? "lock" : "arrow7";
                boxData.OpenBgSprite = (openState == 3 || openState == 5) ? "setting14" : "setting14_1";
                if (openState == 3 || openState == 5)
                {
                    boxData.m_openSprite = "lock";
                }
                else
                {
                    boxData.m_openSprite = "arrow7";
                }
                // Elite nodes are also locked while the elite fight system is closed. Only the
                // sprite changes; the background keeps the value set from the node state.
                if (pathData.scene_type_ == ESceneType.ElitMap)
                {
                    bool openSys = PubMethod.CheckSysOpen(ELimitSystemType.ELST_ELITEFIGHT);
                    if (!openSys)
                    {
                        boxData.m_openSprite = "lock";
                    }
                }
                boxData.UpContent = upContent;
                data.boxData.Add(boxData);
            }
        }
        // Each byte of drop_sys_ is a limit-system id; ids with no table row add no box.
        byte[] dropSys = useItem.sitem_data_.drop_sys_;
        
        if (dropSys != null)
        {
            for (int i = 0; i < dropSys.Length; ++i)
            {
                var tempBoxData = GetPathDialogPathBoxData((ELimitSystemType)dropSys[i]);
                if (tempBoxData != null)
                {
                    data.boxData.Add(tempBoxData);
                }
            }
        }

        // The item's drop description is shown only when no box was added.
        data.NoPathShow = (data.boxData.Count == 0) ? useItem.dropDesc_ : string.Empty;

        // The hero-info button appears only for CARD-type items.
        data.ShowHeroInfoBtn = (useItem.sitem_data_.item_type_ == (byte)EItemType.CARD ) ? true : false;

        return data;
    }

    /// <summary>
    /// Box for a system source: its name comes from the limit-system table and its arrow or lock
    /// from CheckSysOpen, special rules included. The icon is the non-lobby variant. Returns null
    /// when the table has no row.
    /// </summary>
    private static ItemGetPathDialogUI.PathBoxData GetPathDialogPathBoxData(ELimitSystemType limitSystem)
    {
        ItemGetPathDialogUI.PathBoxData tempBoxData = null;
        SLimitSystemData sys = GameClient.game_client_.getLimitSystemData((int)limitSystem);
        if (sys != null)
        {
            tempBoxData = new ItemGetPathDialogUI.PathBoxData();
            tempBoxData.m_limitSystemType = limitSystem;
            tempBoxData.UpContent = sys.system_name_;
            if (PubMethod.CheckSysOpen(tempBoxData.m_limitSystemType))
            {
                tempBoxData.m_openSprite = "arrow7";
                tempBoxData.OpenBgSprite = "setting14_1";
            }
            else
            {
                tempBoxData.m_openSprite = "lock";
                tempBoxData.OpenBgSprite = "setting14";
            }
            tempBoxData.SpriteName = PubMethod.GetSysIcon(sys,false);
        }

        return tempBoxData;
    }

    /// <summary>
    /// icon_name_ may hold two names split by |, the first for normal use and the second for the
    /// lobby. "a|b" gives b in the lobby and a elsewhere, and a single name serves both.
    /// </summary>
    public static string GetSysIcon(SLimitSystemData sLimitSystemData, bool isLobby = true)
    {
        string spriteName = string.Empty;
        if (sLimitSystemData != null && sLimitSystemData.icon_name_ != null)
        {
            string[] iconNameArray = sLimitSystemData.icon_name_.Split('|');

            spriteName = (isLobby && iconNameArray.Length > 1) ? iconNameArray[1] : iconNameArray[0];
        }
        return spriteName;
    }

    public static string GetSysIcon(ELimitSystemType limitSystem, bool isLobby)
    {
        return GetSysIcon(GameClient.game_client_.getLimitSystemData((int)limitSystem), isLobby);
    }

    /// <summary>
    /// Path dialog for a special item found by reward type.
    /// </summary>
    public static ItemGetPathDialogUI.GetPathDialogData GetPathDialogDataByRewardType(ERewardType rewardType)
    {
        return GetPathDialogDataBySpecialItemInfo(PubMethod.GetSpecialItemInfo(rewardType));
    }

    /// <summary>
    /// Path dialog for a special item found by cost type.
    /// </summary>
    public static ItemGetPathDialogUI.GetPathDialogData GetPathDialogDataByCostType(ECostType costType)
    {
        return GetPathDialogDataBySpecialItemInfo(PubMethod.GetSpecialItemInfo(costType));
    }

    /// <summary>
    /// Header from the special-item row, plus one box per source system. A null row gives an empty
    /// dialog, not null, unlike GetPathDialogDataBySId.
    /// </summary>
    private static ItemGetPathDialogUI.GetPathDialogData GetPathDialogDataBySpecialItemInfo(SpecialItemInfo specialItemInfo)
    {
        ItemGetPathDialogUI.GetPathDialogData data = new ItemGetPathDialogUI.GetPathDialogData();

        if (specialItemInfo != null)
        {
            data.ItemNormalData = PubMethod.GetItemNormalData(specialItemInfo);
            List<ELimitSystemType> dropSysList = specialItemInfo.dropSysList;
            
            if (dropSysList != null)
            {
                for (int i = 0; i < dropSysList.Count; ++i)
                {
                    var tempBoxData = GetPathDialogPathBoxData(dropSysList[i]);
                    if (tempBoxData != null)
                    {
                        data.boxData.Add(tempBoxData);
                    }
                }
            }

            data.NoPathShow = (data.boxData.Count == 0) ? specialItemInfo.dropDesc : string.Empty;

            data.ShowHeroInfoBtn = false;
        }

        return data;
    }

    /// <summary>
    /// Looks up the bag item to get its static id and owned count, then builds composite data.
    /// Returns null when the bag lacks itemId.
    /// </summary>
    public static CompositeDialogData GetCompositeData(int itemId)
    {
        CompositeDialogData result;
        GameItem gItem = EldaRaCore.GetIntance().GetDataMgr().GetItemBag().getGameItem(itemId);
        if (gItem == null)
        {
            return null;
        }
        ushort sId = PubMethod.GetSIdById(itemId);
        int count = gItem.count_;

        result = GetCompositeDataBySId(sId, count);

        return result;
    }

    /// <summary>
    /// Builds data for combining fragments, where item_effect_param2_ is the number of fragments
    /// needed and param1 the target. Only fraction and equip_fraction items qualify; any other
    /// type, or a missing target item, returns null.
    /// </summary>
    public static CompositeDialogData GetCompositeDataBySId(ushort sId, int count = 0)
    {
        CompositeDialogData data = new CompositeDialogData();

        ItemData fragItem = EldaRaCore.GetIntance().getItemData(sId);

        if (fragItem == null)
        {
            EldaRaCore.LogError("Debug  :GameClient.ItemData is null  sid =" + sId);
            return null;
        }

        data.OneCost = fragItem.sitem_data_.cost_coin_;
        // With param2 at 10, an owned count of 9 sets NoCount and 10 clears it.
        data.NoCount = count < fragItem.sitem_data_.item_effect_param2_;
        // NoCoin is set when cost_coin_ is at least the player's coins, so a cost equal to the
        // player's coins also sets it.
        data.NoCoin = fragItem.sitem_data_.cost_coin_ >= GameClient.game_client_.player_.coin_;

        data.UseDebrisCount = fragItem.sitem_data_.item_effect_param2_;
        data.DebrisData = GetItemNormalData(sId);

        if (fragItem.sitem_data_.item_type_ == (byte)EItemType.fraction || fragItem.sitem_data_.item_type_ == (byte)EItemType.equip_fraction)
        {
            // Wing and fashion syntheses take a wing or fashion id from param1 and show it as a
            // one-count reward.
            if (fragItem.sitem_data_.item_effect_ == (byte)EMysteryEffect.Synthet_Wing || fragItem.sitem_data_.item_effect_ == (byte)EMysteryEffect.Synthet_Fashion)
            {
                var isWing = fragItem.sitem_data_.item_effect_ == (byte)EMysteryEffect.Synthet_Wing;
                PlayerReward temp = new PlayerReward();
                temp.reward_id_ = fragItem.sitem_data_.item_effect_param1_;
                temp.reward_type_ = (byte)((isWing) ? ERewardType.RET_wing : ERewardType.RET_fashion);
                temp.reward_count_ = 1;
                data.ItemData = GetItemNormalData(temp, false, string.Empty);
            }
            else
            {
                // Other fragments take the target item's static id from param1.
                ItemData mergeItem = EldaRaCore.GetIntance().getItemData((ushort)fragItem.sitem_data_.item_effect_param1_);
                if (mergeItem == null)
                {
                    EldaRaCore.LogError(string.Format("{0}{1}", "Debug  :can't get  GameClient.ItemData  by itemData.sitem_data_.item_effect_param1_:  ", fragItem.sitem_data_.item_effect_param1_));
                    return null;
                }
                data.ItemData = GetItemNormalData((int)mergeItem.sitem_data_.item_sid_);
            }
        }
        else
        {
            return null;
        }
        return data;
    }

    /// <summary>
    /// Drop-tip data by reward type. Items get owned count, level and price; fashion, wing and
    /// title get only the header; cards get header and description; other types with a special-item
    /// row get the row's description. Anything else returns null.
    /// </summary>
    public static DropTipsInfoData GetDropInfoData(int sId, ERewardType rewardType, string plan = "", int haveCount = 0)
    {
        DropTipsInfoData data = null;
        SpecialItemInfo specialItemInfo = PubMethod.GetSpecialItemInfo(rewardType);
        if (rewardType == ERewardType.ERT_Item)
        {
            ItemData itemData = GameClient.game_client_.getItemData((ushort)sId);
            if (itemData != null)
            {
                data = new DropTipsInfoData();
                PlayerReward reward = new PlayerReward();
                reward.reward_id_ = sId;
                reward.reward_type_ = (byte)rewardType;
                reward.reward_count_ = 0;
                data.NormalData = PubMethod.GetItemNormalData(reward, false, plan);

                int ownerCount = GameClient.game_client_.item_bag_.getItemCount(itemData.sitem_data_.item_sid_);
                // A positive haveCount replaces the bag count, so callers can show a count taken
                // from elsewhere. 0 or below keeps the bag count.
                if (haveCount > 0)
                {
                    ownerCount = haveCount;
                }
                string infoTpl = @"[85d8ff]（拥有[-]{0}[85d8ff]件）";
                data.HaveCount = infoTpl.Replace("{0}", ownerCount.ToString());
                data.BottomDes = GetEquipEffectStringUseForDialog(itemData.item_effects_, itemData.itemDesc_);
                // A need level of 0 is shown as 1.
                byte needLevel = itemData.sitem_data_.need_level_ > 0 ? itemData.sitem_data_.need_level_ : (byte)1;
                data.NeedLevel = needLevel.ToString();
                data.SalePrice = itemData.sitem_data_.sell_coin_.ToString();
            }
            else
                EldaRaCore.LogError(string.Format("{0}{1}{2}{3}","Debug  :GameClient.ItemData == null  of  id :",(ushort)sId,"    int",sId ));
        }
        else if (rewardType == ERewardType.RET_fashion || rewardType == ERewardType.RET_wing || rewardType == ERewardType.RET_title)
        {
            data = new DropTipsInfoData();
            PlayerReward reward = new PlayerReward();
            reward.reward_id_ = sId;
            reward.reward_type_ = (byte)rewardType;
            reward.reward_count_ = 0;
            data.NormalData = PubMethod.GetItemNormalData(reward, false, string.Empty);
        }
        else if (rewardType == ERewardType.ERT_Card)
        {
            // For a card id missing from the table, data is still returned, with every field at
            // its default.
            data = new DropTipsInfoData();
            SCardData cardData = GameClient.game_client_.getCardData(sId);
            if (cardData != null)
            {
                PlayerReward reward = new PlayerReward();
                reward.reward_count_ = 0;
                reward.reward_id_ = sId;
                reward.reward_type_ = (byte)rewardType;
                data.NormalData = PubMethod.GetItemNormalData(reward, false, string.Empty);
                data.HaveCount = string.Empty;
                data.NeedLevel = "1";
                data.SalePrice = string.Empty;
                data.BottomDes = cardData.cardDesc_;
            }
        }
        else if (specialItemInfo != null)
        {
            // reward_id_ stays 0 here, because the reward type alone finds the special row.
            PlayerReward reward = new PlayerReward(); 
            data = new DropTipsInfoData();
            reward.reward_count_ = 0;
            reward.reward_type_ = (byte)rewardType;
            data.NormalData = PubMethod.GetItemNormalData(reward, false, plan);
            data.HaveCount = string.Empty;
            data.NeedLevel = "1";
            data.SalePrice = string.Empty;
            data.BottomDes = specialItemInfo.Des;
        }

        return data;
    }

    /// <summary>
    /// Items reuse the reward overload. Other cost types need a special-item row and build the
    /// header through the cost overload of GetItemNormalData; anything else returns null.
    /// </summary>
    public static DropTipsInfoData GetDropInfoData(int sId, ECostType costType, int haveCount = 0)
    {
        DropTipsInfoData data = null;
        SpecialItemInfo specialItemInfo = PubMethod.GetSpecialItemInfo(costType);
        if (costType == ECostType.Item)
        {
            data = GetDropInfoData(sId, ERewardType.ERT_Item, string.Empty, haveCount);
        }
        else if (specialItemInfo != null)
        {
            data = new DropTipsInfoData();
            data.NormalData = PubMethod.GetItemNormalData(sId, costType, 0);
            data.HaveCount = string.Empty;
            data.NeedLevel = "1";
            data.SalePrice = string.Empty;
            data.BottomDes = specialItemInfo.Des;
        }

        return data;
    }

    /// <summary>
    /// One entry per reward, in order; playerRewardList must not be null.
    /// </summary>
    public static List<ItemNormalData> GetItemNormalDataList(List<PlayerReward> playerRewardList, bool isGray = false, string plan = "")
    {
        List<ItemNormalData> _arrayData = new List<ItemNormalData>();
        for (int _index = 0; _index < playerRewardList.Count; ++_index)
        {
            _arrayData.Add(GetItemNormalData(playerRewardList[_index], isGray, plan));
        }

        return _arrayData;
    }

    /// <summary>
    /// Display data for one reward, with icon, atlas and name from GetIconNameAndAtlas. Quality
    /// fields start at the quality 7 defaults. A null reward gives an all-default object.
    /// </summary>
    public static ItemNormalData GetItemNormalData(PlayerReward data, bool isGray = false, string plan = "")
    {
        ItemNormalData _itemData = new ItemNormalData();
        if (null == data)
        {
            return _itemData;
        }

        UIAtlas atlas;
        string icon;
        string itemName;
        GetIconNameAndAtlas(data, out icon, out atlas, out itemName, isGray);

        _itemData.ItemId = data.reward_id_;
        _itemData.RewardType = data.reward_type_;
        _itemData.ItemIcon = icon;
        _itemData.UseAtlas = atlas;
		// These defaults stay for reward types that no branch below handles, such as currencies.
		_itemData.QualityBgName = GetQualityBGName(7, 0, false);
		_itemData.QualityColor = GetQualityColor(7);
		_itemData.ItemName = string.Empty;
		_itemData.IsDebris = false;
		_itemData.ItemCount = (int)data.reward_count_;
		_itemData.BgSprite = GetDebrisBg(1);
        _itemData.ItemName = itemName;
        bool isCardDebris = false;
        // Reward type 4 is matched by number. Only this branch sets isCardDebris, which the plan
        // override below uses to pick the _Clip atlas.
        if (data.reward_type_ == 4) //道具
        {
            ItemData propItem = GameClient.game_client_.getItemData((ushort)data.reward_id_);
            if (propItem != null)
            {
                isCardDebris = IsCardDebris(propItem.sitem_data_.item_type_);
                _itemData.IsDebris = IsDebris(propItem.sitem_data_.item_type_);
                _itemData.DebrisIcon = DebrisIcon(propItem.sitem_data_.item_type_);
                _itemData.QualityBgName = GetQualityBGName(propItem.sitem_data_.quality_level_, 0, IsCardDebris(propItem.sitem_data_.item_type_));
                _itemData.BgSprite = GetDebrisBg(propItem.sitem_data_.item_type_);
                _itemData.QualityColor = GetQualityColor(propItem.sitem_data_.quality_level_ );
                _itemData.m_leftNumAtlas = GetAtlasByAtlasName(propItem.itemAtlas_, false);
                _itemData.m_leftNumSprit = propItem.itemIcon_left_ ;
            }
            else
            {
                EldaRaCore.LogError("Debug : 找不到物品,物品Id为：" + data.reward_id_);
            }
        }
        else if (data.reward_type_ == 13)//卡牌碎片
        {
            // Type 13 carries a card id, and that card's fragment item supplies the debris fields.
            SCardData cardData = GameClient.game_client_.getCardData(data.reward_id_);

            if (cardData != null)
            {
                ItemData fractionItem = GameClient.game_client_.getItemData(cardData.fragment_id_);
                if(fractionItem != null)
                {
                    _itemData.IsDebris = IsDebris(fractionItem.sitem_data_.item_type_);
                    _itemData.DebrisIcon = DebrisIcon(fractionItem.sitem_data_.item_type_);
                    _itemData.QualityBgName = GetQualityBGName(fractionItem.sitem_data_.quality_level_, 0, IsCardDebris(fractionItem.sitem_data_.item_type_));
                    _itemData.BgSprite = GetDebrisBg(fractionItem.sitem_data_.item_type_);
                    _itemData.QualityColor = GetQualityColor(fractionItem.sitem_data_.quality_level_);
                }
            }
        }
        else if (data.reward_type_ == (byte)ERewardType.RET_wing)//翅膀
        {
            SWingsData wingsData = EldaRaCore.GetIntance().getWingsData(data.reward_id_);
            if (wingsData != null)
            {
                _itemData.QualityBgName = GetQualityBGName(wingsData.quality_, 0, false);
                _itemData.QualityColor = GetQualityColor(wingsData.quality_);
            }
        }
        else if (data.reward_type_ == (byte)ERewardType.RET_fashion)//时装
        {
            SFashionData fashionData = EldaRaCore.GetIntance().getFashionData(data.reward_id_);
            if (fashionData != null)
            {
                _itemData.QualityBgName = GetQualityBGName(fashionData.quality_, 0, false);
                _itemData.QualityColor = GetQualityColor(fashionData.quality_);
            }
        }
        else if (data.reward_type_ == (byte)ERewardType.ERT_PET)//宠物
        {
            SPetData petData = GameClient.getPetData(data.reward_id_);
            if (petData != null)
            {
                _itemData.QualityBgName = GetQualityBGName((byte)petData.quality_, 0, false);
                _itemData.QualityColor = GetQualityColor((byte)petData.quality_);
            }
        }
        // A non-empty plan may swap the icon and atlas through RewardSpecialShowConfigMap, after
        // all table-based fields are set.
        if (!string.IsNullOrEmpty(plan))
        {
            RewardSpecialShowConfigMap showConfig = TGLocalDataManager.getInstance().GetDataMap<RewardSpecialShowConfigMap>();
            if (showConfig != null)
            {
                // The count is part of the lookup, so the same reward can show different icons at
                // different amounts.
                RewardSpeciallShowData showData = showConfig.GetShowData((ERewardType)data.reward_type_,plan, _itemData.ItemCount);
                if (showData != null)
                {
                    _itemData.UseAtlas = GetAtlasByAtlasName(showData.Atlas,isCardDebris,isGray);
                    _itemData.ItemIcon = showData.Icon;
                }
            }
            else
            {
                EldaRaCore.LogError("TGLocalDataManager.getInstance().GetDataMap<RewardSpecialShowConfigMap>() is null");
            }
        }
        return _itemData;
    }
    
    /// <summary>
    /// Variant of GetItemNormalData with isGray required. ItemName stays null instead of the
    /// looked-up name, pet rewards keep the default quality, and no RewardSpecialShowConfigMap
    /// override is applied.
    /// </summary>
    public static ItemNormalData GetItemNormalData2(PlayerReward data, bool isGray, string plan = "")
    {
        ItemNormalData _itemData = new ItemNormalData();
        if (null == data)
        {
            return _itemData;
        }

        UIAtlas atlas;
        string icon;
        string itemName;
        GetIconNameAndAtlas(data, out icon, out atlas, out itemName, isGray);

        _itemData.ItemId = data.reward_id_;
        _itemData.RewardType = data.reward_type_;
        _itemData.ItemIcon = icon;
        _itemData.UseAtlas = atlas;
        _itemData.QualityBgName = GetQualityBGName(7, 0, false);
        _itemData.QualityColor = GetQualityColor(7);
        _itemData.IsDebris = false;
        _itemData.ItemCount = (int)data.reward_count_;
        _itemData.BgSprite = GetDebrisBg(1);
        _itemData.ItemName = null;
        bool isCardDebris = false;
        if (data.reward_type_ == 4) //道具
        {
            ItemData propItem = GameClient.game_client_.getItemData((ushort)data.reward_id_);
            if (propItem != null)
            {
                isCardDebris = IsCardDebris(propItem.sitem_data_.item_type_);
                _itemData.IsDebris = IsDebris(propItem.sitem_data_.item_type_);
                _itemData.DebrisIcon = DebrisIcon(propItem.sitem_data_.item_type_);
                _itemData.QualityBgName = GetQualityBGName(propItem.sitem_data_.quality_level_, 0, IsCardDebris(propItem.sitem_data_.item_type_));
                _itemData.BgSprite = GetDebrisBg(propItem.sitem_data_.item_type_);
                _itemData.QualityColor = GetQualityColor(propItem.sitem_data_.quality_level_);
                _itemData.m_leftNumAtlas = GetAtlasByAtlasName(propItem.itemAtlas_, false);
                _itemData.m_leftNumSprit = propItem.itemIcon_left_;
            }
            else
            {
                EldaRaCore.LogError("Debug : 找不到物品,物品Id为：" + data.reward_id_);
            }
        }
        else if (data.reward_type_ == 13)//卡牌碎片
        {
            SCardData cardData = GameClient.game_client_.getCardData(data.reward_id_);

            if (cardData != null)
            {
                ItemData fractionItem = GameClient.game_client_.getItemData(cardData.fragment_id_);
                if (fractionItem != null)
                {
                    _itemData.IsDebris = IsDebris(fractionItem.sitem_data_.item_type_);
                    _itemData.DebrisIcon = DebrisIcon(fractionItem.sitem_data_.item_type_);
                    _itemData.QualityBgName = GetQualityBGName(fractionItem.sitem_data_.quality_level_, 0, IsCardDebris(fractionItem.sitem_data_.item_type_));
                    _itemData.BgSprite = GetDebrisBg(fractionItem.sitem_data_.item_type_);
                    _itemData.QualityColor = GetQualityColor(fractionItem.sitem_data_.quality_level_);
                }
            }
        }
        else if (data.reward_type_ == (byte)ERewardType.RET_wing)//翅膀
        {
            SWingsData wingsData = EldaRaCore.GetIntance().getWingsData(data.reward_id_);
            if (wingsData != null)
            {
                _itemData.QualityBgName = GetQualityBGName(wingsData.quality_, 0, false);
                _itemData.QualityColor = GetQualityColor(wingsData.quality_);
            }
        }
        else if (data.reward_type_ == (byte)ERewardType.RET_fashion)//时装
        {
            SFashionData fashionData = EldaRaCore.GetIntance().getFashionData(data.reward_id_);
            if (fashionData != null)
            {
                _itemData.QualityBgName = GetQualityBGName(fashionData.quality_, 0, false);
                _itemData.QualityColor = GetQualityColor(fashionData.quality_);
            }
        }
        
        return _itemData;
    }

    /// <summary>
    /// Display data for a static item id, with the owned count from the bag. A missing item logs
    /// and still returns data with the id, type ERT_Item and the bag count.
    /// </summary>
    public static ItemNormalData GetItemNormalData(int sId, bool isGray = false)
    {
        ItemNormalData _itemData = new ItemNormalData();
        ItemData itemData = GameClient.game_client_.getItemData((ushort)sId);
        _itemData.RewardType = (byte)ERewardType.ERT_Item;
        _itemData.ItemId = sId;
		if(itemData != null)
		{
			SItemData itemTmpData = itemData.sitem_data_;
            _itemData.IsDebris = IsDebris(itemData.sitem_data_.item_type_);
			// The name is wrapped in its quality color tag and closed by [-].
			_itemData.ItemName = "[" + GetQualityStringColor(itemTmpData.quality_level_) + "]" + itemData.itemName_ + "[-]";
			byte useLevel = itemTmpData.quality_level_;
			_itemData.QualityColor = GetQualityColor(useLevel);
			_itemData.QualityBgName = GetQualityBGName(useLevel, 0, IsCardDebris(itemData.sitem_data_.item_type_));
            UIAtlas itemAtlas = GetAtlasByAtlasName(itemData.itemAtlas_, IsCardDebris(itemData.sitem_data_.item_type_), isGray);

            _itemData.UseAtlas = itemAtlas; 
            _itemData.ItemIcon = itemData.itemIcon_;
            _itemData.DebrisIcon = DebrisIcon(itemData.sitem_data_.item_type_);
			_itemData.BgSprite = GetDebrisBg(itemData.sitem_data_.item_type_);

            _itemData.m_leftNumAtlas = GetAtlasByAtlasName(itemData.itemAtlas_, false);
            _itemData.m_leftNumSprit = itemData.itemIcon_left_;
		}
		else
		{
            EldaRaCore.LogError("Debug : 找不到物品 " + sId);
        }
        
        _itemData.ItemCount = GameClient.game_client_.item_bag_.getItemCount((ushort)sId);
		return _itemData;
    }

    /// <summary>
    /// ECostType.Item goes through the static-id overload and takes the bag count, ignoring
    /// rewardCount. Other cost types use rewardCount and the quality 7 defaults.
    /// </summary>
    public static ItemNormalData GetItemNormalData(int sId, ECostType costType, int rewardCount = 0, bool isGray = false)
    {
        ItemNormalData _itemData = new ItemNormalData();

        if (costType == ECostType.Item)
        {
            _itemData = GetItemNormalData(sId, isGray);
        }
        else
        {
            UIAtlas atlas;
            string icon;
            string itemName;
            GetIconNameAndAtlas(costType, sId, out icon, out atlas, out itemName, isGray);

            _itemData.ItemId = sId;
            _itemData.Costype = (int)costType;
            _itemData.ItemIcon = icon;
            _itemData.UseAtlas = atlas;
            _itemData.QualityBgName = GetQualityBGName(7, 0, false);
            _itemData.QualityColor = GetQualityColor(7);
            _itemData.ItemName = string.Empty;
            _itemData.IsDebris = false;
            _itemData.ItemCount = rewardCount;
            _itemData.BgSprite = GetDebrisBg(1);
            _itemData.ItemName = itemName;

        }

        return _itemData;
    }

    /// <summary>
    /// Header for a special item. ItemId is 0, and ItemCount is how much of it the player holds,
    /// from GetCountByType.
    /// </summary>
    public static ItemNormalData GetItemNormalData(SpecialItemInfo specialItemInfo, bool isGray = false)
    {
        ItemNormalData _itemData = new ItemNormalData();

        if (specialItemInfo == null)
        {
            return _itemData;
        }
        _itemData.ItemId = 0;
        _itemData.Costype = (int)specialItemInfo.CostType;
        _itemData.ItemIcon = specialItemInfo.Icon;
        _itemData.UseAtlas = GetAtlasByAtlasName(specialItemInfo.Atlas, false, isGray);
        _itemData.QualityBgName = GetQualityBGName((byte)specialItemInfo.quality, 0, false);
        _itemData.QualityColor = GetQualityColor((byte)specialItemInfo.quality);
        _itemData.ItemName = string.Empty;
        _itemData.IsDebris = false;
        _itemData.ItemCount = (int)GetCountByType( specialItemInfo.RewardType, specialItemInfo.CostType);
        _itemData.BgSprite = GetDebrisBg(1);
        _itemData.ItemName = specialItemInfo.Name;

        return _itemData;
    }

    /// <summary>
    /// 获取货币的数量
    /// </summary>
    public static double GetCountByType(ERewardType rewardType, ECostType costType)
    {
        // The first matching branch wins, testing the reward type or the cost type. TreasureCoin
        // matches only by cost type, while appearance tickets and family pray coins match only by
        // reward type. Unmatched types log a warning and return 0, and a missing player logs an
        // error and returns 0.
        double result = 0;
        SUserPlayer player = EldaRaCore.GetIntance().player_;
        if (player != null)
        {
            if (rewardType == ERewardType.Diamond || costType == ECostType.Diamond)
            {
                result = player.money_;
            }
            else if (rewardType == ERewardType.Pvp_Credit || costType == ECostType.Pvpcredit)
            {
                result = player.credit_;
            }
            else if (rewardType == ERewardType.GOLDMONEY || costType == ECostType.Gold)
            {
                result = player.coin_;
            }
            else if (rewardType == ERewardType.ERT_ExpeditionCoin || costType == ECostType.ExpeditionCoin)
            {
                result = player.risk_coin_;
            }
            else if (rewardType == ERewardType.RET_PVP_COIN || costType == ECostType.Pvpcoin)
            {
                result = player.pvp_coin_;
            }
            else if (rewardType == ERewardType.ERT_FamilyContrib || costType == ECostType.ContributMoney)
            {
                result = player.family_contrib_;
            }
            else if (costType == ECostType.TreasureCoin)
            {
                result = player.treasure_coin_;
            }
            else if (rewardType == ERewardType.ERT_appeareace_ticket_)
            {
                result = player.appearace_ticket_num_;
            }
            else if (rewardType == ERewardType.ERT_BackFlowCredit || costType == ECostType.BackFlowCredit)
            {
                result = player.backflow_credit_;
            }
            else if (rewardType == ERewardType.ERT_PetSoul || costType == ECostType.PetSoul)
            {
                result = player.m_uPetSoulNum;
            }
            else if (rewardType == ERewardType.ERT_FamilyPrayGoldMoney )
            {
                result = GameClient.game_client_.player_.family_pray_coin_;
            }            
            else
            {
                EldaRaCore.LogWarning("需要增加处理类型：rewardType = " + rewardType + ",costType = " + costType);
            }

        }
        else
        {
            EldaRaCore.LogError("!!!EldaRaCore.game_client_.player_ in null");
        }
        return result;
    }

    /// <summary>
    /// cardData may be null: name, atlas, icon and id then stay unset, while quality, stars and
    /// level are still filled.
    /// </summary>
    public static NormalCardHeadData GetNormalCardHeadData(SCardData cardData, int starLevel, byte quality, int cardLevel = 0, bool isGray = false)
    {
        NormalCardHeadData headData = new NormalCardHeadData();

        if (cardData != null)
        {
            headData.CardName = cardData.cardName_;
            headData.UseAtlas = PubMethod.GetAtlasByAtlasName(cardData.atlasName_, false, isGray);
            headData.Icon = cardData.cardIcon_;
            headData.Id = cardData.card_sid_;
        }

        // Type 1 selects the card quality sprite.
        headData.QualitySprite = PubMethod.GetQualityBGName(quality, 1, false);
        PubMethod.GetShowStarInfo(starLevel, out headData.StarCount, out headData.StarIcon);

        headData.Level = cardLevel.ToString();

        return headData;
    }

    /// <summary>
    /// Uses the card's official rank as its quality.
    /// </summary>
    public static NormalCardHeadData GetNormalCardHeadData(GameCard gameCard,  bool isGray = false)
    {
        return GetNormalCardHeadData(gameCard.card_data_, gameCard.game_card_.card_star_level_, gameCard.game_card_.card_official_rank_, gameCard.game_card_.card_level_, false);
    }

    /// <summary>
    /// Five stars per color tier. starLevel 7 gives icon star3_1 with 2 stars, 5 gives star3_0 with
    /// 5, and 11 gives star3_2 with 1. 0 or below gives star3_1 with no stars.
    /// </summary>
    public static void GetShowStarInfo(int starLevel, out int starCount, out string starIcon)
    {
        string tmpStarIcon = "star3_";
        starCount = 0;
        starIcon = tmpStarIcon + "1";
        if (starLevel > 0)
        {
            starIcon = tmpStarIcon + ((starLevel - 1) / 5);
            starCount = (starLevel - 1) % 5 + 1;
        }
    }

    #region 教学任务跳系统
    //以对话框方式打开的系统
    private static Dictionary<int,ELimitSystemType> m_dialogSysList = new Dictionary<int,ELimitSystemType>()
    {
        { 1,ELimitSystemType.ELST_MALL},
        { 11,ELimitSystemType.ELST_PET_ISLAND},
        { 12,ELimitSystemType.ELST_FAMILY},
        { 14,ELimitSystemType.ELST_SORTITION_SHOP},
        { 15,ELimitSystemType.ELST_GOLD_SOUL_SYS},
        {7 ,ELimitSystemType.ELIMITSYSTEM_FAMILYQT_GO},
    };

    /// <summary>
    /// Runs a task's go-to action. Quests whose goOthers_ is empty or no_npc jump to the system in
    /// go_type_; open_sysdialog opens a system dialog. Any other value goes to the lobby with the
    /// task, as ChangeSys when changeSys is true or as a LobbyDialogGoEvent otherwise. Unknown task
    /// ids do nothing.
    /// </summary>
    public static void OprTaskGoSys(int taskId,bool changeSys = true)
    {
        var questDic = GameClient.game_client_.quests_;

        if (questDic.ContainsKey(taskId))
        {
            if (string.IsNullOrEmpty(questDic[taskId].quest_data_.goOthers_) || questDic[taskId].quest_data_.goOthers_ == "no_npc")
            {
                ChangeSysPara param = new ChangeSysPara(true, (ESubSys)questDic[taskId].quest_data_.go_type_);

                if (questDic[taskId].quest_data_.go_type_ == (int)ESubSys.CardInfoSys)
                {
                    int result;
                    CardInfoSysType childSysType = CardInfoSysType.Prop;
                    // goParam1_ picks the card-info tab. Unparsable or empty values keep Prop, and
                    // parsed values are narrowed to byte.
                    if (int.TryParse(questDic[taskId].quest_data_.goParam1_, out result))
                    {
                        childSysType = (CardInfoSysType)(byte)result;
                    }
                    // The card-info page opens for the player's own card.
                    param = new CardInfoSysPara(true, GameClient.game_client_.getPlayerCardSid(), (byte)childSysType);
                }
                else if (questDic[taskId].quest_data_.go_type_ == (int)ESubSys.SceneSys && questDic[taskId].quest_data_.goParam1_ == "1")
                {
                    // Scene tasks with goParam1_ "1" open the elite map instead of the normal
                    // scene.
                    param = GetChangeSysPara(ELimitSystemType.ELST_ELITEFIGHT);
                }

                // ChangeSysCheckOpen maps the parameter back to a limit type, checks it and jumps
                // when open; only a warning comes back here.
                string warningStr = ChangeSysCheckOpen(param);

                if (!string.IsNullOrEmpty(warningStr))
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog(warningStr);
                }
            }
            else if (questDic[taskId].quest_data_.goOthers_ == "open_sysdialog")
            {
                int sysType = questDic[taskId].quest_data_.go_type_;
                // Dialog types not listed in m_dialogSysList open directly. Listed ones first pass
                // the open checks of their limit system, which then opens the dialog when allowed.
                if (!m_dialogSysList.ContainsKey(sysType))
                {
                    PublicDialogSys.GetInstance().ShowSysTypeDialog(sysType, null);
                }
                else
                {
                    ELimitSystemType limitSys = (ELimitSystemType)GetDialogLimitType((ESysTypeDialog)sysType);
                    string warningStr = ChangeSysCheckOpen(limitSys);

                    if (!string.IsNullOrEmpty(warningStr))
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog(warningStr);
                    }
                }
            }
            else if (changeSys)
            {
                // The lobby receives the task id and handles the rest itself.
                GameEvent evt = new GameEvent();
                evt.EvtType = EventMainType.ChangeSys;
                evt.Para = new LobbySysPara(true, taskId);
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
            }
            else
            {
                GameEvent evt = new GameEvent();
                evt.EvtType = EventMainType.LobbyDialogGoEvent;
                evt.Para = taskId;
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
                
            }
        }
    }

    /// <summary>
    /// 会武结算奖励展示
    /// </summary>
    /// <param name="datas"></param>
    /// <param name="afterCheck"></param>
    /// <param name="index"></param>
    public static void CheckHeroInRewards(List<ItemNormalData> datas,System.Action afterCheck, int index = 0)
    {
        // Walks the rewards from index. At each type 9 or 13 reward whose card is in the bag it
        // shows CardShowDialog 0.1 s later and stops; closing the dialog resumes the walk at the
        // next position. For [gold, card of type 9, item] the first call shows the card with
        // resume index 2, and that second call finishes the list.
        if (datas != null && index >= 0)
        {
            int i = index;
            for (; i < datas.Count; ++i)
            {
                // index moves with i, so the tempIndex captured below is the position just after
                // the shown reward.
                ++index;
                if (datas[i].RewardType == 9 || datas[i].RewardType == 13)
                {
                    int debrisCount = 0;
                    // Debris rewards pass their count to the dialog; whole cards pass 0.
                    if (datas[i].IsDebris)
                    {
                        debrisCount = datas[i].ItemCount;
                    }
                    var cardData = GameClient.game_client_.card_bag_.getGameCard(datas[i].ItemId);
                    if (cardData != null)
                    {
                        int tempIndex = index;
						TimerHelper.SetTimer(() =>
						{
							CardShowDialog.GetInstance().Show(cardData, () =>
							{
								CheckHeroInRewards(datas, afterCheck, tempIndex);
							}, debrisCount, true);
						}, 0.1f);
                        break;
                    }
                    else
                        EldaRaCore.LogError("can't find card " + datas[i].ItemId);
                }
            }
 
            // Only a pass that reaches the end of the list runs the final step, so afterCheck runs
            // once for the whole chain.
            if (i >= datas.Count)
            {
                // When any type 9 reward is present, DestinyActiveShowMgr runs and takes
                // afterCheck; otherwise afterCheck runs directly.
                if (datas.Exists((a) => { return a.RewardType == 9; }))
                {
                    DestinyActiveShowMgr.GetInstance().Show(afterCheck, -1, -1);
                }
                else
                {
                    if (afterCheck != null)
                        afterCheck();
                }
            }
        }
        else
        {
            EldaRaCore.LogError("PubMethod.CheckHero error parameter, datas is null? " + (datas == null) + ",index = " + index);
        }
    }

    /// <summary>
    /// 会武结算奖励展示
    /// </summary>
    /// <param name="datas"></param>
    /// <param name="afterCheck"></param>
    /// <param name="index"></param>
    public static void CheckPetInRewards(List<ItemNormalData> datas, System.Action afterCheck, int index = 0)
    {
        // Same walk as CheckHeroInRewards but for type 27 rewards. Each pet is shown by id with no
        // delay, and the walk resumes from the dialog's close callback; afterCheck runs once the
        // end is reached.
        if (datas != null && index >= 0)
        {
            int i = index;
            for (; i < datas.Count; ++i)
            {
                ++index;
                if (datas[i].RewardType == 27)
                {
                    int tempIndex = index;
                    PetShowDialogMgr.GetInstance().ShowBySid(datas[i].ItemId, false,() =>
                    {
                        CheckPetInRewards(datas, afterCheck, tempIndex);
                    });
                    break;
                }
            }

            if (i >= datas.Count)
            {
                if (afterCheck != null && afterCheck != null)
                    afterCheck();
            }
        }
        else
        {
            EldaRaCore.LogError("PubMethod.CheckHero error parameter, datas is null? " + (datas == null) + ",index = " + index);
        }
    }

    /// <summary>
    /// Maps a limit system to the ChangeSys parameter that opens it. Child values select tabs: the
    /// three shops use 0, 1 and 2, the mirror and farm sub-entries pass their own limit-type value,
    /// and player sub-pages use PlayerSubState values or fixed numbers. ELST_SIGNIN, the two equip
    /// types and any unlisted type return null, which ChangeSysCheckOpen logs.
    /// </summary>
    public static ChangeSysPara GetChangeSysPara(ELimitSystemType limitSysType)
    {
        ChangeSysPara para = null;
        switch (limitSysType)
        {
            case ELimitSystemType.ELST_FRIEND_SYS:
                para = new ChangeSysPara(ESubSys.NewFriendSys);
                break;
            case ELimitSystemType.MAIL:
                para = new ChangeSysPara(ESubSys.Email);
                break;
            case ELimitSystemType.ELST_FIELDMAP:
                para = new SceneSysPara(true);
                break;
            case ELimitSystemType.ELST_ELITEFIGHT:
                para = new SceneSysPara(true, TGEnum.FightFieldMapType.Elite);
                break;
            case ELimitSystemType.ELST_SHOP:
                para = new ChangeSysPara(true, ESubSys.ShopSys, 0);
                break;
            case ELimitSystemType.ELST_SHOP_MYSTERY_VIP:
                para = new ChangeSysPara(true, ESubSys.ShopSys, 1);
                break;
            case ELimitSystemType.ELST_SHOP_MYSTERY_UNION:
                para = new ChangeSysPara(true, ESubSys.ShopSys, 2);
                break;
            case ELimitSystemType.ELST_PLAYER_SYS:
                para = new ChangeSysPara(ESubSys.PlayerSys);
                break;
            case ELimitSystemType.ELST_PLAYER_INFO:
                para = new ChangeSysPara(true, ESubSys.PlayerSys, 0);
                break;
            case ELimitSystemType.ELST_PLAYER_FASHION:
                para = new ChangeSysPara(true, ESubSys.PlayerSys, (int)PlayerSubState.Clothes);
                break;
            case ELimitSystemType.ELST_PLAYER_WINGS:
                para = new ChangeSysPara(true, ESubSys.PlayerSys, (int)PlayerSubState.Wing);
                break;
            case ELimitSystemType.ELST_PLAYER_TITLE:
                para = new ChangeSysPara(true, ESubSys.PlayerSys, 3);
                break;
            case ELimitSystemType.ELST_PLAYER_ARTIFACT:
                para = new ChangeSysPara(true, ESubSys.PlayerSys, 4);
                break;
            case ELimitSystemType.ELIMITSYSTEM_CARD_INFO:
                para = new CardInfoSysPara(true, 0,1);
                break;
            case ELimitSystemType.ELST_FUWEN:
                para = new ChangeSysPara(ESubSys.FUWEN_SYS);
                break;
            case ELimitSystemType.ELST_CRYPT:
                para = new MineChangeSysPara(ESubSys.MineSys);
                break;
            case ELimitSystemType.ELIMITSYSTEM_FAMILYQT_GLORIA:
                para = new PVPNew.PVPSysPara(true, 0, PVPNew.EPVPEnterState.Normal);
                break;
            case ELimitSystemType.ELIMITSYSTEM_FAMILYQT_BRAVERY:
                para = new PVPNew.PVPSysPara(true, 1, PVPNew.EPVPEnterState.Normal);
                break;
            case ELimitSystemType.ELIMITSYSTEM_FAMILYQT_JUSTICE:
                para = new PVPNew.PVPSysPara(true, 2, PVPNew.EPVPEnterState.Normal);
                break;
            case ELimitSystemType.ELST_RECRUIT_SYS:
                para = new ChangeSysPara(ESubSys.RecruitSys);
                break;
            case ELimitSystemType.ELST_SPECIAL_SHOP_2:
                para = new ChangeSysPara(ESubSys.LotteryBoxSys);
                break;
            case ELimitSystemType.ELIMITSYSTEM_RANK:
                para = new RankingListSysPara();
                break;
            case ELimitSystemType.ELST_ARENA:
                para = new ChangeSysPara(ESubSys.ARENARANK_SYS);
                break;
            case ELimitSystemType.ELST_CONQUEST:
                para = new ChangeSysPara(ESubSys.ConquestSys);
                break;
            case ELimitSystemType.ELST_EXPEDITION:
                para = new ChangeSysPara(ESubSys.RiskSys);
                break;
            case ELimitSystemType.ELST_MIRROR:
                para = new ChangeSysPara(ESubSys.MysteryValleySys);
                break;
            case ELimitSystemType.ELST_MIRROR_SCALE:
                para = new ChangeSysPara(true, ESubSys.MysteryValleySys, (int)ELimitSystemType.ELST_MIRROR_SCALE);
                break;
            case ELimitSystemType.ELST_MIRROR_CHALLENGE:
                para = new ChangeSysPara(true, ESubSys.MysteryValleySys, (int)ELimitSystemType.ELST_MIRROR_CHALLENGE);
                break;
            case ELimitSystemType.ELST_MIRROR_NIGHTMARE:
                para = new ChangeSysPara(true, ESubSys.MysteryValleySys, (int)ELimitSystemType.ELST_MIRROR_NIGHTMARE);
                break;
            case ELimitSystemType.ELST_ITEM_ACTIVE:
                para = new ActivitySceneSysPara(true);
                break;
            case ELimitSystemType.ELST_RUNE_ACTIVE:
                para = new ActivitySceneSysPara(true, ActivitySceneType.RuneActivityScene);
                break;
            case ELimitSystemType.ELST_TASK_SYS:
                para = new ChangeSysPara(ESubSys.TaskSysPara);
                break;
            case ELimitSystemType.ELST_CARD:
                para = new ChangeSysPara(ESubSys.CardSys);
                break;
            case ELimitSystemType.ELST_BAG:
                para = new ChangeSysPara(ESubSys.Bag);
                break;
            case ELimitSystemType.ELST_SIGNIN:
                break;
            case ELimitSystemType.ELST_EQUIP_INTENSIFY:
                break;
            case ELimitSystemType.ELST_EQUIP_SYN:
                break;
            case ELimitSystemType.ELST_DAILYQIANDAO:
                para = new ChangeSysPara(true, ESubSys.ScheduleSys, 0);
                break;
            case ELimitSystemType.ELST_SCENE_INSTANCE:
                para = new ChangeSysPara(ESubSys.ANQI_SYS);
                break;
            case ELimitSystemType.ELST_FAIRY:
                para = new ChangeSysPara(ESubSys.HEROLEGEND_SYS);
                break;
            case ELimitSystemType.ELST_MONTH_CARD:
                para = new ChangeSysPara(ESubSys.ChargeSys);
                break;
            case ELimitSystemType.ELST_SLOT_SYS:
                para = new ChangeSysPara(ESubSys.SlotsSys);
                break;
            case ELimitSystemType.LUCKY_CAT:
                para = new ChangeSysPara(ESubSys.LuckyCat);
                break;
            case ELimitSystemType.INDIANA:
                para = new ChangeSysPara(ESubSys.Indiana);
                break;
            case ELimitSystemType.ELST_BACKFLOW:
                para = new ChangeSysPara(true, ESubSys.BACKFLOW_SYS);
                break;
            case ELimitSystemType.ELST_SUBSCR:  //首充活动
                para = new ChangeSysPara(true, ESubSys.FirstChargeSys);
                break;
            case ELimitSystemType.ELST_XG_ACTIVITY:  //限购活动
                para = new ChangeSysPara(true, ESubSys.LimitBuySys);
                break;
            case ELimitSystemType.ELST_LC_ACTIVITY:  //礼包活动
                para = new ChangeSysPara(true, ESubSys.GiftBagSys);
                break;
            case ELimitSystemType.ELST_SYS_GENERAL:  
                para = new ChangeSysPara(ESubSys.GENERAL_SYS);
                break;
            case ELimitSystemType.ELST_WEEKLYMEMBER:
                para = new ChangeSysPara(ESubSys.WeekMemberSys);
                break;
            case ELimitSystemType.ELST_SWEARING_PK:  //誓言约战
                para = new ChangeSysPara(ESubSys.SwearingPKSys);
                break;
            case ELimitSystemType.ELST_TRAVEL_IN_CHINA:
                para = new ChangeSysPara(ESubSys.TravelInChinaSys);
                break;
            case ELimitSystemType.ELST_FARM:  //庄园
                para = new ChangeSysPara(ESubSys.FarmSys);
                break;
            case ELimitSystemType.ELST_FARM_PASTURE:
                para = new ChangeSysPara(true, ESubSys.FarmSys, (int)ELimitSystemType.ELST_FARM_PASTURE);
                break;
            case ELimitSystemType.ELST_FARM_FIELD:
                para = new ChangeSysPara(true, ESubSys.FarmSys, (int)ELimitSystemType.ELST_FARM_FIELD);
                break;
            case ELimitSystemType.ELST_PET_SYS:  //宠物系统
                para = new PetSysPara();
                break;
            case ELimitSystemType.ELST_SORTITION_SYS:  //招贤抽卡系统
                para = new SortitionSysPara();
                break;
            case ELimitSystemType.ELST_FAMILY_BASE:
                para = new ChangeSysPara(true, ESubSys.FamilySys);
                break;
            case ELimitSystemType.ELIMITSYSTEM_FAMILY_PLUNDER:
                // Family plunder and god bless map to ESubSys.Invalid. When these activities are
                // open, CheckSpecialOpen leaves for the family lobby.
                para = new ChangeSysPara(ESubSys.Invalid);
                break;
            case ELimitSystemType.ELIMITSYSTEM_GODBLESS:
                para = new ChangeSysPara(ESubSys.Invalid);
                break;
            case ELimitSystemType.ELST_BWCHALLENGE:  //勇夺白虎
                para = new ChangeSysPara(ESubSys.ChallengeSys);
                break;
        }
        return para;
    }

    //跳转到限制系统的对话框，实线从此界面跳转时候的特殊参数
    public static bool IsDialogType(ELimitSystemType limitSysType)
    {
        // True when the system opens as a dialog rather than through ChangeSys.
        return m_dialogSysList.ContainsValue(limitSysType);
    }

    /// <summary>
    /// Reverse lookup of m_dialogSysList: the first key whose value is limitSysType, or -1.
    /// </summary>
    public static int GetDialogType(ELimitSystemType limitSysType)
    {
        int result = -1;
        if (m_dialogSysList.ContainsValue(limitSysType))
        {
            foreach (var pair in m_dialogSysList)
            {
                if (pair.Value == limitSysType)
                {
                    result = pair.Key;
                    break;
                }
            }
        }

        return result;
    }   

    /// <summary>
    /// Dialog type to limit system, or -1 when the dialog type is not listed.
    /// </summary>
    public static int GetDialogLimitType(ESysTypeDialog dialogType)
    {
        int result = -1;
        if (m_dialogSysList.ContainsKey((int)dialogType))
        {
            result = (int)m_dialogSysList[(int)dialogType];
        }
        return result;
    }
    
    /// <summary>
    /// 系统开启特殊性判断
    /// </summary>
    /// <param name="limitType"></param>
    /// <param name="openInfo"></param>
    /// <returns></returns>
    public static string CheckSpecialOpen(ELimitSystemType limitType, SLimitSystemData openInfo)
    {
        // The server-side close reason is checked first. The special rules run only when the
        // system passed its level gate (openInfo null) and no server reason exists.
        string warningStr = string.Empty;

        warningStr = IsServerCloseSys(limitType);

        // Later rules assign warningStr directly, so when several rules match one type, the last
        // one to run decides the message.
        if (openInfo == null && string.IsNullOrEmpty(warningStr))
        {
            //玩家系统
            if (limitType == ELimitSystemType.ELST_PLAYER_SYS && PlayerPredefine.IsPlayerSysOpen() == false)
            {
                warningStr = "系统未开启";
            }
            if (limitType == ELimitSystemType.ELST_FAMILY_BASE)
            {
                if (GameClient.game_client_.family_data_ != null)
                {
                    int lv = GameClient.game_client_.family_data_.lev_;
                    // The family's level must reach global var GV_SouthOpenLv. Without family data
                    // no warning is set.
                    int needLv =(int)EldaRaCore.GetIntance().getGlobalVar("GV_SouthOpenLv");
                    if ( lv < needLv )
                    {
                        warningStr =string.Format("军团大本营达到{0}级开启。",needLv);
                    }
                }
            }
            //军团抢夺与大佛降福特殊处理
            if (limitType == ELimitSystemType.ELIMITSYSTEM_FAMILY_PLUNDER || limitType == ELimitSystemType.ELIMITSYSTEM_GODBLESS)
            {
                // Plunder checks family activity 2 and bless checks BLESS. An open activity leaves
                // for the family lobby and returns at once, so even a CheckSysOpen call on these
                // types triggers that exit.
                bool open = limitType == ELimitSystemType.ELIMITSYSTEM_FAMILY_PLUNDER ? GameClient.game_client_.GetFamilyActiveOpen(2) == 1 : GameClient.game_client_.GetFamilyActiveOpen((int)GameClient.FamilyActivityType.BLESS) == 1;
                if (open)
                {
                    Family.FamilySysChamber.FamilySysChamber.Getinstance().ExitToLobby(LevelIdx.FAMILY);
                    return warningStr;
                }
                else if (limitType == ELimitSystemType.ELIMITSYSTEM_FAMILY_PLUNDER)
                {
                    warningStr = "军团强盗活动不在时间内";
                }
                else if (limitType == ELimitSystemType.ELIMITSYSTEM_GODBLESS)
                {
                    warningStr = "战神降福活动不在时间内";
                }
            }

            //PVP活动系统 , 特殊化
            if (PVPNew.PVPSys.IsPvpLimitType(limitType))
            {
                // m_pvpOpenInfo names the one current PVP activity. Its server close state is
                // checked, and any other PVP type gets the waiting message. The current type must
                // also have a type set and the server time between its open and close times. When
                // m_pvpOpenInfo is null no PVP warning is set.
                if (PVPNew.PVPSys.m_pvpOpenInfo != null)
                {
                    warningStr = IsServerCloseSys(PVPNew.PVPSys.m_pvpOpenInfo.limitType);

                    if (string.IsNullOrEmpty(warningStr))
                    {
                        if (limitType != PVPNew.PVPSys.m_pvpOpenInfo.limitType)
                            warningStr = "不在活动时间内，敬请等待";
                        else
                        {
                            DateTime curTime = GameClient.server_time;
                            if (PVPNew.PVPSys.m_pvpOpenInfo.type == PVPNew.EPVPSysType.None ||
                                curTime < PVPNew.PVPSys.m_pvpOpenInfo.openTime ||
                                curTime > PVPNew.PVPSys.m_pvpOpenInfo.closeTime)
                                warningStr = string.Format("周一至周五{0}-{1}开启哦，请主公按时参加",
                                    PVPNew.PVPSys.m_pvpOpenInfo.openTime.ToString("HH:mm"),
                                    PVPNew.PVPSys.m_pvpOpenInfo.closeTime.ToString("HH:mm"));
                        }
                    }
                }
            }
            else
            {
                ActiveOpenAtCell config = GameClient.getActiveOpenAtCell((int)limitType);
                if (config != null)
                {
                    int activeWeek;
                    TimeSpan openTime;
                    TimeSpan closeTime;
                    string openTimeDes;
                    bool isDateOrder;
                    int openCount;
                    string openTimeDesExt;
                    DateTime curTime = GameClient.server_time;
                    activeWeek = (int)curTime.DayOfWeek;
                    // begin_at_ is in hours and during_ in minutes, so begin 20 and during 90 give
                    // a window from 20:00 up to, but not including, 21:30.
                    openTime = TimeSpan.FromHours(config.begin_at_);
                    closeTime = TimeSpan.FromHours(config.begin_at_ + config.during_ / 60.0f);

                    openTimeDes = string.Empty;
                    isDateOrder = true;
                    openCount = 0;

                    // week_open_ is indexed by DayOfWeek with Sunday as 0. The system counts as
                    // closed today when today's flag is not 1 or the time is outside the window.
                    if (config.week_open_[activeWeek] != 1 || GameClient.server_time.TimeOfDay < openTime ||
                        GameClient.server_time.TimeOfDay >= closeTime)
                    {
                        openTimeDes = "每周";
                        // Days are listed Monday to Saturday and joined with 、. Monday and
                        // Wednesday with the window above give 每周一、三的20:00到21:30开启.
                        for (int i = 1; i < config.week_open_.Length; ++i)
                        {
                            if (config.week_open_[i] == 1)
                            {
                                ++openCount;

                                if (!isDateOrder)
                                {
                                    openTimeDes += "、";
                                }

                                isDateOrder = false;
                                openTimeDes += GetWeekChinese(i);
                            }
                        }
                        // Sunday is appended last, after Saturday.
                        if (config.week_open_[0] == 1)
                        {
                            ++openCount;
                            openTimeDes += "、" + GetWeekChinese(0);
                        }
                        // Hours are unpadded and minutes two-digit, so a start of 9 gives 9:00.
                        // TimeSpan.Hours drops whole days, so a window ending after midnight shows
                        // the next day's hour.
                        string openTimeDes1 = openTime.Hours + ":" + openTime.Minutes.ToString("00");
                        string openTimeDes2 = closeTime.Hours + ":" + closeTime.Minutes.ToString("00");
                        // When every flag is set, the day list is replaced by 每日 plus the window.
                        if (openCount == config.week_open_.Length)
                        {
                            openTimeDesExt = "每日" + openTimeDes1 + "到" + openTimeDes2 + "开启";
                            openTimeDes = openTimeDesExt;
                        }
                        else
                        {
                            openTimeDesExt = "的" + openTimeDes1 + "到" + openTimeDes2 + "开启";
                            openTimeDes += openTimeDesExt;
                        }
                    }
                    // Inside the window openTimeDes is empty, so this also clears any earlier
                    // warning for the same type.
                    warningStr = openTimeDes;
                }
                else if (limitType == ELimitSystemType.ELST_CARNIVAL)
                {
                    // The carnival is checked only when it has no ActiveOpenAtCell config.
                    CarnivalSysManager carnival = CarnivalSysManager.getInstance();
                    if (carnival.currentState == GameClient.ECarnivalSystemStatus.ES_END)
                    {
                        warningStr = "活动已结束，下次早一点哦！";
                    }
                }
            }
        }

        return warningStr;
    }

    /// <summary>
    /// Chinese weekday character in DayOfWeek numbering, Sunday 0; any other value gives empty.
    /// </summary>
    public static string GetWeekChinese(int day)
    {
        string result = string.Empty;
        switch (day)
        {
            case 0: result = "日"; break;
            case 1: result = "一"; break;
            case 2: result = "二"; break;
            case 3: result = "三"; break;
            case 4: result = "四"; break;
            case 5: result = "五"; break;
            case 6: result = "六"; break;
        }
        return result;
    }

    /// <summary>
    /// A type in close_system_ gets a fixed message, or a different one when inSys is true.
    /// </summary>
    public static string IsServerCloseSys(ELimitSystemType limitType, bool inSys = false)
    {
        string result = string.Empty;

        if (GameClient.game_client_ != null && GameClient.game_client_.close_system_ != null && GameClient.game_client_.close_system_.Contains((int)limitType))
        {
            result = "功能暂未开放,敬请期待";
            if (inSys)
            {
                result = "功能被关闭";
            }
        }
        // The IDIP forbid list then overrides. An entry with system_id_ 97 applies its reason to
        // any type but the scan continues. An entry for limitType sets its reason and stops, so a
        // matching entry found after a 97 entry wins.
        List<IDIPForbiddenSystem> forbidSys = GameClient.game_client_.idip_forbid_system_;
        if (forbidSys != null && forbidSys.Count > 0)
        {
            for (int i = 0; i < forbidSys.Count; ++i)
            {
                if (forbidSys[i].system_id_ == 97)
                {
                    result = forbidSys[i].reason_;
                }
                else if (forbidSys[i].system_id_ == (int)limitType)
                {
                    result = forbidSys[i].reason_;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 是否能切换系统
    /// </summary>
    /// <param name="limitType"></param>
    /// <param name="specialPara"></param>
    /// <returns></returns>
    public static string ChangeSysCheckOpen(ELimitSystemType limitType, ChangeSysPara specialPara = null, System.Action BeforeChangeCall = null)
    {
        // Checks run in order: special rules, level gate, server closure. The first non-empty
        // warning is returned and nothing else happens; an empty return means the change was
        // started.
        var openInfo = NewSysOpenDialog.GetInstance().CheckOpen(limitType);

        var warningStr = CheckSpecialOpen(limitType, openInfo);
        if (!string.IsNullOrEmpty(warningStr))
        {
            return warningStr;
        }

        if ( openInfo != null )
        {
            string str = GetUnOpenWarningString(openInfo);
            return str;
        }

        if (!string.IsNullOrEmpty(IsServerCloseSys(limitType)))
        {
            return IsServerCloseSys(limitType);
        }
        // BeforeChangeCall runs only after every check has passed, just before the jump.
        if (BeforeChangeCall != null)
            BeforeChangeCall();

        // Dialog systems open their dialog. All others send ChangeSys with specialPara, or with
        // the mapped parameter when specialPara is null.
        if (!IsDialogType(limitType))
        {
            var sysPara = specialPara;
            if (sysPara == null)
            {
                sysPara = GetChangeSysPara(limitType);
            }

            if (sysPara != null)
            {
                // A charge-system jump not started from the VIP privilege button goes to the
                // platform pay call instead.
                if (TChargeSysMgr.GetInstance().bVipPrivilegeClick == false && sysPara.m_targetSys == ESubSys.ChargeSys)
                {
                    GoCallPay();
                    return string.Empty;
                }
                // The flag is cleared on every jump that is sent, so it covers a single click.
                TChargeSysMgr.GetInstance().bVipPrivilegeClick = false;

                GameEvent evt = new GameEvent();
                evt.EvtType = EventMainType.ChangeSys;
                evt.Para = sysPara;
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);

            }
            else
            {
                EldaRaCore.LogError("Debug : 要跳转的系统在 PubMethod方法 GetChangeSysPara 中没有找到,limitType " + limitType);
            }
        }
        else
        {
            PublicDialogSys.GetInstance().ShowSysTypeDialog(GetDialogType(limitType), null);
        }

        return string.Empty;
    }


    /// <summary>
    /// Passes the player name (empty without a player) and the local client's database id, as a
    /// string, to the platform pay call.
    /// </summary>
    private static void GoCallPay()
    {
        string playerName = string.Empty;
        if (GameClient.game_client_.player_ != null)
        {
            playerName =  GameClient.game_client_.player_.playerName_;
        }

        long playerOpenID = ClientImport.getPlayerDBId(GameClient.game_client_.local_client_id_);
        Msdk.WGPlatform.Instance.CallPay(playerName, playerOpenID.ToString());
    }
    /// <summary>
    /// 是否能切换系统
    /// </summary>
    /// <param name="para"></param>
    /// <returns></returns>
    public static string ChangeSysCheckOpen(ChangeSysPara para)
    {
        // The parameter is mapped back to its limit type and also passed as the special parameter,
        // so the jump uses the caller's own parameter rather than the mapped default.
        var limitType = GetELimitSystemType(para);

        return ChangeSysCheckOpen(limitType, para);
    }

    /// <summary>
    /// Dialog types with no listed limit system skip every check and open directly.
    /// </summary>
    public static string ChangeSysCheckOpen(ESysTypeDialog type)
    {
        var limitType = (ELimitSystemType)GetDialogLimitType(type);
        if ((int)limitType >= 0)
        {
            return ChangeSysCheckOpen(limitType);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowSysTypeDialog((int)type, null);
        }
        return string.Empty;
    }

    /// <summary>
    /// Reverse mapping by brute force: it builds GetChangeSysPara for every limit system in the
    /// table and keeps the last one with the same target system and child type. No match returns
    /// limit type 0. Several limit systems with identical parameters resolve to the last one in
    /// table order.
    /// </summary>
    public static ELimitSystemType GetELimitSystemType(ChangeSysPara para)
    {
        ELimitSystemType temp = (ELimitSystemType)0;
        List<SLimitSystemData> limitSystems = GameClient.game_client_.getAllLimitSystemData();
        for (int i = 0; i < limitSystems.Count; ++i)
        {
            var param = GetChangeSysPara((ELimitSystemType)limitSystems[i].guid_);
            if (param != null && param.m_targetSys == para.m_targetSys && param.m_childSysType == para.m_childSysType)
            {
                temp = (ELimitSystemType)limitSystems[i].guid_;
            }
        }
        return temp;
    }


    /// <summary>
    /// 检查系统是否开启如果未开启返回未开启的提示
    /// </summary>
    /// <param name="limitType"></param>
    /// <returns></returns>
    public static string CheckSysOpenWithWarningString(ELimitSystemType limitType, bool checkSpecialOpen = true,bool checkServer = true)
    {
        // Empty means open. Level and special warnings come first. The server closure reason is
        // added only when checkServer is set and no earlier warning exists.
        string str = string.Empty;

        if (!CheckSysOpen(limitType, checkSpecialOpen))
        {
            str = GetUnOpenWarningString(limitType, checkSpecialOpen);
        }
        if (checkServer && string.IsNullOrEmpty(str))
        {
            str = IsServerCloseSys(limitType);
        }
        return str;
    }

    /// <summary>
    /// Open unless the level gate returns data or, with checkSpecialOpen, CheckSpecialOpen returns
    /// a warning. The special check can leave for the family lobby when called for family plunder
    /// or god bless.
    /// </summary>
    public static bool CheckSysOpen(ELimitSystemType limitType, bool checkSpecialOpen = true)
    {
        bool open = true;
        SLimitSystemData limitData = NewSysOpenDialog.GetInstance().CheckOpen(limitType);

        if (limitData != null)
        {
            open = false;
        }
        if (checkSpecialOpen)
        {
            string str = CheckSpecialOpen(limitType, limitData);
            if (!string.IsNullOrEmpty(str))
            {
                open = false;
            }
        }

        return open;
    }


    /// <summary>
    /// Requires a system name and returns empty without one. A dialog entry keyed by dialog_str_
    /// with index 1 supplies the text. Failing that, a positive limit level builds a level message;
    /// otherwise the default not-open text in a color tag is returned.
    /// </summary>
    public static string GetUnOpenWarningString(SLimitSystemData openInfo)
    {
        string warningString = string.Empty;

        if ( openInfo != null && !string.IsNullOrEmpty( openInfo.system_name_ ) )
        {
            warningString = "[ffe13a]暂未开启";
            DialogMap dialogMap = TGLocalDataManager.GetLocalDataMap<DialogMap>();
            DialogContent dContent = dialogMap.GetDialogContent(openInfo.dialog_str_, 1);
            if (dContent != null)
            {
                warningString = dContent.m_dialog;
            }
            else if (openInfo.limit_level_ > 0)
            {
                warningString = @"[ffe13a]" + openInfo.limit_level_ + "级开启" + openInfo.system_name_ + @"，加油升级哦亲！";

            }
        }

        return warningString;
    }

    /// <summary>
    /// Special rules run first when checkSpecial is set. The level-gate message is used only if no
    /// special warning was found.
    /// </summary>
    public static string GetUnOpenWarningString(ELimitSystemType limitType,bool checkSpecial = true)
    {
        string warningString = string.Empty;

        SLimitSystemData limitData = NewSysOpenDialog.GetInstance().CheckOpen(limitType);
        if (checkSpecial)
        {
            warningString = CheckSpecialOpen(limitType, limitData);

        }

        if (limitData != null && string.IsNullOrEmpty(warningString))
        {
            warningString = GetUnOpenWarningString(limitData);
        }

        return warningString;
    }

    /// <summary>
    /// Sends ChangeSys to the lobby, with forward as the parameter's first flag.
    /// </summary>
    public static void ToLobby(bool forward = true)
    {
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.ChangeSys;
        evt.Para = new ChangeSysPara(forward, ESubSys.LobbySys);
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    /// <summary>
    /// Loads the login scene first, then sends ChangeSys to ESubSys.Login with logType as the child
    /// type.
    /// </summary>
    public static void ToLoginCall(byte logType)
    {
		EldaRaCore.GetIntance().GetLevelMgr().LoadLevel("Sence_Login");
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(new GameEvent() { EvtType = EventMainType.ChangeSys, Para = new ChangeSysPara(true, ESubSys.Login, logType) });
    }
    #endregion

    /// <summary>
    /// Writes a number's characters into sprites, one per sprite and named after the character, and
    /// hides the sprites beyond its length. 305 on five sprites shows 3, 0 and 5 and hides two. A
    /// number longer than the array shows only its leading digits, and a minus sign also becomes a
    /// sprite name.
    /// </summary>
    public static void GetNumToSpriteArr(UISprite[] sprites,int num)
    {
        char[] numChars = num.ToString().ToCharArray();

        for (int i = 0; i < sprites.Length; ++i)
        {
            sprites[i].gameObject.SetActive( i < numChars.Length );
            if (i < numChars.Length)
            {
                sprites[i].spriteName = numChars[i].ToString();
            }
        }
    }

    /// <summary>
    /// Red-dot check per limit system, each delegated to that system's own check. The listed no-op
    /// types and any unlisted type return false.
    /// </summary>
    public static bool CheckRetTips(ELimitSystemType limitSysType)
    {
        bool showRedTips = false;
        switch (limitSysType)
        {
            case ELimitSystemType.ELST_BACKFLOW://伙伴修行
                showRedTips = EldaRaCore.GetIntance().GetSubSys<PracticedSys>().CheckShowRedTips();
                break;
            case ELimitSystemType.ELST_FRIEND_SYS://好友
                NewFriendSystem friendSys = EldaRaCore.GetIntance().GetSubSys<NewFriendSystem>(ESubSys.NewFriendSys);
                showRedTips = friendSys.CheckShowRedTips();
                break;
            case ELimitSystemType.ELST_PLAYER_SYS://系统总提示
                showRedTips = PlayerPredefine.CheckShowRedTips();
                break;
            case ELimitSystemType.ELST_FUWEN://符文红点
                showRedTips = FuWenSys.CheckFuwenRedPoint();
                break;
            case ELimitSystemType.ELST_CRYPT:
                showRedTips = MineSys.CheckShowRedTips();
                break;
            case ELimitSystemType.ELIMITSYSTEM_FAMILYQT_GLORIA:
            case ELimitSystemType.ELIMITSYSTEM_FAMILYQT_BRAVERY:
            case ELimitSystemType.ELIMITSYSTEM_FAMILYQT_JUSTICE:
                showRedTips = PVPNew.PVPSys.PVPHasOpen();
                break;
            case ELimitSystemType.ELST_RECRUIT_SYS://招募抽卡
                showRedTips = LotteryCardSys.CheckShowRedTips();
                break;
            case ELimitSystemType.ELST_ARENA://天命武神
                showRedTips = ArenaRankSys.CheckShowRedTips();
                break;
            case ELimitSystemType.ELST_CONQUEST://逐鹿沙场
                showRedTips = ConquerSys.CheckShowRedTips();
                break;
            case ELimitSystemType.ELST_EXPEDITION://远征副本
                showRedTips = ExpeditionSys.CheckShowRedTips();
                break;
            case ELimitSystemType.ELST_MIRROR://民间野史
                showRedTips = MysteryValleySys.CheckShowRedTips();
                break;
            case ELimitSystemType.ELST_ITEM_ACTIVE://活动日（物品）
                showRedTips = ActivitySceneSys.CheckShowRedTips(ActivitySceneType.ItemActivityScene);
                break;
            case ELimitSystemType.ELST_SLOT_SYS://摇摇 乐
                showRedTips = SlotsSys.ChekShowRedTips();
                break;
            case ELimitSystemType.ELST_RUNE_ACTIVE://活动日 （符文）
                showRedTips = ActivitySceneSys.CheckShowRedTips(ActivitySceneType.RuneActivityScene);
                break;
            case ELimitSystemType.ELST_TASK_SYS://任务
                showRedTips = DailyTaskSys.CheckShowRedTips();
                break;
            case ELimitSystemType.ELST_CARD://卡片
                showRedTips = CardsBagSys.CheckShowRedTips();
                break;
            case ELimitSystemType.ELST_BAG://背包
                showRedTips = BagSystem.CheckShowRedTips();
                break;
            case ELimitSystemType.ELST_DAILYQIANDAO://签到
                showRedTips = ScheduleDialog.CheckShowRedTips();
                break;
            case ELimitSystemType.ELST_SCENE_INSTANCE:
                // The scene instance entry always shows its dot.
                showRedTips = true;
                break;
            case ELimitSystemType.ELST_FAIRY:
                showRedTips = HeroLegendSys.ChekShowRedTips();
                break;
            case ELimitSystemType.ELST_FIELDMAP:
            case ELimitSystemType.ELST_ELITEFIGHT:
                showRedTips = FightFieldMapSys.hadRedPoint();
                break;
            case ELimitSystemType.ELST_SYS_GENERAL:
                showRedTips = GeneralSys.ChekShowRedTips();
                break;
            case ELimitSystemType.ELST_MONTH_CARD:
                showRedTips = ChargeSys.ChekShowRedTips();
                break;
            case ELimitSystemType.ELST_SHOP:
                showRedTips = ShopSys.CheckRedTips();
                break;
            case ELimitSystemType.ELST_FARM:
                showRedTips = FarmSys.CheckRedTips();
                break;
            case ELimitSystemType.ELIMITSYSTEM_RANK:
            case ELimitSystemType.ELST_PLAYER_TITLE:
            case ELimitSystemType.ELST_PLAYER_WINGS:
            case ELimitSystemType.ELIMITSYSTEM_CARD_INFO:
            case ELimitSystemType.ELST_SHOP_MYSTERY_VIP:
            case ELimitSystemType.ELST_SHOP_MYSTERY_UNION:
            case ELimitSystemType.ELST_PLAYER_INFO:
                break;
            case ELimitSystemType.ELST_SWEARING_PK:
                // Swearing PK and travel check openness, without special rules, before asking
                // their system.
                if (PubMethod.CheckSysOpen(ELimitSystemType.ELST_SWEARING_PK,false))
                {
                    showRedTips = SwearingPkSys.GetInstance().IsRed();
                }
                else
                {
                    showRedTips = false;
                }
                break;
            case ELimitSystemType.ELST_TRAVEL_IN_CHINA:
                if (PubMethod.CheckSysOpen(ELimitSystemType.ELST_TRAVEL_IN_CHINA, false))
                {
                    showRedTips = TravelInChinaSys.GetInstance().IsRed();
                }
                else
                {
                    showRedTips = false;
                }
                break;
            case ELimitSystemType.ELST_SPECIAL_SHOP_2:
                showRedTips = LotteryBoxSys.CheckShowRedTips();
                break;
            case ELimitSystemType.ELST_PET_SYS:
                showRedTips = PetSys.CheckShowRedTips();
                break;
        }

        return showRedTips;
    }

    #region Sound
    /// <summary>
    /// Audio plays through the event manager, not directly.
    /// </summary>
    public static void PlaySound(AudioType audio)
    {
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(audio));
    }

    /// <summary>
    /// One off-event carries every listed type.
    /// </summary>
    public static void CloseSound(params AudioType[] audioCloseList)
    {
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOffEvent(audioCloseList));
    }

    /// <summary>
    /// Plays an audio asset by its path.
    /// </summary>
    public static void PlaySound(string audioPath)
    {
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnByPathEvent(audioPath));
    }

    #endregion

    /// <summary>
    /// Dungeon info for the client's current dungeon_id_.
    /// </summary>
    public static Dungeon_Info GetDungeonInfo()
    {
        return GameClient.getDungeonInfo(GameClient.game_client_.dungeon_id_);
    }

    /// <summary>
    /// Exact, case-sensitive name match over the friend list.
    /// </summary>
    public static bool IsFriend(string name)
    {
        bool friend = false;
        var fList = GameClient.game_client_.friend_sys_.friends_;
        for (int i = 0; i < fList.Count; ++i)
        {
            if (fList[i].name_ == name)
            {
                friend = true;
                break;
            }
        }
        return friend;
    }

    /// <summary>
    /// The RET_Money reward type is passed so the cost type alone picks the currency.
    /// </summary>
    public static long GetHadMoneyByType(ECostType type)
    {
        return (long)GetCountByType(ERewardType.RET_Money, type);
    }

    /// <summary>
    /// 检查金钱够不够，不够弹窗
    /// </summary>
    /// <param name="costType"></param>
    /// <param name="costValue"></param>
    /// <returns></returns>
    public static bool CheckCanCost(ECostType costType, double costValue)
    {
        // Only Diamond and Gold are handled. A shortfall opens the lack window with a jump option,
        // and other cost types log and return false. Without a player it returns false and shows
        // no window.
        bool result = false;
        SUserPlayer player = EldaRaCore.GetIntance().player_;
        if (player != null)
        {
            switch (costType)
            {
                case ECostType.Diamond:
                    result = player.money_ >= costValue;
                    if (!result)
                    {
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                    }
                    break;
                case ECostType.Gold:
                    result = player.coin_ >= costValue;
                    if (!result)
                    {
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack, string.Empty, "取 消", "前 往");
                    }
                    break;
                default:
                    EldaRaCore.LogError("CheckCanCost需要增加处理类型costType:" + costType);
                    break;
            }
        }
        return result;
    }

    /// <summary>
    /// 检测卡片是否已经激活过
    /// </summary>
    /// <param name="cardId"></param>
    /// <returns></returns>
    public static bool CheckCardActived(int cardId)
    {
        // A card in the bag with zero stars counts as not activated.
        GameCard card = EldaRaCore.GetIntance().card_bag_.getGameCard(cardId);
        return (card != null) && card.game_card_.card_star_level_ > 0;
    }

    /// <summary>
    /// 屏蔽动画播放的时间缩放比率, 播放通用的Button方法
    /// </summary>
    /// <param name="go"></param>
    public static void IgnoreTimeScale(GameObject go)
    {
        // Sets each Animation's default clip and each particle system to 1 / Time.timeScale, so
        // they play at normal speed under a scaled clock; at timeScale 0.5 the speed becomes 2.
        // Every Animation in the tree needs a clip.
        if (go != null)
        {
            var anims = go.GetComponentsInChildren<Animation>();
            for (int i = 0; i < anims.Length; ++i)
            {
                var ani_name = anims[i].clip.name;
                var ani = anims[i];
                ani[ani_name].speed = 1 / Time.timeScale;
            }

            var pars = go.GetComponentsInChildren<ParticleSystem>();
            for(int i = 0;i<pars.Length;++i)
            {
                pars[i].playbackSpeed = 1/Time.timeScale;
            }
        }
    }

    /// <summary>
    /// Returns false, after a flash message, only when the family system is open and the player has
    /// no family. When the system is not open it returns true.
    /// </summary>
    public static bool CheckFamilyEnter()
    {
        bool ret = true;
        if (PubMethod.CheckSysOpen(ELimitSystemType.ELST_FAMILY, true))
        {
            if (GameClient.game_client_.family_player_ == null || GameClient.game_client_.family_player_.family_id_ == 0)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("您还没有军团，快去加入一个吧");
                ret = false;
            }
        }
        return ret;
    }

    //检查改名卡是否充足
    public static bool CanRenameWithRenameCard()
    {
        // The rename item id and its cost both come from global vars; the bag count must reach the
        // cost.
        var hadRenameCardNum = GameClient.game_client_.item_bag_.getItemCount((ushort)ClientImport.getGlobalVar("GV_PlayerReName_ItemID"));
        var useRenameCardNum = (int)ClientImport.getGlobalVar("GV_PlayerReName_ItemCost");
        return hadRenameCardNum >= useRenameCardNum;
    }

    /// <summary>
    /// Only substitute entries with substitude_type_ 2 count, and the player needs at least
    /// substitude_num_ of that item.
    /// </summary>
    public static bool CanRefreshWithShopScroll(int type)
    {
        SShopRefreshSubstitudeItem dataItem = GameClient.game_client_.getShopRefreshSubstitudeItem(type);
        if (dataItem != null && dataItem.substitude_type_ == 2)
        {
            var hadRefreshScrollNum = GameClient.game_client_.item_bag_.getItemCount((ushort)dataItem.substitude_id_);
            return hadRefreshScrollNum >= dataItem.substitude_num_;
        }
        return false;
    }

    /// <summary>
    /// Projects a world point through the game camera to screen space, then back out through the UI
    /// camera, and flattens z to 0. If either camera is missing the result is the zero vector.
    /// </summary>
    public static Vector3 WorldPosToScreenPos(Camera gameCamera, Camera uiCamera, Vector3 position)
    {
        Vector3 pos = Vector3.zero;
        if (gameCamera != null && uiCamera != null)
        {
            position = gameCamera.WorldToScreenPoint(position);
            pos = uiCamera.ScreenToWorldPoint(position);
            pos.z = 0f;
        }
        return pos;
    }

    /// <summary>
    /// 以Boss名称为主显示VS界面
    /// </summary>
    /// <returns></returns>
    public static PlayerVSDialogData GetVSDialogData(Locate_PlayerInfo_Pack playerInfo)
    {
        // Copies a remote player's pack into VS data and builds a PlayerFashion from its fashion
        // fields. A null pack gives empty data.
        PlayerVSDialogData vsData = new PlayerVSDialogData();
        if (playerInfo != null)
        {
            vsData.proId = (EPlayerProfession)playerInfo.prof_;
            vsData.resName = PubMethod.GetPlayerResByProfession(vsData.proId);
            vsData.name = playerInfo.name_;
            vsData.level = playerInfo.lev_ + "级";
            vsData.wingId = playerInfo.wingId_;
			vsData.showFashion = playerInfo.show_appearace_;
			vsData.fashion = new PlayerFashion();
			vsData.fashion.guid_ = playerInfo.fashioId_;
			vsData.fashion.hair_plant_id_ = playerInfo.hair_plant_id_;
			vsData.fashion.custom_hair_color_ = playerInfo.custom_hair_color_;
			vsData.fashion.body_plant_id_ = playerInfo.body_plant_id_;
			vsData.fashion.custom_body_color_ = playerInfo.custom_body_color_;
			vsData.vipLevel = playerInfo.vip_;
			vsData.artifactLv = playerInfo.weapon_level_;
            vsData.family_name_ = playerInfo.family_name_;
        }
        return vsData;
    }

    public static void ShowVSDialog(PlayerVSDialogData right, System.Action overCall)
    {
        // Builds the left side from the local player and shows it against right. Requires a
        // logged-in player.
        PlayerVSDialogData vsData = new PlayerVSDialogData();
        vsData.proId = (EPlayerProfession)GameClient.game_client_.player_.player_pro_id_;
        vsData.resName = PubMethod.GetPlayerResByProfession(vsData.proId);
        vsData.name = GameClient.game_client_.player_.playerName_;
        vsData.level = GameClient.game_client_.player_.player_level_ + "级";
        vsData.wingId = PubMethod.GetLocalPlayerWingId();
        vsData.fashion = PubMethod.GetLocalPlayerFashionData();
        vsData.showFashion = EldaRaCore.GetIntance().player_.show_appearace_;
        vsData.vipLevel = EldaRaCore.GetIntance().player_.player_vip_level_;
		vsData.artifactLv = ArtifactSys.GetMyArtifactLv();
        PublicDialogSys.GetInstance().ShowVSDialog(vsData, right, overCall);
    }

    public static void ShowPvpVSDialog(System.Action overCall)
    {
        // The current PVP target becomes the right side.
        ShowVSDialog(PubMethod.GetVSDialogData(EldaRaCore.GetIntance().getPvpTargetData()), overCall);
    }

    public static void SetCardStarParticle(GameObject model, int star)
    {
		// Tiers of five stars: star 7 gives index 1, which enables FX_Weapon_Star_Blue_0 to _2 and
		// disables the three objects of every other tier. Integer division truncates toward zero,
		// so star 0 also gives index 0. Stars above 25 give index 5 or more and disable all tiers.
		int index = (star - 1) / 5;
		for (int _starColorIndex = 0, _starColorCount = m_cardStarParticle.Count; _starColorIndex < _starColorCount; _starColorIndex++)
		{
			bool _active = index == _starColorIndex;

			for (int _starNum = 0; _starNum < 3; ++_starNum)
			{
				GameObject _go = TGCommonFunc.GetGameObjectByName(model, m_cardStarParticle[_starColorIndex] + _starNum.ToString());
				if (_go != null)
				{
					_go.SetActive(_active);
				}
			}
		}
    }
    /// <summary>
    /// Star effect name prefixes in tier order; each prefix has children suffixed 0, 1 and 2.
    /// </summary>
    private static List<string> m_cardStarParticle = new List<string>{
        "FX_Weapon_Star_Green_",
        "FX_Weapon_Star_Blue_",
        "FX_Weapon_Star_Purple_",
        "FX_Weapon_Star_Orange_",
        "FX_Weapon_Star_Red_",
    };

    /// <summary>
    /// Returns false when the sprite or the table is missing, or when no icon was found.
    /// </summary>
    public static bool SetSpriteTexToRewardType(UISprite sprite, ERewardType rewardType, int itemID = 0)
    {
        if(sprite == null)
        {
            return false;
        }

		SpecialItemInfoDataMap info = TGLocalDataManager.GetLocalDataMap<SpecialItemInfoDataMap>();
        if (info == null)
            return false;
		bool isget = false;
		// Every row is scanned without a break, so the last row matching rewardType sets the
		// sprite.
		for (int i = 0; i < info.GetDataList().Count; i++)
		{
			SpecialItemInfo itemInfo = info.GetDataList()[i];
			if (itemInfo.RewardType == rewardType)
			{
				sprite.spriteName = itemInfo.Icon;
				isget = true;
			}
		}
		// Without a matching row, the item table's icon for itemID is used.
		if (!isget)
		{
			ItemData temp = GameClient.game_client_.getItemData((ushort)itemID);
			if (temp != null)
			{
				sprite.spriteName = temp.itemIcon_;
				isget = true;
			}
		}

        return isget;
    }

    /// <summary>
    /// 判断限时打折活动是否开启
    /// </summary>
    /// <returns>null则没有开启</returns>
    public static TimeLimitDiscountConfigData GetTimeLimtActiveDiscountConfigData(ETimeLimitDiscountType limitType)
    {
        // Returns the first active discount sub-config of the requested type, or null when the
        // discount activity is closed or no sub-id matches.
        TimeLimitDiscountConfigData data = null;

        bool isDiscountOpen = TimeLimitDiscountMgr.Instance().Opened(GameClient.ActivityType.TIME_LIMIT_DISCOUNT);

        if (isDiscountOpen)
        {
            List<int> subIds = TimeLimitDiscountMgr.Instance().m_timeLimitDiscountState.subIDs_;
            for (int i = 0, count = subIds.Count; i < count; ++i)
            {
                TimeLimitDiscountConfigData temp = TimeLimitDiscountDataMap.GetDataById(subIds[i]);
                if (temp != null && temp.type == limitType)
                {
                    data = temp;
                    break;
                }
            }
        }
        return data;
    }

    public static float GetTimeLimtActiveDiscount(ETimeLimitDiscountType limitType)
    {
        // The discount applies only while the player's recorded use count for the type is below
        // data.times. With times 3, counts 0 to 2 get data.discount and 3 gets 1; a type with no
        // recorded count also gets 1.
        float discount = 1;
        TimeLimitDiscountConfigData data = GetTimeLimtActiveDiscountConfigData(limitType);
        if (data != null)
        {
            STimeLimitDiscountData tmpData = EldaRaCore.GetIntance().GetDataMgr().m_timeLimitDiscountData;
            if (tmpData.data != null && tmpData.data.ContainsKey((int)limitType) && tmpData.data[(int)limitType] < data.times)
            {
                discount = data.discount;
            }
        }

        return discount;
    }

    /// <summary>
    /// 获取一定范围内随机数字
    /// </summary>
    /// <param name="num_count">取num_count个数字</param>
    /// <param name="min">最小数</param>
    /// <param name="max">最大数</param>
    /// <returns>随机列表,如果与取的最大个数非法则会返回空</returns>
    public static List<int> GetCertainNumFromRange(int num_count, int min, int max)
    {
        // Needs at least num_count values in [min, max]. Asking for 3 from 1..3 returns a
        // permutation, while 4 from 1..3 returns null.
        if (max - min < num_count - 1)
        {
            return null;
        }

        List<int> _num_list = new List<int>();

        int safe_index = 0;
        // Draws repeat until num_count distinct values exist, so asking for nearly the whole range
        // takes more draws.
        while (_num_list.Count < num_count)
        {
            // Random.Range with ints excludes its upper bound, so max + 1 makes max reachable.
            int next = UnityEngine.Random.Range(min, max + 1);

            if (!_num_list.Contains(next))
            {
                _num_list.Add(next);
            }
            safe_index++;

        }

        return _num_list;
    } 
    
    /// <summary>
    /// 数字(1-10)转换成中文
    /// </summary>
    /// <returns></returns>
    public static string ConvertNumToChinese(int num)
    {
        // 0 to 10 map to Chinese numerals; any other value returns null.
        string result = null;
        string[] nums = new string[] {"零", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十"};
        
        for (int i = 0; i < nums.Length; i++)
        {
            if (i == num)
            {
                result = nums[i].ToString();
            }
        }
        return result;
    }

    /// <summary>
    /// A/B
    /// </summary>
    /// <returns></returns>
    public static string ASlashB(int a, int b)
    {
        // a 3 and b 5 give 3/5.
        return a + "/" + b;
    }

    /// <summary>
    /// 定位子节点的位置 (对于每个子节点统一）只能处理childe 局部坐标系一样的状态
	/// 问题： 可能这个操作在parent 有scale时 不起作用
	/// 对于有缩放的子节点也要先-1.
    /// </summary>
    /// <param name="_child"></param>
    /// <param name="_parent"></param>
    public static void DefineChildPosition(GameObject _child, GameObject _parent)
    {
        if (_child == null || _parent == null)
        {
            return;
        }

        // After reparenting, local position, rotation and scale are reset.
        var _childTran = _child.transform;

        _childTran.parent = _parent.transform;
        _childTran.localPosition = Vector3.zero;
        _childTran.localRotation = Quaternion.identity;
        _childTran.localScale = Vector3.one;
        // Only the child object takes the parent's layer, not its descendants.
        _child.layer = _parent.layer;
    }


	public static int GetBattleFightValue()
	{
		// Sums unit power for the top six cards reported by LazyUpChecker.
		int totalZhanli = 0;
		
		List<GameCard> _cardList = LazyUpChecker.GetTopCard(6, true);
		for(int i = 0; i < _cardList.Count; ++i)
		{
			totalZhanli += GameClient.game_client_.getUnitZhanLi(_cardList[i].card_data_.card_sid_);
		}
		return totalZhanli;
	}

	public static void SetCommonSysActive(bool active)
	{
        //这个变化需要放到事件的通知。
        CommonEventData tmp= new CommonEventData();
        // ShowTopUI is sent as a common event, with active as its only parameter.
        tmp.m_evtType = CommonEventType.ShowTopUI;
        tmp.m_evtParaList = new List<object>();
        tmp.m_evtParaList.Add(active);
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.CommonEvent;
        evt.Para = tmp;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    public static int GetStringUtf8Len(string str)
    {
        // Counts each char as 1 when Encoding.Default encodes it in one byte and 2 otherwise.
        // ASCII "ab" gives 2, and any multi-byte character adds 2.
        int len = 0;

        for (int i = 0; i < str.Length; i++)
        {
            var bytes = System.Text.Encoding.Default.GetBytes(str.Substring(i, 1));
            if (bytes.Length > 1)
            {
                len += 2;
            }
            else
            {
                len++;
            }
        }

        return len;
    }

	/// <summary>
	/// Valid when the client's word filter returns 0; the filtered string written back through ref
	/// is discarded.
	/// </summary>
	public static bool Checkname(string name)
	{		
		if (GameClient.game_client_.stringFilter(ref name) != 0)
		{
			return false;
		}
		return true;
	}

    /// <summary>
    /// 创建微信群所需要传的id
    /// 服务器标志+军团id+军团创建时间
    /// </summary>
    /// <returns></returns>
    public static string GetWxGroupId()
    {
        // Concatenates the server id, the family id and the family creation time as
        // yyyyMMddHHmmss, with no separators. Creation seconds count from GameClient.date_1970_.
        // Without family data, or on any exception, returns empty.
        try
        {
            var t = GameClient.game_client_.family_data_;
            if (t != null)
            {
                var time = GameClient.date_1970_ + TimeSpan.FromSeconds(t.create_time_);
                return EldaRaCore.GetIntance().GetDataMgr().cur_gate_.server_id_.ToString() + t.family_id_.ToString() + time.ToString("yyyyMMddHHmmss");
            }
        }
        catch (Exception ex)
        {
            EldaRaCore.LogError(ex.ToString());
            
        }
        return string.Empty;
    }

    public static void CreateWxGroup(string groupId)
    {
    }

    public static void CreateQQGroup()
    {
    }

    /// <summary>
    /// Hex digest of the text's Encoding.Default bytes: 32 lowercase hex digits.
    /// </summary>
    public static string MD5Encrypt(string strText)
    {
        MD5 md5 = new MD5CryptoServiceProvider();
        var bs = md5.ComputeHash(Encoding.Default.GetBytes(strText));

        StringBuilder sb = new StringBuilder();
        foreach (byte b in bs)
        {
            sb.Append(b.ToString("x2"));//x2表明为16进制  大写为X2
        }
        return sb.ToString();
    }

    public static void JoinWxGroup(string groupId)
    {
    }

    public static void JoinQQGroup(string qqGroupKey)
    {
    }

    public static void UnBindQQGroup(string openID)
    {
    }

    public static void SendMsgToWxGroup(string groupId)
    {
    }

    /// <summary>
    /// Item type for a static id, or EITEM_MAX when the item is unknown.
    /// </summary>
    public static byte GetEItemTypeBySId(int sId)
    {
        ItemData data = GameClient.game_client_.getItemData((ushort)sId);
        if (data != null)
        {
            return data.sitem_data_.item_type_;
        }

        return (byte)EItemType.EITEM_MAX;
    }

    /// <summary>
    /// param1 of an OpenBulletin item, or -1 for any other effect or an unknown item.
    /// </summary>
    public static int GetDropIdBySID(int sId)
    {
        ItemData data = GameClient.game_client_.getItemData((ushort)sId);
        if (data != null && data.sitem_data_.item_effect_ == (byte)EMysteryEffect.OpenBulletin)
        {
            return data.sitem_data_.item_effect_param1_;
        }
        return -1;
    }

    /// <summary>
    /// Merges mergeList into resultList by reward id and type, adding counts. resultList [item 5
    /// ×2] merged with [item 5 ×3, card 5 ×1] gives [item 5 ×5, card 5 ×1]. If either list is null
    /// nothing happens.
    /// </summary>
    public static void MergePlayerReward(List<PlayerReward> mergeList, List<PlayerReward> resultList)
    {
        if(mergeList != null && resultList != null)
        {
            bool isOhave = false;
			
            for (int i = 0; i < mergeList.Count; ++i)
            {
                isOhave = false;
                for (int j = 0; j < resultList.Count; ++j)
                {
                    if (resultList[j].reward_id_ == mergeList[i].reward_id_ && resultList[j].reward_type_ == mergeList[i].reward_type_)
                    {
                        isOhave = true;
                        resultList[j].reward_count_ += mergeList[i].reward_count_;
                        break;
                    }
                }
                if(!isOhave)
                {
                    // New entries are added by reference, so later merges into that entry also
                    // change the object that mergeList holds.
                    resultList.Add(mergeList[i]);
                }
            }
        }
    }

    /// <summary>
    /// Same checks as ChangeSysCheckOpen in the same order, but it never jumps; the limit type
    /// comes from GetELimitSystemType.
    /// </summary>
    public static string CheckSysIsOpen(ChangeSysPara para)
    {
        var limitType = GetELimitSystemType(para);
        var openInfo = NewSysOpenDialog.GetInstance().CheckOpen(limitType);

        var warningStr = CheckSpecialOpen(limitType, openInfo);
        if (!string.IsNullOrEmpty(warningStr))
        {
            return warningStr;
        }

        if (openInfo != null)
        {
            string str = GetUnOpenWarningString(openInfo);
            return str;
        }

        if (!string.IsNullOrEmpty(IsServerCloseSys(limitType)))
        {
            return  IsServerCloseSys(limitType);
        }
        
        return string.Empty;
    }

    /// <summary>
    /// Jumps without any open checks. Non-dialog systems send ChangeSys with specialPara or the
    /// mapped parameter; dialog systems do nothing here.
    /// </summary>
    public static void ChangeSys(ChangeSysPara para, ChangeSysPara specialPara = null, System.Action BeforeChangeCall = null)
    {
        var limitType = GetELimitSystemType(para);
        var openInfo = NewSysOpenDialog.GetInstance().CheckOpen(limitType);

        if (!IsDialogType(limitType))
        {
            var sysPara = specialPara;
            if (sysPara == null)
            {
                sysPara = GetChangeSysPara(limitType);
            }

            if (sysPara != null)
            {
                GameEvent evt = new GameEvent();
                evt.EvtType = EventMainType.ChangeSys;
                evt.Para = sysPara;
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
            }
            else
            {
                EldaRaCore.LogError("Debug : 要跳转的系统在 PubMethod方法 GetChangeSysPara 中没有找到,limitType " + limitType);
            }
        }
    }

    /// <summary>
    /// Quality for a reward from its own table: items, card fragments (through the card's fragment
    /// item), wings, fashions and pets. Anything else, or a missing row, gives 1.
    /// </summary>
    public static byte GetQualitylevelByPlayerReward(PlayerReward data)
    {
        if (data.reward_type_ == 4) //道具
        {
            ItemData propItem = GameClient.game_client_.getItemData((ushort)data.reward_id_);
            if (propItem != null)
            {
                return propItem.sitem_data_.quality_level_;
            }
        }
        else if (data.reward_type_ == 13)//卡牌碎片
        {
            SCardData cardData = GameClient.game_client_.getCardData(data.reward_id_);

            if (cardData != null)
            {
                ItemData fractionItem = GameClient.game_client_.getItemData(cardData.fragment_id_);
                if (fractionItem != null)
                {
                    return fractionItem.sitem_data_.quality_level_;
                }
            }
        }
        else if (data.reward_type_ == (byte)ERewardType.RET_wing)//翅膀
        {
            SWingsData wingsData = EldaRaCore.GetIntance().getWingsData(data.reward_id_);
            if (wingsData != null)
            {
                return wingsData.quality_;
            }
        }
        else if (data.reward_type_ == (byte)ERewardType.RET_fashion)//时装
        {
            SFashionData fashionData = EldaRaCore.GetIntance().getFashionData(data.reward_id_);
            if (fashionData != null)
            {
                return fashionData.quality_;
            }
        }
        else if (data.reward_type_ == (byte)ERewardType.ERT_PET)//宠物
        {
            SPetData petData = GameClient.getPetData(data.reward_id_);
            if (petData != null)
            {
                return (byte)(petData.quality_);
            }
        }
        return 1;
    }

	/// <summary>
	/// 获取玩家大厅使用的平台图标名
	/// </summary>
	/// <returns></returns>
    public static string GetPlayerLobbyIconName()
    {
        // With loginform 1: weixin_2 when lobbyform is 1, otherwise weixin_2_1 when lobbytrace is
        // non-zero. Any other loginform: QQ_1 when lobbyform is 2, otherwise QQ_1_1 when
        // lobbytrace is non-zero. The lobbyform check wins over lobbytrace, and when neither holds
        // the name is empty.
        string iconName = string.Empty;

        if (GameClient.game_client_.player_.loginform == 1)
        {
			if(GameClient.game_client_.player_.lobbyform == 1)
			{
				iconName = "weixin_2";
			}
			else if(GameClient.game_client_.player_.lobbytrace != 0)
			{
				iconName = "weixin_2_1";
			}
			else
			{
				iconName = string.Empty;
			}
		}
		else if(GameClient.game_client_.player_.lobbyform == 2)
		{
			iconName = "QQ_1";
		}
		else if(GameClient.game_client_.player_.lobbytrace != 0)
		{
			iconName = "QQ_1_1";
		}
		else
		{
			iconName = string.Empty;
		}


        return iconName;
    }

    /// <summary>
    /// Only for loginform 2. Bit 4 of qqvipflag gives QQ_3 and takes precedence over bit 1, which
    /// gives QQ_2. A flag of 5 gives QQ_3, 1 gives QQ_2 and 2 gives empty.
    /// </summary>
    public static string GetPlayerQQVipFlagIconName()
    {
        string iconName = string.Empty;
        if (GameClient.game_client_ != null && GameClient.game_client_.player_ != null)
        {
			if(GameClient.game_client_.player_.loginform == 2)
			{
				if((4 & GameClient.game_client_.player_.qqvipflag) == 4)
				{
					iconName = "QQ_3";
				}
				else if ((1 & GameClient.game_client_.player_.qqvipflag) == 1)
				{
					iconName = "QQ_2";
				}
				else
				{
					iconName = string.Empty;
				}
			}
        }
        return iconName;
    }

    public static void ShowAppRateMsgBox(string title,string content,string button1,string button2,string url)
    {
    }

    public static void ShowAppRateMsgBox()
    {
        // The rating dialog shows only while plat_comment_info.is_show is set.
        if (GameClient.game_client_.plat_comment_info != null && GameClient.game_client_.plat_comment_info.is_show)
        {
            PublicDialogSys.GetInstance().ShowAppRateDialog((int starLevel) => {
                // The star threshold is AppRateDataMap.jumpStarCnt, or 4 when that table is
                // missing.
                int maxStarLevel = null == TGLocalDataManager.getInstance().GetDataMap<AppRateDataMap>() ? 4 : TGLocalDataManager.getInstance().GetDataMap<AppRateDataMap>().jumpStarCnt;
                if (starLevel >= maxStarLevel)
                {
                    SPlatformComentInfo info = GameClient.game_client_.plat_comment_info;
                    ShowAppRateMsgBox(info.title_content, info.text_content,info.refuse_button,info.accept_button, info.addr_comment);
                    // A rating at or above the threshold passes the configured texts on and clears
                    // is_show, so the prompt stops. A lower rating only shows a thank-you flash
                    // and keeps is_show.
                    GameClient.game_client_.plat_comment_info.is_show = false;
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("谢谢您的反馈，我们会更加努力改善游戏！");
                }
            },null);
        }
    }

    public static void ShowPlayerLevelUp(FromServerData serverData,System.Action<bool> onToLobby)
    {
        // m_paraList holds the previous level, the new level and the added power, in that order,
        // each cast to int.
        int preLv = (int)serverData.m_paraList[0];
        int curLv = (int)serverData.m_paraList[1];
        int addPower = (int)serverData.m_paraList[2];

        LeadLevelUpDialogData dialogData = new LeadLevelUpDialogData();
        dialogData.CurHeroMaxLevel = GameClient.game_client_.getPlayerExpData(curLv).card_level_max_;
        dialogData.CurLeadLevel = curLv;
        // Current power is the stored play_point_ plus the added amount; the previous value is the
        // stored amount alone.
        dialogData.CurPower = (int)GameClient.game_client_.player_.play_point_ + addPower;
        dialogData.CurHpMax = GameClient.game_client_.getPlayerExpData(curLv).play_point_max_;

        dialogData.PreHeroMaxLevel = GameClient.game_client_.getPlayerExpData(preLv).card_level_max_;
        dialogData.PreLeadLevel = preLv;
        dialogData.PrePower = (int)GameClient.game_client_.player_.play_point_;
        dialogData.PreHpMax = GameClient.game_client_.getPlayerExpData(preLv).play_point_max_;

        // After the dialog closes, NewSysOpenDialog checks which systems the level span opened,
        // and onToLobby is passed on to it.
        LeadLevelUpDialog.GetInstance().ShowLeadLevelUpDialog(dialogData, () =>
            {
                NewSysOpenDialog.GetInstance().CheckLevelNeedShow(dialogData.PreLeadLevel,dialogData.CurLeadLevel,onToLobby);
            });
    }

    /// <summary>
    /// 检查名字的非法字符
    /// </summary>
    /// <returns></returns>
    public static string CheckNameSpecialChar(string name)
    {
        // Code_Util.MatchName runs first and returns its own message. Then any bracket, newline or
        // carriage return rejects the name; brackets count because labels in this class read
        // square brackets as color tags.
        if(!Code_Util.MatchName(name))
        {
            return "暫不支持簡體中文输入法取名，請輸入繁體中文";
        }
        for (int i = 0; i < SpecialCharList.Count; ++i)
        {
            if (name.Contains(SpecialCharList[i]))
            {
                return "名称不合法";
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Substrings rejected in names by CheckNameSpecialChar.
    /// </summary>
    private static List<string> SpecialCharList = new List<string>
    {
        "[",
        "\n",
        "\r",
    };

    /// <summary>
    /// Festival resource value for key that is valid at the current server time, or empty.
    /// </summary>
    public static string GetFestivalResByKey(string key)
    {
        string resStr = string.Empty;
        FestivalResDataMap map = TGLocalDataManager.GetLocalDataMap<FestivalResDataMap>();
        if (map != null)
        {
            FestivalResData resData = map.GetFestivalResDataByKeyAndCurTime(key, GameClient.server_time);
            if (resData != null)
            {
                resStr = resData.value;
            }
        }
        return resStr;
    }

    /// <summary>
    /// The key's default festival value regardless of time, or empty.
    /// </summary>
    public static string GetDefaultFestivalResByKey(string key)
    {
        string resStr = string.Empty;
        FestivalResDataMap map = TGLocalDataManager.GetLocalDataMap<FestivalResDataMap>();
        if (map != null)
        {
            FestivalResData resData = map.GetDefaultFestivalResDataByKey(key);
            if (resData != null)
            {
                resStr = resData.value;
            }
        }
        return resStr;
    }

}
