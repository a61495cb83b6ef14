/*
 * Handles GPUExternalTextureBindingLayout, which has no members to encode: nothing is written, no
 * schemas are reported, and reading just returns a fresh instance.
 */
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed unsafe class Codec_JalviVan_SpawnJS_JSObjects_GPUExternalTextureBindingLayout : JSPocoCodec<GPUExternalTextureBindingLayout>
{

    public Codec_JalviVan_SpawnJS_JSObjects_GPUExternalTextureBindingLayout()
        : base(new string[0], 
               new string[0])
    {
    }

    public override void WriteMembers(JSTape tape, GPUExternalTextureBindingLayout value)
    {
    }

    protected override JSSchema[] ReadMemberSchemas() => new JSSchema[]
    {
    };

    public override GPUExternalTextureBindingLayout ReadMembers(ref JSTapeReader reader)
    {
        // No tape data is consumed here; the result holds only constructor defaults.
        var instance = new GPUExternalTextureBindingLayout();
        return instance;
    }
}
