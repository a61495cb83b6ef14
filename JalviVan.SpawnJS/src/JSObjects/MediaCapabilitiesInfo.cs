/*
 * Media capability result of three non-nullable bools, each false unless set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MediaCapabilitiesInfo
    {
        public bool Supported { get; set; }
        public bool Smooth { get; set; }
        public bool PowerEfficient { get; set; }
    }
}
