// Stand-in for the SMIF load-port loader (the PLU), a device that is not rebuilt here: a plain
// console program that speaks SECS-I on the serial port given as its argument, in one sequential
// loop, and answers the host's requests from state that it keeps and that the requests change.
// Lines on standard input set that state and send primaries (see README); it prints every
// message it receives as "RECV" and SML, and each command it has taken as "> command".
using System;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Torrozo.Core.Util;
using SecsGem.Core;
using SecsGem.Core.Encoder;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
using SecsGemSerial.Core;
using SecsGemSerial.Core.EnumData;
using SecsGemSerial.Core.Model;

namespace PluStandIn
{
    public static class Program
    {
        private const byte ENQ = 0x05;
        private const byte EOT = 0x04;
        private const byte ACK = 0x06;
        private const byte NAK = 0x15;
        private const int T1 = 1000;
        private const int T2 = 3000;

        private static SerialPort _port;
        private static readonly ConcurrentQueue<SecsMessage> _outbox = new ConcurrentQueue<SecsMessage>();

        // The loader's state: 25 slots (all empty at first), 16 E84 flags, the formatted status
        // and the tags last written (none at first).
        private static byte[] _waferMap = Enumerable.Repeat((byte)EnumSlot.Empty, 25).ToArray();
        private static byte[] _e84 = new byte[16];
        private static readonly FormattedStatusData _status = new FormattedStatusData
        {
            ARM_SW = "UP",
            RDYST = EnumReadyStatus.PLUSReadyToLoad,
            PIO_LU = 1,
            PIO_LOCK = 1
        };
        private static string[] _tags;

        public static void Main(string[] args)
        {
            _port = new SerialPort(args[0], 9600, Parity.None, 8, StopBits.Two);
            _port.Open();
            Console.WriteLine("Listening on " + args[0]);
            new Thread(ReadCommands) { IsBackground = true }.Start();
            while (true)
            {
                if (_port.BytesToRead > 0)
                {
                    if (_port.ReadByte() == ENQ)
                    {
                        Receive();
                    }
                }
                else if (_outbox.TryDequeue(out SecsMessage message))
                {
                    Send(message);
                }
                else
                {
                    Thread.Sleep(5);
                }
            }
        }

        private static void ReadCommands()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ', 2);
                string argument = words.Length > 1 ? words[1] : "";
                switch (words[0])
                {
                    case "map":
                        byte[] slots = argument.Split(',').Select(byte.Parse).ToArray();
                        _waferMap = Enumerable.Range(0, 25).Select(i => i < slots.Length ? slots[i] : (byte)EnumSlot.Empty).ToArray();
                        break;
                    case "e84":
                        _e84 = argument.Select(c => c == '1' ? (byte)1 : (byte)0).ToArray();
                        break;
                    case "online":
                        _outbox.Enqueue(Primary(2, 41, null));
                        break;
                    case "alarm":
                        _outbox.Enqueue(Primary(2, 49, List(new ByteItem(0), new ByteItem(1), new StringItem(DataFormat.ASCII, argument))));
                        break;
                    case "event":
                        _outbox.Enqueue(Primary(2, 37, List(new ByteItem(0), new UShortItem(ushort.Parse(argument)))));
                        break;
                    case "send":
                        string[] sf = argument.Split(' ');
                        _outbox.Enqueue(Primary(byte.Parse(sf[0]), byte.Parse(sf[1]), null));
                        break;
                    default:
                        Console.WriteLine("unknown command: " + line);
                        continue;
                }
                Console.WriteLine("> " + line);
            }
        }

        /// <summary>
        /// Receives one block after an ENQ: EOT, length, data and checksum, then ACK or NAK.
        /// </summary>
        private static void Receive()
        {
            Write(EOT);
            int length = Read(T2);
            if (length < 10)
            {
                return;
            }
            byte[] data = new byte[length];
            byte[] checksum = new byte[2];
            for (int i = 0; i < length + 2; i++)
            {
                int b = Read(T1);
                if (b < 0)
                {
                    Write(NAK);
                    return;
                }
                if (i < length)
                {
                    data[i] = (byte)b;
                }
                else
                {
                    checksum[i - length] = (byte)b;
                }
            }
            if (!CRC16.CheckCRC16(data, checksum))
            {
                Write(NAK);
                return;
            }
            Write(ACK);

            Singleton<SecsMessageHeaderDecoder>.Instance.DecodeSerialHeader(data, out SecsSerialMessageHeader header);
            // Each block is taken as a whole message, with no check of the end bit or block
            // number, whereas SECS-I splits messages longer than 244 data bytes over several
            // blocks.
            Item item = length > 10 ? ItemDecoder.Decode(data[10..], out _) : null;
            SecsMessage message = new SecsMessage(header, item);
            Console.WriteLine("RECV " + SmlSerializationUtil.SerializeItemToString(message));

            SecsMessage reply = header.ReplyFlag && header.Function % 2 == 1 ? Answer(message) : null;
            if (reply != null)
            {
                // Gives the host time to take its ACK before the reply's ENQ.
                Thread.Sleep(100);
                Send(reply);
            }
        }

        /// <summary>
        /// Sends one block: ENQ, EOT awaited, length, data and checksum, ACK awaited; 3 tries. An
        /// ENQ from the host while waiting for EOT is received first.
        /// </summary>
        private static void Send(SecsMessage message)
        {
            byte[] data = Singleton<SecsSerialMessageEncoder>.Instance.EncodeMessage(message);
            for (int retry = 0; retry < 3; retry++)
            {
                Write(ENQ);
                int answer = Read(T2);
                if (answer == ENQ)
                {
                    Receive();
                    continue;
                }
                if (answer != EOT)
                {
                    continue;
                }
                // The whole encoded message goes out as one block whose length byte is
                // data.Length, so unlike SECS-I no message is split across blocks.
                Write((byte)data.Length);
                _port.Write(data, 0, data.Length);
                _port.Write(CRC16.GetCheckSumByte(data), 0, 2);
                if (Read(T2) == ACK)
                {
                    return;
                }
            }
            Console.WriteLine("SEND FAILED " + SmlSerializationUtil.SerializeItemToString(message));
        }

        /// <summary>
        /// The reply to a request, from the loader's state; null for a request it does not know.
        /// </summary>
        private static SecsMessage Answer(SecsMessage request)
        {
            Item data = request.Data;
            Item reply;
            switch ("S" + request.Header.Stream + "F" + request.Header.Function)
            {
                case "S1F1":
                    reply = List(new StringItem(DataFormat.ASCII, "PLU"), new StringItem(DataFormat.ASCII, "1.0"));
                    break;
                case "S1F3":
                    reply = List(data.DataItems.Select(id => StatusVariable(ItemUtil.GetIntPropertyValue(id))).ToArray());
                    break;
                case "S1F5":
                    return SecsSerialSendMessageFactory.CreateS1F6Message(_status, request);
                case "S2F15":
                    _status.ECV = ItemUtil.GetBytePropertyValue(data.DataItems[1]);
                    reply = new ByteItem(0);
                    break;
                case "S2F19":
                    _status.MODE = ItemUtil.GetBytePropertyValue(data);
                    reply = new ByteItem(0);
                    break;
                case "S2F21":
                    reply = new ByteItem(Enum.IsDefined((EnumRemoteCmd)ItemUtil.GetIntPropertyValue(data)) ? (byte)0 : (byte)1);
                    break;
                case "S2F25":
                    reply = data;
                    break;
                case "S3F27":
                    int port = ItemUtil.GetIntPropertyValue(data.DataItems[1].DataItems[0]);
                    bool known = port == 1 || port == 2;
                    if (known)
                    {
                        _status.ACSMODE = ItemUtil.GetBytePropertyValue(data.DataItems[0]);
                    }
                    reply = List(new ByteItem(known ? (byte)0 : (byte)3), new ListItem());
                    break;
                case "S4F101":
                    string[] lines = _tags ?? new string[0];
                    reply = List(data.DataItems[0], data.DataItems[1], new ByteItem((byte)lines.Length),
                        new ByteItem(_tags == null ? (byte)1 : (byte)0),
                        List(lines.Select(tag => (Item)new StringItem(DataFormat.ASCII, tag)).ToArray()));
                    break;
                case "S4F103":
                    _tags = ItemUtil.GetStringListPropertyValue(data.DataItems[2]).ToArray();
                    reply = new ByteItem(0);
                    break;
                case "S5F1":
                case "S5F3":
                case "S6F3":
                    reply = new ByteItem(0);
                    break;
                // A request unknown here gets no reply at all, whereas SEMI E5 equipment answers
                // an unknown stream or function with S9F3 or S9F5.
                default:
                    return null;
            }
            return new SecsMessage(Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(request.Header), reply);
        }

        /// <summary>
        /// Status variable 1 is the wafer map, 2 the wafer count, 3 the E84 flags.
        /// </summary>
        private static Item StatusVariable(int id)
        {
            switch (id)
            {
                case 1:
                    return new ByteItem(_waferMap);
                case 2:
                    return new ByteItem((byte)_waferMap.Count(slot => slot == (byte)EnumSlot.WaferPresent));
                case 3:
                    return new ByteItem(_e84);
                default:
                    return new ListItem();
            }
        }

        private static SecsMessage Primary(byte stream, byte function, Item item)
        {
            return new SecsMessage(Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(0, stream, function, HeaderType.DataMessage, 1, 1, 0), item);
        }

        private static Item List(params Item[] items)
        {
            Item list = new ListItem();
            foreach (Item item in items)
            {
                list.AddItem(item);
            }
            return list;
        }

        private static int Read(int timeout)
        {
            _port.ReadTimeout = timeout;
            try
            {
                return _port.ReadByte();
            }
            catch (TimeoutException)
            {
                return -1;
            }
        }

        private static void Write(byte value)
        {
            _port.Write(new[] { value }, 0, 1);
        }
    }
}
