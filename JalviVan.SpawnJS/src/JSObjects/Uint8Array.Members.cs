namespace JalviVan.SpawnJS.JSObjects
{
    // The Uint8Array members the crypto provider uses; each goes to the live JS array.
    public partial class Uint8Array
    {
        /// <summary>new Uint8Array(length): zero-filled.</summary>
        public Uint8Array(int length) : base(JS.New("Uint8Array", length)) { }

        /// <summary>A new Uint8Array holding a copy of the bytes.</summary>
        public Uint8Array(byte[] bytes) : base(JS.New("Uint8Array", bytes)) { }

        /// <summary>A view over the whole buffer; no bytes are copied.</summary>
        public Uint8Array(ArrayBuffer buffer) : base(JS.New("Uint8Array", buffer)) { }

        public int Length => JSRef.Get<int>("length");

        public int ByteLength => JSRef.Get<int>("byteLength");

        /// <summary>The buffer this array views.</summary>
        public ArrayBuffer Buffer => JSRef.Get<ArrayBuffer>("buffer");

        /// <summary>A view of start..end over the same buffer (negative indexes count from the end).</summary>
        public Uint8Array SubArray(int start, int end) => JSRef.Call<Uint8Array>("subarray", start, end);

        /// <summary>A copy of start..end (negative indexes count from the end).</summary>
        public Uint8Array Slice(int start, int end) => JSRef.Call<Uint8Array>("slice", start, end);

        /// <summary>A copy from start to the end.</summary>
        public Uint8Array Slice(int start) => JSRef.Call<Uint8Array>("slice", start);

        /// <summary>Copies source into this array from offset on.</summary>
        public void Set(Uint8Array source, int offset) => JSRef.CallVoid("set", source, offset);

        /// <summary>fill(value), without reading back the array it returns.</summary>
        public void FillVoid(byte value) => JSRef.CallVoid("fill", value);

        /// <summary>The bytes as a new .NET array.</summary>
        public byte[] ReadBytes() => JSRef.Runtime.FromJS<byte[]>(JSRef.Handle);
    }
}
