// A caller of JalviVan.SpawnJS. In a Blazor WebAssembly app the runtime would come from
// SpawnJSRuntime.CreateBrowserAsync(); here it runs on the browser stand-in in stubs/BrowserJS.
using BrowserJS;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

var js = new SpawnJSRuntime(new Browser());

var input = new HTMLInputElement(js.DocumentCreateElement("input"));
input.Type = "number";
input.Value = "42";
Console.WriteLine($"<{input.TagName.ToLowerInvariant()} type=\"{input.Type}\"> holds \"{input.Value}\"");

Union<string, int> size = int.Parse(input.Value);
Console.WriteLine(size.Match(text => $"size is the text \"{text}\"", number => $"size is the number {number}"));

// A browser API dictionary goes to JS through its codec: unset members are left out, enums go as their JS strings.
var options = new OscillatorNodeOptions { Type = OscillatorType.Sawtooth, Frequency = 440, ChannelCount = 1 };
var oscillator = (JsObject)js.ToJS(options)!;
Console.WriteLine($"OscillatorNodeOptions in JS: type={oscillator["type"]} frequency={oscillator["frequency"]} detune set: {oscillator.HasOwn("detune")}");
var back = JSPocoCodecs.Get<OscillatorNodeOptions>()!.FromTape(JSPocoCodecs.Get<OscillatorNodeOptions>()!.ToTape(options))!;
Console.WriteLine($"read back through the codec: type={back.Type} frequency={back.Frequency} detune set: {back.Detune.HasValue}");
