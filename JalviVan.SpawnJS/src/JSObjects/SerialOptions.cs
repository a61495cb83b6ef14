using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// An object providing options accepted by the SerialPort.Open(SerialOptions) method.
    /// </summary>
    [JSPoco]
    public partial class SerialOptions
    {
        /// <summary>
        /// The baud rate at which the serial port communicates with the device.
        /// </summary>
        public int BaudRate { get; set; }

        /// <summary>
        /// The size in bytes of the receive buffer.
        /// </summary>
        public int? BufferSize { get; set; }

        /// <summary>
        /// The number of data bits in each word sent or received. Must be 7 or 8.
        /// </summary>
        public byte? DataBits { get; set; }

        /// <summary>
        /// The flow control mode to be used when sending data. One of "none" or "hardware".
        /// </summary>
        [JsonConverter(typeof(AllowStringOrNumberToEnumJsonConverter))]
        public EnumString<FlowControlType>? FlowControl { get; set; }

        /// <summary>
        /// The parity mechanism to be used when sending data. One of "none", "even", or "odd".
        /// </summary>
        [JsonConverter(typeof(AllowStringOrNumberToEnumJsonConverter))]
        public EnumString<ParityType>? Parity { get; set; }

        /// <summary>
        /// The number of stop bits to be used when sending data. Must be 1 or 2.
        /// </summary>
        public int? StopBits { get; set; }
    }
}
