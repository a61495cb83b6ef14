/*
 * Converts a GPUVertexBufferLayout to and from a JSTape record of attributes, arrayStride and
 * stepMode, in that order on both sides. attributes is a sequence of GPUVertexAttribute values
 * handled by its member helper. arrayStride is a ulong, and stepMode is an EnumString over
 * GPUVertexStepMode.
 */
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed unsafe class Codec_JalviVan_SpawnJS_JSObjects_GPUVertexBufferLayout : JSPocoCodec<GPUVertexBufferLayout>
{
    /// <summary>
    /// The attributes helpers are typed as IEnumerable, so the read side hands back whatever
    /// sequence _r0 produces for Attributes.
    /// </summary>
    private readonly JSPocoMember<System.Collections.Generic.IEnumerable<GPUVertexAttribute>> _w0 = new();
    private readonly JSPocoMember<ulong> _w1 = new();
    private readonly JSPocoMember<EnumString<GPUVertexStepMode>> _w2 = new();

    private readonly JSPocoMember<System.Collections.Generic.IEnumerable<GPUVertexAttribute>> _r0 = new();
    private readonly JSPocoMember<ulong> _r1 = new();
    private readonly JSPocoMember<EnumString<GPUVertexStepMode>> _r2 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_GPUVertexBufferLayout()
        : base(new[] { "attributes", "arrayStride", "stepMode" }, 
               new[] { "attributes", "arrayStride", "stepMode" })
    {
    }

    public override void WriteMembers(JSTape tape, GPUVertexBufferLayout value)
    {
            var attributes = value.Attributes;
            // A missing attributes sequence is written as null, while a missing stepMode below is
            // written as absent; arrayStride has no null path and always writes its value.
            if (attributes is null) tape.WriteNull();
            else _w0.Write(tape, attributes);
            var arrayStride = value.ArrayStride;
            _w1.Write(tape, arrayStride);
            var stepMode = value.StepMode;
            if (stepMode is null) tape.WriteAbsent();
            else _w2.Write(tape, stepMode);
    }

    protected override JSSchema[] ReadMemberSchemas() => new JSSchema[]
    {
        _r0.Schema,
        _r1.Schema,
        _r2.Schema,
    };

    public override GPUVertexBufferLayout ReadMembers(ref JSTapeReader reader)
    {
        var instance = new GPUVertexBufferLayout();
        var attributes = _r0.Read(ref reader);
        if (attributes is not null) instance.Attributes = attributes;
        var arrayStride = _r1.Read(ref reader);
        // arrayStride is always assigned, while attributes and stepMode are assigned only when
        // non-null and otherwise keep the constructor defaults.
        instance.ArrayStride = arrayStride;
        var stepMode = _r2.Read(ref reader);
        if (stepMode is not null) instance.StepMode = stepMode;
        return instance;
    }
}
