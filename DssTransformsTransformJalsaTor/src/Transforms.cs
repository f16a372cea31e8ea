/*
 * Registers two converters between the proxy and service forms of JalsaTorState with the DSS
 * transform table; each ignores its input and returns one shared instance of the target type.
 */
using Microsoft.Ccr.Core;
using JalsaTor;
using JalsaTor.Proxy;
using ds = Microsoft.Dss.Core;
using W3C.Soap;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Transforms;
using Microsoft.Dss.ServiceModel.DsspServiceBase;

namespace Dss.Transforms.TransformJalsaTor

{
    public class Transforms : TransformBase
    {
        /// <summary>
        /// Static field initializers run before the static constructor body, so both instances
        /// exist before Register exposes the converters.
        /// </summary>
        static JalsaTor.Proxy.JalsaTorState _cachedProxyInstance = new JalsaTor.Proxy.JalsaTorState();
        static JalsaTor.JalsaTorState _cachedInstance = new JalsaTor.JalsaTorState();
        static Transforms()
        {
            Register();
        }
        
        public static void Register()
        {
            TransformBase.AddProxyTransform(typeof(JalsaTor.Proxy.JalsaTorState) , new Transform(JalsaTor_Proxy_JalsaTorState_TO_JalsaTor_JalsaTorState));
            TransformBase.AddSourceTransform(typeof(JalsaTor.JalsaTorState) , new Transform(JalsaTor_JalsaTorState_TO_JalsaTor_Proxy_JalsaTorState));
        }

        public static object JalsaTor_Proxy_JalsaTorState_TO_JalsaTor_JalsaTorState(object transformFrom)
        {
            // The same object comes back on every call, so changes to one result show in all later
            // ones.
            return _cachedInstance;
        }
        
        public static object JalsaTor_JalsaTorState_TO_JalsaTor_Proxy_JalsaTorState(object transformFrom)
        {
            // As in the other direction, transformFrom is never read.
            return _cachedProxyInstance;
        }
    }
}
