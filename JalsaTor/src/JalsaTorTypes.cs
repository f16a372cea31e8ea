using System;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;


namespace JalsaTor
{
    /// <summary>
    /// JalsaTor Contract. Defines the constant "Identifier". This
    ///     constant must be set to the URL of the service's manifest
    ///     once the service has be created.
    /// </summary>
    public sealed class Contract
    {
        /// <summary>
        /// The DSS Contract Identifier for JalsaTor.
        /// </summary>
        [DataMember]
        public const String Identifier = 
            "http://schemas.tempuri.org/2012/02/jalsator.html";
    }

    /// <summary>
    /// JalsaTorState
    /// </summary>
    [DataContract]
    public class JalsaTorState
    {
    }

    /// <summary>
    /// JalsaTor Main Operations Port.  Must have a ServicePort attribute with this type as the second 
    /// parameter (the first is the service class).
    /// </summary>
    [ServicePort]
    public class JalsaTorOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, 
        Get>
    {
    }

    /// <summary>
    /// The Get operation gets the state of the service.
    /// </summary>
    public class Get : Get<GetRequestType, PortSet<JalsaTorState, Fault>>
    {
        /// <summary>
        /// Get operation
        /// </summary>
        public Get()
        {
        }

        /// <summary>
        /// Creates a Get request with the specified body.
        /// </summary>
        /// <param name="body">The body of the request.</param>
        public Get(GetRequestType body)
            : base(body)
        {
        }

        /// <summary>
        /// Creates a Get request with the specified body and response port.
        /// </summary>
        /// <param name="body">The body of the request.</param>
        /// <param name="responsePort">The response port.</param>
        public Get(GetRequestType body, PortSet<JalsaTorState, Fault> responsePort)
            : base(body, responsePort)
        {
        }
    }
}
