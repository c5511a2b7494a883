/*
 * Tests the tab-separated table reader: DataUtil.ReadTable fills a dictionary of row objects from
 * text, while DataWord, DataValue, DataProp and DataDrop load their rows from files on first read
 * and keep them in a cache. ValueManager and CodeHelper are then checked through those tables. A
 * test that parses text by hand clears the cache in a finally block, so later reads go back to the
 * files.
 */
using System.Collections.Generic;
using System.Globalization;
using SDATA;
using Xunit;

public class DataTableTests : SceneTest
{
    /// <summary>
    /// The header columns id, f, d, fs and ds of the text below fill these fields with the same
    /// names after the underscore.
    /// </summary>
    class Decimals { internal int _id; internal float _f; internal double _d; internal List<float> _fs = new List<float>(); internal List<double> _ds = new List<double>(); }

    [Fact]
    public void DecimalsReadWithAPointOnACommaLocale()
    {
        var old = CultureInfo.CurrentCulture;
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        // Under this culture "0.5" would mean five, so the asserts show the reader parses decimals
        // with a point whatever the current culture; the finally block restores the culture for
        // other tests.
        CultureInfo.CurrentCulture = comma;
        try
        {
            // A list cell splits on '_', so "1.5_3" becomes [1.5, 3].
            string text = "id\tf\td\tfs\tds\n1\t0.5\t2.25\t1.5_3\t0.1_4\n";
            var dic = new Dictionary<int, Decimals>();
            DataUtil.ReadTable(ref text, "decimals", ref dic, "id");
            var row = dic[1];
            Assert.Equal((0.5f, 2.25), (row._f, row._d));
            Assert.Equal(new[] { 1.5f, 3f }, row._fs);
            Assert.Equal(new[] { 0.1, 4 }, row._ds);
        }
        finally { CultureInfo.CurrentCulture = old; }
    }

    [Fact]
    public void TablesLoadFromTheirFiles()
    {
        DataUtil.ClearAllTableCache();
        Assert.Equal("小时", DataWord.getData(52).getCn());
        Assert.Equal("Weapon", DataWord.getData(319).getEn());
        Assert.Equal(22, DataWord.getAllData().Count);
        Assert.Equal("测试", DataValue.getData(1).getDes());
        Assert.Equal(3, DataValue.getAllData().Count);
        var prop = DataProp.getData("2001");
        Assert.Equal((5, "icon_baoxiang1_1", 100000), (prop.getQuality(), prop.getIcon(), prop.getParam1()));
        Assert.Equal(3, DataProp.getAllData().Count);
        var drop = DataDrop.getData(2);
        Assert.Equal(("1002", 4000), (drop.getRealId(), drop.getScale()));
        Assert.Equal(3, DataDrop.getAllData().Count);
        Assert.Null(DataDrop.getData(99));
    }

    [Fact]
    public void ParseFillsOnlyAnEmptyCacheAndClearingReloads()
    {
        try
        {
            DataValue.ClearCache();
            string text = "id\tnum\tdes\tlist\n7\t70\tseven\t1\n\n8\t80\tafter blank\t1\n";
            // The blank line ends the rows, so 8 is never read, and parsing replaces the file
            // load, so row 1 is absent too.
            DataValue.ParseAllData(ref text);
            Assert.Equal(70, DataValue.getData(7).getNum());
            Assert.Null(DataValue.getData(8));
            Assert.Null(DataValue.getData(1));
            string other = "id\tnum\tdes\tlist\n9\t90\tnine\t1\n";
            // The cache already holds row 7, so this second parse is ignored and row 9 never
            // appears.
            DataValue.ParseAllData(ref other);
            Assert.Null(DataValue.getData(9));

            DataValue.ClearCache();
            // After clearing, the first read loads the table from its file again, where row 1 has
            // num 10.
            Assert.Equal(10, DataValue.getData(1).getNum());
            DataWord.getData(52);
            DataUtil.ClearAllTableCache();
            Assert.Empty(DataValue.getCache());
            Assert.Empty(DataWord.getCache());
        }
        finally { DataValue.ClearCache(); }
    }

    [Fact]
    public void ValueManagerReadsNumbersStringsAndLists()
    {
        var v = ValueManager.Instance;
        Assert.Equal(100, v.GetNumber(3));
        Assert.Equal("氧气时长", v.GetString(3));
        Assert.Equal(new[] { 5, 20, 100 }, v.GetArrayForInt(3));
        Assert.Equal(new[] { "a", "b", "c" }, v.GetArrayForString(2));
        // Entry 2 holds the list a, b, c, which cannot be read as ints.
        Assert.Throws<System.FormatException>(() => v.GetArrayForInt(2));
    }

    [Fact]
    public void CodeHelperWords()
    {
        DataWord.ClearCache();
        // Ids 0 and -1 give an empty word without loading the table, as the empty cache on the
        // next check shows.
        Assert.Equal("", CodeHelper.GetWord(0));
        Assert.Equal("", CodeHelper.GetWord(-1));
        Assert.Empty(DataWord.getCache());
        Assert.Equal("设置", CodeHelper.GetWord(100));
        Assert.Equal("", CodeHelper.GetWord(99999));
        Assert.Equal("武器", CodeHelper.GetPetEquipWord(1));
        Assert.Equal("项圈", CodeHelper.GetPetEquipWord(4));
        Assert.Equal("普通", CodeHelper.GetQualityName(1));
        Assert.Equal("神话", CodeHelper.GetQualityName(6));
        // Quality names run 1..6; 7 gives an empty string.
        Assert.Equal("", CodeHelper.GetQualityName(7));
    }
}
