/*
 * Converts a GPUColorTargetState to and from a JSTape record of format, blend and writeMask.
 * format is an EnumString over GPUTextureFormat, and blend nests a GPUBlendState encoded by its
 * own member helper. writeMask is a nullable GPUColorWriteFlags, and instances for reading come
 * from Construct.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Runtime.CompilerServices;

namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed unsafe class Codec_JalviVan_SpawnJS_JSObjects_GPUColorTargetState : JSPocoCodec<GPUColorTargetState>
{
    /// <summary>
    /// Calls the GPUColorTargetState constructor through UnsafeAccessor, bypassing its
    /// accessibility.
    /// </summary>
    [UnsafeAccessor(UnsafeAccessorKind.Constructor)]
    private static extern GPUColorTargetState Construct();

    private readonly JSPocoMember<EnumString<GPUTextureFormat>> _w0 = new();
    private readonly JSPocoMember<GPUBlendState> _w1 = new();
    private readonly JSPocoMember<GPUColorWriteFlags?> _w2 = new();

    private readonly JSPocoMember<EnumString<GPUTextureFormat>> _r0 = new();
    private readonly JSPocoMember<GPUBlendState> _r1 = new();
    private readonly JSPocoMember<GPUColorWriteFlags?> _r2 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_GPUColorTargetState()
        : base(new[] { "format", "blend", "writeMask" }, 
               new[] { "format", "blend", "writeMask" })
    {
    }

    public override void WriteMembers(JSTape tape, GPUColorTargetState value)
    {
            var format = value.Format;
            // A missing format is written as null, while a missing blend or writeMask below is
            // written as absent.
            if (format is null) tape.WriteNull();
            else _w0.Write(tape, format);
            var blend = value.Blend;
            if (blend is null) tape.WriteAbsent();
            else _w1.Write(tape, blend);
            var writeMask = value.WriteMask;
            if (writeMask is null) tape.WriteAbsent();
            else _w2.Write(tape, writeMask);
    }

    protected override JSSchema[] ReadMemberSchemas() => new JSSchema[]
    {
        _r0.Schema,
        _r1.Schema,
        _r2.Schema,
    };

    public override GPUColorTargetState ReadMembers(ref JSTapeReader reader)
    {
        var instance = Construct();
        var format = _r0.Read(ref reader);
        if (format is not null) instance.Format = format;
        var blend = _r1.Read(ref reader);
        if (blend is not null) instance.Blend = blend;
        var writeMask = _r2.Read(ref reader);
        // A writeMask that reads back as null is not assigned, so the property keeps the value
        // Construct left.
        if (writeMask is not null) instance.WriteMask = writeMask;
        return instance;
    }
}
