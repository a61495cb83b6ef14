/*
 * Wraps a style element, either given or newly created; its properties are live JS reads and
 * writes.
 */
namespace JalviVan.SpawnJS.JSObjects;

public class HTMLStyleElement : HTMLElement
{
    public HTMLStyleElement(SpawnJSObjectReference _ref) : base(_ref)
    {
    }
    
    /// <summary>
    /// Creates a fresh style element through DocumentCreateElement and wraps the returned
    /// reference.
    /// </summary>
    public HTMLStyleElement() : base(SpawnJSObject.JS.DocumentCreateElement("style"))
    {
    }
    
    public bool Disabled
    {
        get => JSRef.Get<bool>("disabled");
        set => JSRef.Set("disabled", value);
    }

    public string Media
    {
        get => JSRef.Get<string>("media");
        set => JSRef.Set("media", value);
    }

    public string Type
    {
        get => JSRef.Get<string>("type");
        set => JSRef.Set("type", value);
    }
}
