/*
 * Drives PluStandIn through Command so that it sends primaries to the shared equipment. Each test
 * waits for the "RECV" line, in SML, that reports the equipment's reply. It then checks what the
 * equipment passed on: its connection state, Notifications, an OnMessageTriggerEvent handler, or
 * OnReceiveData. Tests that change the OnLineUpdater singleton or add a handler undo the change in
 * finally, because later tests use the same link.
 */
using System.Collections.Concurrent;
using System.Linq;
using Torrozo.Core.Util;
using SecsGem.Core;
using SecsGem.Core.DelegateEvent;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGemSerial.Core;
using SecsGemSerial.Core.Updater;

/// <summary>
/// Primaries that the loader stand-in sends: validated, answered and handed on.
/// </summary>
[Collection("Link")]
public class LoaderMessageTests
{
    private readonly LinkFixture _link;

    public LoaderMessageTests(LinkFixture link)
    {
        _link = link;
    }

    private SecsGemSerialEquipment Equipment => _link.Equipment;

    [Fact]
    public void S2F41SetsTheLinkOnlineAndIsAnswered()
    {
        // Starting from Online false means the "online" command is what has to bring IsConnected
        // back. Restoring true in finally keeps the link online for later tests.
        Singleton<OnLineUpdater>.Instance.Online = false;
        try
        {
            _link.Command("online");
            _link.WaitForStandIn("RECV S2F42 <B 0>.");
            // The S2F42 reply alone is not enough; the test also waits until the equipment reports
            // itself connected.
            LinkFixture.Until(() => Equipment.IsConnected);
        }
        finally
        {
            Singleton<OnLineUpdater>.Instance.Online = true;
        }
    }

    [Fact]
    public void S2F49ReachesNotifyAlarmWithItsTextAndIsAnswered()
    {
        _link.Command("alarm Door open 49");
        _link.WaitForStandIn("RECV S2F50 <B 0>.");
        // The expected text is NotifyAlarm's "alarm " prefix followed by the alarm text the
        // command sent.
        LinkFixture.Until(() => _link.Notifications.Contains("alarm Door open 49"));
    }

    [Fact]
    public void S2F37ReachesNotifyEventWithItsCeidAndIsAnswered()
    {
        _link.Command("event 37");
        _link.WaitForStandIn("RECV S2F38 <B 0>.");
        LinkFixture.Until(() => _link.Notifications.Contains("event 37"));
    }

    [Fact]
    public void UnknownStreamOrFunctionGetsItsS9ErrorAndRequestsStillWork()
    {
        // The link refuses a request until its S9 send has taken the loader's ACK; as long as an
        // S9 left it waiting for a reply, it refused every request from then on.
        _link.Command("send 7 1");
        _link.WaitForStandIn("RECV S9F3 <B 128 0 135 1 ");
        // A successful Loopback shows that the equipment accepts requests again after sending its
        // S9.
        LinkFixture.Until(() => Equipment.Loopback("after S9F3", out _));
        _link.Command("send 2 99");
        _link.WaitForStandIn("RECV S9F5 <B 128 0 130 99 ");
        LinkFixture.Until(() => Equipment.Loopback("after S9F5", out _));
    }

    [Fact]
    public void RegisteredExternalMessageRaisesOnMessageTriggerEventAndTheCallersReplyReachesTheLoader()
    {
        // Registers S10F1 so that its arrival raises OnMessageTriggerEvent.
        ExternalMessageUtil.RegisterTriggerEvent(10, 1);
        var answered = new ConcurrentQueue<SecsMessage>();
        MessageTriggerEventHander handler = message =>
        {
            // The reply header is built from the primary's header, and the caller, not the
            // equipment, sends the S10F2.
            SecsMessageHeader header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(message.Header);
            Equipment.SendSecsReplyMessage(new SecsMessage(header, new StringItem(DataFormat.ASCII, "external")), out _);
            answered.Enqueue(message);
        };
        Equipment.OnMessageTriggerEvent += handler;
        try
        {
            _link.Command("send 10 1");
            _link.WaitForStandIn("RECV S10F2 <A \"external\">.");
            LinkFixture.Until(() => answered.Count == 1);
        }
        finally
        {
            // Removing the handler keeps it from answering messages in later tests that share the
            // equipment.
            Equipment.OnMessageTriggerEvent -= handler;
        }
    }

    [Fact]
    public void OnReceiveDataCarriesBothDirectionsInSml()
    {
        // Loopback sends S2F25 with the text and is answered with S2F26 carrying the same text.
        // OnReceiveData logs each direction with a "Send:" or "Receive:" prefix.
        Assert.True(Equipment.Loopback("both ways", out string reason), reason);
        Assert.Contains("Send:S2F25 W <A \"both ways\">.", _link.ReceivedData);
        Assert.Contains("Receive:S2F26 <A \"both ways\">.", _link.ReceivedData);
    }
}
