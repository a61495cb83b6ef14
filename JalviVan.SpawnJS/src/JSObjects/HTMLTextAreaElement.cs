/*
 * Wraps an existing JavaScript textarea element. Its properties read or write the matching JS
 * property on every access through JSRef.Get and JSRef.Set, with nothing cached on the .NET side.
 * Methods forward by name through Call or CallVoid. The validation and selection members mirror
 * those on HTMLInputElement. Its selection offsets are plain ints, because a textarea always
 * supports selection.
 */
namespace JalviVan.SpawnJS.JSObjects;

public class HTMLTextAreaElement : HTMLElement
{
    public HTMLTextAreaElement(SpawnJSObjectReference _ref) : base(_ref)
    {
    }
    
    public string Value { get => JSRef.Get<string>("value"); set => JSRef.Set("value", value); }
    
    public string DefaultValue { get => JSRef.Get<string>("defaultValue"); set => JSRef.Set("defaultValue", value); }
    
    /// <summary>
    /// Read-only count taken from the element's current value.
    /// </summary>
    public int TextLength => JSRef.Get<int>("textLength");
    
    public string Name { get => JSRef.Get<string>("name"); set => JSRef.Set("name", value); }
    
    public string Placeholder { get => JSRef.Get<string>("placeholder"); set => JSRef.Set("placeholder", value); }
    
    public int Rows { get => JSRef.Get<int>("rows"); set => JSRef.Set("rows", value); }
    public int Cols { get => JSRef.Get<int>("cols"); set => JSRef.Set("cols", value); }
    public string Wrap { get => JSRef.Get<string>("wrap"); set => JSRef.Set("wrap", value); }
    public bool Disabled { get => JSRef.Get<bool>("disabled"); set => JSRef.Set("disabled", value); }
    public bool ReadOnly { get => JSRef.Get<bool>("readOnly"); set => JSRef.Set("readOnly", value); }
    public bool Required { get => JSRef.Get<bool>("required"); set => JSRef.Set("required", value); }
    public int MinLength { get => JSRef.Get<int>("minLength"); set => JSRef.Set("minLength", value); }
    public int MaxLength { get => JSRef.Get<int>("maxLength"); set => JSRef.Set("maxLength", value); }
    public string Autocomplete { get => JSRef.Get<string>("autocomplete"); set => JSRef.Set("autocomplete", value); }
    /// <summary>
    /// Read-only; the DOM gives null when the textarea has no owning form, hence the nullable
    /// return type.
    /// </summary>
    public HTMLFormElement? Form => JSRef.Get<HTMLFormElement>("form");
    
    /// <summary>
    /// Not nullable, unlike the input element's version, because a textarea always has selection
    /// offsets.
    /// </summary>
    public int SelectionStart { get => JSRef.Get<int>("selectionStart"); set => JSRef.Set("selectionStart", value); }
    
    public int SelectionEnd { get => JSRef.Get<int>("selectionEnd"); set => JSRef.Set("selectionEnd", value); }
    
    public string SelectionDirection { get => JSRef.Get<string>("selectionDirection"); set => JSRef.Set("selectionDirection", value); }
    
    public bool WillValidate => JSRef.Get<bool>("willValidate");
    
    public string ValidationMessage => JSRef.Get<string>("validationMessage");

    public bool CheckValidity()
    {
        return JSRef.Call<bool>("checkValidity");
    }

    public bool ReportValidity()
    {
        return JSRef.Call<bool>("reportValidity");
    }

    public void SetCustomValidity(string message)
    {
        JSRef.CallVoid("setCustomValidity", message);
    }

    public void Select()
    {
        JSRef.CallVoid("select");
    }

    /// <summary>
    /// A null direction leads to a two-argument call instead of forwarding null.
    /// </summary>
    public void SetSelectionRange(int start, int end, string? direction = null)
    {
        if (direction != null)
            JSRef.CallVoid("setSelectionRange", start, end, direction);
        else
            JSRef.CallVoid("setSelectionRange", start, end);
    }

    /// <summary>
    /// This overload replaces the current selection.
    /// </summary>
    public void SetRangeText(string replacement)
    {
        JSRef.CallVoid("setRangeText", replacement);
    }

    /// <summary>
    /// Replaces the text between start and end and sets the selection by selectMode, which defaults
    /// to "preserve". Example: with value "hello world", SetRangeText("there", 6, 11) gives "hello
    /// there".
    /// </summary>
    public void SetRangeText(string replacement, int start, int end, string selectMode = "preserve")
    {
        JSRef.CallVoid("setRangeText", replacement, start, end, selectMode);
    }
}
