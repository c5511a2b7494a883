/*
 * Opens UI_Wash and runs every washable item through its tap, armature animation and reward card,
 * checking the card text, icon and the sequence of clips played. Flow taps an item, can tap a
 * second item while the first is still running, and steps frames until the reward card shows. The
 * box and the small pearl are closed with sell, which hides them. The other items are closed with
 * the bag button, which keeps them shown with their reward sprite and no longer reacting to taps.
 * Closing the window removes the panel.
 */
using System.Collections.Generic;
using System.Linq;
using DragonBones;
using QFramework;
using Star.Venus;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WashTests : SceneTest
{
    /// <summary>
    /// Set once by the test before any Flow call; Flow reads its reward card and labels.
    /// </summary>
    UI_Wash w;

    static string Sprite(Button b) => b.GetComponent<Image>().sprite.name;

    /// <summary>Taps the item (and, 2 s on, another that must wait), runs frames until its reward card has popped in and checks the card; gives the clips the armature played.</summary>
    List<string> Flow(Button item, Transform armature, string name, int n, string icon, Button tappedMidway = null)
    {
        var anim = armature.GetComponent<UnityArmatureComponent>().animation;
        var clips = new List<string>();
        EnginePlayer.Click(item.gameObject);
        // Runs at most 900 frames and stops as soon as the reward card becomes active, so a flow
        // that never shows it fails the assert below rather than hanging.
        for (int i = 0; i < 900 && !w.get.gameObject.activeSelf; i++)
        {
            EnginePlayer.Frame();
            // The second tap lands 120 frames into the loop, while the first item's animation is
            // still under way.
            if (i == 120 && tappedMidway != null) EnginePlayer.Click(tappedMidway.gameObject);
            // A clip is added only when it differs from the last one recorded, so a clip held over
            // many frames counts once; daiji followed by kai gives [daiji, kai].
            if (anim.playing && clips.LastOrDefault() != anim.clip) clips.Add(anim.clip);
        }
        // Two more seconds let the card finish popping in before its fields are compared.
        EnginePlayer.Run(2f);
        Assert.Equal((name, "×" + n, icon, true), (w.name.text, w.count.text, w.icon.sprite.name, w.icon.gameObject.activeSelf));
        return clips;
    }

    [Fact]
    public void EveryWashFlowEndsOnItsRewardCard()
    {
        w = WindowManager.Instance.OpenUI<UI_Wash>();
        string[] open = { "daiji", "kai" }, wash = { "daiji", "kai_1", "kai_2", "kai_3" };

        Assert.Equal(open, Flow(w.btnBox, w.boxArmature, "一箱财宝", 100000, "icon_baoxiang1_1"));
        Assert.Equal("icon_baoxiang1_1", Sprite(w.btnBox));
        EnginePlayer.Click(w.btn_sell.gameObject);
        Assert.False(w.btnBox.gameObject.activeSelf || w.get.gameObject.activeSelf);

        // btnBei2 is tapped while the small pearl is in the wash; it is the first entry in the
        // list below, so its flow runs next.
        Assert.Equal(open, Flow(w.btnBei1, w.beiArmature, "小珍珠", 100, "icon_zhenzhu_2", w.btnBei2));
        Assert.True(w.zhenzhu.gameObject.activeSelf);
        Assert.False(w.btnBei1.transform.parent.gameObject.activeSelf);
        EnginePlayer.Click(w.btn_sell.gameObject);
        Assert.False(w.zhenzhu.gameObject.activeSelf || w.get.gameObject.activeSelf);

        var kept = new List<(Button, Transform, string, int, string, string[])>
        {
            (w.btnBei2, w.beiArmature, "黑珍珠", 1000, "icon_zhenzhu_1", open),
            (w.btnRing1, w.ringArmature, "银戒指", 100, "icon_gudong1_1", wash),
            (w.btnRing2, w.ringArmature, "蓝宝石戒指", 1000, "icon_gudong1_2", wash),
            (w.btnRing3, w.ringArmature, "钻石戒指", 10000, "icon_gudong1_3", wash),
            (w.btnRing4, w.ringArmature, "红宝石戒指", 1000, "icon_gudong1_4", wash),
            (w.btnBracelet1, w.braceletArmature, "黄金手镯", 5000, "icon_gudong2_2", wash),
            (w.btnBracelet2, w.braceletArmature, "白银手镯", 500, "icon_gudong2_1", wash),
        };
        foreach (var (btn, arm, name, n, icon, clips) in kept)
        {
            // The second ring and bracelet are tapped while the first is in the wash, and flow next.
            Assert.Equal(clips, Flow(btn, arm, name, n, icon, btn == w.btnRing1 ? w.btnRing2 : btn == w.btnBracelet1 ? w.btnBracelet2 : null));
            Assert.Equal(icon, Sprite(btn));
            // The bag button closes the card but, unlike sell, leaves the item's button shown.
            EnginePlayer.Click(w.btn_toBag.gameObject);
            Assert.False(w.get.gameObject.activeSelf);
            Assert.True(btn.gameObject.activeSelf);
        }

        // finished items ignore taps
        foreach (var (btn, _, _, _, _, _) in kept) EnginePlayer.Click(btn.gameObject);
        // Three seconds after the repeat taps, no card has appeared, so none of them started a new
        // flow.
        EnginePlayer.Run(3f);
        Assert.False(w.get.gameObject.activeSelf);
        Assert.All(kept, k => Assert.True(k.Item1.gameObject.activeSelf));

        EnginePlayer.Click(w.btnClose.gameObject);
        Assert.Null(UIKit.GetPanel<UI_Wash>());
    }
}
