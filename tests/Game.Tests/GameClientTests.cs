using System.Runtime.InteropServices;
using Xunit;

// I1 and I2: the managed wrapper over the native core, and the core's callbacks into it.
[Collection("GameClient")]
public class GameClientTests
{
    [Fact]
    public void StartedClientHasItsCallbacksInTheCoreAndUpdates()
    {
        var client = TestClient.Start();

        Assert.NotEqual(0, client.local_client_id_);
        Assert.NotEqual(System.IntPtr.Zero, TestClient.CoreCallback("set_handleAddItem"));
        Assert.NotEqual(System.IntPtr.Zero, TestClient.CoreCallback("setHandleException"));
        for (int i = 0; i < 3; i++)
        {
            Assert.True(GameClient.gameClientUpdate());
        }
        // the core reported every config loaded, so the frames went on to the clients
        Assert.Equal(3, GameClient.client_load_state_);
        client.update();
        client.client_tick();
    }

    [Fact]
    public void CoreCallbackAddsTheItemToTheBagAndTellsTheClient()
    {
        var client = TestClient.Start();
        // the core has no config tables: the item's record goes into the client's cache
        client.item_datas_[301] = new GameClient.ItemData { sitem_data_ = new GameClient.SItemData { item_sid_ = 301 } };
        var addItem = Marshal.GetDelegateForFunctionPointer<ClientImport.ThandleAddItem>(TestClient.CoreCallback("set_handleAddItem"));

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
        client.round_units_.Add(new GameClientUnit { unit_id_ = 5 });
        var unitBegin = Marshal.GetDelegateForFunctionPointer<ClientImport.ThandleUnitBegin>(TestClient.CoreCallback("set_handleUnitBegin"));

        unitBegin(client.local_client_id_, 9);

        Assert.Equal(9, client.round_unit_id_);
        Assert.Equal(new object[] { 9 }, Assert.Single(TestClient.CallsOf(client, "HandleUnitBeginCmd")));
    }
}
