/*
 * Audio chunk kinds: Key (0) and Delta (1).
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum EncodedAudioChunkType
    {
        Key,
        Delta,
    }
}
