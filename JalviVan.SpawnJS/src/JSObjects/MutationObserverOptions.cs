/*
 * Selects what a mutation observer watches: the subtree, the child list, attributes and character
 * data, plus flags for recording old values.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MutationObserverOptions
    {
        public bool? Subtree { get; set; }
        public bool? ChildList { get; set; }
        public bool? Attributes { get; set; }
        /// <summary>
        /// AttributeFilter accepts any IEnumerable of attribute names, such as a list or an array.
        /// </summary>
        public IEnumerable<string>? AttributeFilter { get; set; }
        public bool? AttributeOldValue { get; set; }
        public bool? CharacterData { get; set; }
        public bool? CharacterDataOldValue { get; set; }
    }
}
