/*
 * Singleton with no state of its own; Dispose only clears the stored instance.
 */
using UnityEngine;
using QFramework;
/// <summary>
/// 单位管理器
/// </summary>
public class DataUpManager : Singleton<DataUpManager>
{
    private DataUpManager() { }
    public override void Dispose()
    {
        mInstance = null;
    }
}
