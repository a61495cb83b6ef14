/*
 * Converts a ResizeObserverSize to and from a JavaScript object with two double members, blockSize
 * followed by inlineSize. WriteMembers puts both values on the tape with no checks, and
 * ReadMembers reads them back in the same order into a new object. ReadMemberSchemas supplies the
 * two matching schemas.
 */
using System;
using System.Text.Json;

#pragma warning disable CS0168, CS0618, CS8019, CS8073, IDE0060
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>
    /// Both sizes are non-nullable doubles, so they are always written and always assigned on read.
    /// There is no absent case.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ResizeObserverSize : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.ResizeObserverSize>
    {
        /// <summary>
        /// Index 0 is the block size and index 1 is the inline size in the writer list, the reader
        /// list and the name arrays alike.
        /// </summary>
        private readonly JSPocoMember<global::System.Double> _w0 = new JSPocoMember<global::System.Double>();
        private readonly JSPocoMember<global::System.Double> _w1 = new JSPocoMember<global::System.Double>();
        private readonly JSPocoMember<global::System.Double> _r0 = new JSPocoMember<global::System.Double>();
        private readonly JSPocoMember<global::System.Double> _r1 = new JSPocoMember<global::System.Double>();

        /// <summary>
        /// The camel-case policy derives the names: "BlockSize" becomes "blockSize" and
        /// "InlineSize" becomes "inlineSize". Changing either C# literal changes the JavaScript
        /// property name.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_ResizeObserverSize() : base(new string[] { JsonNamingPolicy.CamelCase.ConvertName("BlockSize"), JsonNamingPolicy.CamelCase.ConvertName("InlineSize") }, new string[] { JsonNamingPolicy.CamelCase.ConvertName("BlockSize"), JsonNamingPolicy.CamelCase.ConvertName("InlineSize") })
        {
        }

        /// <summary>
        /// Nothing here tests the values, so a size of 0 or a negative size is written like any
        /// other double.
        /// </summary>
        public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, global::JalviVan.SpawnJS.JSObjects.ResizeObserverSize value)
        {
            var v0 = value.BlockSize;
            _w0.Write(tape, v0);
            var v1 = value.InlineSize;
            _w1.Write(tape, v1);
        }

        protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas() => new global::JalviVan.SpawnJS.JSSchema[]
        {
            _r0.Schema,
            _r1.Schema,
        };

        public override global::JalviVan.SpawnJS.JSObjects.ResizeObserverSize ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            global::JalviVan.SpawnJS.JSObjects.ResizeObserverSize result = new global::JalviVan.SpawnJS.JSObjects.ResizeObserverSize();
            // BlockSize is read first because the constructor lists it first. Reading InlineSize
            // first would swap the two sizes on the result.
            var m0 = _r0.Read(ref reader);
            result.BlockSize = m0;
            var m1 = _r1.Read(ref reader);
            result.InlineSize = m1;
            return result;
        }
    }
}
#pragma warning restore CS0168, CS0618, CS8019, CS8073, IDE0060
