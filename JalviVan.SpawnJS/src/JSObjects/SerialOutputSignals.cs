namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// Many attached serial devices return information or respond to commands using signals: single-bit values that can be either set (on) or clear (off).
    ///<para>
    /// The SerialPort interface includes methods for reading the states of input signals and setting the states of output signals.
    ///</para>
    ///<para>
    /// An optional dictionary based on the SerialOutputSignals dictionary that may be passed to SerialPort.SetSignals
    /// to set any of the output signals. All of the members are optional and will be left unchanged if omitted.
    ///</para>
    /// </summary>
    [JSPoco]
    public partial class SerialOutputSignals
    {
        /// <summary>
        /// Indicates whether the attached device is powered and, to some extent, ready.
        /// </summary>
        public bool? DataTerminalReady { get; set; }

        /// <summary>
        /// Indicates that the host is ready to transmit data.
        /// </summary>
        public bool? RequestToSend { get; set; }

        /// <summary>
        /// Sets the state of the break signal. When set, the device receiving serial data is put into an error state. On the web, the break
        /// signal is commonly used to establish connections between two serial bus masters.
        /// </summary>
        public bool? Break { get; set; }
    }
}
