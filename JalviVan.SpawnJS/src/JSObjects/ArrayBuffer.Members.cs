namespace JalviVan.SpawnJS.JSObjects
{
    // The ArrayBuffer members the crypto provider uses.
    public partial class ArrayBuffer
    {
        public int ByteLength => JSRef.Get<int>("byteLength");

        /// <summary>The bytes as a new .NET array.</summary>
        public byte[] ReadBytes() => JSRef.Runtime.FromJS<byte[]>(JSRef.Handle);
    }
}
