/*
 * Connects to a RoboRealm partner service, subscribes to its notifications, and sets it to capture
 * variables from localhost port 6060. It then runs a centre-of-gravity program and queries the COG
 * variables once, printing the result. The service's own state is empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using W3C.Soap;
using RoboRealm.Proxy;
using RoboRealmOperations = RoboRealm.Proxy.InterfaceOperations;

namespace JalsaTor
{
    [DisplayName("JalsaTor")]
    [Description("JalsaTor service (no description provided)")]
    [Contract(Contract.Identifier)]
    class JalsaTorService : DsspServiceBase
    {
        [ServiceState]
        private JalsaTorState _state = new JalsaTorState();

        [ServicePort("/JalsaTor", AllowMultipleInstances = true)]
        private JalsaTorOperations _mainPort = new JalsaTorOperations();

        [Partner("realm",
            Contract = "http://www.roborealm.com/2008/12/interface.html",
            CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        private RoboRealmOperations _realmPort = new RoboRealmOperations();
        /// <summary>
        /// Receives the realm partner's notifications through the subscription made in Start.
        /// </summary>
        private RoboRealmOperations _realmNotify = new RoboRealmOperations();

        public JalsaTorService(DsspServiceCreationPort creationPort) :
            base(creationPort)
        {
        }

        protected override void Start()
        {
            // Runs the base startup before any partner requests are sent.
            base.Start();

            _realmPort.Subscribe(_realmNotify);
            _realmPort.SetCapture(new SetCaptureRequest
            {
               captureImage = false,
               captureVariable = true,
               Hostname = "localhost",
               Port = 6060
            });
            // Execute has no yield, so calling it directly runs its body at once and sends the
            // program request; the null it returns is discarded.
            Execute(null);
            // SpawnIterator runs GetVariable as a CCR task; the whole string "COG_X,COG_Y" is
            // passed as its single argument.
            SpawnIterator("COG_X,COG_Y", GetVariable);
        }

        public IEnumerator<ITask> Execute(String txt) 
        {
            // A null argument falls back to the default centre-of-gravity program.
            if (txt == null)
                txt = "<Center_of_Gravity></Center_of_Gravity>";

            _realmPort.ExecuteProgram(new ExecuteProgramRequest
            {
                Source = txt
            });
            return null;
        }

        public IEnumerator<ITask> GetVariable(String txt)
        {
            QueryVariablesRequest req = new QueryVariablesRequest();
            req._names = new List<String>();
            // The names list holds exactly one entry, the string as given.
            req._names.Add(txt);
            // Choice handles whichever arrives, the response or a fault; faults are dropped
            // silently.
            yield return Arbiter.Choice<QueryVariablesResponse, W3C.Soap.Fault>(
                _realmPort.QueryVariables(req),
                delegate(QueryVariablesResponse res) 
                {
                    // Reads indexes 0 and 1, so the response must hold at least two values.
                    Console.WriteLine("COG: " + res._values[0] + "," +  res._values[1]);
                },
                delegate(W3C.Soap.Fault f) {});
            yield break;
        }
    }
}
