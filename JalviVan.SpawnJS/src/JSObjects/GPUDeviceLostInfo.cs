/*
 * Device-lost details given as nullable Message and Reason strings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUDeviceLostInfo
    {
        public string? Message { get; set; }
        public string? Reason { get; set; }
    }
}
