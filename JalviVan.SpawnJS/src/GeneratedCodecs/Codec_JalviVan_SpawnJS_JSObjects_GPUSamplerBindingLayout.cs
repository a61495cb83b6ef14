/*
 * Converts a GPUSamplerBindingLayout to and from a JSTape record holding a single string member,
 * type. _w0 writes that member, while _r0 reads it and supplies the only schema that
 * ReadMemberSchemas reports.
 */
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed unsafe class Codec_JalviVan_SpawnJS_JSObjects_GPUSamplerBindingLayout : JSPocoCodec<GPUSamplerBindingLayout>
{
    private readonly JSPocoMember<string> _w0 = new();

    private readonly JSPocoMember<string> _r0 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_GPUSamplerBindingLayout()
        : base(new[] { "type" }, 
               new[] { "type" })
    {
    }

    public override void WriteMembers(JSTape tape, GPUSamplerBindingLayout value)
    {
            var type = value.Type;
            // A null type is written as absent, not as null.
            if (type is null) tape.WriteAbsent();
            else _w0.Write(tape, type);
    }

    protected override JSSchema[] ReadMemberSchemas() => new JSSchema[]
    {
        _r0.Schema,
    };

    public override GPUSamplerBindingLayout ReadMembers(ref JSTapeReader reader)
    {
        var instance = new GPUSamplerBindingLayout();
        var type = _r0.Read(ref reader);
        // When type reads back null, the instance keeps its constructor default.
        if (type is not null) instance.Type = type;
        return instance;
    }
}
