using System.Collections.Concurrent;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using Torrozo.Core.Util;
using SecsGem.Core;
using SecsGem.Core.EnumData;
using SecsGem.Core.Encoder;
using SecsGemSerial.Core;

/// <summary>
/// SecsGemSerial on its own, against a raw serial port that plays the other end's part.
/// </summary>
[Collection("Link")]
public class SerialLinkTests
{
    private const byte ENQ = 0x05, EOT = 0x04, ACK = 0x06, NAK = 0x15;
    private readonly LinkFixture _link;

    public SerialLinkTests(LinkFixture link)
    {
        _link = link;
    }

    [Fact]
    public async Task BadLengthOrChecksumGetsNakAndAGoodBlockIsReceivedThenAnswered()
    {
        _link.StartPair(out string linkPort, out string peerPort);
        var serial = new SecsGemSerial.Core.SecsGemSerial(new SerialOptions { Port = linkPort }, new SecsGemSerialOptions { T2 = 1 });
        var received = new ConcurrentQueue<SecsMessage>();
        serial.OnReceiveSecsMessage += received.Enqueue;
        Assert.True(serial.Initialize(out string reason), reason);
        using var peer = new SerialPort(peerPort) { ReadTimeout = 5000 };
        peer.Open();
        try
        {
            SecsMessage primary = SecsSendMessageFactory.CreateS1F1Message(0, HeaderType.ExcelSecs, 1, 1, 0);
            byte[] data = Singleton<SecsSerialMessageEncoder>.Instance.EncodeMessage(primary);

            Assert.Equal(NAK, Exchange(peer, new byte[] { 5 }));
            Assert.Equal(NAK, Exchange(peer, data.Prepend((byte)data.Length).Append((byte)0).Append((byte)0).ToArray()));
            // A sound block whose items can't be decoded (a list of 2 with none) is not raised,
            // and the link goes on receiving.
            Assert.Equal(ACK, Exchange(peer, Frame(data.Concat(new byte[] { 0x01, 0x02 }).ToArray())));
            Assert.Equal(ACK, Exchange(peer, Frame(data)));
            LinkFixture.Until(() => received.Count == 1);
            Assert.Equal((1, 1, true), (received.First().Header.Stream, received.First().Header.Function, received.First().Header.ReplyFlag));

            SecsMessage reply = new SecsMessage(Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(primary.Header), null);
            Task<bool> sent = Task.Run(() => serial.SendSecsMessage(reply, false, out _));
            // A stray byte before the EOT is passed over; a NAK to the block makes the link bid
            // with ENQ again, after T2, before it sends the block again.
            Assert.Equal(ENQ, peer.ReadByte());
            peer.Write(new byte[] { 0x00, EOT }, 0, 2);
            ReadBlock(peer);
            peer.Write(new[] { NAK }, 0, 1);
            Assert.Equal(ENQ, peer.ReadByte());
            peer.Write(new[] { EOT }, 0, 1);
            byte[] block = ReadBlock(peer);
            peer.Write(new[] { ACK }, 0, 1);
            Assert.True(await sent);
            Assert.Equal(new byte[] { 0x00, 0x00, 0x01, 0x02 }, block[..4]);
        }
        finally
        {
            serial.Dispose();
        }
    }

    private static byte[] Frame(byte[] data)
    {
        return data.Prepend((byte)data.Length).Concat(CRC16.GetCheckSumByte(data)).ToArray();
    }

    /// <summary>
    /// Reads the length byte, then that many data bytes and the checksum.
    /// </summary>
    private static byte[] ReadBlock(SerialPort peer)
    {
        byte[] block = new byte[peer.ReadByte() + 2];
        for (int i = 0; i < block.Length; i++)
        {
            block[i] = (byte)peer.ReadByte();
        }
        return block;
    }

    /// <summary>
    /// ENQ, EOT awaited, then the bytes; gives the link's answer.
    /// </summary>
    private static byte Exchange(SerialPort peer, byte[] bytes)
    {
        peer.Write(new[] { ENQ }, 0, 1);
        Assert.Equal(EOT, peer.ReadByte());
        peer.Write(bytes, 0, bytes.Length);
        return (byte)peer.ReadByte();
    }
}
