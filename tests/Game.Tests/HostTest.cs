using System;
using System.IO;
using CnControls;
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example host on a fresh preferences file and plays a player's commands through it.
/// </summary>
public abstract class HostTest : IDisposable
{
    readonly string prefs = Path.GetTempFileName();
    protected readonly StringWriter output = new StringWriter();

    protected HostTest()
    {
        EngineHost.Log = line => output.WriteLine(line);
        EngineHost.Reset(prefs);
        MasterAudio.StopEverything();
        SDKManager.Instance().TestSetAdReady(false);
        SDKManager.Instance().TestSetPurchasesPaid(false);
        foreach (string axis in new[] { "Vertical", "Horizontal", "Jump" }) CnInputManager.SetAxis(axis, 0);
        TimeManager.scale = 1;
    }

    /// <summary>Opens the scene as a start of the program does; the same preferences file is kept.</summary>
    protected void Start(string scene)
    {
        Host.Start(scene, prefs);
    }

    protected string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands) Host.Run(command, output);
        return output.ToString().Substring(from);
    }

    protected GameObject Find(string name) { return Host.Find(name, false); }
    protected T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    protected GDEUserDataData User { get { return Main.Sington().GetUserData(); } }

    public void Dispose()
    {
        File.Delete(prefs);
    }
}
