/*
 * Eye dropper options holding an optional AbortSignal.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class EyeDropperOptions
    {
        public AbortSignal? Signal { get; set; }
    }
}
