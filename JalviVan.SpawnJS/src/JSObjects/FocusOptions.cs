/*
 * Focus options with two nullable flags, PreventScroll and FocusVisible, each null until set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class FocusOptions
    {
        public bool? PreventScroll { get; set; }
        public bool? FocusVisible { get; set; }
    }
}
