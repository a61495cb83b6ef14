/*
 * Converts a GPUVertexAttribute to and from a JSTape record of format, offset and shaderLocation.
 * format is an EnumString over GPUVertexFormat and has a null path. offset (ulong) and
 * shaderLocation (uint) are value types, written and read without checks. Instances for reading
 * come from Construct.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Runtime.CompilerServices;

namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed unsafe class Codec_JalviVan_SpawnJS_JSObjects_GPUVertexAttribute : JSPocoCodec<GPUVertexAttribute>
{
    /// <summary>
    /// UnsafeAccessor binding to the GPUVertexAttribute constructor, used by ReadMembers in place
    /// of new.
    /// </summary>
    [UnsafeAccessor(UnsafeAccessorKind.Constructor)]
    private static extern GPUVertexAttribute Construct();

    private readonly JSPocoMember<EnumString<GPUVertexFormat>> _w0 = new();
    private readonly JSPocoMember<ulong> _w1 = new();
    private readonly JSPocoMember<uint> _w2 = new();

    private readonly JSPocoMember<EnumString<GPUVertexFormat>> _r0 = new();
    private readonly JSPocoMember<ulong> _r1 = new();
    private readonly JSPocoMember<uint> _r2 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_GPUVertexAttribute()
        : base(new[] { "format", "offset", "shaderLocation" }, 
               new[] { "format", "offset", "shaderLocation" })
    {
    }

    public override void WriteMembers(JSTape tape, GPUVertexAttribute value)
    {
            var format = value.Format;
            // A missing format is written as null.
            if (format is null) tape.WriteNull();
            else _w0.Write(tape, format);
            var offset = value.Offset;
            // Because offset is a ulong and shaderLocation a uint, 0 is written like any other
            // value and is assigned directly on read.
            _w1.Write(tape, offset);
            var shaderLocation = value.ShaderLocation;
            _w2.Write(tape, shaderLocation);
    }

    protected override JSSchema[] ReadMemberSchemas() => new JSSchema[]
    {
        _r0.Schema,
        _r1.Schema,
        _r2.Schema,
    };

    public override GPUVertexAttribute ReadMembers(ref JSTapeReader reader)
    {
        var instance = Construct();
        var format = _r0.Read(ref reader);
        if (format is not null) instance.Format = format;
        var offset = _r1.Read(ref reader);
        instance.Offset = offset;
        var shaderLocation = _r2.Read(ref reader);
        instance.ShaderLocation = shaderLocation;
        return instance;
    }
}
