namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>AES-CBC encrypt/decrypt parameters: the 16-byte IV.</summary>
    public class AesCbcParams : EncryptParams
    {
        public AesCbcParams() => Name = "AES-CBC";
        public Union<ArrayBuffer, TypedArray, DataView, byte[]>? Iv { get; set; }
    }
}
