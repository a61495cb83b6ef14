/*
 * Converts an XRProjectionLayerInit to and from a JSTape as four optional members: textureType,
 * colorFormat, depthFormat and scaleFactor. Names, writes, schemas and reads all use that order.
 * Every member is nullable, so any of them can be written as the absent marker, and a null read
 * leaves the constructor's value in place.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_XRProjectionLayerInit : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.XRProjectionLayerInit>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<uint?> _w1 = new();
        private readonly JSPocoMember<uint?> _w2 = new();
        private readonly JSPocoMember<float?> _w3 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<uint?> _r1 = new();
        private readonly JSPocoMember<uint?> _r2 = new();
        private readonly JSPocoMember<float?> _r3 = new();
        /// <summary>
        /// Both arrays hold the same four camel-case names. For example, "ScaleFactor" becomes
        /// "scaleFactor", which matches the _w3 and _r3 slot.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_XRProjectionLayerInit() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("TextureType"), JsonNamingPolicy.CamelCase.ConvertName("ColorFormat"), JsonNamingPolicy.CamelCase.ConvertName("DepthFormat"), JsonNamingPolicy.CamelCase.ConvertName("ScaleFactor") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("TextureType"), JsonNamingPolicy.CamelCase.ConvertName("ColorFormat"), JsonNamingPolicy.CamelCase.ConvertName("DepthFormat"), JsonNamingPolicy.CamelCase.ConvertName("ScaleFactor") }) { }
        /// <summary>
        /// A null member calls WriteAbsent instead of being skipped. A layer with only ScaleFactor
        /// set still makes four writes: three absent markers, then the value through _w3.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.XRProjectionLayerInit value)
        {
            { var __v = value.TextureType; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.ColorFormat; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.DepthFormat; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.ScaleFactor; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.XRProjectionLayerInit ReadMembers(ref JSTapeReader reader)
        {
            // Starts from the constructor's values, and each member is replaced only when its read
            // is not null.
            var value = new global::JalviVan.SpawnJS.JSObjects.XRProjectionLayerInit();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.TextureType = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.ColorFormat = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.DepthFormat = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.ScaleFactor = __raw; } }
            return value;
        }
    }
}
