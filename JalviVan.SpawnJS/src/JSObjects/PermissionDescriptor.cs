using System.Text.Json;
using JalviVan.SpawnJS.GeneratedCodecs;

namespace JalviVan.SpawnJS.JSObjects
{
    [JSCodec(typeof(Codec_JalviVan_SpawnJS_JSObjects_PermissionDescriptor), "" + nameof(PermissionDescriptor))]
    [JSIgnoreGlobalMembersAttribute]
    [JSIgnore]
public partial class PermissionDescriptor 
    {
    // Enum types
    // No props of Enum type

    // Special types
    // No props of Special type

    // Nullable<SpawnJSObject> types
        public string Name { get; set; } = default!;
        /// <summary>
        /// Name starts as null despite its non-nullable type, so callers must set it; these flags
        /// are omitted when null.
        /// </summary>
        public Nullable<bool> UserVisibleOnly { get; set; } = default!;
        public Nullable<bool> Sysex { get; set; } = default!;

    }
}
