using System;
using System.IO;
using System.Linq;
using System.Text;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.Util;
using SecsGem.Core;
using SecsGem.Core.EnumData;
using SecsGem.Core.Variables;
using SecsGemSerial.Core;
using SecsGemSerial.Core.EnumData;
using SecsGemSerial.Core.Model;
using SecsGemSerial.Core.Updater;

/// <summary>
/// The caller's requests, through SecsGemSerialEquipment to the loader stand-in and back.
/// </summary>
[Collection("Link")]
public class EquipmentTests
{
    private readonly LinkFixture _link;

    public EquipmentTests(LinkFixture link)
    {
        _link = link;
    }

    private SecsGemSerialEquipment Equipment => _link.Equipment;

    private FormattedStatusData Status()
    {
        Assert.True(Equipment.FormattedStatusRequest(out string reason), reason);
        return (FormattedStatusData)DATA.Poll(LinkFixture.Module, "FormattedStatusData");
    }

    [Fact]
    public void InitilizeGoesOnlineOnTheS1F2Reply()
    {
        Assert.True(Equipment.IsConnected);
        Assert.Contains(_link.ReceivedData, text => text.StartsWith("Receive:S1F2 "));
    }

    [Fact]
    public void InitilizeOnAPortThatCannotOpenGivesFalseAndAReason()
    {
        var equipment = new SecsGemSerialEquipment("NoPort", new SerialOptions { Port = "/nonexistent/tty" }, new SecsGemSerialOptions());
        Assert.False(equipment.Initilize(out string reason));
        Assert.Contains("/nonexistent/tty", reason);
    }

    [Fact]
    public void RequestWhileOfflineIsRefused()
    {
        // The updater is shared by every test, so the flag is put back in finally, or every later
        // request would be refused.
        Singleton<OnLineUpdater>.Instance.Online = false;
        try
        {
            Assert.False(Equipment.Loopback("offline", out string reason));
            Assert.Contains("disconnected", reason);
        }
        finally
        {
            Singleton<OnLineUpdater>.Instance.Online = true;
        }
    }

    [Fact]
    public void QueryAllSvidsReturnsTheLoadersWaferMapCountAndE84Signals()
    {
        _link.Command("map 1,2,4,1");
        // Sixteen flags with only the first and last set; the assertions pin which named signals
        // those two positions become.
        _link.Command("e84 1000000000000001");
        SmifData data = Equipment.QueryAllSvids(out string reason);
        Assert.NotNull(data);
        Assert.Equal(25, data.WaferMap.Count);
        Assert.Equal(new[] { EnumSlot.WaferPresent, EnumSlot.Empty, EnumSlot.CrossSlotted, EnumSlot.WaferPresent, EnumSlot.Empty }, data.WaferMap.Take(5));
        Assert.Equal(2, data.WaferCount);
        Assert.True(data.E84Signals.Valid && data.E84Signals.VS1);
        Assert.False(data.E84Signals.CS0);
    }

    [Fact]
    public void FormattedStatusRequestPublishesTheLoadersS1F6()
    {
        FormattedStatusData status = Status();
        Assert.Equal("UP", status.ARM_SW);
        Assert.Equal(EnumReadyStatus.PLUSReadyToLoad, status.RDYST);
        Assert.Equal(1, status.PIO_LU);
        Assert.Equal(1, status.PIO_LOCK);
    }

    [Fact]
    public void EnableReportSetsConstantZeroOnTheLoader()
    {
        Assert.True(Equipment.EnableReport(true, out string reason), reason);
        Assert.Equal(1, Status().ECV);
        Assert.True(Equipment.EnableReport(false, out reason), reason);
        Assert.Equal(0, Status().ECV);
    }

    [Fact]
    public void RemoteAndLocalControlSetTheLoadersMode()
    {
        Assert.True(Equipment.RemoteControl(out string reason), reason);
        Assert.Equal(0x41, Status().MODE);
        Assert.True(Equipment.LocalControl(out reason), reason);
        Assert.Equal(0x01, Status().MODE);
    }

    [Fact]
    public void RemoteCommandUnknownToTheLoaderGivesTheCmdaDescription()
    {
        Assert.True(Equipment.RemoteCommand(EnumRemoteCmd.HomeSmif, out string reason), reason);
        Assert.False(Equipment.RemoteCommand((EnumRemoteCmd)0x14, out reason));
        Assert.Equal("Command does not exist", reason);
    }

    [Fact]
    public void LoopbackReachesTheLoader()
    {
        Assert.True(Equipment.Loopback("ping-7", out string reason), reason);
        _link.WaitForStandIn("RECV S2F25 W <A \"ping-7\">");
    }

    [Fact]
    public void AutoAndManualModeSetTheAccessModeAndAnUnknownPortGivesTheCaackDescription()
    {
        // Ports 1 and 2 set ACSMODE from the first item of S3F27. Port 3 leaves it as is and gets
        // ack 3, described as "Invalid data or argument".
        Assert.True(Equipment.AutoMode(1, out string reason), reason);
        Assert.Equal((byte)EnumAccessMode.Auto, Status().ACSMODE);
        Assert.True(Equipment.ManualMode(2, out reason), reason);
        Assert.Equal((byte)EnumAccessMode.Manual, Status().ACSMODE);
        Assert.False(Equipment.AutoMode(3, out reason));
        Assert.Equal("Invalid data or argument", reason);
    }

    [Fact]
    public void TagsWrittenAreReadBackAndAReadBeforeAnyWriteGivesTheAck1Description()
    {
        Assert.Equal("", Equipment.TagReadRequest(out string reason));
        Assert.Equal("No tag data to read", reason);
        Assert.True(Equipment.WriteTag("LOT1;W2", out reason), reason);
        Assert.Equal("LOT1;W2" + new string(';', 10), Equipment.TagReadRequest(out reason));
    }

    [Fact]
    public void EnabledAlarmSendsTheAlarmIdAndAnUnknownNameIsRefusedLocally()
    {
        // The name is looked up locally, here to alarm id 2, and false is sent as ALED byte 0. An
        // unknown name fails before anything is sent.
        Assert.True(Equipment.EnabledAlarm(false, "Proccess Error", out string reason), reason);
        _link.WaitForStandIn("RECV S5F3 W <L [2] <B 0> <U2 2>>.");
        Assert.False(Equipment.EnabledAlarm(true, "No Such Alarm", out reason));
        Assert.StartsWith("No Such Alarm is not found", reason);
    }

    [Fact]
    public void NotifyAlarmSendsS5F1()
    {
        Assert.True(Equipment.NotifyAlarm(new AlarmVariable { Id = 1, Description = "Door open" }, out string reason), reason);
        // 128 is 0x80, the ALCD bit that marks the alarm as set in SEMI E5.
        _link.WaitForStandIn("RECV S5F1 W <L [3] <B 128> <U2 1> <A \"Door open\">>.");
    }

    [Fact]
    public void NotifyEventSendsS6F3()
    {
        Assert.True(Equipment.NotifyEvent(new CollectionEvent { Id = 9 }, out string reason), reason);
        // Event id 9 goes out as a single byte after a data id of 0.
        _link.WaitForStandIn("RECV S6F3 W <L [2] <B 0> <B 9>>.");
    }

    [Fact]
    public void SendSecsMessageSendsTheCallersPrimary()
    {
        SecsMessage message = SecsSendMessageFactory.CreateS2F25Message(0, "raw", HeaderType.ExcelSecs, 0, 1, 0);
        Assert.True(Equipment.SendSecsMessage(message, out string reason), reason);
        _link.WaitForStandIn("RECV S2F25 W <A \"raw\">");
        // The reply arrives asynchronously, so Until polls the equipment's received text rather
        // than checking once.
        LinkFixture.Until(() => _link.ReceivedData.Contains("Receive:S2F26 <A \"raw\">."));
    }

    [Fact]
    public void SentAndReceivedBytesReachTheLogFile()
    {
        // A fresh random text lets this test find its own lines in log files written by every
        // test. The sent bytes are logged as hex joined by dots, e.g. "log" gives 6c.6f.67.
        string text = "log" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Assert.True(Equipment.Loopback(text, out string reason), reason);
        string sent = "SEND " + string.Join(".", Encoding.ASCII.GetBytes(text).Select(b => b.ToString("x2")));
        string received = "RECV: S2F26 <A \"" + text + "\">.";
        LinkFixture.Until(() =>
        {
            string log = string.Concat(Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Log")).Select(ReadShared));
            // Substring(5) drops "SEND ", so only the hex is matched on a line that also contains
            // "SEND ".
            return log.Contains(received) && log.Split('\n').Any(line => line.Contains("SEND ") && line.Contains(sent.Substring(5)));
        });
    }

    private static string ReadShared(string path)
    {
        // FileShare.ReadWrite lets the read succeed even while the logger still has the file open
        // for writing.
        using var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
        return reader.ReadToEnd();
    }
}
