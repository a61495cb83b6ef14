using JalviVan.SpawnJS.GeneratedCodecs;
using System.Text.Json;

namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// https://developer.mozilla.org/en-US/docs/Web/API/ReadableStream/getReader#mode
    /// </summary>
    [JSCodec(typeof(Codec_JalviVan_SpawnJS_JSObjects_ReadableStreamGetReaderOptions), "" + nameof(ReadableStreamGetReaderOptions))]
    [JSIgnoreGlobalMembersAttribute]
    [JSIgnore]
    public partial class ReadableStreamGetReaderOptions 
    {
        // Enum types
        // No props of Enum type

        // Special types
        // No props of Special type

        // Nullable<SpawnJSObject> types
        // Mode: declared in ReadableStreamGetReaderOptions.Mode.cs, with its doc and converter

    }
}
