/*
 * Runs a half-duplex serial SECS link on top of AsyncSerialPort. Received bytes land in a
 * BufferManager, and a background thread started by Initialize walks them through the ENQ, LENGTH
 * and DATA steps, answering EOT, ACK or NAK. It decodes each checked block into a SecsMessage and
 * raises OnReceiveSecsMessage. SendSecsMessage encodes a message, then Send bids with ENQ, waits
 * for EOT, sends length, data and checksum, and waits for ACK, polling the same queue for those
 * answers. Both sides share _receiveStep, _isWaitingReceive and _isHost across threads; a handler
 * that replies from the event sends on the receive thread while it sits in Deserialize.
 */
using Aitex.Core.RT.Log;
using Torrozo.Core.Util;
using MECF.Framework.Common.Communications;
using SecsGem.Core;
using SecsGem.Core.Encoder;
using SecsGem.Core.ItemModel;
using SecsGem.Core.DelegateEvent;
using System;
using System.Threading;
using SecsGemSerial.Core.EnumData;

namespace SecsGemSerial.Core
{
    public class SecsGemSerial
    {
        #region Const

        /// <summary>
        /// 发送信息标识(请求发送)
        /// </summary>
        private const byte ENQ = 0x05;

        /// <summary>
        /// 接收完成标识(回应)
        /// </summary>
        private const byte EOT = 0x04;

        /// <summary>
        /// 收到返回消息(回应)
        /// </summary>
        private const byte ACK = 0x06;

        /// <summary>
        /// 未收到返回消息(回应)
        /// </summary>
        private const byte NAK = 0x15;

        /// <summary>
        /// 数据最大长度
        /// </summary>
        private const int MAX_DATA_LENGTH = 254;

        /// <summary>
        /// 最小长度
        /// </summary>
        private const int MIN_DATA_LENGTH = 10;

        /// <summary>
        /// 最大重试次数
        /// </summary>
        private const int RETRY_COUNT = 3;

        #endregion Const

        /// <summary>
        /// 是否是主机程序
        /// </summary>
        private bool _isHost = false;

        /// <summary>
        /// Secs串口配置
        /// </summary>
        private readonly SecsGemSerialOptions _secsOption = null;

        /// <summary>
        /// 异步串口
        /// </summary>
        private readonly AsyncSerialPort _serial = null;

        /// <summary>
        /// 是否等待
        /// </summary>
        private bool _isWaitingReceive = false;

        /// <summary>
        /// 重试次数
        /// </summary>
        private int _retryCount = 0;

        /// <summary>
        /// 数据缓存
        /// </summary>
        private BufferManager _bufferMgr = null;

        /// <summary>
        /// 默认值
        /// </summary>
        private EnumSerialReceiveStep _receiveStep = EnumSerialReceiveStep.ENQ;

        /// <summary>
        /// 程序循环标识
        /// </summary>
        private bool _loop = true;

        /// <summary>
        /// 接收到Secs消息事件
        /// </summary>
        public event ReceiveSecsMessageEventHandle OnReceiveSecsMessage;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="serialOptions">串口通讯配置文件</param>
        /// <param name="secsOptions">Secs Gem配置文件</param>
        public SecsGemSerial(SerialOptions serialOptions, SecsGemSerialOptions secsOptions)
        {
            _secsOption = secsOptions;

            _serial = new AsyncSerialPort(serialOptions.Port, serialOptions.BaudRate, serialOptions.DataBits, serialOptions.Parity, serialOptions.StopBits, this.GetType().Name, isLatinEncoder: false);

            // Default capacity is 8192 bytes; OnDataReceived throws once the unread bytes would
            // exceed it.
            _bufferMgr = new BufferManager();
        }

        /// <summary>
        /// 初始化串口路径
        /// </summary>
        /// <param name="reason">失败原因</param>
        /// <returns>初始化结果。true OK，false NG</returns>
        public bool Initialize(out string reason)
        {
            reason = String.Empty;
            
            // Handlers are attached and the receive thread started only after the port opens, so a
            // failed open leaves nothing running.
            if (!_serial.Open())
            {
                reason = "SECS - " + _serial.PortName + ": Please check the configurations of SECS, because this exception exists in TCPIP port opening !";
                return false;
            }

            _serial.OnBinaryDataChanged += this.OnDataReceived;
            _serial.OnErrorHappened += this.OnErrorHappen;

            Thread handleThread = new Thread(this.HandleReceivedBuffer);
            // A background thread does not keep the process alive; otherwise the loop ends only
            // when Dispose clears _loop.
            handleThread.IsBackground = true;
            handleThread.Start();

            return true;
        }

        /// <summary>
        /// Serial串口错误发生
        /// </summary>
        /// <param name="msg">消息</param>
        private void OnErrorHappen(string msg)
        {
            // Port errors are only logged; the receive step and the queue are left as they are.
            LOG.Error("SECS - " + _serial.PortName + ": " + msg , 2);
        }
        
        /// <summary>
        /// 数据接收处理
        /// </summary>
        /// <param name="bytes">本次接收数据（缓存）</param>
        private void OnDataReceived(byte[] bytes)
        {
            SerialLogManager.Instance.WriteReceivedBuffer(bytes);
            
            // Enqueue throws when the queue would pass capacity, and that exception leaves through
            // this handler to whatever raised the port event.
            _bufferMgr.Enqueue(bytes);
        }

        /// <summary>
        /// 处理接收缓存中的数据
        /// </summary>
        private void HandleReceivedBuffer()
        {
            // Carries the length read in the LENGTH step over to a later pass, where the DATA step
            // uses it.
            int dataLength = -1;

            while (this._loop)
            {
                // No step runs while the queue is empty, so the per-step timeouts start counting
                // only once at least one byte is present.
                if (_bufferMgr.Count() == 0)
                {
                    Thread.Sleep(100);
                    continue;
                }

                // ENQ waits for a bid, LENGTH reads the one-byte block length, and DATA reads the
                // block and its checksum. WaitReply has no case of its own, so while in it the
                // loop leaves queued bytes alone until SendSecsMessage sends the answer.
                switch (_receiveStep)
                {
                    case EnumSerialReceiveStep.ENQ:
                        int enqIndex = _bufferMgr.FindIndex(ENQ);
                        // While a send runs, the bytes before an ENQ are its answers (an ACK, say):
                        // the ENQ is taken once the send has consumed them.
                        if (enqIndex == 0 || (enqIndex > 0 && !_isHost))
                        {
                            // Drops any leading bytes along with the ENQ itself; e.g. with queue
                            // {0x15, 0x05, 0x0A} and no send running, enqIndex is 1, two bytes are
                            // removed, and 0x0A stays as the length byte.
                            _bufferMgr.Resize(enqIndex + 1);

                            // 如果为Host，并此时正在发送消息时，不对消息进行接收处理
                            if (_isHost && _secsOption.Type != "H") // host
                            {
                                // While this side is sending and Type is not "H", the peer's ENQ
                                // is discarded without an EOT, so this side's send goes on.
                                SerialLogManager.Instance.Info("It's host use, so data packaged has deserted!");
                                continue;
                            }
                            else
                            {
                                // Host发送消息过来后。收到ENQ，直接返回EOT
                                this._isWaitingReceive = true;

                                // 发送EOT信息
                                SendEnsure(new byte[] { EOT });

                                // Getting here with _isHost set requires Type "H"; the
                                // _isWaitingReceive set above then makes SendMessage end a send
                                // made with checkReceiveDealing.
                                SerialLogManager.Instance.Info(string.Format("Received data header succeed! step:{0} -> next:LENGTH", _receiveStep));

                                // 更改状态
                                _receiveStep = EnumSerialReceiveStep.LENGTH;
                            }
                        }
                        // With no ENQ, or with one behind other bytes during a send, nothing is
                        // removed and the step stays ENQ.
                        break;
                    case EnumSerialReceiveStep.LENGTH:
                        // GetDataLength consumes the length byte; -1 means a bad length or a T2
                        // timeout, and in both cases a NAK has already been sent.
                        dataLength = GetDataLength();
                        if (dataLength == -1)
                        {
                            //复位数据
                            this._isWaitingReceive = false;

                            // 数据出错
                            SerialLogManager.Instance.Info(string.Format("Received data length failed! step:{0} -> next:ENQ", _receiveStep));

                            // 更改状态
                            _receiveStep = EnumSerialReceiveStep.ENQ;

                            // continue skips the 10 ms pause, so the next pass looks for an ENQ at
                            // once.
                            continue;
                        }

                        SerialLogManager.Instance.Info(string.Format("Received data length succeed! step:{0} -> next:DATA", _receiveStep));

                        _receiveStep = EnumSerialReceiveStep.DATA;
                        break;
                    case EnumSerialReceiveStep.DATA:
                        // dataLength is between 10 and 254 here, so the byte cast keeps its value.
                        byte[] dataBytes = GetData((byte)dataLength);
                        // Null covers both a checksum mismatch and a T1 timeout; in both cases
                        // GetData has already sent NAK.
                        if (dataBytes != null)
                        {
                            // 反序列化
                            try
                            {
                                // Deserialize sets the next step itself: WaitReply for a primary
                                // that expects a reply, otherwise ENQ.
                                Deserialize(dataBytes);
                            }
                            catch (Exception ex)
                            {
                                // Items that can't be decoded, or a handler that throws, end the
                                // exchange; the loop goes back to waiting for the next ENQ.
                                SerialLogManager.Instance.Error("Received message handling failed!", ex);
                                _receiveStep = EnumSerialReceiveStep.ENQ;
                                this._isWaitingReceive = false;
                            }

                            // 更改状态，此时应为等待回复状态，除非程序自动回复error
                        }
                        else
                        {
                            // 复位数据
                            this._isWaitingReceive = false;

                            // 数据出错
                            SerialLogManager.Instance.Info(string.Format("Received data failed! step:{0} -> next:ENQ", _receiveStep));

                            // 更改状态
                            _receiveStep = EnumSerialReceiveStep.ENQ;
                        }
                        break;
                    default:
                        break;
                }

                // 10ms 检测一次缓存里是否还有数据
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// 发送SECS消息
        /// </summary>
        /// <param name="message">Secs消息</param>
        /// <param name="checkReceiveDealing">设置接收处理判断</param>
        /// <param name="reason">失败原因</param>
        /// <returns>发动结果</returns>
        public bool SendSecsMessage(SecsMessage message, bool checkReceiveDealing, out string reason)
        {
            // 标记为主机使用
            this._isHost = true;

            // 编码为字节码
            byte[] buffer = Singleton<SecsSerialMessageEncoder>.Instance.EncodeMessage(message);

            // 发送数据
            var bRet = Send(buffer, checkReceiveDealing, out reason);

            // 发送完成复位主机判断标识
            this._isHost = false;

            // 如果为Reply信息（偶数Function，或不带W-bit的S9错误消息）
            if ((message.Header.Function % 2 == 0 || !message.Header.ReplyFlag) && _receiveStep == EnumSerialReceiveStep.WaitReply)
            {
                // 如果为等待回复状态，则收到Host消息，因本程序不产生新数据，所以不对此消息进行操作，否则会将缓存清空，无法进行操作。
                SerialLogManager.Instance.Info(string.Format("Message not Reply! step:{0} -> next:ENQ", _receiveStep));

                // 更改状态
                _receiveStep = EnumSerialReceiveStep.ENQ;

                // 复位数据
                this._isWaitingReceive = false;
            }

            // Leaving WaitReply after sending an answer (a reply, or an S9 error without the
            // W-bit) returns the receive loop to waiting for the next ENQ.
            return bRet;
        }

        /// <summary>
        /// 发送数据
        /// 1. 发送ENQ，2. 接收EOT，3. 发送LENGTH，4. 发送DATA，5. 校验CRC。发送数据和ENQ之间注意加入延时。
        /// </summary>
        /// <param name="bytes">发送数据</param>
        /// <param name="checkReceiveDealing">设置接收处理判断</param>
        /// <param name="reason">失败原因</param>
        private bool Send(byte[] bytes, bool checkReceiveDealing, out string reason)
        {
            reason = string.Empty;

            // 超过限定长度
            if (bytes.Length > MAX_DATA_LENGTH)
            {
                // 254 is also the cap CRC16 enforces, so its OverflowException is never reached
                // from a send.
                reason = "The length more then 254 !";
                return false;
            }

            // 消息接收处正在处理的话，等待其处理完成
            if (this._isWaitingReceive && checkReceiveDealing)
            {
                // A reply sent from the event handler after a primary with the reply flag finds
                // _isWaitingReceive still true, so it must pass checkReceiveDealing false to get
                // through.
                reason = "Serial is processing now!";
                return false;
            }

            // One retry count serves the block: its ENQ bids and its sends alike.
            _retryCount = 0;

            // 发送ENQ，等待EOT消息
            if (!this.SendMessage(SendEnsure, new byte[] { ENQ }, EOT, checkReceiveDealing, out reason))
            {
                // A failed bid ends the send before any part of the block is written.
                SerialLogManager.Instance.Error("Request to response. Error reason: " + reason);
                return false;
            }

            // 发送消息，等待ACK消息
            var bRet = this.SendMessage(SendMessage, bytes, ACK, checkReceiveDealing, out reason);
            if (!bRet)
            {
                SerialLogManager.Instance.Error("Start sending message failed. Error reason: " + reason);
            }
            return bRet;
        }

        /// <summary>
        /// 发送数据，等待响应
        /// </summary>
        /// <param name="sendInvokeAction">发送消息委托</param>
        /// <param name="bytes">数据</param>
        /// <param name="checkResponseCode">响应值</param>
        /// <param name="checkReceiveDealing">设置接收处理判断</param>
        /// <param name="reason">原因</param>
        private bool SendMessage(Func<byte[], bool> sendInvokeAction, byte[] bytes, byte checkResponseCode, bool checkReceiveDealing, out string reason)
        {
            reason = String.Empty;
            // The T2 timer starts before the first send and restarts after each resend.
            DateTime t1 = DateTime.Now;

            // 发送数据
            sendInvokeAction(bytes);

            while (true)
            {
                // Looks only at the oldest byte.
                byte[] rBytes = this._bufferMgr.GetBuffers(1);

                // 确认发送信息是否需要接收数据处理,缓存中数据正在处理
                if (checkReceiveDealing && this._isWaitingReceive && _secsOption.Type == "H") // host
                {
                    // This is checked on every poll, and it can trigger only with Type "H": once
                    // the receive thread has answered a peer's ENQ, a send made with
                    // checkReceiveDealing gives way.
                    reason = "Received message has being processed right now!";
                    return false;
                }

                // 数据正确
                if (rBytes != null && rBytes[0] == checkResponseCode)
                {
                    // Only the matched byte is removed; later bytes stay for the receive loop.
                    this._bufferMgr.Resize(1);
                    return true;
                }

                // Any other byte (a NAK, a stray byte) is dropped; an ENQ is left to the receive loop.
                if (rBytes != null && rBytes[0] != ENQ)
                {
                    // Only the front byte is examined, so while an ENQ sits there an expected
                    // answer queued behind it is not seen until the receive loop takes the ENQ.
                    this._bufferMgr.Resize(1);
                }

                // 超时等待
                if (DateTime.Now.Subtract(t1).TotalMilliseconds > this._secsOption.T2 * 1000)
                {
                    this._retryCount++;
                    // Example with RTY 3: the first and second timeouts resend and the third
                    // fails. A timeout inside a nested ENQ bid also counts, because _retryCount is
                    // shared; with RTY 1 or less the first timeout fails.
                    if (this._retryCount >= _secsOption.RTY)
                    {
                        reason = string.Format("It had't receive the confirmation of message you sent! reasion:[exceed wait time. Expected data = {0}]", checkResponseCode);
                        return false;
                    }
                    // 重新发送: a block goes again only after a new ENQ has been answered with EOT
                    if (checkResponseCode == ACK && !this.SendMessage(SendEnsure, new byte[] { ENQ }, EOT, checkReceiveDealing, out reason))
                    {
                        // The nested bid has already filled in reason.
                        return false;
                    }
                    // In an ENQ bid this resends the ENQ; for a block it resends length, data and
                    // checksum after a fresh EOT.
                    sendInvokeAction(bytes);
                    t1 = DateTime.Now;
                }

                Thread.Sleep(10);

            }
        }

        /// <summary>
        /// 获取数据长度
        /// </summary>
        /// <returns></returns>
        private int GetDataLength()
        {
            byte length = 0;
            DateTime t1 = DateTime.Now;

            while (true)
            {
                var bRet = this._bufferMgr.GetBuffers(1);
                if (bRet != null)
                {
                    length = bRet[0];

                    // The length byte is consumed whether or not it is valid.
                    this._bufferMgr.Resize(bRet.Length);

                    // 10 is the header size Deserialize copies first, so any accepted block can
                    // hold a header; 254 matches the sender's cap.
                    if (length >= MIN_DATA_LENGTH && length <= MAX_DATA_LENGTH)
                        return length;
                    else
                    {
                        SerialLogManager.Instance.Error(string.Format("Received data lenght is NOT correct! lenght = {0}. ", length));
                        
                        // Drains the queue until T1 seconds pass with no new byte, then sends NAK.
                        ClearBufferIfError();
                        return -1;
                    }
                }

                // After T2 seconds with no byte at the front, NAK is sent and -1 returned.
                if (DateTime.Now.Subtract(t1).TotalMilliseconds > this._secsOption.T2 * 1000)
                {
                    SendEnsure(new byte[] { NAK });
                    SerialLogManager.Instance.Error("Received data lenght failed! The NAK ensure data will send to Host!");
                    return -1;
                }
                
            }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="length">数据长度</param>
        /// <returns>数据</returns>
        private byte[] GetData(byte length)
        {
            SerialLogManager.Instance.Info(string.Format("Target Length is {0}.", length));

            DateTime t1 = DateTime.Now;
            // index holds the last queue count seen; the T1 timer restarts whenever the count
            // grows, so T1 bounds the gap between bytes, not the whole block.
            int index = 0;

            while (true)
            {
                int count = this._bufferMgr.Count();
                if (count > index)
                {
                    index = count;

                    SerialLogManager.Instance.Info(string.Format("Current Length is {0}.", count));

                    // Waits for length data bytes plus two checksum bytes; e.g. length 20 needs 22
                    // queued bytes, and anything beyond those 22 stays queued.
                    if (count >= length + 2)
                    {
                        byte[] bytes = this._bufferMgr.GetBuffers(length);

                        this._bufferMgr.Resize(bytes.Length);

                        byte[] crcBytes = this._bufferMgr.GetBuffers(2);

                        this._bufferMgr.Resize(crcBytes.Length);

                        // The checksum pair arrives high byte first, as SendMessage(byte[]) writes
                        // it.
                        if (!CRC16.CheckCRC16(bytes, crcBytes))
                        {
                            SerialLogManager.Instance.Error("Received message CRC16 check failed!");

                            ClearBufferIfError();
                            return null;
                        }

                        // ACK goes out as soon as the checksum matches, before the block is
                        // decoded, so a later decoding failure does not withdraw it.
                        SendEnsure(new byte[] { ACK });
                        return bytes;
                    }
                    else
                    {
                        t1 = DateTime.Now;
                    }


                }
                else
                {
                    if (DateTime.Now.Subtract(t1).TotalMilliseconds > this._secsOption.T1 * 1000)
                    {
                        break;
                    }
                }
            }

            // Reached only through the T1 timeout.
            SendEnsure(new byte[] { NAK });
            SerialLogManager.Instance.Error("Receive message failed! because the data no receive FULLY!");
            return null;
        }

        /// <summary>
        /// 发送信息结果
        /// </summary>
        /// <param name="bytes">发送信息</param>
        private bool SendEnsure(byte[] bytes)
        {
            // Writes the bytes without framing; it returns true so it fits the Func<byte[], bool>
            // that SendMessage takes, like SendMessage(byte[]).
            _serial.Write(bytes);

            SerialLogManager.Instance.WriteSendBuffer(bytes);

            return true;
        }

        /// <summary>
        /// 消息发送。发送LENGTH + DATA + CRC
        /// </summary>
        /// <param name="bytes">消息数据</param>
        private bool SendMessage(byte[] bytes)
        {
            // Send keeps blocks at 254 bytes or fewer, so the cast keeps the length.
            byte sendLength = (byte)bytes.Length;

            // 发送Length
            byte[] dataLength = new byte[] { sendLength };

            // The frame is one length byte, the data, then two checksum bytes, sent as three
            // writes with 10 ms pauses between them.
            _serial.Write(dataLength);

            SerialLogManager.Instance.WriteSendBuffer(dataLength);

            // Delay 10ms 
            Thread.Sleep(10);

            // 发送Data
            _serial.Write(bytes);

            SerialLogManager.Instance.WriteSendBuffer(bytes);

            Thread.Sleep(10);

            // 发送CRC校验码
            var crcBytes = CRC16.GetCheckSumByte(bytes);

            // GetCheckSumByte yields the pair high byte first on a little-endian machine, which
            // CheckCRC16 on the receiving side expects.
            _serial.Write(crcBytes);

            SerialLogManager.Instance.WriteSendBuffer(crcBytes);

            return true;
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="bytes">数据</param>
        private void Deserialize(byte[] bytes)
        {
            // 反序列化头信息
            byte[] bHeader = new byte[10];

            // The first 10 bytes are the header; GetDataLength has already ensured the block holds
            // at least that many.
            Array.Copy(bytes, 0, bHeader, 0, bHeader.Length);

            SecsSerialMessageHeader serialHeader;
            Singleton<SecsMessageHeaderDecoder>.Instance.DecodeSerialHeader(bHeader, out serialHeader);

            Item item = null;

            // 反序列化数据信息
            if (bytes.Length > bHeader.Length)
            {
                // A block of exactly 10 bytes has no body and gives a message with a null item.
                byte[] bBody = new byte[bytes.Length - bHeader.Length];
                Array.Copy(bytes, bHeader.Length, bBody, 0, bBody.Length);

                item = ItemDecoder.Decode(bBody, out _);
            }

            // 包装Secs消息
            SecsMessage secsMessage = new SecsMessage(serialHeader, item);

            // 记录反序列数据
            string msg = "RECV: " + SmlSerializationUtil.SerializeItemToString(secsMessage);
            SerialLogManager.Instance.Info(msg);

            // 确定状态
            if (secsMessage.Header.Function % 2 != 0 && secsMessage.Header.ReplyFlag)
            {
                // An odd Function with the reply flag marks a primary that expects an answer:
                // _isWaitingReceive stays true until SendSecsMessage sends a reply while the step
                // is WaitReply.
                SerialLogManager.Instance.Info(string.Format("Message received is Replied! step:{0} -> next:ENQ", _receiveStep));
                // 更改状态
                _receiveStep = EnumSerialReceiveStep.WaitReply;
            }
            else
            {
                // 如果为等待回复状态，则收到Host消息，因本程序不产生新数据，所以不对此消息进行操作，否则会将缓存清空，无法进行操作。
                SerialLogManager.Instance.Info(string.Format("Message not Reply! step:{0} -> next:ENQ", _receiveStep));
                // 更改状态
                _receiveStep = EnumSerialReceiveStep.ENQ;

                // A reply, or a primary without the reply flag, ends the exchange here.
                this._isWaitingReceive = false;
            }

            // 触发消息
            if (OnReceiveSecsMessage != null)
            {
                // The handler runs on the receive thread, and an exception from it reaches the
                // catch in HandleReceivedBuffer, which returns the step to ENQ. A reply sent from
                // here through SendSecsMessage polls the queue from this same thread.
                OnReceiveSecsMessage(secsMessage);
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            this._serial.Dispose();
            this._bufferMgr.Dispose();
            // The receive loop sees the flag at its next check and exits.
            this._loop = false;
        }

        /// <summary>
        /// 接收数据时出错后清楚缓存中的数据
        /// </summary>
        private void ClearBufferIfError()
        {
            DateTime t1 = DateTime.Now;

            while (true)
            {
                // 清除缓存中剩余数据
                int count = this._bufferMgr.Count();
                if (count != 0)
                {
                    // Every byte present is removed and the T1 timer restarted, so draining goes
                    // on while the peer keeps sending; e.g. with T1 = 1, bytes every 200 ms keep
                    // it draining, and one quiet second ends it with a NAK.
                    this._bufferMgr.Resize(count);
                    t1 = DateTime.Now;
                }
                else
                {
                    if (DateTime.Now.Subtract(t1).TotalMilliseconds > this._secsOption.T1 * 1000)
                    {
                        // 回应失败
                        this.SendEnsure(new byte[] { NAK });

                        break;
                    }
                }

                Thread.Sleep(10);
            }
        }
    }
}
