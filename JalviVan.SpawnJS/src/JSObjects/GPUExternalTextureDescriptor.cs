using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
	/// <summary>
	/// Definition of GPUExternalTextureDescriptor (WebIDL).
	/// </summary>
	[JSPoco]
	public partial class GPUExternalTextureDescriptor
	{
		/// <summary>
		/// The HTMLVideoElement or VideoFrame to import the GPUExternalTexture from.
		/// </summary>
		public Union<HTMLVideoElement, VideoFrame>? Source { get; set; }
		/// <summary>
		/// colorSpace <br/>
		/// Describes the encoding of the pixel values and thereby determines how they are converted into 
		/// color components when sampled and further how these color components are converted into colors. 
		/// The list of available color spaces can be found on the VideoFrame object page. 
		/// <br/>Default: <c>"srgb"</c>
		/// </summary>
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
		public EnumString<PredefinedColorSpace>? ColorSpace { get; set; }
		/// <summary>
		/// label <br/>
		/// A label for use in debugging and error messages.
		/// <br/>Default: <c>""</c>
		/// </summary>
		[JsonPropertyName("label")]
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
		public string? Label { get; set; }
		/// <summary>
		/// end https://www.w3.org/TR/webgpu/#gpuexternaltexturedescriptor
		/// </summary>
		[SetsRequiredMembers]
		public GPUExternalTextureDescriptor()
		{

		}
	}
}
