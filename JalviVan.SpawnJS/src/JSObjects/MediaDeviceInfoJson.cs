/*
 * Media device description: id, kind, label and group strings, plus Facing as an optional
 * EnumString over VideoFacingModeEnum.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MediaDeviceInfoJson
    {
        public string? DeviceId { get; set; }
        public string? Kind { get; set; }
        public string? Label { get; set; }
        public string? GroupId { get; set; }
        public EnumString<VideoFacingModeEnum>? Facing { get; set; }
    }
}
