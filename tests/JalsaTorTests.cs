/*
 * Drives JalsaTorService through the stub DSS host: each test fills RoboRealm's static variable
 * table, creates the service by its type name and then checks the captured console text, the
 * program the service sent, the state answered to a Get, or the registered transforms.
 */
using System;
using System.IO;
using Dss.Transforms.TransformJalsaTor;
using JalsaTor;
using Microsoft.Dss.Core.Transforms;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using RoboRealm.Proxy;
using Xunit;

public class JalsaTorTests
{
    private static String Start(params String[] variables)
    {
        // Variables is static and shared by every test, so it is cleared first; the arguments are
        // name, value pairs, as in Start("COG_X", "160").
        InterfaceOperations.Variables.Clear();
        for (int i = 0; i < variables.Length; i += 2)
            InterfaceOperations.Variables[variables[i]] = variables[i + 1];
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            // The stub CCR runs posted work on the posting thread, so what the service prints
            // while starting lands in output, and finally restores the console even if creation
            // throws.
            DsspServiceBase.CreateService(Type.GetType("JalsaTor.JalsaTorService, JalsaTor"));
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void StartCapturesVariablesRunsTheCogProgramAndPrintsTheCog()
    {
        String output = Start("COG_X", "160", "COG_Y", "120");
        Assert.Contains("SetCapture: image False, variables True, localhost:6060", output);
        Assert.Equal("<Center_of_Gravity></Center_of_Gravity>", InterfaceOperations.Program);
        Assert.Contains("COG: 160,120" + Environment.NewLine, output);
    }

    [Fact]
    public void AnUnknownVariablePrintsNoCog()
    {
        // COG_Y is left undefined, so a query naming it gets a Fault from the stub instead of
        // values.
        Assert.DoesNotContain("COG:", Start("COG_X", "160"));
    }

    [Fact]
    public void GetOnTheMainPortAnswersWithTheState()
    {
        Start();
        Get get = new Get();
        ((JalsaTorOperations)DsspServiceBase.Directory["/JalsaTor"]).Post(get);
        JalsaTorState state;
        // The stub's Start answers a Get as it is posted, so the state already waits on P0 when
        // Post returns.
        Assert.True(get.ResponsePort.P0.Test(out state));
    }

    [Fact]
    public void TransformsTurnTheStateIntoTheProxyTypeAndBack()
    {
        Transforms.Register();
        object proxy = TransformBase.SourceTransforms[typeof(JalsaTorState)](new JalsaTorState());
        Assert.IsType<JalsaTor.Proxy.JalsaTorState>(proxy);
        Assert.IsType<JalsaTorState>(TransformBase.ProxyTransforms[typeof(JalsaTor.Proxy.JalsaTorState)](proxy));
    }
}
