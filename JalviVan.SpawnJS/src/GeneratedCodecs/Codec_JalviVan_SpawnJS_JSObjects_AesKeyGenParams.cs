/*
 * Converts AesKeyGenParams to and from a JS tape. WriteMembers emits length and then name, in the
 * order given to the base constructor. ReadMembers reads them back in that same order into a fresh
 * instance. ReadMemberSchemas reports the read-side schemas in the same order.
 */
using System.Runtime.CompilerServices;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs;

/// <summary>Generated JS POCO codec for <see cref="JalviVan.SpawnJS.JSObjects.AesKeyGenParams" />.</summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AesKeyGenParams : JSPocoCodec<JalviVan.SpawnJS.JSObjects.AesKeyGenParams>
{
    /// <summary>
    /// Reaches the type's parameterless constructor through the runtime, whatever that
    /// constructor's access level.
    /// </summary>
    [UnsafeAccessor(UnsafeAccessorKind.Constructor)]
    private static extern JalviVan.SpawnJS.JSObjects.AesKeyGenParams Construct();

    private readonly JSPocoMember<int> _w0 = new();
    private readonly JSPocoMember<string> _w1 = new();
    private readonly JSPocoMember<int> _r0 = new();
    private readonly JSPocoMember<string> _r1 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_AesKeyGenParams() : base(new[]{ "length", "name" }, new[]{ "length", "name" }) {}

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.AesKeyGenParams value)
    {
        var v0 = value.Length;
        _w0.Write(tape, v0);
        var v1 = value.Name;
        // A null name is written as an explicit null rather than skipped.
        if (v1 is null) { tape.WriteNull(); } else { _w1.Write(tape, v1); }
    }

    protected override JSSchema[] ReadMemberSchemas() => new[]{ _r0.Schema, _r1.Schema };

    public override JalviVan.SpawnJS.JSObjects.AesKeyGenParams ReadMembers(ref JSTapeReader reader)
    {
        var dst = Construct();
        var v0 = _r0.Read(ref reader);
        dst.Length = v0;
        var v1 = _r1.Read(ref reader);
        // A null read leaves Name at whatever value the constructor set.
        if (v1 != null) dst.Name = v1;
        return dst;
    }
}
