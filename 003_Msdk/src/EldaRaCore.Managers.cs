using System.Collections;
using UnityEngine;

/// <summary>
/// EldaRaCore's part that holds the game's managers (resources, data, asset bundles, characters,
/// effects, audio, levels) and the calls that go through them.
/// </summary>
public partial class EldaRaCore
{
    GameResourceMgr m_resourceMgr;
    TGDataMgr m_dataMgr;
    AssetBundlePoolMgr m_assetBundlePoolMgr;
    CharacterFactory m_characterFactory;
    EffectMgr m_effectMgr;
    GameAudioMgr m_audioMgr;
    GameLevelMgr m_levelMgr;
    CoroutinesMono m_myCoroutineHost;

    /// <summary>
    /// The start class calls it once, right after creating the core. Config text loads run on a
    /// coroutine host of their own (StartMyCoroutine), which StopAllCoroutine leaves alone.
    /// </summary>
    public void CreateManagers()
    {
        m_resourceMgr = new GameResourceMgr();
        m_dataMgr = new TGDataMgr();
        m_assetBundlePoolMgr = new AssetBundlePoolMgr();
        m_characterFactory = new CharacterFactory(m_resourceMgr);
        m_effectMgr = new EffectMgr();
        m_audioMgr = new GameAudioMgr();
        m_levelMgr = new GameLevelMgr();
        GameObject hostGo = new GameObject("MyCoroutines");
        GameObject.DontDestroyOnLoad(hostGo);
        m_myCoroutineHost = hostGo.AddComponent<CoroutinesMono>();
    }

    public GameResourceMgr GetResourceMgr()
    {
        return m_resourceMgr;
    }

    public TGDataMgr GetDataMgr()
    {
        return m_dataMgr;
    }

    public AssetBundlePoolMgr GetAssetBundlePoolMgr()
    {
        return m_assetBundlePoolMgr;
    }

    public CharacterFactory GetCharacterFactory()
    {
        return m_characterFactory;
    }

    public EffectMgr GetEffectMgr()
    {
        return m_effectMgr;
    }

    public GameAudioMgr GetAudioMgr()
    {
        return m_audioMgr;
    }

    public GameLevelMgr GetLevelMgr()
    {
        return m_levelMgr;
    }

    public void StartMyCoroutine(IEnumerator routine)
    {
        m_myCoroutineHost.StartCoroutines(routine);
    }

    public static void SetConnectType(EClientMode mode, GateWayInfo gate, EGatePlatform platform, string openId)
    {
        s_instance.setClientMode(mode, gate.ip_str_, gate.port_, platform, openId);
    }

    /// <summary>
    /// Starts both config loads, the game's tables and the native core's; PreLoginSys's bar waits
    /// on the two. The resource paths the tables hold are read once they are all in.
    /// </summary>
    public void StartLoadConfig()
    {
        TGLocalDataManager.getInstance().StartLoadConfig(m_resourceMgr, m_resourceMgr.Initiate);
        startLoadConfig();
    }

    partial void StoreAddTimesData(AddTimesData atd)
    {
        m_dataMgr.SetAddTimesData(atd);
    }

    partial void StoreVarietyStoreData(VarietyStoreData atd)
    {
        m_dataMgr.SetVarietyStoreData(atd);
    }

    partial void StoreDailyDiscountStatus(int sys_on, long end_second, int day_index, int normal_buy_limit, int normal_buy_count, int vip_buy_limit, int vip_buy_count)
    {
        m_dataMgr.m_playerDailyDiscountStatus = new PlayerDailyDiscountStatus(sys_on, end_second, day_index, normal_buy_limit, normal_buy_count, vip_buy_limit, vip_buy_count);
    }
}
