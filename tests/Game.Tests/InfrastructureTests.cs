/*
 * Exercises the program's support layers end to end: LZMA compression of a file, building,
 * expanding and patching packages, a Lua chunk driven by the engine loop, JSON mapping of server
 * history, per-account saves, activity config downloads and their version file, the bundle index,
 * CSV tables reloaded from server folders, player preferences, native log forwarding, timed
 * resource release, the start's update download, and hero voices. Most tests reset shared static
 * state first (the engine loop, singletons cleared through reflection, static paths) and restore
 * or delete what they changed in finally blocks, so each test sees a fresh start and later tests
 * see no leftovers.
 */
using System.IO;
using System.Linq;
using Xunit;

// The infrastructure the screens rest on: compression, packages and patches, scripts, JSON, tables,
// local saves.
public class InfrastructureTests
{
    static string TempDir(string name)
    {
        // A GUID formatted with "N" is 32 hex digits with no hyphens, so every call gets a fresh
        // folder and runs never share files.
        string dir = Path.Combine(Path.GetTempPath(), "infra-" + name + "-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    // What the program logged (the console, errors included) while run ran.
    static string Logged(System.Action run)
    {
        var log = new StringWriter();
        // Both writers are kept so the finally block can put them back; errors go into the same
        // log so a test can check that no exception text appeared.
        TextWriter console = System.Console.Out, errors = System.Console.Error;
        System.Console.SetOut(log);
        System.Console.SetError(log);
        try
        {
            run();
        }
        finally
        {
            // Restoring in finally keeps the console redirected to nothing after run throws, which
            // would otherwise swallow the output of every later test.
            System.Console.SetOut(console);
            System.Console.SetError(errors);
        }
        return log.ToString();
    }

    [Fact]
    public void FileLzmaCompressedAndDecompressedGivesTheSameBytes()
    {
        string dir = TempDir("lzma");
        // Mixed bytes: multiples of 7 give i*31 truncated to a byte, others i mod 13. For example
        // i=14 gives (byte)434 = 178 and i=5 gives 5.
        byte[] data = Enumerable.Range(0, 20000).Select(i => (byte)(i % 7 == 0 ? i * 31 : i % 13)).ToArray();
        File.WriteAllBytes(Path.Combine(dir, "cfg.bytes"), data);

        SevenZip.SevenZipHelper.SevenZipCompressFile(Path.Combine(dir, "cfg.bytes"), Path.Combine(dir, "cfg.bytes.7z"), true);
        // Both arguments name the archive; the assertions below check only that the source file
        // holds the original bytes and that the archive no longer exists.
        SevenZip.SevenZipHelper.SevenZipUnCompressFile(Path.Combine(dir, "cfg.bytes.7z"), Path.Combine(dir, "cfg.bytes.7z"), true);

        Assert.True(new FileInfo(Path.Combine(dir, "cfg.bytes")).Length > 0);
        Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "cfg.bytes")));
        Assert.False(File.Exists(Path.Combine(dir, "cfg.bytes.7z")));
    }

    [Fact]
    public void PackageMadeExpandedAndPatched()
    {
        string dir = TempDir("pack");
        string v1 = Path.Combine(dir, "v1"), v2 = Path.Combine(dir, "v2"), game = Path.Combine(dir, "game");
        Directory.CreateDirectory(Path.Combine(v1, "ui"));
        File.WriteAllText(Path.Combine(v1, "ui", "a.txt"), "one");
        File.WriteAllText(Path.Combine(v1, "gone.txt"), "old");
        Directory.CreateDirectory(Path.Combine(v2, "ui"));
        File.WriteAllText(Path.Combine(v2, "ui", "a.txt"), "two");
        File.WriteAllText(Path.Combine(v2, "ui", "b.txt"), "new");
        string package = Path.Combine(dir, "v1.pkg"), patch = Path.Combine(dir, "v2.patch");

        Assert.Equal(0, importer.CreatePackage(new[] { "ui", "gone.txt" }, package, v1));
        var seen = new System.Collections.Generic.List<string>();
        // The progress callback receives a file name with its index and total; expanding the two
        // files makes two calls.
        Assert.Equal(0, importer.ExpandPackage(package, game, (name, cur, total) => seen.Add(name + " " + cur + "/" + total)));
        Assert.Equal("one", File.ReadAllText(Path.Combine(game, "ui", "a.txt")));
        Assert.Equal(2, seen.Count);

        // The patch is the difference between v1 and v2 over the same names: a.txt changed, b.txt
        // added, gone.txt removed. The empty last argument is passed as it stands.
        Assert.Equal(0, importer.CreatePatchFromDiffDir(v1, v2, new[] { "ui", "gone.txt" }, patch, ""));
        byte[] bytes = File.ReadAllBytes(patch);
        Assert.Equal(0, importer.ApplyPatchToFileFromBytes(bytes, bytes.Length, game));

        Assert.Equal("two", File.ReadAllText(Path.Combine(game, "ui", "a.txt")));
        Assert.Equal("new", File.ReadAllText(Path.Combine(game, "ui", "b.txt")));
        Assert.False(File.Exists(Path.Combine(game, "gone.txt")));
        // After a patch is applied the progress counter reads 100.
        Assert.Equal(100, importer.GetProgressing());
        // A package path that does not exist gives a nonzero result rather than an exception.
        Assert.NotEqual(0, importer.ExpandPackage(patch + ".missing", game));
    }

    [Fact]
    public void LuaChunkRunsAndCallsBackIntoTheGame()
    {
        // Resetting the loop clears objects and frame counts from earlier tests, so the frame
        // count the Lua chunk reports starts at zero.
        UnityEngine.EngineLoop.Reset();
        var activity = new UnityEngine.GameObject("Activity").AddComponent<ActivityTest.Activity>();
        // The chunk's getRegisterCommandList returns two names, and each is logged as "Register
        // Command:" plus the name. Update counts frames, and UluaFunc logs that count.
        activity.luaText = new UnityEngine.TextAsset(
            "import('UnityEngine', 'UnityEngine')\n" +
            "frames = 0\n" +
            "function getRegisterCommandList() return 'login', 'shop' end\n" +
            "function Update() frames = frames + 1 end\n" +
            "function UluaFunc() Debug.Log('lua after ' .. frames .. ' frames') end");
        string log = Logged(() =>
        {
            UnityEngine.EngineLoop.RunFrames(2);
            UnityEngine.Input.SetKey(UnityEngine.KeyCode.B, true);
            // B is held on the third frame, so UluaFunc runs after three Update calls and logs
            // "lua after 3 frames".
            UnityEngine.EngineLoop.RunFrames(1);
        });
        // Input state is static, so the key is released here, outside the captured run, to keep it
        // from staying held for code that runs afterwards.
        UnityEngine.Input.SetKey(UnityEngine.KeyCode.B, false);

        Assert.Contains("Register Command:login", log);
        Assert.Contains("Register Command:shop", log);
        Assert.Contains("lua after 3 frames", log);
        Assert.DoesNotContain("Exception", log);
    }

    [Fact]
    public void ServerHistoryJsonMapsToItsClassAndBack()
    {
        // The second entry has only an id and an account, so its name and port stay at their
        // defaults.
        string json = "{\"LastGateList\":[{\"OpenId\":\"liu\",\"server_name_\":\"Jade\",\"server_id_\":3,\"port_\":8700}," +
            "{\"OpenId\":\"guan\",\"server_id_\":4}]}";

        HistoryServerListData data = HistoryServerListData.ParseJson(json);
        // Lookup is by the OpenId field; exactly one entry matches the first account.
        GateWayInfo gate = Assert.Single(data.GetGateWayInfoList("liu"));
        Assert.Equal("Jade", gate.server_name_);
        Assert.Equal(8700, gate.port_);

        // Serializing through LitJson and parsing again must keep the entries, which shows the
        // field names map both ways.
        HistoryServerListData again = HistoryServerListData.ParseJson(LitJson.JsonMapper.ToJson(data));
        Assert.Equal(4, Assert.Single(again.GetGateWayInfoList("guan")).server_id_);
        // Malformed JSON yields an object with an empty list rather than an exception.
        Assert.Empty(HistoryServerListData.ParseJson("{not json").LastGateList);
    }

    static GameClient OfflineLogin(string account)
    {
        // Offline direct mode logs in without a server: the core's registered login callback is
        // turned into a delegate and called with the client's id and a result of 0.
        GameClient client = TestClient.Start();
        client.account_name_ = account;
        client.client_mode_ = GameClient.EClientMode.EClientMode_OfflineDirect;
        System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<ClientImport.ThandlePlayerLogin>(
            TestClient.CoreCallback("set_handlePlayerLogin"))(client.local_client_id_, 0);
        return client;
    }

    [Fact]
    public void AccountSaveWrittenAtLogoutIsReadAtTheNextLogin()
    {
        // The trailing slash is needed because the save path is built by plain concatenation of
        // the folder and the account file name.
        string dir = TempDir("save") + "/";
        string writeDir = ServerConfigLoader.m_writeDir;
        // m_writeDir is static, so it is put back in finally; otherwise later tests would save
        // into this temporary folder.
        ServerConfigLoader.m_writeDir = dir;
        GameClient next;
        try
        {
            GameClient first = OfflineLogin("liu");
            first.local_save_.createNode("music", "off");
            first.local_save_.createNode("blank", "");
            // Closing the client writes the account's save, which the next login for the same
            // account reads back.
            first.closeGameClient();

            next = OfflineLogin("liu");
        }
        finally
        {
            ServerConfigLoader.m_writeDir = writeDir;
        }

        Assert.True(File.Exists(dir + "liu.xml"));
        Assert.Equal("off", next.local_save_.getNode("music"));
        // A node created with an empty value is not present after the reload.
        Assert.False(next.local_save_.nodes_.ContainsKey("blank"));
    }


    // A program started anew, with its own activity config manager: the manager of an earlier
    // test listens to an earlier core.
    static ActivityConfigUpdataManager ActivityConfigManagerOfANewStart(out EldaRaCore core)
    {
        // Order matters: the environment is set up, configs start loading, one update removes the
        // clients earlier tests closed, then a new core creates its client.
        UnityEngine.EngineLoop.Reset();
        GameClient.initGameClientEnv((text, level) => { }, "", "");
        GameClient.startLoadConfig();
        GameClient.gameClientUpdate(); // the clients earlier tests closed go
        core = new EldaRaCore(new UnityEngine.GameObject("Start").AddComponent<UIRoot>());
        core.initGameClient();
        // The private static _instance is cleared so GetInstance builds a manager bound to this
        // core instead of one left from an earlier test.
        typeof(ActivityConfigUpdataManager).GetField("_instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
        return ActivityConfigUpdataManager.GetInstance();
    }

    [Fact]
    public void ActivityConfigsTheServerPushesAreSavedAndReportedAtTheNextRequest()
    {
        ActivityConfigUpdataManager manager = ActivityConfigManagerOfANewStart(out EldaRaCore core);
        string folder = UnityEngine.Application.persistentDataPath + "/";
        // With no saved version file, the first request sends the command with an empty list,
        // hence the trailing space in the expected text.
        File.Delete(folder + "ActivityResourceVersion.xml"); // the list a previous session saved: none yet

        manager.requestAvtivityConfigVersion();
        UnityEngine.EngineLoop.RunFrames(3);
        GameClient.gameClientUpdate();
        Assert.Equal("sendActivityFileName ", Boot.Sent().LastOrDefault());

        // The native callback delivers a file named act_sign.xml with MD5 7; additional_finish
        // then ends the batch.
        System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<ClientImport.TReceieveConfigFileFormServer>(
            TestClient.CoreCallback("set_receieveConfigFileFormServer"))(core.local_client_id_, "act_sign.xml", 7, "<sign/>");
        core.ReceieveConfigFileFormServer(EActConfigUpdateType.additional_finish, "", 0, "");
        // A name climbing out with "../" must not produce a file outside the folder; the assertion
        // below checks exactly that.
        core.ReceieveConfigFileFormServer(EActConfigUpdateType.replace, "../outside.xml", 1, "<x/>");

        Assert.Equal("<sign/>", File.ReadAllText(folder + "act_sign.xml").Trim());
        Assert.False(File.Exists(folder + "../outside.xml"));
        manager.requestAvtivityConfigVersion();
        UnityEngine.EngineLoop.RunFrames(3);
        GameClient.gameClientUpdate();
        // Entries are reported as name and MD5 pairs joined by commas, here "act_sign.xml,7".
        Assert.Equal("sendActivityFileName act_sign.xml,7", Boot.Sent().LastOrDefault());
    }

    // A download an earlier session saved stays in the version file after a new batch, and one the
    // batch replaces keeps one entry, with its new MD5.
    [Theory]
    [InlineData("act_new.xml", "act_old.xml,3,act_new.xml,9")]
    [InlineData("act_old.xml", "act_old.xml,9")]
    public void ActivityConfigsOfAnEarlierSessionAreKeptOnceInTheVersionFileAfterANewBatch(string replaced, string reported)
    {
        ActivityConfigUpdataManager manager = ActivityConfigManagerOfANewStart(out EldaRaCore core);
        string folder = UnityEngine.Application.persistentDataPath + "/";
        // The earlier session's version file lists act_old.xml with MD5 3 before the manager reads
        // it.
        File.WriteAllText(folder + "ActivityResourceVersion.xml", "<Files><File fileLocalName=\"act_old.xml\" fileServerName=\"act_old.xml\" MD5=\"3\" /></Files>");
        manager.requestAvtivityConfigVersion();
        UnityEngine.EngineLoop.RunFrames(3);

        // Case one adds act_new.xml, so the report becomes "act_old.xml,3,act_new.xml,9"; case two
        // replaces act_old.xml, which keeps a single entry with MD5 9.
        core.ReceieveConfigFileFormServer(EActConfigUpdateType.replace, replaced, 9, "<new/>");
        core.ReceieveConfigFileFormServer(EActConfigUpdateType.additional_finish, "", 0, "");
        manager.requestAvtivityConfigVersion();
        UnityEngine.EngineLoop.RunFrames(3);
        GameClient.gameClientUpdate();
        // The version file is deleted so the next test starts without it.
        File.Delete(folder + "ActivityResourceVersion.xml");

        Assert.Equal("sendActivityFileName " + reported, Boot.Sent().LastOrDefault());
    }

    [Fact]
    public void BundleIndexReadAndAnAssetFoundInItsBundle()
    {
        var table = new BundleData.BundleDatatable();
        var asset = new BundleData.AssetData { assetPath = "Assets/RResources/UI/LoginPanel.prefab", bundleName = "ui/login", bundleType = BundleData.BundleType.UI };
        asset.baseDependencies.Add("common/font");
        table.assets.Add(asset);
        // The index is written to the streaming assets path before AssetIndexMgr is built, and
        // deleted in finally so later tests do not find it.
        string index = UnityEngine.Application.streamingAssetsPath + "/Bundle/Android/Update/bundleinfo.bytes";
        Directory.CreateDirectory(Path.GetDirectoryName(index));
        using (var file = File.Create(index))
        {
            new BundleData.ProtoSerializer().Serialize(file, table);
        }
        try
        {
            var assets = new AssetIndexMgr();

            // The lookup ignores letter case: a path in other casing still finds the bundle.
            Assert.Equal("ui/login", assets.GetBundleName("assets/rresources/ui/LOGINPANEL.prefab"));
            Assert.Equal(new[] { "common/font" }, assets.GetBaseDependencies("Assets/RResources/UI/LoginPanel.prefab"));
            // A path the index does not list gives string.Empty, not null.
            Assert.Equal(string.Empty, assets.GetBundleName("Assets/None.prefab"));
        }
        finally
        {
            File.Delete(index);
        }
    }

    // A program started anew, without its screens: the core, its managers, a table loader that has
    // loaded nothing yet.
    static EldaRaCore StartedCore()
    {
        UnityEngine.EngineLoop.Reset();
        GameClient.initGameClientEnv((text, level) => { }, "", "");
        var core = new EldaRaCore(new UnityEngine.GameObject("Start").AddComponent<UIRoot>());
        // CreateManagers builds the managers without loading any screen.
        core.CreateManagers();
        // Clearing the private static instance makes getInstance return a fresh loader with
        // nothing loaded.
        typeof(TGLocalDataManager).GetField("instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
        return core;
    }

    // A table as the server's file update leaves it in the folder of a server of the test's own; the
    // client reloads it.
    static void ServerTableReloaded(string file, string text, AllConfigLoaded loaded)
    {
        // The server folder is chosen first, since WriteServerUrl and GetPersistentServerPath are
        // derived from it.
        StreamingAssetUrl.SetSeverUrl("infra-test");
        Directory.CreateDirectory(StreamingAssetUrl.WriteServerUrl);
        string table = StreamingAssetUrl.GetPersistentServerPath(file);
        File.WriteAllText(table, text);
        try
        {
            TGLocalDataManager.getInstance().ReloadAllClientFile(new System.Collections.Generic.List<string> { file }, loaded);
            // Three frames let the reload finish and call loaded before the file is removed in
            // finally.
            UnityEngine.EngineLoop.RunFrames(3);
        }
        finally
        {
            File.Delete(table);
        }
    }

    [Fact]
    public void TableFilesLoadedAtTheStartAndLookedUpByName()
    {
        EldaRaCore core = StartedCore();
        // the hero voices table as an update left it in the version folder, which the loader reads first
        StreamingAssetUrl.SetVersionUrl("tables-test");
        Directory.CreateDirectory(StreamingAssetUrl.WriteVersionUrl);
        string table = StreamingAssetUrl.GetPersistentVersionPath("HeroSoundMap.csv");
        File.WriteAllText(table, "resName,sound,text\nHero_GuanYu,Sound/GuanYu_1,Blade\nHero_GuanYu,Sound/GuanYu_2,Horse\nHero_ZhaoYun,Sound/ZhaoYun_1,Spear\n");
        int loaded = 0;
        try
        {
            TGLocalDataManager.getInstance().StartLoadConfig(core.GetResourceMgr(), () => loaded++);
            // 150 frames give the start's asynchronous loading time to finish; loaded must have
            // run exactly once.
            UnityEngine.EngineLoop.RunFrames(150);
        }
        finally
        {
            File.Delete(table);
        }

        Assert.Equal(1, loaded);
        // Once the start load completes, the counter is back at 0.
        Assert.Equal(0, TGLocalDataManager.ConfigLoadedCount);
        HeroSoundDataMap voices = TGLocalDataManager.GetLocalDataMap<HeroSoundDataMap>();
        // Both rows for the same resName are returned in file order; a name with no rows gives
        // null.
        Assert.Equal(new[] { "Sound/GuanYu_1", "Sound/GuanYu_2" }, voices.GetHeroSoundListByResName("Hero_GuanYu").Select(v => v.sound));
        Assert.Null(voices.GetHeroSoundListByResName("Hero_LiuBei"));
        Assert.NotNull(TGLocalDataManager.GetLocalDataMap<MillionaireDataMap>());
        // The start loads some tables and not others: MillionaireDataMap is present while
        // FamilyGodBlessConfigMap is null.
        Assert.Null(TGLocalDataManager.GetLocalDataMap<FamilyGodBlessConfigMap>());
    }

    // The systems' entrances as a server's update hands them, with their rewards: an item and its
    // id, then coins, whose type needs no id, ending the row without the id's cell.
    [Fact]
    public void AnEntrancesRewardWithoutItsIdCellLoads()
    {
        StartedCore();
        // Columns after descrip are reward pairs: ERewardType_Item with id 5, then
        // ERewardType_Coin ending the row, which loads with id 0.
        ServerTableReloaded("SpecialSysEnterConfig.csv", "id,type,texture,limit,npc,unopen,descrip\n1,pve,,ELST_FIELDMAP,,Not open yet,Campaign,ERewardType_Item,5,ERewardType_Coin\n", () => { });
        SpecailSysEnterConfigData campaign = TGLocalDataManager.GetLocalDataMap<SpecialSysEnterConfigMap>().GetDataById(1);
        Assert.Equal(new[] { ((int)GameClient.ERewardType.ERewardType_Item, 5), ((int)GameClient.ERewardType.ERewardType_Coin, 0) }, campaign.ItemList.Select(reward => ((int)reward.reward_type_, reward.reward_id_)));
    }

    [Fact]
    public void PlayerSettingSavedIsReadAfterARestart()
    {
        // Preferences live in this file, so deleting it starts from a device with no saved
        // settings.
        File.Delete(UnityEngine.Application.persistentDataPath + "/PlayerPrefs.txt"); // a device with no preferences yet
        UnityEngine.EngineLoop.Reset();
        var setting = new PreserveSetting();
        setting.SetUserName("liu");
        setting.SetFightSpeedIdx(2);

        // The username is read back at construction; the fight speed needs ReadRecord, and it
        // belongs to the user, so switching to another user reads 0.
        UnityEngine.EngineLoop.Reset(); // the player restarts: its preferences come back from their file
        var restarted = new PreserveSetting();
        Assert.Equal("liu", restarted.GetUserName());
        restarted.ReadRecord();
        Assert.Equal(2, restarted.GetFightSpeedIdx());
        restarted.SetUserName("guan");
        Assert.Equal(0, restarted.GetFightSpeedIdx());
    }

    // The login picks the effects from the device's score; the effect table's score for this
    // device's name outranks the measured one, and what the player chose outranks both.
    [Fact]
    public void ADeviceTheEffectTableNamesGetsTheEffectsOfItsScoreUntilThePlayerChooses()
    {
        File.Delete(UnityEngine.Application.persistentDataPath + "/PlayerPrefs.txt"); // no choice made yet
        StartedCore();
        HWInfoDevice.Register(); // the device-info plugin, as the host registers it
        // The table scores this device's own name 2500, while the other row names a different
        // device and is ignored.
        ServerTableReloaded("PhoneEffectLevelConfig.csv", "DeviceName,PhonePoint\nOther,9000\n" + UnityEngine.SystemInfo.deviceName + ",2500\n", () => { });

        var setting = new PreserveSetting();
        setting.InitEffectData();
        // A score of 2500 gives eight lobby players, role effect level 1, and particles on.
        Assert.Equal((8, 1, true), (setting.LobbyPlayerNum, setting.RoleEffectLevel, setting.OpenParticleEffect));
        // The player's choice is saved, and after the restart it outranks the score the table
        // gives.
        setting.OpenParticleEffect = false;

        UnityEngine.EngineLoop.Reset();
        var restarted = new PreserveSetting();
        restarted.InitEffectData();
        Assert.False(restarted.OpenParticleEffect);
    }

    // The native core's log lines reach the program's log; the managed side's lines pass only up to
    // the normal level (the core's clock, asked for with "timer", answers at the debug level).
    [Fact]
    public void TheCoresLogLinesReachTheLogAndDebugLinesAreFilteredOut()
    {
        Boot.Start();
        string log = Logged(() =>
        {
            // The delegate the core registered for log output is called with a line at level 3,
            // which reaches the log.
            Boot.Core<ClientImport.GameOutputLog>("setGameOutputLog")("core: field 7 loaded", 3);
            EldaRaCore.HandleGMCmd("timer");
            UnityEngine.EngineLoop.RunFrames(2);
        });

        Assert.Contains("core: field 7 loaded", log);
        // The command is sent to the core; its debug-level answer is filtered out of the log.
        Assert.Contains("timer", Boot.Sent());
        Assert.DoesNotContain("Current time is", log);
    }

    // A resource handed to the resource manager is kept under its path; one that the load-path table
    // gives a wait time is dropped when that many seconds have passed, the others only when released.
    [Fact]
    public void AKeptResourceWithAWaitTimeIsDroppedWhenItEndsAndOthersWhenReleased()
    {
        GameResourceMgr resources = StartedCore().GetResourceMgr();
        // The table's first line is the header and its second the column types; row 1 gives
        // UI/LoginPanel a wait of 2. Passing Initiate as the callback makes the manager read the
        // table once it is reloaded.
        ServerTableReloaded("AssetBundleLoadPathPool.csv", "id,des,path,ids,level,sys,type,wait\nint,string,string,string,int,int,int,int\n1,login,UI/LoginPanel,,0,0,0,2\n", resources.Initiate);
        var login = new UnityEngine.GameObject("LoginPanel");
        var main = new UnityEngine.GameObject("MainPanel");
        resources.AddResourceByPath("UI/LoginPanel", login);
        resources.AddResourceByPath("UI/MainPanel", main);

        // Each round checks the panel is still kept, then advances 31 frames and ticks the
        // manager; it is gone after the second round.
        for (int second = 0; second < 2; second++)
        {
            Assert.Same(login, resources.GetResourceByPath<UnityEngine.GameObject>("UI/LoginPanel"));
            UnityEngine.EngineLoop.RunFrames(31);
            resources.Update(); // as the start ticks it every frame
        }

        Assert.NotSame(login, resources.GetResourceByPath<UnityEngine.GameObject>("UI/LoginPanel"));
        Assert.Same(main, resources.GetResourceByPath<UnityEngine.GameObject>("UI/MainPanel"));
        // A resource with no wait time is dropped only when it is released.
        resources.ReleaseResource("UI/MainPanel");
        Assert.NotSame(main, resources.GetResourceByPath<UnityEngine.GameObject>("UI/MainPanel"));
    }

    // The start's update check asks the update server (NetServerLocation's address, this machine)
    // for the client's file list, downloads a file that changed into the version folder, and the
    // tables loaded after it read that file.
    [Fact]
    public void TheStartDownloadsAChangedTableFromTheUpdateServerAndTheGameReadsIt()
    {
        var asked = new System.Collections.Concurrent.ConcurrentQueue<string>();
        var answers = new System.Collections.Generic.Dictionary<string, string>
        {
            ["/netconfig"] = "null",
            ["/clientconfig"] = "<Files><File fileLocalName=\"HeroSoundMap.csv\" fileServerName=\"v2/HeroSoundMap.csv\" MD5=\"2\"/></Files>",
            ["/clientfile"] = "http://127.0.0.1:8700/files/",
            ["/files/v2/HeroSoundMap.csv"] = "resName,sound,text\nHero_GuanYu,Sound/GuanYu_9,Updated\n",
        };
        var server = new System.Net.HttpListener();
        server.Prefixes.Add("http://127.0.0.1:8700/");
        server.Start();
        // The listener runs on a background task and records each path with its query. GetContext
        // throws once Stop is called, the exception is swallowed, and the loop ends because
        // IsListening is then false.
        System.Threading.Tasks.Task.Run(() =>
        {
            while (server.IsListening)
            {
                try
                {
                    System.Net.HttpListenerContext call = server.GetContext();
                    asked.Enqueue(call.Request.Url.PathAndQuery);
                    // Answers are looked up by AbsolutePath, so query strings such as those of
                    // /clientconfig still match.
                    byte[] body = System.Text.Encoding.UTF8.GetBytes(answers.TryGetValue(call.Request.Url.AbsolutePath, out string answer) ? answer : "");
                    // When TryGetValue fails, answer stays null and the reply is a 404 with an
                    // empty body.
                    call.Response.StatusCode = answer == null ? 404 : 200;
                    call.Response.OutputStream.Write(body, 0, body.Length);
                    call.Response.Close();
                }
                catch (System.Exception) { }
            }
        });
        string folder = UnityEngine.Application.persistentDataPath + "/1.0.0/"; // version_config.xml's version
        // Removing a local copy and its record lets the update check start with nothing
        // downloaded.
        File.Delete(folder + "HeroSoundMap.csv");
        File.Delete(folder + "ResourceVersion.xml");
        try
        {
            Boot.Start();
            Assert.Contains(asked, url => url.StartsWith("/clientconfig?phone=1&version=1.0.0&md5="));
            Assert.Equal(answers["/files/v2/HeroSoundMap.csv"], File.ReadAllText(folder + "HeroSoundMap.csv"));
            // The version record keeps the server name, which the file base URL was joined with to
            // form the download path.
            Assert.Contains("v2/HeroSoundMap.csv", File.ReadAllText(folder + "ResourceVersion.xml"));
            Assert.Equal("Sound/GuanYu_9", TGLocalDataManager.GetLocalDataMap<HeroSoundDataMap>().GetHeroSoundListByResName("Hero_GuanYu")[0].sound);
        }
        finally
        {
            server.Stop();
            File.Delete(folder + "HeroSoundMap.csv");
            File.Delete(folder + "ResourceVersion.xml");
        }
    }

    class SoundListener : IEventHandler
    {
        public readonly System.Collections.Generic.List<string> Paths = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Records the path of each sound event it receives.
        /// </summary>
        public bool HandleMessage(GameEvent evt) { Paths.Add(((AudioEventData)evt.Para).m_audioPath); return false; }
        /// <summary>
        /// Only events of the Sound type are accepted.
        /// </summary>
        public bool IsHasHandler(GameEvent evt) { return evt.EvtType == EventMainType.Sound; }
    }

    [Fact]
    public void HeroVoiceFromAReloadedTablePlaysOneLineAtATime()
    {
        EldaRaCore core = StartedCore();
        var sounds = new SoundListener();
        core.GetEventMgr().RegisterHandler(sounds, EventMainType.Sound);
        // Clearing the manager's singleton makes it read the reloaded table instead of one cached
        // by an earlier test.
        typeof(HeroSoundMgr).GetField("m_instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
        bool reloaded = false;
        ServerTableReloaded("HeroSoundMap.csv", "resName,sound,text\nHero_ZhaoYun,Sound/ZhaoYun_1,Spear\n", () => reloaded = true);
        Assert.True(reloaded);

        // Timers are ticked to the current clock so that playback timing is measured from now.
        TimerHelper.Update(UnityEngine.Time.time); // the game's timers tick on this run's clock, as the start ticks them
        HeroSoundMgr.GetInstance().Yo("Hero_ZhaoYun");
        UnityEngine.EngineLoop.RunFrames(3);
        // A second request while the first line is still playing adds no event, so only one path
        // is recorded.
        HeroSoundMgr.GetInstance().Yo("Hero_ZhaoYun");
        UnityEngine.EngineLoop.RunFrames(3);

        Assert.Equal(new[] { "Sound/ZhaoYun_1" }, sounds.Paths);
        Assert.True(HeroSoundMgr.GetInstance().isPlaying);
        // Moving the timers one second ahead ends the line and clears isPlaying.
        TimerHelper.Update(UnityEngine.Time.time + 1);
        Assert.False(HeroSoundMgr.GetInstance().isPlaying);
    }
}
