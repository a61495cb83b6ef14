/*
 * Boolean constraint with nullable Exact and Ideal values.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ConstrainBooleanParameters
    {
        public bool? Exact { get; set; }
        public bool? Ideal { get; set; }
    }
}
