/*
 * Wraps a referenced JS AbortSignal object and adds no members beyond SpawnJSObject's.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class AbortSignal : SpawnJSObject
    {
        public AbortSignal(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
