/*
 * Tests the game's helper classes against fixed inputs: time and number formatting, quality names
 * and colours, greying a button, layers, sprite atlases, the screen layout in AppConfig,
 * MultiKeyDictionary and the random source. Each test builds what it needs, either plain values or
 * GameObjects with stub components, and compares the helper's output with literal expectations.
 * The date test is the exception: it derives its expectations from the local time zone.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests : SceneTest
{
    [Fact]
    public void GetTimeFormatsTheLocalDate()
    {
        int ts = 1583118245; // 2020-03-02 03:04:05 UTC
        // The expected fields come from the same Unix time moved into the local time zone, so the
        // test holds wherever it runs; each format id 1..6 lays them out differently.
        var d = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(ts);
        string y = $"{d.Year:D4}", M = $"{d.Month:D2}", D = $"{d.Day:D2}", t = $"{d.Hour:D2}:{d.Minute:D2}";
        Assert.Equal($"{y}-{M}-{D} {t}", FormatHelper.GetTime(2, ts));
        Assert.Equal($"{y}-{M}-{D}", FormatHelper.GetTime(3, ts));
        Assert.Equal($"{d.Year}年{d.Month}月{d.Day}日{d.Hour}时{d.Minute}分{d.Second}秒", FormatHelper.GetTime(4, ts));
        Assert.Equal($"{y}.{M}.{D}", FormatHelper.GetTime(5, ts));
        Assert.Equal($"{D}/{M}/{y}", FormatHelper.GetTime(6, ts));
        Assert.Equal($"{y}/{M}/{D} {t}:{d.Second:D2}", FormatHelper.GetTime(1, ts));
    }

    [Fact]
    public void TimeAndNumberHelpers()
    {
        // 3602 seconds is 1 hour and 2 seconds; zero parts are left out, so 0 gives an empty
        // string.
        Assert.Equal("1小时2秒", CodeHelper.TimeToHours(3602));
        Assert.Equal("1分钟", CodeHelper.TimeToHours(60));
        Assert.Equal("", CodeHelper.TimeToHours(0));
        // 90061 = 25 × 3600 + 61, shown as 25:01:01 in hours, or as 1 day plus 01:01:01.
        Assert.Equal("25:01:01", CodeHelper.ConvertTimeToHours(90061));
        Assert.Equal("1d  01:01:01", CodeHelper.ConvertTimeToDays(90061));
        // Traced per input: -1 gives "----"; 0 and 10 give ""; 11 through 7199 give 1H; 7200 gives
        // 2H; 86400 gives 24H; 86401 gives 1D.
        Assert.Equal("----|||1H|1H|1H|2H|24H|1D", string.Join("|", Array.ConvertAll(
            new[] { -1, 0, 10, 11, 3600, 7199, 7200, 86400, 86401 }, CodeHelper.ConvertTimeToOffline)));
        // From 10000 up, a number keeps three significant digits, truncated, not rounded: 15999 is
        // 15K, 1234567 is 1.23M and 123456789 is 123M. 1000000000000 shows as 999B.
        Assert.Equal("9999|10K|15K|1M|1.23M|1.5M|12.3M|123M|1B|2.5B|12.3B|999B", string.Join("|", Array.ConvertAll(
            new[] { 9999, 10000, 15999, 1000000, 1234567, 1500000, 12345678, 123456789, 1000000000, 2500000000, 12345678901, 1000000000000 },
            v => CodeHelper.SetTextNumberPub(v))));
        Assert.Equal("9999", CodeHelper.SetTextNumberPub(9999));
        // Day starts fall at -28800 and 57600, 86400 apart, so 0 and 57599 both belong to the day
        // that began at -28800.
        Assert.Equal((-28800, 57600), (CodeHelper.Zero(0), CodeHelper.Nextzero(0)));
        Assert.Equal((57600, 144000), (CodeHelper.Zero(57600), CodeHelper.Nextzero(57600)));
        Assert.Equal(-28800, CodeHelper.Zero(57599));
        Assert.Equal(4, CodeHelper.Utf8Length("aé中"));
        // Only 1..9 map to numerals; 0 and 10 give "".
        Assert.Equal("Ⅰ|Ⅸ||", string.Join("|", Array.ConvertAll(new[] { 1, 9, 0, 10 }, CodeHelper.GetRomanNumerals)));
        // Quality 1 is #9fff52: 0x9f = 159, and 159/255 ≈ 0.6235294; 0x52 = 82, and 82/255 ≈
        // 0.3215686. An unknown quality gives white as a Color, but "" as a tagged string.
        Assert.Equal(new Color(0.6235294f, 1, 0.3215686f), CodeHelper.GetQualityColor(1));
        Assert.Equal(new Color(0.9568627f, 0.8f, 0), CodeHelper.GetQualityColor(6));
        Assert.Equal(Color.white, CodeHelper.GetQualityColor(7));
        Assert.Equal("<color=#9fff52>x</color>", CodeHelper.GetQualityColor(1, "x"));
        Assert.Equal("<color=#f4b500>x</color>", CodeHelper.GetQualityColor(6, "x"));
        Assert.Equal("", CodeHelper.GetQualityColor(0, "x"));
        // The last argument compares to three decimal places; pointing down gives 270 and pointing
        // left gives 180 after Angle180To360.
        Assert.Equal(270, CodeHelper.Angle180To360(CodeHelper.PointToAngle(new Vector2(1, 1), new Vector2(1, 0))), 3);
        Assert.Equal(180, CodeHelper.Angle180To360(CodeHelper.PointToAngle(Vector2.zero, new Vector2(-1, 0))), 3);
    }

    [Fact]
    public void SetShaderGreysAndRestores()
    {
        var go = new GameObject("btn");
        var image = go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        // The default material is kept so the restore can be checked as the same instance, not
        // just the same name.
        var plain = image.material;
        CodeHelper.SetShader(go, true);
        Assert.Equal(("GreyColor", Color.black, false), (image.material.name, image.color, button.enabled));
        CodeHelper.SetShader(go, false);
        Assert.Equal((plain, Color.white, true), (image.material, image.color, button.enabled));

        CodeHelper.SetShader(image, eBtnEffectTpye.Gray);
        Assert.Equal(("GreyColor", Color.black), (image.material.name, image.color));
        CodeHelper.SetShader(image, eBtnEffectTpye.None);
        Assert.Equal((plain, Color.white), (image.material, image.color));
    }

    [Fact]
    public void ChangeLayerSetsTheWholeHierarchy()
    {
        var root = new GameObject("root");
        var child = new GameObject("child");
        child.transform.parent = root.transform;
        child.SetActive(false);
        var leaf = new GameObject("leaf");
        leaf.transform.parent = child.transform;
        // The child is inactive, yet it and its child still get layer 5 for "UI"; an unknown layer
        // name leaves every layer as it was.
        CodeHelper.ChangeLayer(root.transform, "UI");
        Assert.Equal((5, 5, 5), (root.layer, child.layer, leaf.layer));
        CodeHelper.ChangeLayer(root.transform, "NoSuchLayer");
        Assert.Equal((5, 5, 5), (root.layer, child.layer, leaf.layer));
    }

    [Fact]
    public void AtlasesLoadOnceAndGiveIcons()
    {
        var atlases = AtlasManager.Instance;
        atlases.LoadSpriteAtlas("iconatlas");
        atlases.LoadSpriteAtlas("commonatlas");
        var icons = atlases.GetSpriteAtlas("iconatlas");
        // Loading a name a second time keeps the first atlas instance.
        atlases.LoadSpriteAtlas("iconatlas");
        Assert.Same(icons, atlases.GetSpriteAtlas("iconatlas"));
        Assert.NotSame(icons, atlases.GetSpriteAtlas("commonatlas"));
        Assert.Equal("icon_bei1", atlases.GetIcon("icon_bei1").name);
        Assert.Null(atlases.GetIcon("no_such_icon"));
    }

    [Fact]
    public void AppConfigLayoutAndScreenEdges()
    {
        AppConfig.Init();
        Assert.Equal((1f, 0, 2778), (AppConfig.APPSCALERATE, AppConfig.APPLEFT, AppConfig.APPRIGHT));
        // The screen has the design's own shape, so nothing is widened or shifted.
        Assert.Equal((2778, 0), (AppConfig.AppMAXW, AppConfig.APPOFFSETX));
        // The screen is 2778 by 1284, and both ends of each axis count as outside: 0 and 2778
        // fail, 0.5 and 2777.5 pass.
        Assert.True(AppConfig.IsInScreen(0.5f, 0.5f));
        Assert.True(AppConfig.IsInScreen(2777.5f, 1283.5f));
        Assert.False(AppConfig.IsInScreen(0, 1));
        Assert.False(AppConfig.IsInScreen(2778, 1));
        Assert.False(AppConfig.IsInScreen(1, 0));
        Assert.False(AppConfig.IsInScreen(1, 1284));
    }

    [Fact]
    public void MultiKeyDictionaryIndexerCreatesAndContainsKeyDoesNot()
    {
        var d = new MultiKeyDictionary<string, int, string>();
        Assert.False(d.ContainsKey("a", 1));
        Assert.Empty(d);
        d["a"][1] = "x";
        Assert.True(d.ContainsKey("a", 1));
        Assert.False(d.ContainsKey("a", 2));
        // ContainsKey adds nothing, but reading d["b"] through the indexer creates an empty inner
        // dictionary, which is why Count reaches 2.
        Assert.Empty(d["b"]);
        Assert.Equal(2, d.Count);
    }

    [Fact]
    public void RandomStaysInRange()
    {
        var r = RandomManager.Instance;
        var seen = new bool[3];
        // 300 draws are expected to hit each of 0, 1 and 2, with every float in [0, 2) and never
        // exactly 2.
        for (int i = 0; i < 300; i++)
        {
            seen[r.NextInt(3)] = true;
            float f = r.NextFloat(2);
            Assert.InRange(f, 0, 2);
            Assert.NotEqual(2, f);
        }
        Assert.All(seen, Assert.True);
    }
}
