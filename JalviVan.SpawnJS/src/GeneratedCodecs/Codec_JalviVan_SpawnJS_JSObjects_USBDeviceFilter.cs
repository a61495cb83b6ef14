/*
 * Converts a USBDeviceFilter to and from a JSTape as six optional members in a fixed order:
 * VendorId, ProductId, ClassCode, SubclassCode, ProtocolCode and SerialNumber. Each has a write
 * field and a read field at the same index as its name in the two lists given to the base codec.
 * Null members are written as absent markers. Members that read back null are skipped, so they
 * keep whatever the new object starts with.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_USBDeviceFilter : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.USBDeviceFilter>
    {
        /// <summary>
        /// VendorId and ProductId are ushort?, holding 0 to 65535 when set.
        /// </summary>
        private readonly JSPocoMember<ushort?> _w0 = new();
        private readonly JSPocoMember<ushort?> _w1 = new();
        /// <summary>
        /// The three code members are byte?, so a set value lies in 0 to 255. A code of 0 is still
        /// a value and is written, not marked absent.
        /// </summary>
        private readonly JSPocoMember<byte?> _w2 = new();
        private readonly JSPocoMember<byte?> _w3 = new();
        private readonly JSPocoMember<byte?> _w4 = new();
        /// <summary>
        /// SerialNumber is the only string member.
        /// </summary>
        private readonly JSPocoMember<string> _w5 = new();
        private readonly JSPocoMember<ushort?> _r0 = new();
        private readonly JSPocoMember<ushort?> _r1 = new();
        private readonly JSPocoMember<byte?> _r2 = new();
        private readonly JSPocoMember<byte?> _r3 = new();
        private readonly JSPocoMember<byte?> _r4 = new();
        private readonly JSPocoMember<string> _r5 = new();
        /// <summary>
        /// For example, ConvertName maps "SubclassCode" to "subclassCode" and "SerialNumber" to
        /// "serialNumber".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_USBDeviceFilter() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("VendorId"), JsonNamingPolicy.CamelCase.ConvertName("ProductId"), JsonNamingPolicy.CamelCase.ConvertName("ClassCode"), JsonNamingPolicy.CamelCase.ConvertName("SubclassCode"), JsonNamingPolicy.CamelCase.ConvertName("ProtocolCode"), JsonNamingPolicy.CamelCase.ConvertName("SerialNumber") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("VendorId"), JsonNamingPolicy.CamelCase.ConvertName("ProductId"), JsonNamingPolicy.CamelCase.ConvertName("ClassCode"), JsonNamingPolicy.CamelCase.ConvertName("SubclassCode"), JsonNamingPolicy.CamelCase.ConvertName("ProtocolCode"), JsonNamingPolicy.CamelCase.ConvertName("SerialNumber") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.USBDeviceFilter value)
        {
            { var __v = value.VendorId; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.ProductId; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.ClassCode; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.SubclassCode; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
            { var __v = value.ProtocolCode; if (__v is null) { tape.WriteAbsent(); } else { _w4.Write(tape, __v); } }
            { var __v = value.SerialNumber; if (__v is null) { tape.WriteAbsent(); } else { _w5.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.USBDeviceFilter ReadMembers(ref JSTapeReader reader)
        {
            // For example, if only _r0 returns a value, VendorId is set and the other five
            // properties keep their initial values.
            var value = new global::JalviVan.SpawnJS.JSObjects.USBDeviceFilter();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.VendorId = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.ProductId = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.ClassCode = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.SubclassCode = __raw; } }
            { var __raw = _r4.Read(ref reader); if (__raw is not null) { value.ProtocolCode = __raw; } }
            { var __raw = _r5.Read(ref reader); if (__raw is not null) { value.SerialNumber = __raw; } }
            return value;
        }
    }
}
