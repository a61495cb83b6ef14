/*
 * Channel interpretation values: Speakers (0) and Discrete (1).
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum ChannelInterpretation
    {
        Speakers,
        Discrete,
    }
}
