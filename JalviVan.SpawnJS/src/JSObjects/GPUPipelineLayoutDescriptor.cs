using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
	/// <summary>
	/// Definition of GPUPipelineLayoutDescriptor (WebIDL). 
	/// <br/>https://www.w3.org/TR/webgpu/#pipeline-layout
	/// </summary>
	[JSPoco]
	public partial class GPUPipelineLayoutDescriptor
	{
		/// <summary>
		/// BindGroupLayouts <br/>
		/// A list of optional GPUBindGroupLayouts the pipeline will use. Each element corresponds to a @group attribute in the WGSL source. 
		/// <para>"BindGroupLayouts".  A list of optional GPUBindGroupLayouts the pipeline will use. Each element corresponds to a @group attribute in the WGSL source. </para>
		/// </summary>
		public IEnumerable<GPUBindGroupLayout>? BindGroupLayouts { get; set; }
		/// <summary>
		/// label
		/// <br/>Default: <c>""</c>
		/// <br/>A label for use in debugging and error messages.
		/// </summary>
		[JsonPropertyName("label")]
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
		public string? Label { get; set; }
	}
}
