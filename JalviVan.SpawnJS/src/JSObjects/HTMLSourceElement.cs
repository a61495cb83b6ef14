/*
 * Wraps an existing source element. Every property reads or writes the same-named JS property on
 * each access.
 */
namespace JalviVan.SpawnJS.JSObjects;

public class HTMLSourceElement : HTMLElement
{
    public HTMLSourceElement(SpawnJSObjectReference _ref) : base(_ref)
    {
    }
    
    public string Src { get => JSRef.Get<string>("src"); set => JSRef.Set("src", value); }
    public string Type { get => JSRef.Get<string>("type"); set => JSRef.Set("type", value); }
    public string Media { get => JSRef.Get<string>("media"); set => JSRef.Set("media", value); }
    public string Sizes { get => JSRef.Get<string>("sizes"); set => JSRef.Set("sizes", value); }
    /// <summary>
    /// The .NET name SrcSet maps to the lowercase JS property srcset.
    /// </summary>
    public string SrcSet { get => JSRef.Get<string>("srcset"); set => JSRef.Set("srcset", value); }
    /// <summary>
    /// Width and Height are read and written as strings.
    /// </summary>
    public string Width { get => JSRef.Get<string>("width"); set => JSRef.Set("width", value); }
    public string Height { get => JSRef.Get<string>("height"); set => JSRef.Set("height", value); }
}
