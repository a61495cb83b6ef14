/*
 * Holds data channel options: ordering, packet lifetime and retransmit limits, the protocol, the
 * negotiated flag and the channel id.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RTCDataChannelOptions
    {
        public bool? Ordered { get; set; }
        /// <summary>
        /// MaxPacketLifeTime, MaxRetransmits and Id are ushort values, so each is limited to the
        /// range 0 through 65535.
        /// </summary>
        public ushort? MaxPacketLifeTime { get; set; }
        public ushort? MaxRetransmits { get; set; }
        public string? Protocol { get; set; }
        public bool? Negotiated { get; set; }
        public ushort? Id { get; set; }
    }
}
