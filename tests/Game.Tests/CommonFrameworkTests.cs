using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The helpers hundreds of screens rest on: objects found by name under a root, buttons wired with
// AddBtnMsg and fired by NGUI's touch messages, and the timers.
public class CommonFrameworkTests
{
    /// <summary>
    /// Passing false keeps the child's local transform as created rather than its world position.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    [Fact]
    public void FarmTipsDialogClosesOnItsNestedCloseButton()
    {
        EngineLoop.Reset();
        var dialog = new GameObject("FarmTipsDialog");
        Child(dialog, "Label_Content").AddComponent<UILabel>();
        // Btn_Close sits two levels down under Frame, so the dialog must find it by a recursive
        // name search.
        GameObject close = Child(Child(dialog, "Frame"), "Btn_Close");
        Child(dialog, "Sprite_Black");
        var tips = new FarmTipsDialog(dialog);
        tips.Refresh("ripe");

        Assert.True(UICamera.Click(close));

        Assert.False(dialog.activeSelf);
        Assert.Equal("ripe", dialog.GetComponentByName<UILabel>("Label_Content").text);
    }

    [Fact]
    public void LookupIsDepthFirstOverInactiveChildrenAndNullWhenMissing()
    {
        EngineLoop.Reset();
        var root = new GameObject("Btn");
        GameObject first = Child(root, "A");
        GameObject deep = Child(first, "Btn");
        Child(root, "Btn");
        first.SetActive(false);

        // The root is named Btn too but is not returned, and the match inside the inactive A wins
        // over the later direct child.
        Assert.Same(deep, root.GetGameObjectByName("Btn"));
        Assert.Null(root.GetGameObjectByName("Nothing"));
    }

    [Fact]
    public void ButtonTriggersFollowPressReleaseAndClick()
    {
        EngineLoop.Reset();
        var go = new GameObject("Btn_Record");
        var calls = new List<string>();
        go.AddBtnMsg(g => calls.Add("release"), UIButtonMsg.Trigger.OnRelease);
        go.AddBtnMsg(g => calls.Add("press"), UIButtonMsg.Trigger.OnPress);
        go.AddBtnMsg(g => calls.Add("old click"));
        // Replaces the click handler added just above, so "old click" never appears; the press and
        // release handlers stay.
        TGCommonFunc.ChangeBtnMsg(go, g => calls.Add("click " + g.name));

        UICamera.Click(go);

        Assert.Equal(new[] { "press", "release", "click Btn_Record" }, calls);
    }

    [Fact]
    public void TimersFireInIdOrderSkipKilledOnesAndRepeat()
    {
        var calls = new List<string>();
        // Timers are set after the clock reads 0: at 1.0 the 0.5 s timers and the 1 s repeat are
        // all due, fired in creation order, so "first" kills its twin before that twin's turn.
        TimerHelper.Update(0);
        int killed = 0;
        int repeat = TimerHelper.SetRepeatTimer(() => calls.Add("repeat"), 1f);
        TimerHelper.SetTimer(() => { calls.Add("first"); TimerHelper.KillTimer(killed); }, 0.5f);
        killed = TimerHelper.SetTimer(() => calls.Add("killed"), 0.5f);
        // An unknown id is ignored.
        TimerHelper.KillTimer(-1);

        TimerHelper.Update(0.4);
        Assert.Empty(calls);
        TimerHelper.Update(1.0);
        Assert.Equal(new[] { "repeat", "first" }, calls);
        TimerHelper.Update(2.0);
        TimerHelper.KillTimer(repeat);
        TimerHelper.Update(3.0);
        Assert.Equal(new[] { "repeat", "first", "repeat" }, calls);
    }
}
