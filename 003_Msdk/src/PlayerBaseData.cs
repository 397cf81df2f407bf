using System;
using System.Collections.Generic;
using static GameClient;

/// <summary>
/// The model that stands for each profession (the mystery valley dresses its scenes' enemies as
/// them): a player's profession wears its player prefab (PubMethod.m_playerInfoDic), another one
/// the model named after it; FingureMap gives the prefab the name stands for.
/// </summary>
public class PlayerBaseData
{
    static PlayerBaseData s_instance;

    public Dictionary<int, string> fashionResDic = new Dictionary<int, string>();

    public static PlayerBaseData GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = new PlayerBaseData();
        }
        return s_instance;
    }

    PlayerBaseData()
    {
        foreach (EPlayerProfession profession in Enum.GetValues(typeof(EPlayerProfession)))
        {
            PubMethod.PlayerProfessionInfo info;
            fashionResDic[(int)profession] = PubMethod.m_playerInfoDic.TryGetValue((int)profession, out info) ? info.PrefabName : Enum.GetName(typeof(EPlayerProfession), profession);
        }
    }
}
