/*
 * Joins SecsGemSerialEquipment to a PluStandIn process over a socat pseudo-terminal pair, and acts
 * as the equipment's ISerialEquipment so that alarm and event callbacks land in Notifications.
 * PluStandIn's output lines are gathered under a lock and consumed by WaitForStandIn, which
 * Command also uses to confirm each input line. Until polls every 20 ms and fails the test after
 * 15 seconds. Dispose kills every process started through Start. As a collection fixture, one
 * instance and its queues are shared by every test class in the "Link" collection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using SecsGemSerial.Core;

/// <summary>
/// Starts socat, the loader stand-in on one end and SecsGemSerialEquipment on the other, and
/// waits until the link is online.
/// </summary>
public class LinkFixture : ISerialEquipment, IDisposable
{
    public const string Module = "LinkTests";

    /// <summary>
    /// Holds each process started through Start, so that Dispose can kill them all.
    /// </summary>
    private readonly List<Process> _processes = new List<Process>();
    /// <summary>
    /// Holds PluStandIn output not yet consumed; it is locked because OutputDataReceived runs on
    /// another thread.
    /// </summary>
    private readonly List<string> _standInLines = new List<string>();
    private readonly Process _standIn;

    public SecsGemSerialEquipment Equipment { get; }
    public ConcurrentQueue<string> Notifications { get; } = new ConcurrentQueue<string>();
    public ConcurrentQueue<string> ReceivedData { get; } = new ConcurrentQueue<string>();

    public LinkFixture()
    {
        // The host end goes to the equipment, and the plu end is passed to PluStandIn as its
        // argument.
        StartPair(out string host, out string plu);
        _standIn = Start("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "PluStandIn.dll")}\" {plu}");
        _standIn.OutputDataReceived += (sender, e) =>
        {
            lock (_standInLines)
            {
                // e.Data is null when the stream ends; storing an empty string keeps line.Contains
                // in WaitForStandIn from meeting null.
                _standInLines.Add(e.Data ?? "");
            }
        };
        _standIn.BeginOutputReadLine();
        // Lets the equipment start only after PluStandIn has printed a line containing
        // "Listening".
        WaitForStandIn("Listening");

        Equipment = new SecsGemSerialEquipment(Module, new SerialOptions { Port = host }, new SecsGemSerialOptions());
        // NotifyAlarm and NotifyEvent below turn these callbacks into "alarm …" and "event …"
        // entries in Notifications.
        Equipment.SerialEquipment = this;
        Equipment.OnReceiveData += (sender, text) => ReceivedData.Enqueue(text);
        // If Initilize fails, the fixture cannot be built and the assert message carries its
        // reason.
        Assert.True(Equipment.Initilize(out string reason), reason);
        Until(() => Equipment.IsConnected);
    }

    public void StartPair(out string a, out string b)
    {
        // Each call gets a fresh temporary directory, so a second pair (SerialLinkTests makes one)
        // cannot clash with the first.
        string dir = Directory.CreateTempSubdirectory("secs").FullName;
        string first = a = Path.Combine(dir, "a");
        string second = b = Path.Combine(dir, "b");
        // socat creates two linked pseudo-terminals in raw mode without echo, and symlinks them at
        // the two paths.
        Start("socat", $"pty,raw,echo=0,link={first} pty,raw,echo=0,link={second}");
        // socat creates the links asynchronously, so a port cannot be opened until both paths
        // exist.
        Until(() => File.Exists(first) && File.Exists(second));
    }

    /// <summary>
    /// Gives the stand-in a line on its standard input and waits until it has taken it.
    /// </summary>
    public void Command(string line)
    {
        _standIn.StandardInput.WriteLine(line);
        // Consuming the echoed "> " line drops it and all lines before it, so later waits only
        // match output produced after this command.
        WaitForStandIn("> " + line);
    }

    /// <summary>
    /// Waits for a line of the stand-in that contains the text; that line and the ones before
    /// it are then dropped.
    /// </summary>
    public string WaitForStandIn(string text)
    {
        string found = null;
        Until(() =>
        {
            lock (_standInLines)
            {
                // The first match wins. For example, with ["x", "> online", "RECV S2F42 <B 0>."]
                // and text "RECV S2F42", index is 2 and all three lines are removed.
                int index = _standInLines.FindIndex(line => line.Contains(text));
                if (index >= 0)
                {
                    found = _standInLines[index];
                    _standInLines.RemoveRange(0, index + 1);
                }
                return found != null;
            }
        });
        return found;
    }

    public static void Until(Func<bool> condition)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition())
        {
            // The time is checked only after a failed poll, and the failing assert throws, which
            // ends the wait.
            Assert.True(watch.Elapsed.TotalSeconds < 15, "timed out");
            Thread.Sleep(20);
        }
    }

    public void NotifyAlarm(string alarm)
    {
        Notifications.Enqueue("alarm " + alarm);
    }

    public void NotifyEvent(int ceid)
    {
        Notifications.Enqueue("event " + ceid);
    }

    private Process Start(string file, string arguments)
    {
        // Redirected standard input is what Command writes to, and redirected output feeds
        // OutputDataReceived.
        Process process = Process.Start(new ProcessStartInfo(file, arguments) { RedirectStandardInput = true, RedirectStandardOutput = true });
        _processes.Add(process);
        return process;
    }

    public void Dispose()
    {
        _processes.ForEach(process => process.Kill());
    }
}

/// <summary>
/// Test classes marked [Collection("Link")] share the single LinkFixture and do not run in parallel
/// with each other.
/// </summary>
[CollectionDefinition("Link")]
public class LinkCollection : ICollectionFixture<LinkFixture>
{
}
