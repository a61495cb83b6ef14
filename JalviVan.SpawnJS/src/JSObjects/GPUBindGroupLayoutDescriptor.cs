using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// Definition of GPUBindGroupLayoutDescriptor (WebIDL).
    /// </summary>
    [JSPoco]
    public partial class GPUBindGroupLayoutDescriptor
    {
        /// <summary>
        /// Array of GPUBindGroupLayoutEntrys describing the BindGroupLayout’s entries.
        /// </summary>
        [JsonPropertyName("entries")]
		public IEnumerable<GPUBindGroupLayoutEntry>? Entries { get; set; }
        /// <summary>
        /// A label for use in debugging and error messages.
        /// </summary>
        [JsonPropertyName("label")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string? Label { get; set; }
        /// <summary>
        /// end https://www.w3.org/TR/webgpu/#gpubindgrouplayoutdescriptor
        /// </summary>
        [SetsRequiredMembers]
        public GPUBindGroupLayoutDescriptor()
        {
        }
    }
}
