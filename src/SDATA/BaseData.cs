// 通用数据接口

using RFrame.SDT;
using RFrame.SL;
using UnityEngine;

namespace SDATA
{
    /// <summary>
    /// Shared base for data configs; adds nothing to ConfigList.
    /// </summary>
    public class BaseData : ConfigList
    {
        public BaseData()
        {

        }

    }
}
