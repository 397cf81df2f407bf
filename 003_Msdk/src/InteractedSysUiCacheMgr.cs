/*
 * A lazily created singleton that caches UI callback objects, grouped by subsystem id and then by
 * string key. AddCacheUi stores an object and GetCacheUi returns it, or null. HandleSysChange
 * checks the subsystem being entered against a fixed rule table built in the constructor. When the
 * entered subsystem has rules, every cached UI of each listed subsystem is destroyed and that
 * group is dropped.
 */
using System.Collections.Generic;
public class InteractedSysUiCacheMgr {
    /// <summary>
    /// 单例
    /// </summary>
    public static InteractedSysUiCacheMgr m_instance;
    /// <summary>
    /// 缓存从哪个系统缓存了 哪个系统的哪个UI
    /// </summary>
    Dictionary<int, Dictionary<string, IInteractedSysUiCallback>> m_uiCache;
    /// <summary>
    /// 当进入 哪个系统 销毁哪个系统设置的回调  比如 KEY-SubSys.HORGON_LIGHT  value-destroyUi
    /// </summary>
    Dictionary<int, List<ESubSys>> m_destroyUiSysDict;
    /// <summary>
    /// The constructor is private, so instances come only from GetInstance.
    /// </summary>
    private InteractedSysUiCacheMgr() {
        m_uiCache = new Dictionary<int, Dictionary<string, IInteractedSysUiCallback>>();
        m_destroyUiSysDict = new Dictionary<int, List<ESubSys>>();
        //进入贯世之光系统的时候销毁活体的chatVoice、chatBubble和点击奖励的UI
        m_destroyUiSysDict.Add((int)ESubSys.HORGON_LIGHT, new List<ESubSys>() { ESubSys.CHAT_VOICE, ESubSys.CHAT_BUBBLE, ESubSys.GIRT_CLICK_PRIZE });
        //进入传送间系统的时候销毁贯世之光系统缓存的UI
        m_destroyUiSysDict.Add((int)ESubSys.TELEPORTATION, new List<ESubSys>() { ESubSys.HORGON_LIGHT });
    }
    /// <summary>
    /// 单例方法
    /// </summary>
    /// <returns></returns>
    public static InteractedSysUiCacheMgr GetInstance() {
        // The first call creates the single instance; later calls return the same one.
        if (m_instance == null) {
            m_instance = new InteractedSysUiCacheMgr();
        }
        return m_instance;
    }
    /// <summary>
    /// 将从哪个系统缓存的哪个Ui入缓存
    /// </summary>
    /// <param name="subSys">呼起系统的编号</param>
    /// <param name="ui">访问ui的引用 </param>
    /// <param name="key">访问ui的引用的key</param>
    public void AddCacheUi(ESubSys subSys, IInteractedSysUiCallback ui, string key) {
        // The inner dictionary for a subsystem is created the first time a UI is added for it.
        if (!m_uiCache.ContainsKey((int)subSys)) {
            m_uiCache.Add((int)subSys, new Dictionary<string, IInteractedSysUiCallback>());
        }
        // Assigning through the indexer replaces an existing entry with the same key instead of
        // throwing. The replaced UI is not destroyed here.
        m_uiCache[(int)subSys][key] = ui;
    }
    /// <summary>
    /// 通过 键 获取 一个 从哪个系统缓存的哪个Ui
    /// </summary>
    public object GetCacheUi(ESubSys subSys, string key) {
        // Returns null when either the subsystem or the key is missing. Callers must cast the
        // result back to their UI type.
        object result = null;
        if (m_uiCache.ContainsKey((int)subSys)) {
            Dictionary<string, IInteractedSysUiCallback> di = m_uiCache[(int)subSys];
            if (di != null && di.ContainsKey(key)) {
                result = di[key];
            }
        }
        return result;
    }
    /// <summary>
    /// 处理系统切换时需要销毁的ui
    /// </summary>
    /// <param name="endSys">退出的系统</param>
    /// <param name="enterSys">进入的系统</param>
    public void HandleSysChange(ESubSys endSys, ESubSys enterSys) {
        var enumerator = m_destroyUiSysDict.GetEnumerator();
        // Every rule entry is compared with enterSys. Entering a subsystem that has no rule leaves
        // the cache untouched.
        while (enumerator.MoveNext()) {//遍历销毁队列
            if (enterSys == (ESubSys)enumerator.Current.Key) {//如果进入的系统是在销毁队列中的某个系统的话
                for (int i = 0; i < enumerator.Current.Value.Count; i++) {//取出销毁队列的某个系统设置的回调链
                    Dictionary<string, IInteractedSysUiCallback> ust;
                    // When nothing is cached for a listed subsystem, TryGetValue leaves ust null
                    // and that subsystem is skipped.
                    m_uiCache.TryGetValue((int)(enumerator.Current.Value[i]), out ust);
                    if (ust != null) {
                        var enumeratorInLoop = ust.GetEnumerator();
                        while (enumeratorInLoop.MoveNext()) {
                            // Destroy is called on every cached callback of that subsystem,
                            // whatever its key.
                            enumeratorInLoop.Current.Value.Destroy();
                        }
                        // The group is removed from m_uiCache, not from either collection being
                        // enumerated, so both loops stay valid. For example, entering
                        // TELEPORTATION destroys everything cached under HORGON_LIGHT, and a later
                        // GetCacheUi for it returns null.
                        m_uiCache.Remove((int)enumerator.Current.Value[i]);//销毁之后不要忘记移除 不然之前销的ui还能用
                    }
                }
            }
        }
    }
}
