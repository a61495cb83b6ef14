/*
 * Render pass descriptor: an array of colour attachments, a depth-stencil attachment,
 * MaxDrawCount, an occlusion query set, timestamp writes and Label, every one of them nullable.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPURenderPassDescriptor
    {
        public GPURenderPassColorAttachment[]? ColorAttachments { get; set; }
        public GPURenderPassDepthStencilAttachment? DepthStencilAttachment { get; set; }
        public ulong? MaxDrawCount { get; set; }
        public GPUQuerySet? OcclusionQuerySet { get; set; }
        public GPURenderPassTimestampWrites? TimestampWrites { get; set; }
        public string? Label { get; set; }
    }
}
