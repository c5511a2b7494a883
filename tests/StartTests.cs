/*
 * Drives the game's start-up by setting network reachability, adding an InitGame component to a
 * new object and stepping one frame, then checks which panels open. With network, start-up turns
 * all audio off and loads two atlases into AtlasManager's private cache. It shows Logo for about
 * two seconds before Main, and registers real-name callbacks where success only logs while
 * anti-addiction or failure quits. Without network only a notice appears, whose OK quits; with
 * AppConfig.USE_SDK false, Main opens at once even offline.
 */
using System.Collections;
using System.Reflection;
using ByteDance.Union;
using QFramework;
using QFramework.Example;
using Star.Venus;
using UnityEngine;
using Xunit;

/// <summary>The start: InitGame on the first scene's object, through its three paths.</summary>
public class StartTests : SceneTest
{
    static void StartGame(NetworkReachability net)
    {
        // Reachability is set before the component exists, so the single frame that follows
        // already sees it.
        Application.internetReachability = net;
        new GameObject("InitGame").AddComponent<InitGame>();
        EnginePlayer.Frame();
    }

    [Fact]
    public void WithNetworkShowsLogoThenMainAndSdkRefusalsQuit()
    {
        // Turns all three audio flags on and clears singleton state and callbacks, so the asserts
        // below reflect only what this start-up did.
        AudioKit.Settings.IsSoundOn.Value = AudioKit.Settings.IsMusicOn.Value = AudioKit.Settings.IsVoiceOn.Value = true;
        MusicManager.Instance.StopMusic();
        AtlasManager.Instance.Dispose();
        LGAbsRealName.AntiAddictionCallback = null;
        LGAbsRealName.GlobalRealNameFailCallback = null;
        LGAbsRealName.GlobalRealNameSuccessCallback = null;
        StartGame(NetworkReachability.ReachableViaLocalAreaNetwork);
        Assert.False(AudioKit.Settings.IsSoundOn.Value || AudioKit.Settings.IsMusicOn.Value || AudioKit.Settings.IsVoiceOn.Value);
        // The cache field is private, so it is read by reflection; the name "cache" must match the
        // field in AtlasManager.
        var atlases = (IDictionary)typeof(AtlasManager).GetField("cache", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AtlasManager.Instance);
        Assert.True(atlases.Contains("commonatlas") && atlases.Contains("iconatlas"));
        Assert.NotNull(UIKit.GetPanel<Logo>());
        // 1.9 s then 0.1 s brackets the logo time: Main is still absent at 1.9 s and has replaced
        // Logo at 2.0 s.
        EnginePlayer.Run(1.9f);
        Assert.Null(UIKit.GetPanel<Main>());
        EnginePlayer.Run(0.1f);
        Assert.Null(UIKit.GetPanel<Logo>());
        Assert.NotNull(UIKit.GetPanel<Main>());
        // Main's music is set but kept silent, since the start switched music off.
        Assert.False(AudioKit.Music.playing);
        AudioKit.Settings.IsMusicOn.Value = true;
        Assert.Equal(("1", true), (AudioKit.Music.clip.name, AudioKit.Music.playing));

        Assert.Contains("绑定实名认证成功的回调", Logged(() => LGAbsRealName.GlobalRealNameSuccessCallback(true, "")));
        Assert.False(Application.isQuitting);
        LGAbsRealName.AntiAddictionCallback();
        Assert.True(Application.isQuitting);
        // The quit flag is reset so the failure callback is shown to quit on its own.
        Application.isQuitting = false;
        LGAbsRealName.GlobalRealNameFailCallback(1, "cancelled");
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void WithoutNetworkOnlyANoticeWhoseOkQuits()
    {
        StartGame(NetworkReachability.NotReachable);
        var tips = UIKit.GetPanel<NoticeTips>();
        Assert.True(tips.gameObject.activeSelf);
        Assert.Equal("当前无网络连接,请检查网络后再试", tips.Content.text);
        Assert.Null(UIKit.GetPanel<Logo>());
        Assert.Null(UIKit.GetPanel<Main>());
        Assert.False(Application.isQuitting);
        EnginePlayer.Click(tips.BtnOK.gameObject);
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void WithSdkOffMainOpensDirectly()
    {
        // USE_SDK is static and shared by every test, so the finally restores it even when an
        // assert fails.
        AppConfig.USE_SDK = false;
        try
        {
            StartGame(NetworkReachability.NotReachable);
            Assert.NotNull(UIKit.GetPanel<Main>());
            Assert.Null(UIKit.GetPanel<Logo>());
            Assert.Null(UIKit.GetPanel<NoticeTips>());
        }
        finally { AppConfig.USE_SDK = true; }
    }
}
