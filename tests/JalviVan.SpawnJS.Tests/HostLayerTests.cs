using BrowserJS;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;
using Xunit;

namespace JalviVan.SpawnJS.Tests;

public class HostLayerTests
{
    readonly Browser _browser = new();
    readonly SpawnJSRuntime _js;

    public HostLayerTests() => _js = new SpawnJSRuntime(_browser);

    [Fact]
    public void Created_elements_carry_their_tag()
    {
        SpawnJSObject.JS = _js;
        Assert.Equal("STYLE", new HTMLStyleElement().TagName);
        Assert.Equal("TEMPLATE", new HTMLTemplateElement().TagName);
        Assert.Equal("INPUT", new HTMLInputElement(_js.DocumentCreateElement("input")).TagName);
    }

    [Fact]
    public void Wrapper_properties_read_and_write_the_live_object_on_every_access()
    {
        var input = new HTMLInputElement(_js.DocumentCreateElement("input"));
        var live = (JsObject)input.JSRef.Handle;

        input.Value = "first";
        Assert.Equal("first", live["value"]);
        live["value"] = "changed by JS";
        Assert.Equal("changed by JS", input.Value);

        input.Checked = true;
        live["checked"] = false;
        Assert.False(input.Checked);

        input.MaxLength = 8;
        Assert.Equal(8.0, live["maxLength"]);
        live["maxLength"] = 12.0;
        Assert.Equal(12, input.MaxLength);
        Assert.Null(input.SelectionStart);

        var area = new HTMLTextAreaElement(_js.DocumentCreateElement("textarea"));
        Assert.Null(area.Form);
        ((JsObject)area.JSRef.Handle)["form"] = _browser.Document.Invoke("createElement", "form");
        Assert.Equal("FORM", area.Form!.TagName);
    }

    [Fact]
    public async Task A_callback_handed_to_JS_is_called_with_its_arguments()
    {
        // JS code that calls the function it is given with the remaining arguments.
        _browser.Global.Method("callMe", (_, a) => ((JsFunction)a[0]!).Call(null, a[1..]));

        (string, int) got = default;
        _js.CallVoid("callMe", new ActionCallback<string, int>((s, n) => got = (s, n)), "x", 3);
        Assert.Equal(("x", 3), got);

        Assert.Equal("x3", _js.Call<string>("callMe", new FuncCallback<string, int, string>((s, n) => s + n), "x", 3));
        var doubler = new FuncCallback<double, Task<double>>(async d => { await Task.Yield(); return d * 2; });
        Assert.Equal(8.0, await _js.CallAsync<double>("callMe", doubler, 4));
    }

    [Fact]
    public void A_call_on_a_missing_function_reports_an_error()
    {
        var input = new HTMLInputElement(_js.DocumentCreateElement("input"));
        var error = Assert.Throws<JsError>(() => input.CheckValidity());
        Assert.Equal("TypeError", error.Name);
        Assert.Throws<InvalidOperationException>(() => _js.Get<SpawnJSObjectReference>("nothing.here"));
    }
}
