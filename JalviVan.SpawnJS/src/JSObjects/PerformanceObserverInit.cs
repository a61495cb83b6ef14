using System.Text.Json;
using JalviVan.SpawnJS.GeneratedCodecs;

namespace JalviVan.SpawnJS.JSObjects
{
    [JSCodec(typeof(Codec_JalviVan_SpawnJS_JSObjects_PerformanceObserverInit), "" + nameof(PerformanceObserverInit))]
    [JSIgnoreGlobalMembersAttribute]
    [JSIgnore]
public partial class PerformanceObserverInit 
    {
    // Enum types
    // No props of Enum type

    // Special types
    // No props of Special type

    // Nullable<SpawnJSObject> types
        public string? Type { get; set; } = default!;
        /// <summary>
        /// default! still yields null here, so an unset member is left out rather than sent empty.
        /// </summary>
        public string[]? EntryTypes { get; set; } = default!;
        public Nullable<bool> Buffered { get; set; } = default!;

    }
}
