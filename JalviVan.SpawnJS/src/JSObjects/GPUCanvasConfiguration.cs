/*
 * Canvas configuration: device, format, view formats, colour space and alpha mode, with formats
 * and modes given as strings and Usage as a raw nullable uint rather than a flags enum.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUCanvasConfiguration
    {
        public GPUDevice? Device { get; set; }
        public string? Format { get; set; }
        public uint? Usage { get; set; }
        public string[]? ViewFormats { get; set; }
        public string? ColorSpace { get; set; }
        public string? AlphaMode { get; set; }
    }
}
