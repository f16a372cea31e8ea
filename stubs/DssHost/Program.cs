// Stand-in for DssHost: sets RoboRealm's variables from NAME=VALUE arguments, then creates and starts JalsaTorService.
using System;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using RoboRealm.Proxy;

namespace DssHost
{
    class Program
    {
        static void Main(String[] args)
        {
            foreach (String arg in args)
            {
                String[] variable = arg.Split('=', 2);
                InterfaceOperations.Variables[variable[0]] = variable[1];
            }
            DsspServiceBase.CreateService(Type.GetType("JalsaTor.JalsaTorService, JalsaTor"));
        }
    }
}
