/*
 * Converts EncryptParams to and from a JS tape through its one member, Name, keyed "name" after
 * camel-casing. A null Name is written as null. On read, Construct makes the instance and Name is
 * set only when the read value is not null.
 */
using System.Runtime.CompilerServices;
using System.Text.Json;
using JalviVan.SpawnJS.JSObjects;
namespace JalviVan.SpawnJS.GeneratedCodecs;

/// <summary>Generated JS POCO codec for <see cref="JalviVan.SpawnJS.JSObjects.EncryptParams" />.</summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_EncryptParams : JSPocoCodec<JalviVan.SpawnJS.JSObjects.EncryptParams>
{
    /// <summary>
    /// Binds to the type's parameterless constructor through UnsafeAccessor, so instances are
    /// created without needing a public constructor.
    /// </summary>
    [UnsafeAccessor(UnsafeAccessorKind.Constructor)]
    private static extern JalviVan.SpawnJS.JSObjects.EncryptParams Construct();

    private readonly JSPocoMember<string> _w0 = new();
    private readonly JSPocoMember<string> _r0 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_EncryptParams() : base(new[]{ JsonNamingPolicy.CamelCase.ConvertName("Name") }, new[]{ JsonNamingPolicy.CamelCase.ConvertName("Name") }) {}

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.EncryptParams value)
    {
        var v0 = value.Name;
        if (v0 is null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
    }

    protected override JSSchema[] ReadMemberSchemas() => new[]{ _r0.Schema };

    public override JalviVan.SpawnJS.JSObjects.EncryptParams ReadMembers(ref JSTapeReader reader)
    {
        var dst = Construct();
        var v0 = _r0.Read(ref reader);
        if (v0 != null) dst.Name = v0;
        return dst;
    }
}
