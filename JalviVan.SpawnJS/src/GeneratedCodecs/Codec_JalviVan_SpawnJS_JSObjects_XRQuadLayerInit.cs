/*
 * Converts an XRQuadLayerInit to and from a JSTape as twelve members, from height and width
 * through mipLevels. The name arrays, WriteMembers, ReadMemberSchemas and ReadMembers share one
 * order. The set is the cylinder layer's members without its three shape members, with height and
 * width first, so slot numbers differ between the two codecs: layout is _w10 here but _w11 there.
 * Nullable members become the absent marker on write and are skipped on read when null. The two
 * int pixel sizes are always written and assigned.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_XRQuadLayerInit : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.XRQuadLayerInit>
    {
        /// <summary>
        /// Write-side members, one per name in order. _w5 and _w6 are the non-nullable int pixel
        /// sizes, and the rest are nullable value types or reference types.
        /// </summary>
        private readonly JSPocoMember<float?> _w0 = new();
        private readonly JSPocoMember<float?> _w1 = new();
        private readonly JSPocoMember<string> _w2 = new();
        private readonly JSPocoMember<XRRigidTransform> _w3 = new();
        private readonly JSPocoMember<XRSpace> _w4 = new();
        private readonly JSPocoMember<int> _w5 = new();
        private readonly JSPocoMember<int> _w6 = new();
        private readonly JSPocoMember<uint?> _w7 = new();
        private readonly JSPocoMember<uint?> _w8 = new();
        private readonly JSPocoMember<bool?> _w9 = new();
        private readonly JSPocoMember<string> _w10 = new();
        private readonly JSPocoMember<int?> _w11 = new();
        /// <summary>
        /// Read-side members matching the _w fields slot for slot, and their Schema values make up
        /// ReadMemberSchemas.
        /// </summary>
        private readonly JSPocoMember<float?> _r0 = new();
        private readonly JSPocoMember<float?> _r1 = new();
        private readonly JSPocoMember<string> _r2 = new();
        private readonly JSPocoMember<XRRigidTransform> _r3 = new();
        private readonly JSPocoMember<XRSpace> _r4 = new();
        private readonly JSPocoMember<int> _r5 = new();
        private readonly JSPocoMember<int> _r6 = new();
        private readonly JSPocoMember<uint?> _r7 = new();
        private readonly JSPocoMember<uint?> _r8 = new();
        private readonly JSPocoMember<bool?> _r9 = new();
        private readonly JSPocoMember<string> _r10 = new();
        private readonly JSPocoMember<int?> _r11 = new();
        /// <summary>
        /// Both arrays list the same twelve names after camel-casing, so "ViewPixelWidth" becomes
        /// "viewPixelWidth". Position in the arrays is the slot number used by the _w and _r
        /// fields.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_XRQuadLayerInit() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Height"), JsonNamingPolicy.CamelCase.ConvertName("Width"), JsonNamingPolicy.CamelCase.ConvertName("TextureType"), JsonNamingPolicy.CamelCase.ConvertName("Transform"), JsonNamingPolicy.CamelCase.ConvertName("Space"), JsonNamingPolicy.CamelCase.ConvertName("ViewPixelWidth"), JsonNamingPolicy.CamelCase.ConvertName("ViewPixelHeight"), JsonNamingPolicy.CamelCase.ConvertName("ColorFormat"), JsonNamingPolicy.CamelCase.ConvertName("DepthFormat"), JsonNamingPolicy.CamelCase.ConvertName("IsStatic"), JsonNamingPolicy.CamelCase.ConvertName("Layout"), JsonNamingPolicy.CamelCase.ConvertName("MipLevels") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Height"), JsonNamingPolicy.CamelCase.ConvertName("Width"), JsonNamingPolicy.CamelCase.ConvertName("TextureType"), JsonNamingPolicy.CamelCase.ConvertName("Transform"), JsonNamingPolicy.CamelCase.ConvertName("Space"), JsonNamingPolicy.CamelCase.ConvertName("ViewPixelWidth"), JsonNamingPolicy.CamelCase.ConvertName("ViewPixelHeight"), JsonNamingPolicy.CamelCase.ConvertName("ColorFormat"), JsonNamingPolicy.CamelCase.ConvertName("DepthFormat"), JsonNamingPolicy.CamelCase.ConvertName("IsStatic"), JsonNamingPolicy.CamelCase.ConvertName("Layout"), JsonNamingPolicy.CamelCase.ConvertName("MipLevels") }) { }
        /// <summary>
        /// For each nullable member, null calls WriteAbsent and anything else goes through its _w
        /// field. A Height of 0.0f or an IsStatic of false is a value and is written. A quad with
        /// only Width set writes Width and both pixel sizes as values and the other nine members as
        /// absent markers.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.XRQuadLayerInit value)
        {
            { var __v = value.Height; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Width; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.TextureType; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.Transform; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
            { var __v = value.Space; if (__v is null) { tape.WriteAbsent(); } else { _w4.Write(tape, __v); } }
            { _w5.Write(tape, value.ViewPixelWidth); }
            { _w6.Write(tape, value.ViewPixelHeight); }
            { var __v = value.ColorFormat; if (__v is null) { tape.WriteAbsent(); } else { _w7.Write(tape, __v); } }
            { var __v = value.DepthFormat; if (__v is null) { tape.WriteAbsent(); } else { _w8.Write(tape, __v); } }
            { var __v = value.IsStatic; if (__v is null) { tape.WriteAbsent(); } else { _w9.Write(tape, __v); } }
            { var __v = value.Layout; if (__v is null) { tape.WriteAbsent(); } else { _w10.Write(tape, __v); } }
            { var __v = value.MipLevels; if (__v is null) { tape.WriteAbsent(); } else { _w11.Write(tape, __v); } }
        }
        /// <summary>
        /// Twelve schemas, one per _r field, in the order ReadMembers reads them.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema, _r8.Schema, _r9.Schema, _r10.Schema, _r11.Schema };
        /// <summary>
        /// Reads every member in slot order, handing the same reader by ref to each Read call.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.XRQuadLayerInit ReadMembers(ref JSTapeReader reader)
        {
            // The constructor's value stays for any member whose read returns null, and only
            // non-null reads overwrite it.
            var value = new global::JalviVan.SpawnJS.JSObjects.XRQuadLayerInit();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Height = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Width = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.TextureType = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.Transform = __raw; } }
            { var __raw = _r4.Read(ref reader); if (__raw is not null) { value.Space = __raw; } }
            { value.ViewPixelWidth = _r5.Read(ref reader); }
            { value.ViewPixelHeight = _r6.Read(ref reader); }
            { var __raw = _r7.Read(ref reader); if (__raw is not null) { value.ColorFormat = __raw; } }
            { var __raw = _r8.Read(ref reader); if (__raw is not null) { value.DepthFormat = __raw; } }
            { var __raw = _r9.Read(ref reader); if (__raw is not null) { value.IsStatic = __raw; } }
            { var __raw = _r10.Read(ref reader); if (__raw is not null) { value.Layout = __raw; } }
            { var __raw = _r11.Read(ref reader); if (__raw is not null) { value.MipLevels = __raw; } }
            return value;
        }
    }
}
