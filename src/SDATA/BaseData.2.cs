using UnityEngine;

namespace SDATA
{
    /// <summary>
    /// 数据基类
    /// </summary>
    public class BaseData
    {
        /// <summary>
        /// ClearAllTableCache finds table classes only among direct subclasses of this type.
        /// </summary>
        public BaseData()
        {

        }
    }
}
