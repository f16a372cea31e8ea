using Microsoft.Dss.Core.Attributes;

namespace JalsaTor.Proxy
{
    /// <summary>
    /// The proxy's copy of JalsaTorState
    /// </summary>
    [DataContract]
    public class JalsaTorState
    {
    }
}
