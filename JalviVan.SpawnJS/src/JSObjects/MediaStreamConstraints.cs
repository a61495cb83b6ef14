/*
 * Sets the video and audio constraints, and each one is either a plain boolean or a full
 * MediaTrackConstraints object.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MediaStreamConstraints
    {
        public Union<bool, MediaTrackConstraints>? Video { get; set; }
        public Union<bool, MediaTrackConstraints>? Audio { get; set; }
    }
}
