using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
	/// <summary>
	/// Definition of GPURenderPipelineDescriptor (WebIDL). 
	/// </summary>
	[JSPoco]
	public partial class GPURenderPipelineDescriptor
	{
		/// <summary>
		/// The vertex shader for this pipeline.
		/// </summary>
		[JsonPropertyName("vertex")]
		public GPUVertexState? Vertex { get; set; }
		/// <summary>
		/// The properties of this pipeline related to primitive assembly and post-vertex-processing fixed-function stages.
		/// </summary>
		[JsonPropertyName("primitive")]
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
		public GPUPrimitiveState? Primitive { get; set; }
		/// <summary>
		/// DepthStencilState
		/// <br/>Default: <c>null</c>
		/// <br/>The properties of this pipeline related to depth/stencil testing. If null, depth/stencil testing is disabled.
		/// </summary>
		[JsonPropertyName("depthStencil")]
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
		public GPUDepthStencilState? DepthStencil { get; set; }
		/// <summary>
		/// The properties of this pipeline related to multi-sampling.
		/// </summary>
		[JsonPropertyName("multisample")]
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
		public GPUMultisampleState? Multisample { get; set; }
		/// <summary>
		/// The fragment shader for this pipeline. If null, rasterization is disabled.
		/// </summary>
		[JsonPropertyName("fragment")]
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
		public GPUFragmentState? Fragment { get; set; }
		/// <summary>
		/// layout.
		/// <br/>Default: <c>"auto"</c>.
		/// <br/>The pipeline layout for this pipeline. Must be "auto" or a PipelineLayout.
		/// <br/><c>"auto"</c> (GPUAutoLayoutMode) or GPUPipelineLayout
		/// </summary>
		[JsonPropertyName("layout")]
		public Union<GPUPipelineLayout, GPUAutoLayoutMode, string>? Layout { get; set; }
		/// <summary>
		/// label
		/// <br/>Default: <c>""</c>
		/// <br/>A label for use in debugging and error messages.
		/// </summary>
		[JsonPropertyName("label")]
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
		public string? Label { get; set; }
		/// <summary>
		/// end https://www.w3.org/TR/webgpu/#render-pipeline-creation
		/// </summary>
		[SetsRequiredMembers]
		public GPURenderPipelineDescriptor()
		{
		}
	}
}
