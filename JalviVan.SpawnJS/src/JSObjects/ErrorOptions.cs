/*
 * Error options whose Cause is another wrapped Error.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ErrorOptions
    {
        public Error? Cause { get; set; }
    }
}
