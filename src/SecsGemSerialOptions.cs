using System.IO.Ports;
using SecsGemSerial.Core.Exceptions;
using SecsGemSerial.Core.EnumData;

namespace SecsGemSerial.Core
{
    /// <summary>
    /// Secs Gem configuration
    /// </summary>
    public class SecsGemSerialOptions
    {
        /// <summary>
        /// This class holds protocol settings for the link. DeviceId is stamped into every message
        /// this class sends.
        /// </summary>
        private ushort deviceId;
        /// <summary>
        /// These are the T1, T2 and T3 timeouts and the retry count given to SecsGemSerial. Their
        /// units and use depend on that class.
        /// </summary>
        private int timeoutT1 = 1;
        private int timeoutT2 = 5;
        private int timeoutT3 = 10;
        private int retryNumRty = 3;
        private string _name = Constants.DEFAULT_SECS_NAME;
        private string _version = Constants.DEFAULT_DEVICE_VERSION;

        /// <summary>
        /// Gets or sets my device identifier.
        /// </summary>
        /// <value>My device identifier.</value>
        public ushort DeviceId
        {
            get { return deviceId; }
            set { deviceId = value; }
        }

        public int T1
        {
            get { return timeoutT1; }
            set { timeoutT1 = value; }
        }

        /// <summary>
        /// Gets or sets the timeout t2.
        /// </summary>
        /// <value>The timeout t2.</value>
        public int T2
        {
            get { return timeoutT2; }
            set { timeoutT2 = value; }
        }

        /// <summary>
        /// Gets or sets the timeout t3.
        /// </summary>
        /// <value>The timeout t3.</value>
        public int T3
        {
            get { return timeoutT3; }
            set { timeoutT3 = value; }
        }

        /// <summary>
        /// Gets or sets the RTY.
        /// </summary>
        /// <value>The RTY.</value>
        public int RTY
        {
            get { return retryNumRty; }
            set { retryNumRty = value; }
        }

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        public string Version
        {
            get => _version;
            set => _version = value;
        }

        /// <summary>
        /// Only DataAccessType.Equipment triggers the startup S1F1 in Initilize.
        /// </summary>
        public string Type { set; get; } = DataAccessType.Equipment;
    }

    /// <summary>
    /// Secs Gem serial configuration.
    /// </summary>
    public class SerialOptions
    {
        private string port;
        /// <summary>
        /// The defaults are 9600 baud, 8 data bits and two stop bits.
        /// </summary>
        private int baudRate = 9600;
        private int dataBits = 8;
        /// <summary>
        /// When left unset, parity is the enum default.
        /// </summary>
        private Parity parity;
        private StopBits stopBits = StopBits.Two;

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        public string Port
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary>
        /// Gets or sets the baud rate.
        /// </summary>
        /// <value>The baud rate.</value>
        public int BaudRate
        {
            get { return baudRate; }
            set { baudRate = value; }
        }

        /// <summary>
        /// Gets or sets the data bits.
        /// </summary>
        /// <value>The data bits.</value>
        public int DataBits
        {
            get { return dataBits; }
            set { dataBits = value; }
        }

        /// <summary>
        /// Gets or sets the parity.
        /// </summary>
        /// <value>The parity.</value>
        public Parity Parity
        {
            get { return parity; }
            set { parity = value; }
        }

        /// <summary>
        /// Gets or sets the stop bits.
        /// </summary>
        /// <value>The stop bits.</value>
        public StopBits StopBits
        {
            get { return stopBits; }
            set { stopBits = value; }
        }
    }
}
