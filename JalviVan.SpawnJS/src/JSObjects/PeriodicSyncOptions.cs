using System.Text.Json;
using JalviVan.SpawnJS.GeneratedCodecs;

namespace JalviVan.SpawnJS.JSObjects
{
    [JSCodec(typeof(Codec_JalviVan_SpawnJS_JSObjects_PeriodicSyncOptions), "" + nameof(PeriodicSyncOptions))]
    [JSIgnoreGlobalMembersAttribute]
    [JSIgnore]
public partial class PeriodicSyncOptions 
    {
    // Enum types
    // No props of Enum type

    // Special types
    // No props of Special type

    // Nullable<SpawnJSObject> types
        public Nullable<int> MinInterval { get; set; } = default!;

    }
}
