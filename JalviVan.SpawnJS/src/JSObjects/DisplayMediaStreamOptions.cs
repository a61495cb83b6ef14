/*
 * Display capture options. The four preference fields use EnumString over their enums, and Video
 * and Audio each take either a bool or MediaTrackConstraints.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class DisplayMediaStreamOptions
    {
        /// <summary>
        /// Links the capture to a CaptureController wrapper.
        /// </summary>
        public CaptureController? Controller { get; set; }
        public EnumString<MonitorTypeSurfacesEnum>? MonitorTypeSurfaces { get; set; }
        public EnumString<SelfCapturePreferenceEnum>? SelfBrowserSurface { get; set; }
        public EnumString<SurfaceSwitchingPreferenceEnum>? SurfaceSwitching { get; set; }
        public EnumString<SystemAudioPreferenceEnum>? SystemAudio { get; set; }
        public bool? PreferCurrentTab { get; set; }
        public Union<bool, MediaTrackConstraints>? Video { get; set; }
        public Union<bool, MediaTrackConstraints>? Audio { get; set; }
    }
}
