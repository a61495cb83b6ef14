/*
 * Background-fetch match options: three nullable flags, each null unless set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class BackgroundFetchMatchOptions
    {
        public bool? IgnoreSearch { get; set; }
        public bool? IgnoreMethod { get; set; }
        public bool? IgnoreVary { get; set; }
    }
}
