// 通用数据接口

using RFrame.SDT;
using RFrame.SL;
using UnityEngine;

namespace SDATA
{
    /// <summary>
    /// 数据基类
    /// Shared base for data configs; adds nothing to ConfigList.
    /// </summary>
    public class BaseData : ConfigList
    {
        /// <summary>
        /// ClearAllTableCache finds table classes only among direct subclasses of this type.
        /// </summary>
        public BaseData()
        {

        }

    }
}
