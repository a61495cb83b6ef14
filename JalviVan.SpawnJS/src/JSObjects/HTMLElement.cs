namespace JalviVan.SpawnJS.JSObjects;

/// <summary>
/// Base of the HTML element wrappers.
/// </summary>
public class HTMLElement : SpawnJSObject
{
    public HTMLElement(SpawnJSObjectReference _ref) : base(_ref)
    {
    }

    /// <summary>
    /// The element's tag name, upper-case for HTML elements.
    /// </summary>
    public string TagName => JSRef.Get<string>("tagName");
}

/// <summary>
/// A form element, as HTMLTextAreaElement.Form gives it.
/// </summary>
public class HTMLFormElement : HTMLElement
{
    public HTMLFormElement(SpawnJSObjectReference _ref) : base(_ref)
    {
    }
}

/// <summary>
/// The files of a file input (HTMLInputElement.Files).
/// </summary>
public class FileList : SpawnJSObject
{
    public FileList(SpawnJSObjectReference _ref) : base(_ref)
    {
    }
}

/// <summary>
/// A document fragment, such as HTMLTemplateElement.Content.
/// </summary>
public class DocumentFragment : SpawnJSObject
{
    public DocumentFragment(SpawnJSObjectReference _ref) : base(_ref)
    {
    }
}
