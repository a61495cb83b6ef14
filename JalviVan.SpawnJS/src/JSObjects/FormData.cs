/*
 * FormData type whose constructor only passes its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class FormData : SpawnJSObject
    {
        public FormData(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
