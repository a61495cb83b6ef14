namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// Many attached serial devices return information or respond to commands using signals: single-bit values that can be either set (on) or clear (off).
    ///<para>
    /// The SerialPort interface includes methods for reading the states of input signals and setting the states of output signals.
    ///</para>
    ///<para>
    /// A dictionary returned by SerialPort.GetSignals() that contains the current state of each of the input signals.
    ///</para>
    /// </summary>
    [JSPoco]
    public partial class SerialInputSignals
    {
        /// <summary>
        /// Indicates that the device is ready to transmit data to the host.
        /// </summary>
        public bool ClearToSend { get; set; }
        /// <summary>
        /// Indicates that a connection has been established with the attached serial device.
        /// </summary>
        public bool DataCarrierDetect { get; set; }
        /// <summary>
        /// Indicates whether the attached device is powered and, to some extent, ready.
        /// </summary>
        public bool DataSetReady { get; set; }
        /// <summary>
        /// Indicates that a ring signal is being transmitted on the telephone line to which the attached serial device is connected.
        /// </summary>
        public bool RingIndicator { get; set; }
    }
}
