// Stand-in for DSS (Microsoft.Dss.*, W3C.Soap), with the service base that DssHost starts.
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;

namespace W3C.Soap
{
    public class Fault
    {
    }
}

namespace Microsoft.Dss.Core.Attributes
{
    public class ContractAttribute : Attribute
    {
        /// <summary>
        /// The identifier is dropped here, whereas the DSS attribute keeps it as Identifier.
        /// </summary>
        public ContractAttribute(String identifier)
        {
        }
    }

    public class DataContractAttribute : Attribute
    {
    }

    public class DataMemberAttribute : Attribute
    {
    }

    public class ServiceStateAttribute : Attribute
    {
    }

    public class ServicePortAttribute : Attribute
    {
        public ServicePortAttribute(String path = null)
        {
            Path = path;
        }

        public String Path { get; }
        public bool AllowMultipleInstances { get; set; }
    }

    public enum PartnerCreationPolicy
    {
        CreateAlways
    }

    public class PartnerAttribute : Attribute
    {
        public PartnerAttribute(String name)
        {
        }

        public String Contract { get; set; }
        public PartnerCreationPolicy CreationPolicy { get; set; }
    }
}

namespace Microsoft.Dss.Core.Transforms
{
    public delegate object Transform(object transformFrom);

    public class TransformBase
    {
        public static readonly Dictionary<Type, Transform> ProxyTransforms = new();
        public static readonly Dictionary<Type, Transform> SourceTransforms = new();

        public static void AddProxyTransform(Type from, Transform transform)
        {
            ProxyTransforms[from] = transform;
        }

        public static void AddSourceTransform(Type from, Transform transform)
        {
            SourceTransforms[from] = transform;
        }
    }
}

namespace Microsoft.Dss.ServiceModel.Dssp
{
    public class DsspServiceCreationPort
    {
    }

    public class DsspDefaultLookup
    {
    }

    public class DsspDefaultDrop
    {
    }

    public class GetRequestType
    {
    }

    internal interface IGet<out TResponse>
    {
        TResponse ResponsePort { get; }
    }

    public class Get<TBody, TResponse> : IGet<TResponse>
        where TResponse : IPortSet, new()
    {
        public Get()
            : this(default)
        {
        }

        public Get(TBody body)
            : this(body, new TResponse())
        {
        }

        /// <summary>
        /// The body is dropped here, whereas a DSS Get keeps it as its Body.
        /// </summary>
        public Get(TBody body, TResponse responsePort)
        {
            ResponsePort = responsePort;
        }

        public TResponse ResponsePort { get; }
    }
}

namespace Microsoft.Dss.ServiceModel.DsspServiceBase
{
    public class DsspServiceBase
    {
        public static readonly Dictionary<String, object> Directory = new();

        public DsspServiceBase(DsspServiceCreationPort creationPort)
        {
        }

        public static void CreateService(Type serviceType)
        {
            ((DsspServiceBase)Activator.CreateInstance(serviceType, new DsspServiceCreationPort())).Start();
        }

        /// <summary>
        /// Unlike the DSS base, which activates the handlers a service marks with attributes, this
        /// Start only registers each ServicePort field's value under its path in the static
        /// Directory and answers every Get posted on that port's properties with the ServiceState
        /// field's current value.
        /// </summary>
        protected virtual void Start()
        {
            FieldInfo stateField = null;
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (field.IsDefined(typeof(ServiceStateAttribute)))
                    stateField = field;
                ServicePortAttribute servicePort = field.GetCustomAttribute<ServicePortAttribute>();
                if (servicePort == null)
                    continue;
                object mainPort = field.GetValue(this);
                Directory[servicePort.Path] = mainPort;
                foreach (PropertyInfo port in mainPort.GetType().GetProperties())
                {
                    IPort<IGet<IPortSet>> getPort = port.GetValue(mainPort) as IPort<IGet<IPortSet>>;
                    if (getPort != null)
                        getPort.Receive(get => get.ResponsePort.PostUnknownType(stateField.GetValue(this)), true);
                }
            }
        }

        protected void SpawnIterator<T>(T state, IteratorHandler<T> handler)
        {
            Run(handler(state));
        }

        private static void Run(IEnumerator<ITask> iterator)
        {
            if (iterator != null && iterator.MoveNext())
                iterator.Current.Execute(() => Run(iterator));
        }
    }
}
