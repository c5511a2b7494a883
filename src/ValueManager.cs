/*
 * Reads global coefficients from the SDATA.DataValue table by id. A value comes back as a number,
 * a description string, or a comma-separated list split into strings or parsed into ints.
 */
using QFramework;
using System;

/// <summary>
/// 全局系数
/// </summary>
public class ValueManager : Singleton<ValueManager>
{
    private ValueManager()
    {
    }

    public int GetNumber(int id)
    {
        return SDATA.DataValue.getData(id).getNum();
    }

    public string GetString(int id)
    {
        return SDATA.DataValue.getData(id).getDes();
    }

    public int[] GetArrayForInt(int id)
    {
        var strArray = SDATA.DataValue.getData(id).getList().Split(',');
        int [] resArray = new int[strArray.Length];
        for (int i = 0;i < strArray.Length;i++)
        {
            // int.Parse accepts spaces around an item, but an empty item, such as one left by a
            // trailing comma, throws FormatException.
            resArray[i] = int.Parse(strArray[i]);
        }
        return resArray;
    }

    public string[] GetArrayForString(int id)
    {
        return SDATA.DataValue.getData(id).getList().Split(',');
    }

    public override void Dispose()
    {
        mInstance = null;
    }
}
