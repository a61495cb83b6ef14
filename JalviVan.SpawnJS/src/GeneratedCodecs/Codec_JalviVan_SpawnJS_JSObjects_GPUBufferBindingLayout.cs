/*
 * Converts a GPUBufferBindingLayout to and from a JSTape record of type, hasDynamicOffset and
 * minBindingSize, in that order on both sides. Only the string member type has a null path; the
 * bool and ulong members always carry a value.
 */
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed unsafe class Codec_JalviVan_SpawnJS_JSObjects_GPUBufferBindingLayout : JSPocoCodec<GPUBufferBindingLayout>
{
    private readonly JSPocoMember<string> _w0 = new();
    private readonly JSPocoMember<bool> _w1 = new();
    private readonly JSPocoMember<ulong> _w2 = new();

    private readonly JSPocoMember<string> _r0 = new();
    private readonly JSPocoMember<bool> _r1 = new();
    private readonly JSPocoMember<ulong> _r2 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_GPUBufferBindingLayout()
        : base(new[] { "type", "hasDynamicOffset", "minBindingSize" }, 
               new[] { "type", "hasDynamicOffset", "minBindingSize" })
    {
    }

    public override void WriteMembers(JSTape tape, GPUBufferBindingLayout value)
    {
            var type = value.Type;
            // A null type is written as null rather than absent.
            if (type is null) tape.WriteNull();
            else _w0.Write(tape, type);
            var hasDynamicOffset = value.HasDynamicOffset;
            // Value-type members are written without a check, so false and 0 go on the tape as
            // real values.
            _w1.Write(tape, hasDynamicOffset);
            var minBindingSize = value.MinBindingSize;
            _w2.Write(tape, minBindingSize);
    }

    protected override JSSchema[] ReadMemberSchemas() => new JSSchema[]
    {
        _r0.Schema,
        _r1.Schema,
        _r2.Schema,
    };

    public override GPUBufferBindingLayout ReadMembers(ref JSTapeReader reader)
    {
        var instance = new GPUBufferBindingLayout();
        var type = _r0.Read(ref reader);
        if (type is not null) instance.Type = type;
        var hasDynamicOffset = _r1.Read(ref reader);
        // The bool and ulong results are assigned directly and overwrite any constructor default,
        // unlike the null-guarded type above.
        instance.HasDynamicOffset = hasDynamicOffset;
        var minBindingSize = _r2.Read(ref reader);
        instance.MinBindingSize = minBindingSize;
        return instance;
    }
}
