/*
 * Converts a SerialPortFilter to and from a JSTape as three optional members, UsbVendorId,
 * UsbProductId and BluetoothServiceClassId, in that order. The base codec receives their camelCase
 * forms, such as "usbVendorId", as both name lists. A member that is null goes onto the tape as an
 * absent marker. A member that reads back null is left unset on the new object.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_SerialPortFilter : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.SerialPortFilter>
    {
        /// <summary>
        /// The two ids are ushort?, so they hold 0 to 65535 when set. An id of 0 is a value and is
        /// written.
        /// </summary>
        private readonly JSPocoMember<ushort?> _w0 = new();
        private readonly JSPocoMember<ushort?> _w1 = new();
        /// <summary>
        /// Unlike the two USB ids, BluetoothServiceClassId is carried as a string, not a number.
        /// </summary>
        private readonly JSPocoMember<string> _w2 = new();
        private readonly JSPocoMember<ushort?> _r0 = new();
        private readonly JSPocoMember<ushort?> _r1 = new();
        private readonly JSPocoMember<string> _r2 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_SerialPortFilter() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("UsbVendorId"), JsonNamingPolicy.CamelCase.ConvertName("UsbProductId"), JsonNamingPolicy.CamelCase.ConvertName("BluetoothServiceClassId") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("UsbVendorId"), JsonNamingPolicy.CamelCase.ConvertName("UsbProductId"), JsonNamingPolicy.CamelCase.ConvertName("BluetoothServiceClassId") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.SerialPortFilter value)
        {
            { var __v = value.UsbVendorId; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.UsbProductId; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.BluetoothServiceClassId; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.SerialPortFilter ReadMembers(ref JSTapeReader reader)
        {
            // Reads follow the same order as the writes above.
            var value = new global::JalviVan.SpawnJS.JSObjects.SerialPortFilter();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.UsbVendorId = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.UsbProductId = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.BluetoothServiceClassId = __raw; } }
            return value;
        }
    }
}
