/*
 * Holds the Start, Transform and Flush callbacks for a transform stream, each optional.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class TransformStreamCallbacks
    {
        public Callback? Start { get; set; }
        public Callback? Transform { get; set; }
        public Callback? Flush { get; set; }
    }
}
