namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>AES-GCM encrypt/decrypt parameters: the nonce and the tag length in bits.</summary>
    public class AesGcmParams : EncryptParams
    {
        public AesGcmParams() => Name = "AES-GCM";
        public Union<ArrayBuffer, TypedArray, DataView, byte[]>? Iv { get; set; }
        public int? TagLength { get; set; }
    }
}
