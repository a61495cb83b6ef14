/*
 * Converts a HIDDeviceFilter to and from a tape as four optional ushort members: vendorId,
 * productId, usagePage and usage. Writing and reading use the same order, with null written as
 * absent and null reads left unassigned.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_HIDDeviceFilter : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.HIDDeviceFilter>
    {
        /// <summary>
        /// All four slots are nullable ushorts, so 0 is a real value that gets written, distinct
        /// from null.
        /// </summary>
        private readonly JSPocoMember<ushort?> _w0 = new();
        private readonly JSPocoMember<ushort?> _w1 = new();
        private readonly JSPocoMember<ushort?> _w2 = new();
        private readonly JSPocoMember<ushort?> _w3 = new();
        private readonly JSPocoMember<ushort?> _r0 = new();
        private readonly JSPocoMember<ushort?> _r1 = new();
        private readonly JSPocoMember<ushort?> _r2 = new();
        private readonly JSPocoMember<ushort?> _r3 = new();
        /// <summary>
        /// Camel-case conversion turns "VendorId" into "vendorId" and "UsagePage" into "usagePage";
        /// index i pairs with _wi and _ri.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_HIDDeviceFilter() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("VendorId"), JsonNamingPolicy.CamelCase.ConvertName("ProductId"), JsonNamingPolicy.CamelCase.ConvertName("UsagePage"), JsonNamingPolicy.CamelCase.ConvertName("Usage") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("VendorId"), JsonNamingPolicy.CamelCase.ConvertName("ProductId"), JsonNamingPolicy.CamelCase.ConvertName("UsagePage"), JsonNamingPolicy.CamelCase.ConvertName("Usage") }) { }
        /// <summary>
        /// For example, a filter with only VendorId set makes one Write call followed by three
        /// WriteAbsent calls, keeping four tape calls in slot order.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.HIDDeviceFilter value)
        {
            { var __v = value.VendorId; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.ProductId; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.UsagePage; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.Usage; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        /// <summary>
        /// Each property is set only when its read returns non-null; otherwise the constructor
        /// default stays.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.HIDDeviceFilter ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.HIDDeviceFilter();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.VendorId = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.ProductId = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.UsagePage = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.Usage = __raw; } }
            return value;
        }
    }
}
