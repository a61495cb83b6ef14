/*
 * Wraps a JS Symbol; the constructor only hands its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class Symbol : SpawnJSObject
    {
        public Symbol(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
