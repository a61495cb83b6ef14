using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
	/// <summary>
	/// Definition of GPUBufferDescriptor (WebIDL). 
	/// </summary>
	[JSPoco]
	public partial class GPUBufferDescriptor
	{
		/// <summary>
		/// mappedAtCreation.
		/// True if mappedAtCreation mode is enabled.
		/// </summary>
		[JsonPropertyName("mappedAtCreation")]
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
		public bool? MappedAtCreation { get; set; }
		/// <summary>
		/// size.
		/// Size of the buffer, in bytes. Must be a multiple of 4.
		/// </summary>
		[JsonPropertyName("size")]
		public ulong Size { get; set; }
		/// <summary>
		/// usage.
		/// Indicates what buffer usages are allowed. Must not be 0.
		/// </summary>
		[JsonPropertyName("usage")]
		public GPUBufferUsage? Usage { get; set; }
		/// <summary>
		/// label.	
		/// <br/>Default: <c>""</c>
		/// <br/>A label for use in debugging and error messages.
		/// </summary>
		[JsonPropertyName("label")]
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
		public string? Label { get; set; }
		/// <summary>
		/// end https://www.w3.org/TR/2021/WD-webgpu-20210908/#gpubufferdescriptor
		/// </summary>
		[SetsRequiredMembers]
		public GPUBufferDescriptor()
		{
		}
	}
}
