/*
 * Audio chunk init: a nullable key/delta Type, a non-nullable long Timestamp, and an optional
 * Duration and ArrayBuffer data.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class EncodedAudioChunkInit
    {
        public EncodedAudioChunkType? Type { get; set; }
        public long Timestamp { get; set; }
        public long? Duration { get; set; }
        public ArrayBuffer? Data { get; set; }
    }
}
