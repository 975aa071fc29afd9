// Example caller: links to the loader on the serial port given as its argument, then runs one
// public call of SecsGemSerialEquipment per line of standard input (see README).
using System;
using System.Linq;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.Util;
using SecsGem.Core;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Variables;
using SecsGemSerial.Core;
using SecsGemSerial.Core.EnumData;
using SecsGemSerial.Core.Model;

namespace Example
{
    /// <summary>
    /// Program is both the entry point and the ISerialEquipment object that the equipment calls
    /// back through NotifyAlarm and NotifyEvent; both callbacks only print what they get.
    /// </summary>
    public class Program : ISerialEquipment
    {
        /// <summary>
        /// The same name goes to the equipment constructor and to DATA.Poll for the formatted
        /// status, so the two must match.
        /// </summary>
        private const string Module = "Example";

        public void NotifyAlarm(string alarm)
        {
            Console.WriteLine("NotifyAlarm: " + alarm);
        }

        public void NotifyEvent(int ceid)
        {
            Console.WriteLine("NotifyEvent: " + ceid);
        }

        public static void Main(string[] args)
        {
            // The first argument names the serial port; every other serial and SECS option keeps
            // its default.
            var equipment = new SecsGemSerialEquipment(Module, new SerialOptions { Port = args[0] }, new SecsGemSerialOptions());
            equipment.SerialEquipment = new Program();
            equipment.OnReceiveData += (sender, text) => Console.WriteLine(text);
            // A registered primary is the caller's to answer: here with a single Ok byte.
            equipment.OnMessageTriggerEvent += message =>
            {
                // The reply header keeps the primary's device id, stream and system bytes, flips
                // the R-bit and takes function + 1, so a received S6F11 is answered as S6F12.
                var header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(message.Header);
                // The reply's success and reason are not used; only the received primary's header
                // shapes it.
                equipment.SendSecsReplyMessage(new SecsMessage(header, new ByteItem(0)), out string replyReason);
            };
            // Initilize's result and reason are printed, and the command loop runs even when it
            // returns false.
            bool result = equipment.Initilize(out string reason);
            Console.WriteLine($"Initilize: {result} {reason}");

            string line;
            // Reading stops at the end of standard input, when ReadLine returns null.
            while ((line = Console.ReadLine()) != null)
            {
                // The line splits at its first space into a command word and the rest, so "alarm
                // on Door open" gives "alarm" and "on Door open"; a line with no space leaves the
                // argument empty.
                string[] words = line.Trim().Split(' ', 2);
                string argument = words.Length > 1 ? words[1] : "";
                switch (words[0])
                {
                    case "svids":
                        SmifData smif = equipment.QueryAllSvids(out reason);
                        // The result is true only when a SmifData came back.
                        result = smif != null;
                        if (result)
                        {
                            Console.WriteLine($"WaferMap: {string.Join(",", smif.WaferMap)} WaferCount: {smif.WaferCount}");
                            // Every public property of E84Signals is printed by reflection as
                            // Name=value.
                            Console.WriteLine("E84: " + string.Join(" ", typeof(E84Signals).GetProperties().Select(p => $"{p.Name}={p.GetValue(smif.E84Signals)}")));
                        }
                        break;
                    case "status":
                        result = equipment.FormattedStatusRequest(out reason);
                        if (result)
                        {
                            // The request's answer is not returned; it is read from the data
                            // center under this module and the key "FormattedStatusData".
                            var status = (FormattedStatusData)DATA.Poll(Module, "FormattedStatusData");
                            Console.WriteLine(string.Join(" ", typeof(FormattedStatusData).GetProperties().Select(p => $"{p.Name}={p.GetValue(status)}")));
                        }
                        break;
                    case "report":
                        // Only the exact word "on" enables reporting; any other argument, or none,
                        // disables it.
                        result = equipment.EnableReport(argument == "on", out reason);
                        break;
                    case "local":
                        result = equipment.LocalControl(out reason);
                        break;
                    case "remote":
                        result = equipment.RemoteControl(out reason);
                        break;
                    case "cmd":
                        // The argument must name an EnumRemoteCmd member or hold its number, as
                        // Enum.Parse accepts either.
                        result = equipment.RemoteCommand(Enum.Parse<EnumRemoteCmd>(argument), out reason);
                        break;
                    case "loopback":
                        result = equipment.Loopback(argument, out reason);
                        break;
                    case "auto":
                        result = equipment.AutoMode(byte.Parse(argument), out reason);
                        break;
                    case "manual":
                        result = equipment.ManualMode(byte.Parse(argument), out reason);
                        break;
                    case "tagread":
                        string tags = equipment.TagReadRequest(out reason);
                        Console.WriteLine("Tags: " + tags);
                        // An empty tag string counts as a failed read.
                        result = tags != Function.NONE;
                        break;
                    case "tagwrite":
                        result = equipment.WriteTag(argument, out reason);
                        break;
                    case "alarm":
                        string[] alarm = argument.Split(' ', 2);
                        // The first word picks enable ("on") or disable, and the rest is passed as
                        // the second argument; "alarm on Door" gives true and "Door".
                        result = equipment.EnabledAlarm(alarm[0] == "on", alarm[1], out reason);
                        break;
                    case "notifyalarm":
                        // The id comes from the argument and the text is built from it:
                        // "notifyalarm 5" sends id 5 with "Alarm 5".
                        result = equipment.NotifyAlarm(new AlarmVariable { Id = int.Parse(argument), Description = "Alarm " + argument }, out reason);
                        break;
                    case "notifyevent":
                        result = equipment.NotifyEvent(new CollectionEvent { Id = int.Parse(argument) }, out reason);
                        break;
                    case "external":
                        string[] sf = argument.Split(' ');
                        // "external 6 11" registers S6F11, so later S6F11 primaries raise
                        // OnMessageTriggerEvent and get the Ok reply set up above.
                        ExternalMessageUtil.RegisterTriggerEvent(int.Parse(sf[0]), int.Parse(sf[1]));
                        result = true;
                        break;
                    default:
                        Console.WriteLine("unknown command: " + line);
                        // An unknown command skips the result line below.
                        continue;
                }
                // The line shows the command word, its result and the reason from its out
                // argument.
                Console.WriteLine($"{words[0]}: {result} {reason}");
            }
        }
    }
}
