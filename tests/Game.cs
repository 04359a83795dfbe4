// The tests' way into the game: the example host's scene and commands, a save of their own, and the game server
// stand-in on a loopback port.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
    public static readonly int ServerPort = StartServer();
    public readonly StringWriter Out = new StringWriter();
    public readonly Host Host;

    static int StartServer()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        GameServer.Start(port);
        return port;
    }

    /// <summary>Starts the game on a save holding these prefs ("KEY=VALUE"); "done" stands for a finished tutorial.</summary>
    public Game(params string[] _prefs)
    {
        Environment.SetEnvironmentVariable("SOLROFEN_SERVER", "http://127.0.0.1:" + ServerPort);
        string file = Path.Combine(Path.GetTempPath(), "tapjoyunity-test-" + Guid.NewGuid() + ".prefs.json");
        var prefs = _prefs.Select(p => p == "done" ? "Tutorial_Mode_Done=Y" : p).ToDictionary(p => p.Split('=')[0], p => p.Substring(p.IndexOf('=') + 1));
        File.WriteAllText(file, System.Text.Json.JsonSerializer.Serialize(prefs));
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
        UnityEngine.Random.InitState(7);
        Host = new Host(Out);
    }

    public string Run(params string[] _lines)
    {
        Out.GetStringBuilder().Clear();
        foreach (string line in _lines) Host.Run(line);
        return Out.ToString();
    }

    public static GameObject Find(string _name) { return Host.Find(_name); }
    public static T Get<T>(string _name) { return Host.Find(_name).GetComponent<T>(); }
    public static string Pref(string _key) { return PlayerPrefs.GetString(_key); }
    public static string Label(string _name) { return Get<UILabel>(_name).text; }
    public static csPlayGameController Play { get { return csPlayGameController.GetPlayGameController(); } }
    public static BigInteger Cash(csCashItemInfoManager.CashStateType _type) { return csCashItemInfoManager.GetInstance().GetItemCountCash(_type); }
}
