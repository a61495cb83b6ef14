/*
 * Thin wrapper for an existing paragraph element with no members of its own.
 */
namespace JalviVan.SpawnJS.JSObjects;

public class HTMLParagraphElement : HTMLElement
{
    public HTMLParagraphElement(SpawnJSObjectReference _ref) : base(_ref)
    {
    }
}
