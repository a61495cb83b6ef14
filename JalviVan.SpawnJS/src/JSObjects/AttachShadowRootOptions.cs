/*
 * Shadow-root attach options. Mode and SlotAssignment are free strings, and the two flags are
 * nullable bools.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AttachShadowRootOptions
    {
        public string? Mode { get; set; }
        public bool? Clonable { get; set; }
        public bool? DelegateFocus { get; set; }
        public string? SlotAssignment { get; set; }
    }
}
