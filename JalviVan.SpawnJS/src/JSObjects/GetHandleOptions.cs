/*
 * Handle lookup options holding one nullable Create flag.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GetHandleOptions
    {
        public bool? Create { get; set; }
    }
}
