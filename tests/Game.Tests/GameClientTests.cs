/*
 * Exercises the game client by calling its callbacks the way the native core would. Each test
 * starts a client through TestClient, looks up the callback pointer the core holds by its setter's
 * name, wraps it in a managed delegate and invokes it with a client id. Results are checked on the
 * client's fields and on the handler calls TestClient records per client. The GameClient
 * collection keeps these tests from running in parallel, since the update loop and load state are
 * static on GameClient.
 */
using System.Runtime.InteropServices;
using Xunit;

// The managed wrapper over the native core, and the core's callbacks into it.
[Collection("GameClient")]
public class GameClientTests
{
    [Fact]
    public void StartedClientHasItsCallbacksInTheCoreAndUpdates()
    {
        var client = TestClient.Start();

        // A started client must have a nonzero id, which the callback tests below pass back so the
        // call reaches that client.
        Assert.NotEqual(0, client.local_client_id_);
        Assert.NotEqual(System.IntPtr.Zero, TestClient.CoreCallback("set_handleAddItem"));
        Assert.NotEqual(System.IntPtr.Zero, TestClient.CoreCallback("setHandleException"));
        for (int i = 0; i < 3; i++)
        {
            Assert.True(GameClient.gameClientUpdate());
        }
        // the core reported every config loaded, so the frames went on to the clients
        Assert.Equal(3, GameClient.client_load_state_);
        // Calling update and tick after the static updates only checks that neither throws.
        client.update();
        client.client_tick();
    }

    [Fact]
    public void CoreCallbackAddsTheItemToTheBagAndTellsTheClient()
    {
        var client = TestClient.Start();
        // the core has no config tables: the item's record goes into the client's cache
        client.item_datas_[301] = new GameClient.ItemData { sitem_data_ = new GameClient.SItemData { item_sid_ = 301 } };
        // The pointer the core keeps is turned back into its delegate type, so the call takes the
        // same route as a native call.
        var addItem = Marshal.GetDelegateForFunctionPointer<ClientImport.ThandleAddItem>(TestClient.CoreCallback("set_handleAddItem"));

        // Arguments are client id, item id 7, sid 301 and count 5; the bag is searched by sid 301
        // and must hold id 7 with count 5.
        addItem(client.local_client_id_, 7, 301, 5);

        var item = client.item_bag_.firstGameItem(301);
        Assert.Equal(7, item.item_id_);
        Assert.Equal(5, item.count_);
        Assert.Equal(new object[] { 7, 301, 5 }, Assert.Single(TestClient.CallsOf(client, "HandleAddItemCmd")));
    }

    [Fact]
    public void AUnitMissingFromTheTurnOrderStillBeginsItsTurn()
    {
        var client = TestClient.Start();
        // Unit 5 is in the turn order and unit 9 is not; beginning unit 9 must still make it
        // current and notify once.
        client.round_units_.Add(new GameClientUnit { unit_id_ = 5 });
        var unitBegin = Marshal.GetDelegateForFunctionPointer<ClientImport.ThandleUnitBegin>(TestClient.CoreCallback("set_handleUnitBegin"));

        unitBegin(client.local_client_id_, 9);

        Assert.Equal(9, client.round_unit_id_);
        Assert.Equal(new object[] { 9 }, Assert.Single(TestClient.CallsOf(client, "HandleUnitBeginCmd")));
    }

    [Fact]
    public void ASeniorChestResultReachesTheClientOnceWithAllItsRewardsOrNone()
    {
        var client = TestClient.Start();
        var chestRequest = Marshal.GetDelegateForFunctionPointer<ClientImport.ThandleSeniorChestRequest>(TestClient.CoreCallback("set_handleSeniorChestRequest"));
        // Both filled slots point to one native reward and the count argument is 2, so the first
        // result carries two rewards.
        var rewards = new System.IntPtr[10];
        rewards[0] = rewards[1] = Boot.Native(new GameClient.PlayerReward { reward_type_ = 1, reward_id_ = 5, reward_count_ = 2 });

        chestRequest(client.local_client_id_, 0, 2, rewards);
        chestRequest(client.local_client_id_, 3, 0, new System.IntPtr[10]);

        var calls = TestClient.CallsOf(client, "handleSeniorChestRequest");
        // Each result is handed on once and in order: 0 with its rewards, then 3 with none.
        Assert.Equal(new object[] { 0, 3 }, calls.ConvertAll(c => c[0]));
        Assert.Equal(2, ((System.Collections.Generic.List<GameClient.PlayerReward>)calls[0][1]).Count);
    }

    [Fact]
    public void EachClientHearsOnlyItsOwnDailyChallengeStates()
    {
        var first = TestClient.Start();
        var second = TestClient.Start();
        var status = Marshal.GetDelegateForFunctionPointer<ClientImport.ThandleChallegeEverydayStatus>(TestClient.CoreCallback("set_handleChallegeEverydayStatus"));
        var states = new System.IntPtr[20];

        // One array is reused, and its first slot is overwritten before the second call, so each
        // call sees a single state.
        states[0] = Boot.Native(new GameClient.SChallegeEverydayState { guid_ = 1, state_ = 2 });
        status(first.local_client_id_, 0, states, 1);
        states[0] = Boot.Native(new GameClient.SChallegeEverydayState { guid_ = 3, state_ = 1 });
        status(second.local_client_id_, 0, states, 1);

        // The second client's only call holds a map keyed by guid; only guid 3 from its own call
        // appears, not guid 1 sent to the first client.
        var heard = (System.Collections.Generic.Dictionary<byte, byte>)Assert.Single(TestClient.CallsOf(second, "HandleChallegeEverydayStatusCmd"))[1];
        Assert.Equal(new byte[] { 3 }, heard.Keys);
    }

    [Fact]
    public void TheCoreReadsNoFileLongerThanItsBuffer()
    {
        TestClient.Start();
        var readFile = Marshal.GetDelegateForFunctionPointer<ClientImport.ReadFileAgent>(TestClient.CoreCallback("setReadFileAgent"));
        string path = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
        System.IntPtr buffer = Marshal.AllocHGlobal(8);
        // The buffer is zeroed first so a refused read can be told apart from a partial one.
        Marshal.Copy(new byte[8], 0, buffer, 8);
        var read = new byte[8];
        try
        {
            // The 8-byte file with a length of 4 returns -1 and leaves the buffer all zero; with
            // length 8 it returns 8 and copies the file.
            Assert.Equal(-1, readFile(path, buffer, 4));
            Marshal.Copy(buffer, read, 0, 8);
            Assert.Equal(new byte[8], read);
            Assert.Equal(8, readFile(path, buffer, 8));
            Marshal.Copy(buffer, read, 0, 8);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, read);
        }
        finally
        {
            // Native memory and the temp file are released even when an assertion fails.
            Marshal.FreeHGlobal(buffer);
            System.IO.File.Delete(path);
        }
    }
}
