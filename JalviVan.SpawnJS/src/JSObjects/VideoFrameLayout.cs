/*
 * An unsigned offset and stride pair that lays out frame data.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class VideoFrameLayout
    {
        public uint Offset { get; set; }
        public uint Stride { get; set; }
    }
}
