/*
 * Wraps an existing JavaScript input element behind SpawnJSObjectReference. Each property getter
 * and setter reads or writes the matching JS property through JSRef.Get and JSRef.Set on every
 * access, so no value is cached on the .NET side. A read after a write sees whatever the element
 * then holds, which may differ from what was written. Methods forward by name through JSRef.Call
 * or JSRef.CallVoid, passing their arguments straight on.
 */
namespace JalviVan.SpawnJS.JSObjects;

public class HTMLInputElement : HTMLElement
{
    /// <summary>
    /// Only wraps a reference obtained elsewhere; unlike the style and template wrappers, this
    /// class has no constructor that creates a new element.
    /// </summary>
    public HTMLInputElement(SpawnJSObjectReference _ref) : base(_ref)
    {
    }
    
    public FileList Files { get => JSRef.Get<FileList>("files"); set => JSRef.Set("files", value); }
    
    public string Value { get => JSRef.Get<string>("value"); set => JSRef.Set("value", value); }
    
    /// <summary>
    /// Read as a double because the DOM gives NaN when the value cannot be parsed as a number.
    /// </summary>
    public double ValueAsNumber { get => JSRef.Get<double>("valueAsNumber"); set => JSRef.Set("valueAsNumber", value); }
    
    public string Type { get => JSRef.Get<string>("type"); set => JSRef.Set("type", value); }
    
    public string Name { get => JSRef.Get<string>("name"); set => JSRef.Set("name", value); }
    
    public bool Checked { get => JSRef.Get<bool>("checked"); set => JSRef.Set("checked", value); }
    
    public bool DefaultChecked { get => JSRef.Get<bool>("defaultChecked"); set => JSRef.Set("defaultChecked", value); }
    
    public string DefaultValue { get => JSRef.Get<string>("defaultValue"); set => JSRef.Set("defaultValue", value); }
    
    public bool Indeterminate { get => JSRef.Get<bool>("indeterminate"); set => JSRef.Set("indeterminate", value); }
    
    public bool Multiple { get => JSRef.Get<bool>("multiple"); set => JSRef.Set("multiple", value); }
    
    public bool Disabled { get => JSRef.Get<bool>("disabled"); set => JSRef.Set("disabled", value); }
    
    public bool ReadOnly { get => JSRef.Get<bool>("readOnly"); set => JSRef.Set("readOnly", value); }
    
    public bool Required { get => JSRef.Get<bool>("required"); set => JSRef.Set("required", value); }
    
    public string Placeholder { get => JSRef.Get<string>("placeholder"); set => JSRef.Set("placeholder", value); }
    
    public string Pattern { get => JSRef.Get<string>("pattern"); set => JSRef.Set("pattern", value); }
    
    /// <summary>
    /// Min, Max and Step stay strings because the HTML attributes can hold date and time forms as
    /// well as numbers.
    /// </summary>
    public string Min { get => JSRef.Get<string>("min"); set => JSRef.Set("min", value); }
    
    public string Max { get => JSRef.Get<string>("max"); set => JSRef.Set("max", value); }
    
    public string Step { get => JSRef.Get<string>("step"); set => JSRef.Set("step", value); }
    
    public int MinLength { get => JSRef.Get<int>("minLength"); set => JSRef.Set("minLength", value); }
    
    public int MaxLength { get => JSRef.Get<int>("maxLength"); set => JSRef.Set("maxLength", value); }
    
    public int Size { get => JSRef.Get<int>("size"); set => JSRef.Set("size", value); }
    
    public string Accept { get => JSRef.Get<string>("accept"); set => JSRef.Set("accept", value); }
    
    public string Autocomplete { get => JSRef.Get<string>("autocomplete"); set => JSRef.Set("autocomplete", value); }
    
    /// <summary>
    /// Nullable because the DOM returns null here for input types that have no text selection, such
    /// as checkboxes.
    /// </summary>
    public int? SelectionStart { get => JSRef.Get<int?>("selectionStart"); set => JSRef.Set("selectionStart", value); }
    
    public int? SelectionEnd { get => JSRef.Get<int?>("selectionEnd"); set => JSRef.Set("selectionEnd", value); }
    
    public string SelectionDirection { get => JSRef.Get<string>("selectionDirection"); set => JSRef.Set("selectionDirection", value); }
    
    /// <summary>
    /// Read-only: there is no setter, so this can only be read from the element.
    /// </summary>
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
    /// A null direction leads to a two-argument call rather than passing null, so JS receives two
    /// arguments instead of an explicit null third one.
    /// </summary>
    public void SetSelectionRange(int start, int end, string? direction = null)
    {
        if (direction != null)
            JSRef.CallVoid("setSelectionRange", start, end, direction);
        else
            JSRef.CallVoid("setSelectionRange", start, end);
    }

    public void SetRangeText(string replacement)
    {
        JSRef.CallVoid("setRangeText", replacement);
    }

    /// <summary>
    /// n defaults to 1 and is always passed explicitly; StepUp(3) moves the value up by three times
    /// the step.
    /// </summary>
    public void StepUp(int n = 1)
    {
        JSRef.CallVoid("stepUp", n);
    }

    public void StepDown(int n = 1)
    {
        JSRef.CallVoid("stepDown", n);
    }

    public void ShowPicker()
    {
        JSRef.CallVoid("showPicker");
    }
}
