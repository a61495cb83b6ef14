/*
 * Audio sink options holding a single nullable Type string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AudioSinkOptions
    {
        public string? Type { get; set; }
    }
}
