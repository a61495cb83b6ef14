/*
 * Wraps a referenced JS Element object and adds no members.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class Element : SpawnJSObject
    {
        public Element(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
