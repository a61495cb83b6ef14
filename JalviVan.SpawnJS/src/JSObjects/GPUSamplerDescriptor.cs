using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
	/// <summary>
	/// Definition of GPUSamplerDescriptor (WebIDL).
	/// </summary>
	[JSPoco]
	public partial class GPUSamplerDescriptor
	{
		/// <summary>
		/// addressModeU
		/// <br/>Default: <c>"clamp-to-edge"</c>
		/// <br/>Specifies the behavior when sampling outside the [0.0, 1.0] range on the U axis.
		/// </summary>
		[JsonPropertyName("addressModeU")]
		public EnumString<GPUAddressMode>? AddressModeU { get; set; }
		/// <summary>
		/// addressModeV
		/// <br/>Default: <c>"clamp-to-edge"</c>
		/// <br/>Specifies the behavior when sampling outside the [0.0, 1.0] range on the V axis.
		/// </summary>
		[JsonPropertyName("addressModeV")]
		public EnumString<GPUAddressMode>? AddressModeV { get; set; }
		/// <summary>
		/// addressModeW
		/// <br/>Default: <c>"clamp-to-edge"</c>
		/// <br/>Specifies the behavior when sampling outside the [0.0, 1.0] range on the W axis.
		/// </summary>
		[JsonPropertyName("addressModeW")]
		public EnumString<GPUAddressMode>? AddressModeW { get; set; }
		/// <summary>
		/// magFilter
		/// <br/>Default: <c>"nearest"</c>
		/// <br/>Specifies the sampling behavior when the sampled area is smaller than one texel.
		/// </summary>
		[JsonPropertyName("magFilter")]
		public EnumString<GPUFilterMode>? MagFilter { get; set; }
		/// <summary>
		/// minFilter
		/// <br/>Default: <c>"nearest"</c>
		/// <br/>Specifies the sampling behavior when the sampled area is larger than one texel.
		/// </summary>
		[JsonPropertyName("minFilter")]
		public EnumString<GPUFilterMode>? MinFilter { get; set; }
		/// <summary>
		/// mipmapFilter
		/// <br/>Default: <c>"nearest"</c>
		/// <br/>	Specifies the behavior of sampling between mipmap levels.
		/// </summary>
		[JsonPropertyName("mipmapFilter")]
		public EnumString<GPUMipmapFilterMode>? MipmapFilter { get; set; }
		/// <summary>
		/// lodMinClamp
		/// <br/>Default: <c>0</c>
		/// <br/>Specifies the minimum bound on Level-of-detail, Must be greater or equal to 0.0.
		/// </summary>
		[JsonPropertyName("lodMinClamp")]
		public float LodMinClamp { get; set; }
		/// <summary>
		/// lodMaxClamp
		/// <br/>Default: <c>32</c>
		/// <br/>	Specifies the maximum bound on Level-of-detail, Must be greater or equal to lodMinClamp.
		/// </summary>
		[JsonPropertyName("lodMaxClamp")]
		public float LodMaxClamp { get; set; } = 32;
		/// <summary>
		/// compare
		/// <br/>Specifies the depth comparision function when sampling depth textures with this sampler.
		/// </summary>
		[JsonPropertyName("compare")]
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
		public EnumString<GPUCompareFunction>? Compare { get; set; }
		/// <summary>
		/// maxAnisotropy
		/// <br/>Default: <c>1</c>
		/// <br/>Must be at least 1. Specifies the maximum anisotropy value to clamp to.
		/// </summary>
		[JsonPropertyName("maxAnisotropy")]
		public ushort MaxAnisotropy { get; set; } = 1;
		/// <summary>
		/// label
		/// <br/>Default: <c>""</c>
		/// <br/>A label for use in debugging and error messages.
		/// </summary>
		[JsonPropertyName("label")]
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
		public string? Label { get; set; }
		/// <summary>
		/// end https://www.w3.org/TR/2021/WD-webgpu-20210908/#sampler-creation
		/// </summary>
		[SetsRequiredMembers]
		public GPUSamplerDescriptor()
		{
		}
	}
}
