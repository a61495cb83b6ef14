/*
 * Face detector options: a fast-mode flag and a maximum face count.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class FaceDetectorOptions
    {
        public bool? FastMode { get; set; }
        public int? MaxDetectedFaces { get; set; }
    }
}
