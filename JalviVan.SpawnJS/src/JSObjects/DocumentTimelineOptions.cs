/*
 * Document timeline options with a nullable float OriginTime.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class DocumentTimelineOptions
    {
        public float? OriginTime { get; set; }
    }
}
