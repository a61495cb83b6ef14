/*
 * Wraps an existing slot element and exposes its name as a live JS property.
 */
namespace JalviVan.SpawnJS.JSObjects;

public class HTMLSlotElement : HTMLElement
{
    public HTMLSlotElement(SpawnJSObjectReference _ref) : base(_ref)
    {
    }
    
    public string Name { get => JSRef.Get<string>("name"); set => JSRef.Set("name", value); }
}
