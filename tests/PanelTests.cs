/*
 * Exercises the shared UI layer: WindowManager's OpenUI and OpenPanel, CodeHelper's tips,
 * NoticeTips buttons, the settings and aquarium panels, and MusicManager's routing to AudioKit.
 * Count is a command that only counts its runs, so a test can tell which NoticeTips button sent
 * which command and how often. Audio flips sound, music and voice together; tests call it first
 * because what plays depends on those settings. Panels opened with OpenUI show only after a frame,
 * so Notice runs one frame before returning.
 */
using System.Collections.Generic;
using System.Linq;
using QFramework;
using QFramework.Example;
using Star.Venus;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests : SceneTest
{
    /// <summary>
    /// Each OnExecute adds one to n, so n is the number of times the command ran.
    /// </summary>
    class Count : AbstractCommand { public int n; protected override void OnExecute() => n++; }

    /// <summary>
    /// The chained assignment sets all three settings to the same value.
    /// </summary>
    static void Audio(bool on) =>
        AudioKit.Settings.IsSoundOn.Value = AudioKit.Settings.IsMusicOn.Value = AudioKit.Settings.IsVoiceOn.Value = on;

    [Fact]
    public void OpenUIPlaysSoundAndBlurs_OpenPanelDoesNeither_MusicManagerRoutesAudio()
    {
        Audio(true);
        // Clears sounds left over from setup, so Assert.Single sees only the sound that opening
        // plays.
        MusicManager.Instance.StopAllEffectSound();
        var set = WindowManager.Instance.OpenUI<UI_Setting>();
        // OpenUI plays clip "2" at once, while the panel stays inactive with a transparent blur
        // until the next frame.
        Assert.Equal("2", Assert.Single(AudioKit.Sounds).clip.name);
        var raw = set.transform.Find("blur_bg").GetComponent<RawImage>();
        Assert.False(set.gameObject.activeSelf);
        Assert.Equal(0, raw.color.a);
        EnginePlayer.Frame();
        Assert.True(set.gameObject.activeSelf);
        Assert.Equal(1, raw.color.a);
        // After the frame the blur is a temporary RenderTexture at a quarter of each side: 2778 >>
        // 2 by 1284 >> 2, that is 694 by 321.
        var rt = Assert.IsType<RenderTexture>(raw.texture);
        Assert.Equal((2778 >> 2, 1284 >> 2), (rt.width, rt.height));
        Assert.Contains(rt, RenderTexture.temporary);
        // Opening another panel through OpenUI releases that texture from the temporary pool
        // within a frame.
        WindowManager.Instance.OpenUI<NoticeTips>(new NoticeTipsData { type = 0 });
        EnginePlayer.Frame();
        Assert.DoesNotContain(rt, RenderTexture.temporary);

        MusicManager.Instance.StopAllEffectSound();
        // OpenPanel with PanelOpenType.New shows the panel at once and plays no sound.
        var tips = WindowManager.Instance.OpenPanel<NoticeTips>(new NoticeTipsData { type = 0 }, PanelOpenType.New);
        Assert.True(tips.gameObject.activeSelf);
        Assert.Empty(AudioKit.Sounds);

        // EffectSoundEnum.None plays nothing. A click on an object with ButtonHelper plays clip
        // "3", and voice 2 sets the voice clip "2".
        MusicManager.Instance.PlaySound(EffectSoundEnum.None);
        Assert.Empty(AudioKit.Sounds);
        var btn = new GameObject("btn");
        btn.AddComponent<Button>();
        btn.AddComponent<ButtonHelper>();
        EnginePlayer.Click(btn);
        Assert.Equal("3", Assert.Single(AudioKit.Sounds).clip.name);
        MusicManager.Instance.PlayVoice((VoiceEnum)2);
        Assert.Equal("2", AudioKit.Voice.clip.name);

        // With all audio off, the music, sound and voice requests stay silent. Turning music on
        // afterwards starts clip "1" without another PlayMusic call.
        Audio(false);
        MusicManager.Instance.StopAllEffectSound();
        MusicManager.Instance.StopAllVoice();
        MusicManager.Instance.PlayMusic(BGSoundEnum.OtherUISound);
        MusicManager.Instance.PlaySound(EffectSoundEnum.openUI);
        MusicManager.Instance.PlayVoice((VoiceEnum)3);
        Assert.False(AudioKit.Music.playing || AudioKit.Voice.playing);
        Assert.Empty(AudioKit.Sounds);
        AudioKit.Settings.IsMusicOn.Value = true;
        Assert.True(AudioKit.Music.playing);
        Assert.Equal("1", AudioKit.Music.clip.name);
    }

    [Fact]
    public void SimpleTipsOpenOneWordTipsEach_GoneAfterTwoSeconds()
    {
        // The number 100 produces the first text in the expected list, and SimpleListTips opens
        // one tip per item, five tips in all.
        CodeHelper.SimpleTips(100);
        CodeHelper.SimpleTips("hi");
        CodeHelper.SimpleTips("pearl", "icon_zhenzhu_1");
        CodeHelper.SimpleListTips(new List<string> { "a", "b" });
        var tips = UIManager.Instance.open.OfType<WordTips>().ToList();
        Assert.Equal(new[] { "设置", "hi", "pearl", "a", "b" }, tips.Select(t => t.text.text));
        // Only the tip given an icon name shows its icon, and it uses that sprite.
        Assert.Equal(new[] { false, false, true, false, false }, tips.Select(t => t.icon.gameObject.activeSelf));
        Assert.Equal("icon_zhenzhu_1", tips[2].icon.sprite.name);
        // All five remain at 1.9 s and are gone by 2.1 s.
        EnginePlayer.Run(1.9f);
        Assert.Equal(5, UIManager.Instance.open.OfType<WordTips>().Count());
        EnginePlayer.Run(0.2f);
        Assert.Null(UIKit.GetPanel<WordTips>());
    }

    /// <summary>
    /// Runs one frame after OpenUI, so the panel is active before its buttons are used.
    /// </summary>
    static NoticeTips Notice(NoticeTipsData data)
    {
        var p = WindowManager.Instance.OpenUI<NoticeTips>(data);
        EnginePlayer.Frame();
        return p;
    }

    [Fact]
    public void NoticeTipsButtonsSendTheirCommandAndClose()
    {
        Count ok = new Count(), yes = new Count(), no = new Count();
        // Type 0 shows only OK and hides the title background.
        var p = Notice(new NoticeTipsData { type = 0, content = "c", okCommand = ok });
        Assert.Equal((true, false, false), (p.BtnOK.gameObject.activeSelf, p.BtnYes.gameObject.activeSelf, p.BtnNo.gameObject.activeSelf));
        Assert.False(p.TitleBg.gameObject.activeSelf);
        Assert.Equal("c", p.Content.text);
        var btnOk = p.BtnOK;
        // Both taps land before the frame that closes the panel, yet ok must count just one run.
        btnOk.OnPointerClick(null);
        btnOk.OnPointerClick(null); // a second tap before the panel goes: listeners were cleared
        EnginePlayer.Frame();
        Assert.Equal(1, ok.n);
        Assert.Null(UIKit.GetPanel<NoticeTips>());

        // Type 1 shows Yes and No and the title background, even with an empty title.
        var data = new NoticeTipsData { type = 1, title = "", yesCommand = yes, noCommand = no };
        p = Notice(data);
        Assert.Equal((false, true, true), (p.BtnOK.gameObject.activeSelf, p.BtnYes.gameObject.activeSelf, p.BtnNo.gameObject.activeSelf));
        Assert.True(p.TitleBg.gameObject.activeSelf);
        Assert.Equal("", p.Title.text);
        EnginePlayer.Click(p.BtnYes.gameObject);
        Assert.Null(UIKit.GetPanel<NoticeTips>());
        // Reopening with the same data and pressing No runs only no's command, leaving one run of
        // each command.
        EnginePlayer.Click(Notice(data).BtnNo.gameObject);
        Assert.Equal((1, 1, 1), (ok.n, yes.n, no.n));
        Assert.Null(UIKit.GetPanel<NoticeTips>());

        // Opening NoticeTips with no data logs the error text.
        Assert.Contains("创建弹板报错", Logged(() => WindowManager.Instance.OpenUI<NoticeTips>()));
    }

    [Fact]
    public void SettingSwitchesAudioOpensPrivacyAndCloses()
    {
        Audio(false);
        var s = WindowManager.Instance.OpenUI<UI_Setting>();
        EnginePlayer.Frame();
        // With sound off the panel shows BtnOff; clicking it turns all three settings on and swaps
        // the buttons.
        EnginePlayer.Click(s.BtnOff.gameObject);
        var st = AudioKit.Settings;
        Assert.True(st.IsSoundOn.Value && st.IsMusicOn.Value && st.IsVoiceOn.Value);
        Assert.Equal((true, false), (s.BtnOn.gameObject.activeSelf, s.BtnOff.gameObject.activeSelf));
        EnginePlayer.Click(s.BtnOn.gameObject);
        Assert.False(st.IsSoundOn.Value || st.IsMusicOn.Value || st.IsVoiceOn.Value);
        Assert.Equal((false, true), (s.BtnOn.gameObject.activeSelf, s.BtnOff.gameObject.activeSelf));
        // BtnSetting only logs a privacy-window message.
        Assert.Contains("privacy settings window", Logged(() => EnginePlayer.Click(s.BtnSetting.gameObject)));
        EnginePlayer.Click(s.BtnClose.gameObject);
        Assert.Null(UIKit.GetPanel<UI_Setting>());
        // Opened again with sound on, it shows the button that mutes.
        Audio(true);
        s = WindowManager.Instance.OpenUI<UI_Setting>();
        EnginePlayer.Frame();
        Assert.Equal((true, false), (s.BtnOn.gameObject.activeSelf, s.BtnOff.gameObject.activeSelf));
    }

    [Fact]
    public void GuanShowsOneSwimmingFish_BackCloses()
    {
        var g = WindowManager.Instance.OpenUI<UI_Guan>();
        EnginePlayer.Run(0.1f);
        // A tenth of a second after opening, the panel holds exactly one active fish with a
        // FishController, and a second later its x has changed.
        var fish = Assert.Single(g.fish.transform.Cast<Transform>());
        Assert.True(fish.gameObject.activeInHierarchy);
        Assert.NotNull(fish.GetComponent<FishController>());
        var x = fish.localPosition.x;
        EnginePlayer.Run(1f);
        Assert.NotEqual(x, fish.localPosition.x);
        // btnBack removes the panel.
        EnginePlayer.Click(g.btnBack.gameObject);
        Assert.Null(UIKit.GetPanel<UI_Guan>());
    }
}
