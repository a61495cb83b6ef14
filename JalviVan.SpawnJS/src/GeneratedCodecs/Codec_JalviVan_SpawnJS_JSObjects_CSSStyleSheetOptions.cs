/*
 * Converts CSSStyleSheetOptions to and from a JS tape with three members: baseURL, media and
 * disabled, in that order on both sides. Every member is optional. A null value is written as
 * absent instead of null, and on read a null result leaves the property as the new instance had
 * it.
 */
using System.Text.Json;
using JalviVan.SpawnJS.JSObjects;
namespace JalviVan.SpawnJS.GeneratedCodecs;

/// <summary>Generated JS POCO codec for <see cref="JalviVan.SpawnJS.JSObjects.CSSStyleSheetOptions" />.</summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_CSSStyleSheetOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.CSSStyleSheetOptions>
{
    private readonly JSPocoMember<string> _w0 = new();
    private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.MediaList> _w1 = new();
    private readonly JSPocoMember<bool?> _w2 = new();
    private readonly JSPocoMember<string> _r0 = new();
    private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.MediaList> _r1 = new();
    private readonly JSPocoMember<bool?> _r2 = new();

    /// <summary>
    /// JsonNamingPolicy.CamelCase lowers the leading capital, so "BaseURL" becomes "baseURL",
    /// "Media" becomes "media" and "Disabled" becomes "disabled".
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_CSSStyleSheetOptions() : base(new[]{ JsonNamingPolicy.CamelCase.ConvertName("BaseURL"), JsonNamingPolicy.CamelCase.ConvertName("Media"), JsonNamingPolicy.CamelCase.ConvertName("Disabled") }, new[]{ JsonNamingPolicy.CamelCase.ConvertName("BaseURL"), JsonNamingPolicy.CamelCase.ConvertName("Media"), JsonNamingPolicy.CamelCase.ConvertName("Disabled") }) {}

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.CSSStyleSheetOptions value)
    {
        var v0 = value.BaseURL;
        if (v0 is not null) { _w0.Write(tape, v0); } else { tape.WriteAbsent(); }
        var v1 = value.Media;
        if (v1 is not null) { _w1.Write(tape, v1); } else { tape.WriteAbsent(); }
        var v2 = value.Disabled;
        // Disabled is a bool?, so only an unset value is written as absent; false is still written
        // as a value.
        if (v2 is not null) { _w2.Write(tape, v2); } else { tape.WriteAbsent(); }
    }

    protected override JSSchema[] ReadMemberSchemas() => new[]{ _r0.Schema, _r1.Schema, _r2.Schema };

    public override JalviVan.SpawnJS.JSObjects.CSSStyleSheetOptions ReadMembers(ref JSTapeReader reader)
    {
        var dst = new JalviVan.SpawnJS.JSObjects.CSSStyleSheetOptions();
        // Each member's Read runs whether or not its result is used, in the same order as the
        // names.
        var v0 = _r0.Read(ref reader);
        if (v0 != null) dst.BaseURL = v0;
        var v1 = _r1.Read(ref reader);
        if (v1 != null) dst.Media = v1;
        var v2 = _r2.Read(ref reader);
        if (v2 != null) dst.Disabled = v2;
        return dst;
    }
}
