/*
 * Converts a GPUTextureBindingLayout to and from a JSTape record of sampleType, viewDimension and
 * multisampled. Every member here has a null path on the write side, and each null value is
 * written as absent. Each null read leaves the constructor's default in place.
 */
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed unsafe class Codec_JalviVan_SpawnJS_JSObjects_GPUTextureBindingLayout : JSPocoCodec<GPUTextureBindingLayout>
{
    private readonly JSPocoMember<string> _w0 = new();
    private readonly JSPocoMember<string> _w1 = new();
    /// <summary>
    /// multisampled is a nullable bool, so unlike a plain bool it can be missing, and it takes the
    /// same null checks as the strings.
    /// </summary>
    private readonly JSPocoMember<bool?> _w2 = new();

    private readonly JSPocoMember<string> _r0 = new();
    private readonly JSPocoMember<string> _r1 = new();
    private readonly JSPocoMember<bool?> _r2 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_GPUTextureBindingLayout()
        : base(new[] { "sampleType", "viewDimension", "multisampled" }, 
               new[] { "sampleType", "viewDimension", "multisampled" })
    {
    }

    public override void WriteMembers(JSTape tape, GPUTextureBindingLayout value)
    {
            var sampleType = value.SampleType;
            // Missing strings in this type are written as absent, not null.
            if (sampleType is null) tape.WriteAbsent();
            else _w0.Write(tape, sampleType);
            var viewDimension = value.ViewDimension;
            if (viewDimension is null) tape.WriteAbsent();
            else _w1.Write(tape, viewDimension);
            var multisampled = value.Multisampled;
            if (multisampled is null) tape.WriteAbsent();
            else _w2.Write(tape, multisampled);
    }

    protected override JSSchema[] ReadMemberSchemas() => new JSSchema[]
    {
        _r0.Schema,
        _r1.Schema,
        _r2.Schema,
    };

    public override GPUTextureBindingLayout ReadMembers(ref JSTapeReader reader)
    {
        var instance = new GPUTextureBindingLayout();
        var sampleType = _r0.Read(ref reader);
        if (sampleType is not null) instance.SampleType = sampleType;
        var viewDimension = _r1.Read(ref reader);
        if (viewDimension is not null) instance.ViewDimension = viewDimension;
        var multisampled = _r2.Read(ref reader);
        // Example: if multisampled reads back null, the instance keeps its constructor value
        // rather than being set to false.
        if (multisampled is not null) instance.Multisampled = multisampled;
        return instance;
    }
}
