/*
 * Wraps a template element, either an existing one or a newly created one.
 */
namespace JalviVan.SpawnJS.JSObjects;

public class HTMLTemplateElement : HTMLElement
{
    public HTMLTemplateElement(SpawnJSObjectReference _ref) : base(_ref)
    {
    }
    
    public HTMLTemplateElement() : base(SpawnJSObject.JS.DocumentCreateElement("template"))
    {
    }
    
    /// <summary>
    /// Fetched again from JS on each read and wrapped as a DocumentFragment.
    /// </summary>
    public DocumentFragment Content => JSRef.Get<DocumentFragment>("content");
}
