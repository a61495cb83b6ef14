using JalviVan.SpawnJS.GeneratedCodecs;
using System.Text.Json;

namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// https://developer.mozilla.org/en-US/docs/Web/API/ReadableStream/pipeTo#options
    /// </summary>
    [JSCodec(typeof(Codec_JalviVan_SpawnJS_JSObjects_PipeToOptions), "" + nameof(PipeToOptions))]
    [JSIgnoreGlobalMembersAttribute]
    [JSIgnore]
    public partial class PipeToOptions 
    {
        // Enum types
        // No props of Enum type

        // Special types
        // No props of Special type

        // Nullable<SpawnJSObject> types
        public Nullable<bool> PreventClose { get; set; }
        /// <summary>
        /// Null flags are omitted, so the streams default of false applies.
        /// </summary>
        public Nullable<bool> PreventAbort { get; set; }
        public Nullable<bool> PreventCancel { get; set; }
        /// <summary>
        /// Null omits the signal, so the pipe cannot be aborted through one.
        /// </summary>
        public AbortSignal? Signal { get; set; }

    }
}
