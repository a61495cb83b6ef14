namespace JalviVan.SpawnJS.JSObjects
{
    public class HTMLFormElement : HTMLElement
    {
        public HTMLFormElement(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
