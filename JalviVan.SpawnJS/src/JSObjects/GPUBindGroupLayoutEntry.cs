/*
 * Bind group layout entry pairing a Binding number and a Visibility mask with five nullable layout
 * objects: buffer, sampler, texture, storage texture and external texture.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUBindGroupLayoutEntry
    {
        public uint Binding { get; set; }
        /// <summary>
        /// Visibility is a plain uint rather than a flags enum, and an entry holds 0 here until it
        /// is set.
        /// </summary>
        public uint Visibility { get; set; }
        public GPUBufferBindingLayout? Buffer { get; set; }
        public GPUSamplerBindingLayout? Sampler { get; set; }
        public GPUTextureBindingLayout? Texture { get; set; }
        public GPUStorageTextureBindingLayout? StorageTexture { get; set; }
        public GPUExternalTextureBindingLayout? ExternalTexture { get; set; }
    }
}
