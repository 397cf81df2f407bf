using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene in static state, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's rules that the game's own scripts rest on (life-cycle order, coroutine waits,
// messages, placeholders for the art that is not in the repository), through those scripts.
public class EngineRulesTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this reset runs before every one and clears
    /// the objects the previous test left behind.
    /// </summary>
    public EngineRulesTests() { EngineLoop.Reset(); }

    [Fact]
    public void LookAtCamera_FindsItsArtInStartThenFacesTheMainCamera()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.rotation = Quaternion.Euler(30f, 45f, 0f);
        GameObject marker = Object.Instantiate(Resources.Load<GameObject>("Chapter/Marker"));
        marker.AddComponent<LookAtCamera>();

        // LookAtCamera's Start runs on this first step, not on AddComponent, so the checks must
        // come after it.
        EngineLoop.Step();

        Assert.True(marker.transform.rotation == Quaternion.LookRotation(camera.transform.forward));
        Assert.Equal(1, marker.transform.Find("FX_S_Chapter01").GetComponent<Animation>().GetClipCount());
    }

    [Fact]
    public void ResourceLoader_LoadWaitOneFrame_AnswersOnTheNextFrameWithABlankAsset()
    {
        var loader = new GameObject("Loader").AddComponent<ResourceLoader>();
        Object asset = null;
        string path = null;

        loader.LoadWaitOneFrame("UI/Icons/Missing", (o, p) => { asset = o; path = p; });
        // The callback has not run yet; the load answers only once a frame has passed.
        Assert.Null(path);
        EngineLoop.Step();

        Assert.Equal("UI/Icons/Missing", path);
        Assert.True(asset != null);
        Assert.Equal("Missing", asset.name);
    }

    [Fact]
    public void TGAnimationMgr_ChainsClipsOneWaitEach_AndCallsBackAtTheEnd()
    {
        GameObject hero = Object.Instantiate(Resources.Load<GameObject>("Heroes/Hero"));
        var animations = hero.AddComponent<TGAnimationMgr>();
        bool done = false;

        // There are two clips with one wait each. After the first Step, "intro" has ended and
        // "idle" starts, so done stays false until the second Step.
        animations.BeginAnimations(0, new List<string> { "intro", "idle" }, false, () => done = true);
        Assert.True(hero.GetComponent<Animation>().GetClip("intro") != null);
        EngineLoop.Step();
        Assert.False(done);
        EngineLoop.Step();

        Assert.True(done);
    }

    [Fact]
    public void TGAnimationMgr_ReverseAsTheFirstCall_PlaysAndCallsBack()
    {
        GameObject hero = Object.Instantiate(Resources.Load<GameObject>("Heroes/Hero"));
        var animations = hero.AddComponent<TGAnimationMgr>();
        bool done = false;

        // BeginAnimationsReverse is called before any forward animation, yet it still plays its
        // one clip and calls back after a single Step.
        animations.BeginAnimationsReverse(0, new List<string> { "intro" }, () => done = true);
        EngineLoop.Step();

        Assert.True(done);
    }

    [Fact]
    public void LongPressListener_FiresAfterSevenTenthsOfASecond_AndADragCancelsIt()
    {
        var button = new GameObject("Button");
        var listener = button.AddComponent<LongPressListener>();
        GameObject pressed = null;
        listener.OnLongPressUnityEvent.AddListener(go => pressed = go);

        button.SendMessage("OnPress", true);
        // At 1/30 s per frame, 20 frames come to about 0.67 s, under the 0.7 s threshold. Two more
        // frames reach 22/30, about 0.73 s, which is past it.
        EngineLoop.RunFrames(20, 1f / 30f);
        Assert.Null(pressed);
        EngineLoop.RunFrames(2, 1f / 30f);
        Assert.Same(button, pressed);

        pressed = null;
        button.SendMessage("OnPress", true);
        // A drag after the press cancels it, so 30 frames (1 s) pass with no long press.
        button.SendMessage("OnDrag", new Vector2(2f, 0f));
        EngineLoop.RunFrames(30, 1f / 30f);
        Assert.Null(pressed);
    }

    [Fact]
    public void WaterTile_CopiesOfAPrefabPointAtTheirOwnParts()
    {
        GameObject prefab = Resources.Load<GameObject>("Water/Tile");
        // The component goes on the loaded prefab itself, so the copy's fields must be re-pointed
        // at the copy's own parts. The prefab's waterBase stays null.
        var tile = prefab.AddComponent<WaterTile>();
        tile.reflection = prefab.GetComponent<PlanarReflection>();

        GameObject copy = Object.Instantiate(prefab);
        EngineLoop.Step();

        var copied = copy.GetComponent<WaterTile>();
        Assert.Same(copy.GetComponent<PlanarReflection>(), copied.reflection);
        Assert.Same(copy.GetComponent<WaterBase>(), copied.waterBase);
        Assert.Null(tile.waterBase);
    }
}
