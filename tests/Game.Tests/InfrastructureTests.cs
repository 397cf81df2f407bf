using System.IO;
using System.Linq;
using Xunit;

// The infrastructure the screens rest on: compression, packages and patches, scripts, JSON, tables,
// local saves.
public class InfrastructureTests
{
    static string TempDir(string name)
    {
        string dir = Path.Combine(Path.GetTempPath(), "infra-" + name + "-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void FileLzmaCompressedAndDecompressedGivesTheSameBytes()
    {
        string dir = TempDir("lzma");
        byte[] data = Enumerable.Range(0, 20000).Select(i => (byte)(i % 7 == 0 ? i * 31 : i % 13)).ToArray();
        File.WriteAllBytes(Path.Combine(dir, "cfg.bytes"), data);

        SevenZip.SevenZipHelper.SevenZipCompressFile(Path.Combine(dir, "cfg.bytes"), Path.Combine(dir, "cfg.bytes.7z"), true);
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
        Assert.Equal(0, importer.ExpandPackage(package, game, (name, cur, total) => seen.Add(name + " " + cur + "/" + total)));
        Assert.Equal("one", File.ReadAllText(Path.Combine(game, "ui", "a.txt")));
        Assert.Equal(2, seen.Count);

        Assert.Equal(0, importer.CreatePatchFromDiffDir(v1, v2, new[] { "ui", "gone.txt" }, patch, ""));
        byte[] bytes = File.ReadAllBytes(patch);
        Assert.Equal(0, importer.ApplyPatchToFileFromBytes(bytes, bytes.Length, game));

        Assert.Equal("two", File.ReadAllText(Path.Combine(game, "ui", "a.txt")));
        Assert.Equal("new", File.ReadAllText(Path.Combine(game, "ui", "b.txt")));
        Assert.False(File.Exists(Path.Combine(game, "gone.txt")));
        Assert.Equal(100, importer.GetProgressing());
        Assert.NotEqual(0, importer.ExpandPackage(patch + ".missing", game));
    }

    [Fact]
    public void LuaChunkRunsAndCallsBackIntoTheGame()
    {
        UnityEngine.EngineLoop.Reset();
        var activity = new UnityEngine.GameObject("Activity").AddComponent<ActivityTest.Activity>();
        activity.luaText = new UnityEngine.TextAsset(
            "import('UnityEngine', 'UnityEngine')\n" +
            "frames = 0\n" +
            "function getRegisterCommandList() return 'login', 'shop' end\n" +
            "function Update() frames = frames + 1 end\n" +
            "function UluaFunc() Debug.Log('lua after ' .. frames .. ' frames') end");
        var log = new StringWriter();
        TextWriter console = System.Console.Out;
        System.Console.SetOut(log);
        System.Console.SetError(log);
        try
        {
            UnityEngine.EngineLoop.RunFrames(2);
            UnityEngine.Input.SetKey(UnityEngine.KeyCode.B, true);
            UnityEngine.EngineLoop.RunFrames(1);
        }
        finally
        {
            System.Console.SetOut(console);
            UnityEngine.Input.SetKey(UnityEngine.KeyCode.B, false);
        }

        Assert.Contains("Register Command:login", log.ToString());
        Assert.Contains("Register Command:shop", log.ToString());
        Assert.Contains("lua after 3 frames", log.ToString());
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void ServerHistoryJsonMapsToItsClassAndBack()
    {
        string json = "{\"LastGateList\":[{\"OpenId\":\"liu\",\"server_name_\":\"Jade\",\"server_id_\":3,\"port_\":8700}," +
            "{\"OpenId\":\"guan\",\"server_id_\":4}]}";

        HistoryServerListData data = HistoryServerListData.ParseJson(json);
        GateWayInfo gate = Assert.Single(data.GetGateWayInfoList("liu"));
        Assert.Equal("Jade", gate.server_name_);
        Assert.Equal(8700, gate.port_);

        HistoryServerListData again = HistoryServerListData.ParseJson(LitJson.JsonMapper.ToJson(data));
        Assert.Equal(4, Assert.Single(again.GetGateWayInfoList("guan")).server_id_);
        Assert.Empty(HistoryServerListData.ParseJson("{not json").LastGateList);
    }

    static GameClient OfflineLogin(string account)
    {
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
        string dir = TempDir("save") + "/";
        string writeDir = ServerConfigLoader.m_writeDir;
        ServerConfigLoader.m_writeDir = dir;
        GameClient next;
        try
        {
            GameClient first = OfflineLogin("liu");
            first.local_save_.createNode("music", "off");
            first.local_save_.createNode("blank", "");
            first.closeGameClient();

            next = OfflineLogin("liu");
        }
        finally
        {
            ServerConfigLoader.m_writeDir = writeDir;
        }

        Assert.True(File.Exists(dir + "liu.xml"));
        Assert.Equal("off", next.local_save_.getNode("music"));
        Assert.False(next.local_save_.nodes_.ContainsKey("blank"));
    }
}
