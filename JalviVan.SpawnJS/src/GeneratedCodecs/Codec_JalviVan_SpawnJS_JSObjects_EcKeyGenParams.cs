/*
 * Converts EcKeyGenParams to and from a JS tape as two string members, namedCurve and then name.
 * Both sides keep that order, matching the name arrays in the constructor. Both members treat null
 * the same way: written as an explicit null, and skipped on read so the property keeps its
 * constructed value.
 */
using System.Runtime.CompilerServices;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs;

/// <summary>Generated JS POCO codec for <see cref="JalviVan.SpawnJS.JSObjects.EcKeyGenParams" />.</summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_EcKeyGenParams : JSPocoCodec<JalviVan.SpawnJS.JSObjects.EcKeyGenParams>
{
    [UnsafeAccessor(UnsafeAccessorKind.Constructor)]
    private static extern JalviVan.SpawnJS.JSObjects.EcKeyGenParams Construct();

    private readonly JSPocoMember<string> _w0 = new();
    private readonly JSPocoMember<string> _w1 = new();
    private readonly JSPocoMember<string> _r0 = new();
    private readonly JSPocoMember<string> _r1 = new();

    /// <summary>
    /// The two arrays list the same keys in the same order in which WriteMembers and ReadMembers
    /// touch the properties; reordering one without the others breaks that match.
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_EcKeyGenParams() : base(new[]{ "namedCurve", "name" }, new[]{ "namedCurve", "name" }) {}

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.EcKeyGenParams value)
    {
        var v0 = value.NamedCurve;
        if (v0 is null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
        var v1 = value.Name;
        if (v1 is null) { tape.WriteNull(); } else { _w1.Write(tape, v1); }
    }

    protected override JSSchema[] ReadMemberSchemas() => new[]{ _r0.Schema, _r1.Schema };

    public override JalviVan.SpawnJS.JSObjects.EcKeyGenParams ReadMembers(ref JSTapeReader reader)
    {
        var dst = Construct();
        var v0 = _r0.Read(ref reader);
        if (v0 != null) dst.NamedCurve = v0;
        var v1 = _r1.Read(ref reader);
        if (v1 != null) dst.Name = v1;
        return dst;
    }
}
