// Stand-in for the tool maker's serial port (MECF.Framework.Common.Communications), which can't
// be had: real serial I/O through System.IO.Ports, with a reading thread that hands on every
// chunk received.
using System;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace MECF.Framework.Common.Communications
{
    public class AsyncSerialPort : IDisposable
    {
        private readonly SerialPort _port;
        private readonly string _name;

        public event Action<byte[]> OnBinaryDataChanged;
        public event Action<string> OnErrorHappened;

        public AsyncSerialPort(string port, int baudRate, int dataBits, Parity parity, StopBits stopBits, string name, bool isLatinEncoder)
        {
            _port = new SerialPort(port, baudRate, parity, dataBits, stopBits);
            _port.Encoding = isLatinEncoder ? Encoding.Latin1 : Encoding.ASCII;
            _name = name;
        }

        public string PortName
        {
            get { return _port.PortName; }
        }

        public bool Open()
        {
            try
            {
                _port.Open();
            }
            catch (Exception ex)
            {
                OnErrorHappened?.Invoke(_name + ": " + ex.Message);
                return false;
            }
            new Thread(Read) { IsBackground = true }.Start();
            return true;
        }

        public bool Write(byte[] bytes)
        {
            try
            {
                _port.Write(bytes, 0, bytes.Length);
                return true;
            }
            catch (Exception ex)
            {
                OnErrorHappened?.Invoke(_name + ": " + ex.Message);
                return false;
            }
        }

        private void Read()
        {
            byte[] buffer = new byte[1024];
            try
            {
                while (_port.IsOpen)
                {
                    int count = _port.BaseStream.Read(buffer, 0, buffer.Length);
                    if (count > 0)
                    {
                        OnBinaryDataChanged?.Invoke(buffer.AsSpan(0, count).ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                // Closing the port ends the pending read, and with it this thread.
                if (_port.IsOpen)
                {
                    OnErrorHappened?.Invoke(_name + ": " + ex.Message);
                }
            }
        }

        public void Dispose()
        {
            _port.Dispose();
        }
    }
}
