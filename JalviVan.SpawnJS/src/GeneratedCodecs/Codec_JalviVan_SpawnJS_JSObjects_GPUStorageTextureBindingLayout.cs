/*
 * Converts a GPUStorageTextureBindingLayout to and from a JSTape record of three string members,
 * format, access and viewDimension, written and read in that order. The write side encodes a
 * missing format differently from a missing access or viewDimension. The read side assigns only
 * non-null results.
 */
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed unsafe class Codec_JalviVan_SpawnJS_JSObjects_GPUStorageTextureBindingLayout : JSPocoCodec<GPUStorageTextureBindingLayout>
{
    private readonly JSPocoMember<string> _w0 = new();
    private readonly JSPocoMember<string> _w1 = new();
    private readonly JSPocoMember<string> _w2 = new();

    private readonly JSPocoMember<string> _r0 = new();
    private readonly JSPocoMember<string> _r1 = new();
    private readonly JSPocoMember<string> _r2 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_GPUStorageTextureBindingLayout()
        : base(new[] { "format", "access", "viewDimension" }, 
               new[] { "format", "access", "viewDimension" })
    {
    }

    public override void WriteMembers(JSTape tape, GPUStorageTextureBindingLayout value)
    {
            var format = value.Format;
            // A missing format is written as null.
            if (format is null) tape.WriteNull();
            else _w0.Write(tape, format);
            var access = value.Access;
            // A missing access is written as absent, and so is a missing viewDimension below.
            if (access is null) tape.WriteAbsent();
            else _w1.Write(tape, access);
            var viewDimension = value.ViewDimension;
            if (viewDimension is null) tape.WriteAbsent();
            else _w2.Write(tape, viewDimension);
    }

    protected override JSSchema[] ReadMemberSchemas() => new JSSchema[]
    {
        _r0.Schema,
        _r1.Schema,
        _r2.Schema,
    };

    public override GPUStorageTextureBindingLayout ReadMembers(ref JSTapeReader reader)
    {
        var instance = new GPUStorageTextureBindingLayout();
        var format = _r0.Read(ref reader);
        // Each null read is skipped, so the instance keeps its constructor defaults for those
        // members; reads must stay in the format, access, viewDimension order used when writing.
        if (format is not null) instance.Format = format;
        var access = _r1.Read(ref reader);
        if (access is not null) instance.Access = access;
        var viewDimension = _r2.Read(ref reader);
        if (viewDimension is not null) instance.ViewDimension = viewDimension;
        return instance;
    }
}
