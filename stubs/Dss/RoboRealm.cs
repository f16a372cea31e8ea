// Stand-in for RoboRealm (RoboRealm.Proxy): its DSS service and the vision program behind it.
using System;
using System.Collections.Generic;
using Microsoft.Ccr.Core;
using W3C.Soap;

namespace RoboRealm.Proxy
{
    public class SetCaptureRequest
    {
        public bool captureImage;
        public bool captureVariable;
        public String Hostname;
        public int Port;
    }

    public class ExecuteProgramRequest
    {
        public String Source;
    }

    public class QueryVariablesRequest
    {
        public List<String> _names;
    }

    public class QueryVariablesResponse
    {
        public List<String> _values;
    }

    public class InterfaceOperations : Port<SetCaptureRequest>
    {
        public static readonly Dictionary<String, String> Variables = new();
        public static String Program;

        private readonly List<Port<SetCaptureRequest>> _subscribers = new();

        public void Subscribe(Port<SetCaptureRequest> notificationPort)
        {
            _subscribers.Add(notificationPort);
        }

        public void SetCapture(SetCaptureRequest request)
        {
            Console.WriteLine($"SetCapture: image {request.captureImage}, variables {request.captureVariable}, {request.Hostname}:{request.Port}");
            foreach (Port<SetCaptureRequest> subscriber in _subscribers)
                subscriber.Post(request);
        }

        public void ExecuteProgram(ExecuteProgramRequest request)
        {
            Program = request.Source;
            Console.WriteLine("ExecuteProgram: " + Program);
        }

        public PortSet<QueryVariablesResponse, Fault> QueryVariables(QueryVariablesRequest request)
        {
            PortSet<QueryVariablesResponse, Fault> responsePort = new();
            QueryVariablesResponse response = new() { _values = new() };
            foreach (String names in request._names)
            {
                foreach (String name in names.Split(','))
                {
                    String value;
                    if (!Variables.TryGetValue(name, out value))
                    {
                        responsePort.Post(new Fault());
                        return responsePort;
                    }
                    response._values.Add(value);
                }
            }
            responsePort.Post(response);
            return responsePort;
        }
    }
}
