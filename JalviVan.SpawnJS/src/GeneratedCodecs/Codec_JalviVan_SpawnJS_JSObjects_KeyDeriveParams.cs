/*
 * Converts KeyDeriveParams to and from a JS tape as a single member, Name, keyed by its
 * camel-cased form "name". Writing emits null for a null Name. Reading builds the instance with
 * Construct and sets Name only when a non-null value is read.
 */
using System.Runtime.CompilerServices;
using System.Text.Json;
using JalviVan.SpawnJS.JSObjects;
namespace JalviVan.SpawnJS.GeneratedCodecs;

/// <summary>Generated JS POCO codec for <see cref="JalviVan.SpawnJS.JSObjects.KeyDeriveParams" />.</summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_KeyDeriveParams : JSPocoCodec<JalviVan.SpawnJS.JSObjects.KeyDeriveParams>
{
    /// <summary>
    /// UnsafeAccessor binds this extern to the type's parameterless constructor, whatever its
    /// access level.
    /// </summary>
    [UnsafeAccessor(UnsafeAccessorKind.Constructor)]
    private static extern JalviVan.SpawnJS.JSObjects.KeyDeriveParams Construct();

    private readonly JSPocoMember<string> _w0 = new();
    private readonly JSPocoMember<string> _r0 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_KeyDeriveParams() : base(new[]{ JsonNamingPolicy.CamelCase.ConvertName("Name") }, new[]{ JsonNamingPolicy.CamelCase.ConvertName("Name") }) {}

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.KeyDeriveParams value)
    {
        var v0 = value.Name;
        if (v0 is null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
    }

    protected override JSSchema[] ReadMemberSchemas() => new[]{ _r0.Schema };

    public override JalviVan.SpawnJS.JSObjects.KeyDeriveParams ReadMembers(ref JSTapeReader reader)
    {
        var dst = Construct();
        var v0 = _r0.Read(ref reader);
        if (v0 != null) dst.Name = v0;
        return dst;
    }
}
