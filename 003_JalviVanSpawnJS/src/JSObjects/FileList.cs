namespace JalviVan.SpawnJS.JSObjects
{
    public class FileList : SpawnJSObject
    {
        public FileList(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
