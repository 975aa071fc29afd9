/*
 * Acts as the equipment side of a SECS/GEM link over a serial port. It registers fixed status
 * variables, alarms and one constant for a module, starts the SecsGemSerial transport, and routes
 * each incoming message by its header. Primary messages that want an answer are validated,
 * answered and passed to a notifier. Replies go to the updater from ItemUpdaterFactory and then
 * release the caller blocked in SendAndWaitReply; both paths share the _replyToken dictionary.
 * Initilize must run before any request, since it attaches the receive handler and sends the
 * startup S1F1.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading.Tasks;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.Util;
using SecsGem.Core;
using SecsGem.Core.DelegateEvent;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Model;
using SecsGem.Core.Responser;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Utility;
using SecsGem.Core.Validator;
using SecsGem.Core.Variables;
using SecsGemSerial.Core.Exceptions;
using SecsGemSerial.Core.EnumData;
using SecsGemSerial.Core.Model;
using SecsGemSerial.Core.Notifier;
using SecsGemSerial.Core.Updater;
using SerialOptions = SecsGemSerial.Core.SerialOptions;

namespace SecsGemSerial.Core
{
    /// <summary>
    /// Each instance is bound to one module name, and that name keys every data registration, log
    /// setup and updater lookup made here.
    /// </summary>
    public class SecsGemSerialEquipment
    {
        /// <summary>
        /// The Secs Gem Option
        /// </summary>
        private readonly SecsGemSerialOptions _options;

        /// <summary>
        /// The client
        /// </summary>
        private SecsGemSerial _serial;

        /// <summary>
        /// The reply token
        /// </summary>
        private readonly ConcurrentDictionary<string, ReplyResult> _replyToken = new ConcurrentDictionary<string, ReplyResult>();

        /// <summary>
        /// The timeout for wait I/D
        /// </summary>
        private int _timeoutForWaitId = 2;
        private string _moduleName = Function.NONE;
        private ISerialEquipment _serialEquipment;

        /// <summary>
        /// Raised with "Receive:" or "Send:" followed by the SML text of each message; when nothing
        /// is subscribed, sent messages are not written to the log either.
        /// </summary>
        public event EventHandler<string> OnReceiveData;
        /// <summary>
        /// Raised in place of the built-in reply for received messages that ExternalMessageUtil
        /// marks as trigger events; this class sends no reply for those.
        /// </summary>
        public event MessageTriggerEventHander OnMessageTriggerEvent;

        /// <summary>
        /// Gets a value indicating whether the equipment is online.
        /// </summary>
        public bool IsConnected
        {
            // Online state comes from the shared OnLineUpdater, which ItemUpdaterFactory registers
            // for S1F2 replies; SendAndWaitReply refuses to send while this is false.
            get { return Singleton<OnLineUpdater>.Instance.Online; }
        }

        /// <summary>
        /// Gets or sets the serial equipment.
        /// </summary>
        public ISerialEquipment SerialEquipment
        {
            get { return _serialEquipment; }
            set { _serialEquipment = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SecsGemSerialEquipment" /> class.
        /// </summary>
        /// <param name="serialOptions">The configuration.</param>
        public SecsGemSerialEquipment(string moduleName, SerialOptions serialOptions, SecsGemSerialOptions secsOptions)
        {
            _options = secsOptions;
            // The transport is only created here; no receive handler is attached until Initilize
            // succeeds.
            _serial = new SecsGemSerial(serialOptions, secsOptions);
            _moduleName = moduleName;
            Singleton<SerialLogManager>.Instance.Initialize(moduleName);
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public bool Initilize(out string reason)
        {
            reason = Function.NONE;
            // Builds the module's data model first, so the variables, alarms and constant are
            // registered before any message can arrive.
            SecsGemData data = new SecsGemData();
            data.EquipmentVariables = new EquipmentVariables();
            data.EquipmentVariables.SystemInfo = new SecsGemSystemInfo { Name = _options.Name, Version = _options.Version };
            SecsGemDataUtil.Init(_moduleName, data);

            //Build EquipmentVariables
            InitializeVariables(data.EquipmentVariables);
            InitializeAlarms(data.EquipmentVariables);
            InitializeConstants(data.EquipmentVariables);
            // If the transport fails to start, the method returns false with the transport's
            // reason and no receive handler is attached, so incoming messages are not processed.
            if (!_serial.Initialize(out reason))
            {
                return false;
            }
            _serial.OnReceiveSecsMessage += OnSecsMessageReceived;
            // Only the Equipment access type sends the startup S1F1, and it runs on the thread
            // pool, so Initilize returns without waiting for it.
            if (_options.Type == DataAccessType.Equipment)
                Task.Run(() => OnStartUpTimerElapsed());
            return true;
        }

        /// <summary>
        /// Called when a secs message is received.
        /// </summary>
        /// <param name="receiveSecsMessage">The receive secs message.</param>
        private void OnSecsMessageReceived(SecsMessage receiveSecsMessage)
        {
            if (OnReceiveData != null)
            {
                OnReceiveData(this, "Receive:" + SmlSerializationUtil.SerializeItemToString(receiveSecsMessage));
            }

            // An odd function with the reply bit set is a primary request that expects an answer,
            // e.g. S2F41 with W set; everything else, including an even S1F4 and odd functions
            // sent without the W bit, is treated as a reply.
            if (receiveSecsMessage.Header.Function % 2 != 0 && receiveSecsMessage.Header.ReplyFlag)
            {
                UpdateReceivedEventData(receiveSecsMessage);
            }
            else
            {
                UpdateReplySecsMessage(receiveSecsMessage);
            }
        }

        /// <summary>
        /// Initializes the variables.
        /// </summary>
        private void InitializeVariables(EquipmentVariables variables)
        {
            // Registers three list-valued status variables with ids 1 to 3, each starting as an
            // empty ListItem.
            StatusVariable v = new StatusVariable()
            {
                Id = 1,
                LogicalName = "RECIPE NAME",
                ValueType = DataFormat.List,
                Value = new ListItem()
            };
            variables.StatusVariables.Add(v);
            StatusVariable v2 = new StatusVariable()
            {
                Id = 2,
                ValueType = DataFormat.List,
                LogicalName = "PRODUCT ID",
                Value = new ListItem()
            };
            variables.StatusVariables.Add(v2);
            StatusVariable v3 = new StatusVariable()
            {
                Id = 3,
                LogicalName = "RECIPE PARAMETER",
                ValueType = DataFormat.List,
                Value = new ListItem()
            };
            variables.StatusVariables.Add(v3);
            // Registers every entry now in the collection with the module's data store, not only
            // the three just added.
            foreach (var item in variables.StatusVariables)
            {
                SecsGemDataUtil.InitStatusVariable(_moduleName, item);
            }
        }

        /// <summary>
        /// Initializes the alarms.
        /// </summary>
        private void InitializeAlarms(EquipmentVariables variables)
        {
            // Two enabled alarms with ids 1 and 2; EnabledAlarm later finds them by LogicalName.
            AlarmVariable alarm1 = new AlarmVariable()
            {
                Id = 1,
                LogicalName = "System Error",
                Description = "When system error occurred.",
                Enabled = true
            };
            variables.AlarmVariables.Add(alarm1);
            AlarmVariable alarm2 = new AlarmVariable()
            {
                Id = 2,
                LogicalName = "Proccess Error",
                Description = "When proccess error occurred.",
                Enabled = true
            };
            variables.AlarmVariables.Add(alarm2);
            foreach (AlarmVariable item in variables.AlarmVariables)
            {
                SecsGemDataUtil.InitAlarm(_moduleName, item);
            }
        }

        /// <summary>
        /// Initializes the constants.
        /// </summary>
        private void InitializeConstants(EquipmentVariables variables)
        {
            // Constant id 0 starts as the single byte 1; EnableReport later rewrites this same
            // constant to 0 or 1.
            EquipmentConstant constant = new EquipmentConstant()
            {
                Id = 0,
                LogicalName = "ONLINE CONTROL",
                ItemValue = new ByteItem(new byte[] { 1 }),
                Value = null,
                DefaultValue = "1"
            };
            // Value is read back from ItemValue so the two fields agree; ValueType is set
            // afterwards, to I1.
            constant.Value = constant.ItemValue.GetValue();
            constant.ValueType = DataFormat.I1;
            variables.EquipmentConstants.Add(constant);

            foreach (EquipmentConstant item in variables.EquipmentConstants)
            {
                SecsGemDataUtil.InitEquipmentConstant(_moduleName, item);
            }
        }

        /// <summary>
        /// Called when [start up timer elapsed].
        /// </summary>
        private void OnStartUpTimerElapsed()
        {
            // send s1f1 and wait reply
            SecsMessage requestMessage = SecsSendMessageFactory.CreateS1F1Message(_options.DeviceId,
                    HeaderType.ExcelSecs,
                    0X00,
                    1,
                    0);
            string reason;
            // The S1F1 goes through SendSecsMessage rather than SendAndWaitReply, so it is sent
            // even while IsConnected is false and its reply is not awaited; the S1F2 answer is
            // routed to OnLineUpdater.
            SendSecsMessage(requestMessage, out reason);
        }

        /// <summary>
        /// Sends the secs message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="reason"></param>
        /// <returns>System.Boolean.</returns>
        public bool SendSecsMessage(SecsMessage message, out string reason)
        {
            // Every outgoing request is reported through OnReceiveData before it reaches the
            // transport, even when the send then fails.
            LogAndCallReceiveData(message);
            // Requests pass true for the transport's flag, while every reply path in this class
            // passes false.
            var result = _serial.SendSecsMessage(message, true, out reason);
            if (!result)
            {
                // Only this request path logs send failures; reply sends do not.
                Singleton<SerialLogManager>.Instance.Error(string.Format("Send Message Failed. Stream {0} Function {1}. Detail:{2} ", message.Header.Stream, message.Header.Function, reason));
            }
            return result;
        }

        /// <summary>
        /// Sends a caller-built reply, e.g. one answering a message raised through
        /// OnMessageTriggerEvent, without waiting and without logging a failure.
        /// </summary>
        public bool SendSecsReplyMessage(SecsMessage message, out string reason)
        {
            LogAndCallReceiveData(message);

            //Send internal
            return _serial.SendSecsMessage(message, false, out reason);
        }
        /// <summary>
        /// Updates the received event data.
        /// </summary>
        /// <param name="receivedMessage"></param>
        private void UpdateReceivedEventData(SecsMessage receivedMessage)
        {
            // The validator is chosen per message; any result other than Successful produces an
            // error reply instead of normal processing.
            ValidateType validType = ValidatorFactory.CreateValidator(receivedMessage).Validate(receivedMessage);
            if (validType == ValidateType.Successful)
            {
                // Callback by external call
                if (ExternalMessageUtil.IsTriggerEventHandle(receivedMessage.Header.Stream, receivedMessage.Header.Function))
                {
                    // For trigger-event messages the method returns here, before any reply or
                    // notifier runs.
                    if (OnMessageTriggerEvent != null)
                    {
                        OnMessageTriggerEvent(receivedMessage);
                    }
                    return;
                }
                //Validation Passed
                SecsMessage replyMessage = ResponserFactory.CreateResponser(receivedMessage).Reply(_moduleName, receivedMessage);
                // The reply is built from the module's data and sent before the notifier runs, so
                // the host gets its answer first; the send result is ignored.
                LogAndCallReceiveData(replyMessage);
                string reason;
                _serial.SendSecsMessage(replyMessage, false, out reason);
                // The notifier is a shared singleton, so SerialEquipment is reassigned on every
                // call before Notify.
                ItemDataNotifier notifier = ItemNotifierFactory.CreateNotifier(receivedMessage);
                notifier.SerialEquipment = SerialEquipment;
                notifier.Notify(receivedMessage);
            }
            else
            {
                // The error reply is built from the validation result and the received header.
                SecsMessage errorMessage = SecsReplyMessageFactory.CreateErrorMessageReply(validType, receivedMessage.Header);
                LogAndCallReceiveData(errorMessage);
                string reason;
                _serial.SendSecsMessage(errorMessage, false, out reason);
            }
        }

        /// <summary>
        /// Logs the and call receive data.
        /// </summary>
        /// <param name="secsMessage">The secs message.</param>
        private void LogAndCallReceiveData(SecsMessage secsMessage)
        {
            // Both the event and the info log entry are skipped when OnReceiveData has no
            // subscriber.
            if (OnReceiveData != null)
            {
                var sendInfo = "Send:" + SmlSerializationUtil.SerializeItemToString(secsMessage);
                OnReceiveData(this, sendInfo);
                Singleton<SerialLogManager>.Instance.Info(sendInfo);
            }
        }

        /// <summary>
        /// Updates the reply secs message.
        /// </summary>
        /// <param name="replyMessage">The reply message.</param>
        private void UpdateReplySecsMessage(SecsMessage replyMessage)
        {
            // The updater runs for every reply, whether or not a caller is waiting, so shared
            // state such as the tag list is updated even for late replies.
            ItemDataUpdater dataUpdater = ItemUpdaterFactory.CreateUpdater(_moduleName, replyMessage);
            string reason;
            bool ret = dataUpdater.Update(replyMessage.Data, out reason);
            // The key is rebuilt with Function - 1 to match the request. An S1F4 reply with
            // transaction id 7 gives S1F3_MSGID7, the key SendAndWaitReply stored for the S1F3
            // request.
            string key = string.Format("S{0}F{1}_MSGID{2}", replyMessage.Header.Stream,
                                                  replyMessage.Header.Function - 1,
                                                  replyMessage.Header.TransactionId);
            ReplyResult token;
            // No matching entry means the waiter already timed out or never existed; the reply is
            // then dropped after the update.
            if (_replyToken.TryGetValue(key, out token))
            {
                token.Reason = reason;
                // Reason is written before Result, the field the polling loop in SendAndWaitReply
                // watches; 1 or 0 ends that loop.
                token.Result = ret ? 1 : 0;
            }
        }

        /// <summary>
        /// Sends the S1F3 message for the status variables.
        /// </summary>
        /// <param name="svIds">The status variable ids.</param>
        /// <returns>System.Boolean.</returns>
        private bool SendS1f3Message(List<int> svIds, out string reason)
        {
            reason = Function.NONE;
            // An empty id list fails without sending anything.
            if (svIds.Count == 0)
            {
                reason = "All Svids is not found in location!";
                return false;
            }
            SecsMessage message = SecsSendMessageFactory.CreateS1F3Message(_options.DeviceId,
                svIds,
                    HeaderType.ExcelSecs,
                    0X00,
                    1,
                    0);

            return SendAndWaitReply(message, out reason);
        }
        /// <summary>
        /// Queries all svids.
        /// </summary>
        /// <returns>SmifData.</returns>
        public SmifData QueryAllSvids(out string reason)
        {
            var ids = SecsGemDataUtil.GetAllStatusVariableIds(_moduleName);
            if (SendS1f3Message(ids, out reason))
            {
                // By now the S1F4 reply has passed through StatusVariableUpdater, and the result
                // is read back from the module's data under the SMIFDATA key.
                return (SmifData)DATA.Poll(_moduleName, Constants.SMIFDATA);
            }
            // Null means the request failed or timed out, and reason says which.
            return null;
        }

        /// <summary>
        /// Formatteds the status request.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        public bool FormattedStatusRequest(out string reason)
        {
            SecsMessage message = SecsSendMessageFactory.CreateS1F5Message(_options.DeviceId,
                    0X00,
                    HeaderType.ExcelSecs,
                    0X00,
                    1,
                    0);
            return SendAndWaitReply(message, out reason);
        }

        /// <summary>
        /// Enables the report.
        /// </summary>
        /// <param name="enableReport">if set to <c>true</c> [enable report].</param>
        /// <returns>System.Boolean.</returns>
        public bool EnableReport(bool enableReport, out string reason)
        {
            // Constant 0 is the ONLINE CONTROL constant created in InitializeConstants. Report
            // enabling reuses it with value 0 or 1.
            EquipmentConstant ec = SecsGemDataUtil.GetEquipmentConstantById(_moduleName, 0);
            // The flag maps to 0 or 1; Value stores the text and ItemValue the item built for the
            // constant's ValueType.
            int value = 0;
            if (enableReport)
            {
                value = 1;
            }
            ec.Value = value.ToString();
            ec.ItemValue = ItemUtil.GetItem(ec.ValueType, value);

            SecsMessage message = SecsSerialSendMessageFactory.CreateS2F15Message(_options.DeviceId, ec);
            return SendAndWaitReply(message, out reason);
        }

        /// <summary>
        /// Requests the local control.
        /// </summary>
        public bool LocalControl(out string reason)
        {
            SecsMessage message = SecsSendMessageFactory.CreateS2F19Message(_options.DeviceId, (byte)EnumRIC.LocalControlMode,
                    HeaderType.ExcelSecs,
                    0X00,
                    1,
                    0);
            return SendAndWaitReply(message, out reason);
        }

        /// <summary>
        /// Requests the remote control.
        /// </summary>
        public bool RemoteControl(out string reason)
        {
            SecsMessage message = SecsSendMessageFactory.CreateS2F19Message(_options.DeviceId, (byte)EnumRIC.HostReadyRemoteMode,
                    HeaderType.ExcelSecs,
                    0X00,
                    1,
                    0);
            return SendAndWaitReply(message, out reason);
        }

        /// <summary>
        /// Remoteds the command.
        /// </summary>
        /// <param name="remoteCmd">The remote command.</param>
        public bool RemoteCommand(EnumRemoteCmd remoteCmd, out string reason)
        {
            // The enum value is sent as a single byte; the S2F22 reply is judged by
            // RemoteCommandUpdater, which fails on any CMDA other than Ok.
            SecsMessage message = SecsSendMessageFactory.CreateS2F21Message(_options.DeviceId, (byte)remoteCmd,
                    HeaderType.ExcelSecs,
                    0X00,
                    1,
                    0);
            return SendAndWaitReply(message, out reason);
        }

        /// <summary>
        /// Sends the loopback message.
        /// </summary>
        public bool Loopback(string abs, out string reason)
        {
            SecsMessage message = SecsSendMessageFactory.CreateS2F25Message(_options.DeviceId, abs,
                    HeaderType.ExcelSecs,
                    0X00,
                    1,
                    0);

            return SendAndWaitReply(message, out reason);
        }
        /// <summary>
        /// Autoes the mode.
        /// </summary>
        public bool AutoMode(byte lpId, out string reason)
        {
            // Auto and manual mode share S3F27 and differ only in the access-mode byte; the S3F28
            // reply is judged by AccessModeSupportUpdater.
            SecsMessage message = SecsSendMessageFactory.CreateS3F27Message(_options.DeviceId, lpId,
                    (byte)EnumAccessMode.Auto,
                    HeaderType.ExcelSecs,
                    0X00,
                    1,
                    0);
            return SendAndWaitReply(message, out reason);
        }

        /// <summary>
        /// Mannuals the mode.
        /// </summary>
        public bool ManualMode(byte lpId, out string reason)
        {
            SecsMessage message = SecsSendMessageFactory.CreateS3F27Message(_options.DeviceId, lpId,
                    (byte)EnumAccessMode.Manual,
                    HeaderType.ExcelSecs,
                    0X00,
                    1,
                    0);
            return SendAndWaitReply(message, out reason);
        }

        /// <summary>
        /// Tags the read request.
        /// </summary>
        /// <returns>System.String.</returns>
        public string TagReadRequest(out string reason)
        {
            SecsMessage message = SecsSendMessageFactory.CreateS4F101Message(_options.DeviceId,
                    (byte)TagReadMode.Transfer,
                    (byte)EnumFormCode.LCDData,
                    HeaderType.ExcelSecs,
                    0X00,
                    1,
                    0);
            // On success the text comes from the shared TagReadSupportUpdater list filled by the
            // S4F102 reply, joined with Constants.LCD_MESSAGE_SEPARATOR; on failure the method
            // returns Function.NONE.
            if (SendAndWaitReply(message, out reason))
            {
                return string.Join(Constants.LCD_MESSAGE_SEPARATOR, Singleton<TagReadSupportUpdater>.Instance.LcdMessageLst);
            }

            return Function.NONE;
        }

        /// <summary>
        /// Enableds the alarm with alarm name.
        /// </summary>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <param name="alarm">The alarm name.</param>
        /// <returns></returns>
        public bool EnabledAlarm(bool enabled, string alarm, out string reason)
        {
            // The alarm is looked up by LogicalName, e.g. "System Error"; an unknown name fails
            // before anything is sent.
            AlarmVariable av = SecsGemDataUtil.GetAlarmVariableByName(_moduleName, alarm);
            if (av == null)
            {
                reason = $"{alarm} is not found in system,Please Check if Init in the system!";
                return false;
            }
            SecsMessage message = SecsSerialSendMessageFactory.CreateS5F3Message(_options.DeviceId, enabled, av);
            return SendAndWaitReply(message, out reason);
        }

        /// <summary>
        /// Writes the tag information.
        /// </summary>
        /// <param name="data">The tag codes separated by ';'.</param>
        /// <returns>System.Boolean.</returns>
        public bool WriteTag(string data, out string reason)
        {
            var splitStr = data.Split(';');
            List<string> tagList = new List<string>();
            // Always builds exactly 12 entries: input "A;B" gives A, B and ten Function.NONE, and
            // any parts beyond the twelfth are dropped.
            for (int i = 0; i <= 11; i++)
            {
                if (i >= splitStr.Length)
                {
                    tagList.Add(Function.NONE);
                    continue;
                }
                tagList.Add(splitStr[i]);
            }
            SecsMessage message = SecsSendMessageFactory.CreateS4F103Message(_options.DeviceId,
                (byte)TagWriteMode.Element, (byte)EnumFormCode.LCDData, tagList, HeaderType.ExcelSecs,
                    0X00,
                    1,
                    0);
            return SendAndWaitReply(message, out reason);
        }

        /// <summary>
        /// Notifies the alarm.
        /// </summary>
        /// <param name="alarmVariable"></param>
        public bool NotifyAlarm(AlarmVariable alarmVariable, out string reason)
        {
            SecsMessage message = SecsSendMessageFactory.CreateS5F1AlarmSetMessage(_options.DeviceId, alarmVariable,
                    HeaderType.ExcelSecs,
                    0X01,
                    1,
                    0);
            return SendAndWaitReply(message, out reason);
        }

        /// <summary>
        /// Notifies the event.
        /// </summary>
        /// <param name="collectionEvent">The collection event.</param>
        public bool NotifyEvent(CollectionEvent collectionEvent, out string reason)
        {
            SecsMessage message = SecsSerialSendMessageFactory.CreateS6F3Message(_options.DeviceId, collectionEvent);
            return SendAndWaitReply(message, out reason);
        }

        /// <summary>
        /// Sends the and wait reply.
        /// </summary>
        /// <param name="message">The request message.</param>
        /// <returns>System.Boolean.</returns>
        private bool SendAndWaitReply(SecsMessage message, out string reason)
        {
            reason = Function.NONE;
            // Checked before a token is created, so a disconnected call leaves nothing in the
            // dictionary.
            if (!IsConnected)
            {
                reason = "Secs Gem is disconnected, please start secs gem service first.";
                return false;
            }
            // The key names the request by stream, function and transaction id, e.g. S2F41 with id
            // 3 gives S2F41_MSGID3; UpdateReplySecsMessage rebuilds the same key from the reply.
            string tokenKey = string.Format("S{0}F{1}_MSGID{2}", message.Header.Stream, message.Header.Function, message.Header.TransactionId);

            // TryAdd leaves an existing entry in place if the same key is already present.
            _replyToken.TryAdd(tokenKey, new ReplyResult());

            if (!SendSecsMessage(message, out reason))
            {
                // A failed send removes the token so no stale entry remains.
                _replyToken.TryRemove(tokenKey, out _);
                return false;
            }

            DateTime start = DateTime.Now;
            // Polls the shared token with no pause until UpdateReplySecsMessage writes a result or
            // the timeout passes.
            while (true)
            {
                ReplyResult token;
                _replyToken.TryGetValue(tokenKey, out token);
                // The entry can be gone if another caller using the same key already removed it.
                if (token == null)
                {
                    reason = tokenKey + " is not Exist Any More!";
                    return false;
                }
                if (token.Result == -1)
                {
                    // _timeoutForWaitId is in seconds, so the default of 2 gives a 2000 ms limit.
                    if (DateTime.Now.Subtract(start).TotalMilliseconds > _timeoutForWaitId * 1000)
                    {
                        reason = $"The response waitting timeout, no reply message in {_timeoutForWaitId} seconds.";
                        _replyToken.TryRemove(tokenKey, out token);
                        return false;
                    }
                }
                else
                {
                    // Any result other than -1 counts as answered; only 1 returns true, and the
                    // token is removed either way.
                    reason = token.Reason;
                    _replyToken.TryRemove(tokenKey, out token);
                    return token.Result == 1;
                }
            }
        }
    }
}
