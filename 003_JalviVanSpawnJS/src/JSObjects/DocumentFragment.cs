namespace JalviVan.SpawnJS.JSObjects
{
    public class DocumentFragment : SpawnJSObject
    {
        public DocumentFragment(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
