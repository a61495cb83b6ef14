/*
 * Video chunk kinds: Key (0) and Delta (1).
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum EncodedVideoChunkType
    {
        Key,
        Delta,
    }
}
