// Stand-in for RFrame.SL.ConfigList, the base class named by src/SDATA/BaseData.cs; no member of it is
// called. BaseData.cs also names the namespace RFrame.SDT, which an assembly only holds through a type.
namespace RFrame.SL
{
    public class ConfigList { }
}

namespace RFrame.SDT
{
    internal class Namespace { }
}
