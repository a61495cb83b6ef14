using System.Text.Json;
using System.Text.Json.Serialization;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;
using Xunit;

namespace JalviVan.SpawnJS.Tests;

public class JsonOptionTests
{
    static readonly JsonSerializerOptions Web = new(JsonSerializerDefaults.Web);

    public enum ReaderMode { [JsonStringEnumMemberName("byob")] Byob = 1, Default = 2 }

    class Holder
    {
        [JsonConverter(typeof(AllowStringOrNumberToEnumJsonConverter))]
        public EnumString<ReaderMode>? Mode { get; set; }
        public EpochDateTime? At { get; set; }
    }

    [Fact]
    public void Option_classes_write_their_JSON_names_and_read_back()
    {
        var shader = new GPUShaderModuleDescriptor { Code = "fn main() {}" };
        Assert.Equal("""{"code":"fn main() {}"}""", JsonSerializer.Serialize(shader, Web));
        shader.Label = "x";
        Assert.Equal("x", JsonSerializer.Deserialize<GPUShaderModuleDescriptor>(JsonSerializer.Serialize(shader, Web), Web)!.Label);

        var observer = new ReportingObserverOptions { Types = new[] { "deprecation", "intervention" }, Buffered = true };
        string json = JsonSerializer.Serialize(observer, Web);
        Assert.Equal("""{"types":["deprecation","intervention"],"buffered":true}""", json);
        Assert.Equal(observer.Types, JsonSerializer.Deserialize<ReportingObserverOptions>(json, Web)!.Types);
    }

    [Fact]
    public void Enum_strings_are_written_as_their_JS_string_and_read_from_a_string_or_a_number()
    {
        var holder = new Holder { Mode = ReaderMode.Byob, At = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc) };
        string json = JsonSerializer.Serialize(holder, Web);
        Assert.Equal("""{"mode":"byob","at":1704067200000}""", json);
        var back = JsonSerializer.Deserialize<Holder>(json, Web)!;
        Assert.Equal(ReaderMode.Byob, back.Mode!.EnumValue);
        Assert.Equal(holder.At.DateTime, back.At!.DateTime);

        Assert.Equal("default", JsonSerializer.Deserialize<Holder>("""{"mode":2}""", Web)!.Mode!.Value);
        Assert.Null(JsonSerializer.Deserialize<Holder>("""{"mode":"other"}""", Web)!.Mode!.EnumValue);
        Assert.Equal("border-box", JsonSerializer.Deserialize<ObserveOptions>("""{"box":"border-box"}""", Web)!.Box);
        Assert.Equal("2", JsonSerializer.Deserialize<ObserveOptions>("""{"box":2}""", Web)!.Box);
        Assert.Equal(new[] { "csp", "7" }, JsonSerializer.Deserialize<ReportingObserverOptions>("""{"types":["csp",7]}""", Web)!.Types);
    }
}
