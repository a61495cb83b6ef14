using System.Text.Json;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
	/// <summary>
	/// Definition of GPUShaderModuleDescriptor (WebIDL). 
	/// <br/>https://www.w3.org/TR/webgpu/#gpushadermoduledescriptor
	/// </summary>
	[JSPoco]
	public partial class GPUShaderModuleDescriptor
	{
		/// <summary>
		/// Code <br/>
		/// A string containing the actual shader code in WGSL (the WebGPU Shading Language). 
		/// </summary>
		public string? Code { get; set; }
		/// <summary>
		/// label <br/>
		/// A label for use in debugging and error messages.
		/// <para>Default: <c>""</c></para>
		/// </summary>
		[JsonPropertyName("label")]
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
		public string? Label { get; set; }
	}
}
