using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The game and the engine stand-in keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The example's scene, built afresh for each test, with its frames and typed commands; and the
// server stand-in in-process.
public static class TestScene
{
    public static void Build(string address = "127.0.0.1:8080")
    {
        EngineHost.Reset();
        SceneBuilder.Build(address);
        Commands.Frame();
    }

    // Runs typed commands as the example does and returns what they printed.
    public static string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        foreach (string line in lines)
        {
            Commands.Run(line, output);
        }
        return output.ToString();
    }

    // Runs frames in real time until the condition holds: the server's packets arrive on
    // another thread.
    public static void FramesUntil(Func<bool> condition, double seconds = 10)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out waiting");
            Commands.Frame();
            Thread.Sleep(5);
        }
    }

    // Runs frames in real time for a while.
    public static void FramesFor(double seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            Commands.Frame();
            Thread.Sleep(5);
        }
    }

    // A server stand-in on a free loopback port; its address goes into the scene.
    public static GameServer.Server StartServer(out string address)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        address = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        GameServer.Server server = new GameServer.Server(address);
        server.StartAsync().Wait();
        return server;
    }
}
