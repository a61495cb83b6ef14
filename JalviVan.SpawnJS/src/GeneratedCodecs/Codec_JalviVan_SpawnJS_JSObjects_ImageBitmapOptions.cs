// SpawnJS — Codec_JalviVan_SpawnJS_JSObjects_ImageBitmapOptions
#nullable enable
#pragma warning disable CS8618

using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;
using JalviVan.SpawnJS.GeneratedCodecs;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    using System.Text.Json.Serialization;

    /// <summary>
    /// Encodes and decodes ImageBitmapOptions as six members matched by position. The base
    /// constructor receives the member names, camelCased by System.Text.Json's naming policy, so
    /// "ResizeQuality" becomes "resizeQuality". Position i in those arrays pairs with _wi, _ri, the
    /// i-th step of WriteMembers and the i-th read of ReadMembers. Nothing but position links them,
    /// so a reordered or added member has to change all four places together.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ImageBitmapOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.ImageBitmapOptions>
    {
        // value slots in original-schema order
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _w2 = new();
        private readonly JSPocoMember<int?> _w3 = new();
        private readonly JSPocoMember<int?> _w4 = new();
        private readonly JSPocoMember<string> _w5 = new();

        // schema readers in original-schema order
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<string> _r2 = new();
        private readonly JSPocoMember<int?> _r3 = new();
        private readonly JSPocoMember<int?> _r4 = new();
        private readonly JSPocoMember<string> _r5 = new();

        /// <summary>
        /// The two name arrays are built identically, so the write side and the read side use the
        /// same six names in the same order.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_ImageBitmapOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("ImageOrientation"), JsonNamingPolicy.CamelCase.ConvertName("PremultiplyAlpha"), JsonNamingPolicy.CamelCase.ConvertName("ColorSpaceConversion"), JsonNamingPolicy.CamelCase.ConvertName("ResizeWidth"), JsonNamingPolicy.CamelCase.ConvertName("ResizeHeight"), JsonNamingPolicy.CamelCase.ConvertName("ResizeQuality") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("ImageOrientation"), JsonNamingPolicy.CamelCase.ConvertName("PremultiplyAlpha"), JsonNamingPolicy.CamelCase.ConvertName("ColorSpaceConversion"), JsonNamingPolicy.CamelCase.ConvertName("ResizeWidth"), JsonNamingPolicy.CamelCase.ConvertName("ResizeHeight"), JsonNamingPolicy.CamelCase.ConvertName("ResizeQuality") })
        {
        }

        /// <summary>
        /// Writes one tape entry per member, in name order. A null string, or a ResizeWidth or
        /// ResizeHeight with no value, is written as WriteAbsent instead of being left out. Each
        /// member therefore always takes one entry, and later members stay at their positions. For
        /// example, options with only ResizeWidth = 64 give five absent entries and one written
        /// int.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.ImageBitmapOptions value)
        {
            var __v0 = value.ImageOrientation;
            if (__v0 is null) tape.WriteAbsent(); else _w0.Write(tape, __v0);
            var __v1 = value.PremultiplyAlpha;
            if (__v1 is null) tape.WriteAbsent(); else _w1.Write(tape, __v1);
            var __v2 = value.ColorSpaceConversion;
            if (__v2 is null) tape.WriteAbsent(); else _w2.Write(tape, __v2);
            var __v3 = value.ResizeWidth;
            if (!__v3.HasValue) tape.WriteAbsent(); else _w3.Write(tape, __v3);
            var __v4 = value.ResizeHeight;
            if (!__v4.HasValue) tape.WriteAbsent(); else _w4.Write(tape, __v4);
            var __v5 = value.ResizeQuality;
            if (__v5 is null) tape.WriteAbsent(); else _w5.Write(tape, __v5);
        }

        /// <summary>
        /// Returns the reader slots' schemas in the same order as the constructor's names, one per
        /// member, six in all.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema };

        /// <summary>
        /// Builds a default ImageBitmapOptions and reads all six members in write order. When a
        /// string read returns null, or an int? read has no value, the property keeps whatever the
        /// parameterless constructor set and is not overwritten with null.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.ImageBitmapOptions ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.ImageBitmapOptions();
            { var __v = _r0.Read(ref reader); if (__v is not null) value.ImageOrientation = __v; }
            { var __v = _r1.Read(ref reader); if (__v is not null) value.PremultiplyAlpha = __v; }
            { var __v = _r2.Read(ref reader); if (__v is not null) value.ColorSpaceConversion = __v; }
            { var __v = _r3.Read(ref reader); if (__v.HasValue) value.ResizeWidth = __v.Value; }
            { var __v = _r4.Read(ref reader); if (__v.HasValue) value.ResizeHeight = __v.Value; }
            { var __v = _r5.Read(ref reader); if (__v is not null) value.ResizeQuality = __v; }
            return value;
        }
    }
}
