/*
 * Converts Point2D to and from a JS tape as two ints, x and then y. Neither member has a null or
 * absent case: both are always written and always assigned on read. A Point2D read back therefore
 * has X and Y set from the tape.
 */
using System.Text.Json;
using JalviVan.SpawnJS.JSObjects;
namespace JalviVan.SpawnJS.GeneratedCodecs;

/// <summary>Generated JS POCO codec for <see cref="JalviVan.SpawnJS.JSObjects.Point2D" />.</summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_Point2D : JSPocoCodec<JalviVan.SpawnJS.JSObjects.Point2D>
{
    private readonly JSPocoMember<int> _w0 = new();
    private readonly JSPocoMember<int> _w1 = new();
    private readonly JSPocoMember<int> _r0 = new();
    private readonly JSPocoMember<int> _r1 = new();

    /// <summary>
    /// The camel-case policy turns "X" and "Y" into "x" and "y".
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_Point2D() : base(new[]{ JsonNamingPolicy.CamelCase.ConvertName("X"), JsonNamingPolicy.CamelCase.ConvertName("Y") }, new[]{ JsonNamingPolicy.CamelCase.ConvertName("X"), JsonNamingPolicy.CamelCase.ConvertName("Y") }) {}

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.Point2D value)
    {
        var v0 = value.X;
        _w0.Write(tape, v0);
        var v1 = value.Y;
        _w1.Write(tape, v1);
    }

    protected override JSSchema[] ReadMemberSchemas() => new[]{ _r0.Schema, _r1.Schema };

    public override JalviVan.SpawnJS.JSObjects.Point2D ReadMembers(ref JSTapeReader reader)
    {
        // Built with new, since this type is constructed directly rather than through an
        // UnsafeAccessor.
        var dst = new JalviVan.SpawnJS.JSObjects.Point2D();
        var v0 = _r0.Read(ref reader);
        dst.X = v0;
        var v1 = _r1.Read(ref reader);
        dst.Y = v1;
        return dst;
    }
}
