/*
 * A local-data subclass of BaseData; its constructor only chains to the base.
 */
using RFrame.SL;
using UnityEngine;

namespace SDATA
{
    public class BaseLocalData : BaseData
    {
        public BaseLocalData() : base()
        {
            
        }
    }
}
