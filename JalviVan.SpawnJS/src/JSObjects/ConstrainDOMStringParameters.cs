/*
 * String constraint with nullable Exact and Ideal values.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ConstrainDOMStringParameters
    {
        public string? Exact { get; set; }
        public string? Ideal { get; set; }
    }
}
