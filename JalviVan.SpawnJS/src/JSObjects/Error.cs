/*
 * Wraps a referenced JS Error. ErrorOptions.Cause holds one.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class Error : SpawnJSObject
    {
        public Error(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
