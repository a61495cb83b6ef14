using JalviVan.SpawnJS.GeneratedCodecs;
using System.Text.Json;

namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// https://developer.mozilla.org/en-US/docs/Web/API/ReadableStream/pipeThrough#options_2
    /// </summary>
    [JSCodec(typeof(Codec_JalviVan_SpawnJS_JSObjects_PipeThroughOptions), "" + nameof(PipeThroughOptions))]
    [JSIgnoreGlobalMembersAttribute]
    [JSIgnore]
    public partial class PipeThroughOptions 
    {
        // Enum types
        // No props of Enum type

        // Special types
        // No props of Special type

        // Nullable<SpawnJSObject> types
        public Nullable<bool> PreventClose { get; set; }
        /// <summary>
        /// Same members as PipeToOptions; pipeThrough hands these options on to its inner pipeTo,
        /// so keep both classes in step.
        /// </summary>
        public Nullable<bool> PreventAbort { get; set; }
        public Nullable<bool> PreventCancel { get; set; }
        public AbortSignal? Signal { get; set; }

    }
}
