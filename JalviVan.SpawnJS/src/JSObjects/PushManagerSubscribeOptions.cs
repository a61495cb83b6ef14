using System.Text.Json;
using JalviVan.SpawnJS.GeneratedCodecs;

namespace JalviVan.SpawnJS.JSObjects
{
    [JSCodec(typeof(Codec_JalviVan_SpawnJS_JSObjects_PushManagerSubscribeOptions), "" + nameof(PushManagerSubscribeOptions))]
    [JSIgnoreGlobalMembersAttribute]
    [JSIgnore]
public partial class PushManagerSubscribeOptions 
    {
    // Enum types
    // No props of Enum type

    // Special types
    // No props of Special type

    // Nullable<SpawnJSObject> types
        public bool UserVisibleOnly { get; set; } = default!;
        /// <summary>
        /// UserVisibleOnly above is a plain bool, so it is always sent, as false unless set. The
        /// key is omitted when null.
        /// </summary>
        public string? ApplicationServerKey { get; set; } = default!;

    }
}
