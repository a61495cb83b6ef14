/*
 * Converts a GPUBlendState to and from a JSTape record of two nested GPUBlendComponent members,
 * color then alpha, using one write helper and one read helper per member.
 */
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed unsafe class Codec_JalviVan_SpawnJS_JSObjects_GPUBlendState : JSPocoCodec<GPUBlendState>
{
    private readonly JSPocoMember<GPUBlendComponent> _w0 = new();
    private readonly JSPocoMember<GPUBlendComponent> _w1 = new();

    private readonly JSPocoMember<GPUBlendComponent> _r0 = new();
    private readonly JSPocoMember<GPUBlendComponent> _r1 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_GPUBlendState()
        : base(new[] { "color", "alpha" }, 
               new[] { "color", "alpha" })
    {
    }

    public override void WriteMembers(JSTape tape, GPUBlendState value)
    {
            var color = value.Color;
            // Both components are written as null, not absent, when missing; the nested component
            // itself is encoded by the _w0 or _w1 helper.
            if (color is null) tape.WriteNull();
            else _w0.Write(tape, color);
            var alpha = value.Alpha;
            if (alpha is null) tape.WriteNull();
            else _w1.Write(tape, alpha);
    }

    protected override JSSchema[] ReadMemberSchemas() => new JSSchema[]
    {
        _r0.Schema,
        _r1.Schema,
    };

    public override GPUBlendState ReadMembers(ref JSTapeReader reader)
    {
        var instance = new GPUBlendState();
        var color = _r0.Read(ref reader);
        // A null color or alpha from the tape leaves in place the default that the GPUBlendState
        // constructor set.
        if (color is not null) instance.Color = color;
        var alpha = _r1.Read(ref reader);
        if (alpha is not null) instance.Alpha = alpha;
        return instance;
    }
}
