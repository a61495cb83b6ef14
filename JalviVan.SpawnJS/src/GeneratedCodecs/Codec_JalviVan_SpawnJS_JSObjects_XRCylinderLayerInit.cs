/*
 * Converts an XRCylinderLayerInit to and from a JSTape as thirteen members, from aspectRatio
 * through mipLevels. The name arrays, WriteMembers, ReadMemberSchemas and ReadMembers share one
 * fixed order. Each member has its own write-side JSPocoMember (_w) and read-side one (_r),
 * numbered by position. On write, a null nullable member becomes the absent marker instead of
 * being skipped. On read, a member that comes back null keeps whatever the constructor set. The
 * two view pixel sizes are plain ints and are the only members written and assigned with no null
 * check.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_XRCylinderLayerInit : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.XRCylinderLayerInit>
    {
        /// <summary>
        /// _w0 to _w12 each serve one member on write, numbered in name order. _w6 and _w7 are the
        /// non-nullable int pixel sizes.
        /// </summary>
        private readonly JSPocoMember<float?> _w0 = new();
        private readonly JSPocoMember<float?> _w1 = new();
        private readonly JSPocoMember<float?> _w2 = new();
        private readonly JSPocoMember<string> _w3 = new();
        private readonly JSPocoMember<XRRigidTransform> _w4 = new();
        private readonly JSPocoMember<XRSpace> _w5 = new();
        private readonly JSPocoMember<int> _w6 = new();
        private readonly JSPocoMember<int> _w7 = new();
        private readonly JSPocoMember<uint?> _w8 = new();
        private readonly JSPocoMember<uint?> _w9 = new();
        private readonly JSPocoMember<bool?> _w10 = new();
        private readonly JSPocoMember<string> _w11 = new();
        private readonly JSPocoMember<int?> _w12 = new();
        /// <summary>
        /// _r0 to _r12 mirror the _w fields for reading, and their Schema values feed
        /// ReadMemberSchemas in the same order.
        /// </summary>
        private readonly JSPocoMember<float?> _r0 = new();
        private readonly JSPocoMember<float?> _r1 = new();
        private readonly JSPocoMember<float?> _r2 = new();
        private readonly JSPocoMember<string> _r3 = new();
        private readonly JSPocoMember<XRRigidTransform> _r4 = new();
        private readonly JSPocoMember<XRSpace> _r5 = new();
        private readonly JSPocoMember<int> _r6 = new();
        private readonly JSPocoMember<int> _r7 = new();
        private readonly JSPocoMember<uint?> _r8 = new();
        private readonly JSPocoMember<uint?> _r9 = new();
        private readonly JSPocoMember<bool?> _r10 = new();
        private readonly JSPocoMember<string> _r11 = new();
        private readonly JSPocoMember<int?> _r12 = new();
        /// <summary>
        /// ConvertName lowercases the first letter, so "AspectRatio" becomes "aspectRatio" and
        /// "IsStatic" becomes "isStatic". The two arrays list the same thirteen names, and the last
        /// one, "mipLevels", matches _w12 and _r12.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_XRCylinderLayerInit() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("AspectRatio"), JsonNamingPolicy.CamelCase.ConvertName("CentralAngle"), JsonNamingPolicy.CamelCase.ConvertName("Radius"), JsonNamingPolicy.CamelCase.ConvertName("TextureType"), JsonNamingPolicy.CamelCase.ConvertName("Transform"), JsonNamingPolicy.CamelCase.ConvertName("Space"), JsonNamingPolicy.CamelCase.ConvertName("ViewPixelWidth"), JsonNamingPolicy.CamelCase.ConvertName("ViewPixelHeight"), JsonNamingPolicy.CamelCase.ConvertName("ColorFormat"), JsonNamingPolicy.CamelCase.ConvertName("DepthFormat"), JsonNamingPolicy.CamelCase.ConvertName("IsStatic"), JsonNamingPolicy.CamelCase.ConvertName("Layout"), JsonNamingPolicy.CamelCase.ConvertName("MipLevels") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("AspectRatio"), JsonNamingPolicy.CamelCase.ConvertName("CentralAngle"), JsonNamingPolicy.CamelCase.ConvertName("Radius"), JsonNamingPolicy.CamelCase.ConvertName("TextureType"), JsonNamingPolicy.CamelCase.ConvertName("Transform"), JsonNamingPolicy.CamelCase.ConvertName("Space"), JsonNamingPolicy.CamelCase.ConvertName("ViewPixelWidth"), JsonNamingPolicy.CamelCase.ConvertName("ViewPixelHeight"), JsonNamingPolicy.CamelCase.ConvertName("ColorFormat"), JsonNamingPolicy.CamelCase.ConvertName("DepthFormat"), JsonNamingPolicy.CamelCase.ConvertName("IsStatic"), JsonNamingPolicy.CamelCase.ConvertName("Layout"), JsonNamingPolicy.CamelCase.ConvertName("MipLevels") }) { }
        /// <summary>
        /// Each nullable member is tested before writing. An AspectRatio of null calls WriteAbsent,
        /// while 1.5f goes through _w0. A false IsStatic or a MipLevels of 0 still has a value and
        /// is written. ViewPixelWidth and ViewPixelHeight are written as they are, so 0 stays 0.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.XRCylinderLayerInit value)
        {
            { var __v = value.AspectRatio; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.CentralAngle; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.Radius; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.TextureType; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
            { var __v = value.Transform; if (__v is null) { tape.WriteAbsent(); } else { _w4.Write(tape, __v); } }
            { var __v = value.Space; if (__v is null) { tape.WriteAbsent(); } else { _w5.Write(tape, __v); } }
            { _w6.Write(tape, value.ViewPixelWidth); }
            { _w7.Write(tape, value.ViewPixelHeight); }
            { var __v = value.ColorFormat; if (__v is null) { tape.WriteAbsent(); } else { _w8.Write(tape, __v); } }
            { var __v = value.DepthFormat; if (__v is null) { tape.WriteAbsent(); } else { _w9.Write(tape, __v); } }
            { var __v = value.IsStatic; if (__v is null) { tape.WriteAbsent(); } else { _w10.Write(tape, __v); } }
            { var __v = value.Layout; if (__v is null) { tape.WriteAbsent(); } else { _w11.Write(tape, __v); } }
            { var __v = value.MipLevels; if (__v is null) { tape.WriteAbsent(); } else { _w12.Write(tape, __v); } }
        }
        /// <summary>
        /// Thirteen schemas, one per _r field, listed in the order ReadMembers calls those fields.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema, _r8.Schema, _r9.Schema, _r10.Schema, _r11.Schema, _r12.Schema };
        /// <summary>
        /// Reads the thirteen members in write order, passing the same reader by ref to each Read
        /// call.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.XRCylinderLayerInit ReadMembers(ref JSTapeReader reader)
        {
            // The parameterless constructor supplies the starting values. A member whose read
            // returns null leaves its value in place instead of overwriting it, so a null
            // Transform read keeps the constructor's Transform.
            var value = new global::JalviVan.SpawnJS.JSObjects.XRCylinderLayerInit();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.AspectRatio = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.CentralAngle = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.Radius = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.TextureType = __raw; } }
            { var __raw = _r4.Read(ref reader); if (__raw is not null) { value.Transform = __raw; } }
            { var __raw = _r5.Read(ref reader); if (__raw is not null) { value.Space = __raw; } }
            { value.ViewPixelWidth = _r6.Read(ref reader); }
            { value.ViewPixelHeight = _r7.Read(ref reader); }
            { var __raw = _r8.Read(ref reader); if (__raw is not null) { value.ColorFormat = __raw; } }
            { var __raw = _r9.Read(ref reader); if (__raw is not null) { value.DepthFormat = __raw; } }
            { var __raw = _r10.Read(ref reader); if (__raw is not null) { value.IsStatic = __raw; } }
            { var __raw = _r11.Read(ref reader); if (__raw is not null) { value.Layout = __raw; } }
            { var __raw = _r12.Read(ref reader); if (__raw is not null) { value.MipLevels = __raw; } }
            return value;
        }
    }
}
