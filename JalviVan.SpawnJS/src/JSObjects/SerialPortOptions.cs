using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// An object that may be passed to Serial.RequestPort(SerialPortOptions?).
    /// </summary>
    [JSPoco]
    public partial class SerialPortOptions
    {
        /// <summary>
        /// A sequence of SerialPortFilter objects that will be used to match available serial ports. If this is an empty array or it is not provided, all serial ports may match.
        /// </summary>
        public IEnumerable<SerialPortFilter>? Filters { get; set; }
    }
}
