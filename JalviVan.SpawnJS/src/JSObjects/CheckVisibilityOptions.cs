/*
 * Visibility check options: three nullable bool options, each null unless set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class CheckVisibilityOptions
    {
        public bool? ContentVisibilityAuto { get; set; }
        public bool? OpacityProperty { get; set; }
        public bool? VisibilityProperty { get; set; }
    }
}
