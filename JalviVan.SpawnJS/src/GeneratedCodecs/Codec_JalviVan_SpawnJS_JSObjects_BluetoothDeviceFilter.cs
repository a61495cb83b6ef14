/*
 * Converts a BluetoothDeviceFilter to and from a JSTape using four positional slots: Services,
 * Name, NamePrefix and ManufacturerData. WriteMembers puts one entry in every slot, either a value
 * or an absent marker. ReadMembers then takes the same four slots in the same order from the
 * reader. The two name arrays, the _w and _r field pairs, and both methods must therefore list the
 * members identically.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_BluetoothDeviceFilter : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.BluetoothDeviceFilter>
    {
        private readonly JSPocoMember<string[]> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _w2 = new();
        private readonly JSPocoMember<List<BluetoothDeviceManufacturerFilter>> _w3 = new();
        private readonly JSPocoMember<string[]> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<string> _r2 = new();
        private readonly JSPocoMember<List<BluetoothDeviceManufacturerFilter>> _r3 = new();
        /// <summary>
        /// Both arrays hold the same four camel-case names in slot order, so "NamePrefix" becomes
        /// "namePrefix" and "ManufacturerData" becomes "manufacturerData".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_BluetoothDeviceFilter() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Services"), JsonNamingPolicy.CamelCase.ConvertName("Name"), JsonNamingPolicy.CamelCase.ConvertName("NamePrefix"), JsonNamingPolicy.CamelCase.ConvertName("ManufacturerData") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Services"), JsonNamingPolicy.CamelCase.ConvertName("Name"), JsonNamingPolicy.CamelCase.ConvertName("NamePrefix"), JsonNamingPolicy.CamelCase.ConvertName("ManufacturerData") }) { }
        /// <summary>
        /// A null property gets an absent marker instead of being skipped, so the slots after it
        /// stay aligned. An empty array or empty string is not null and is written as a value.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.BluetoothDeviceFilter value)
        {
            { var __v = value.Services; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Name; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.NamePrefix; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.ManufacturerData; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.BluetoothDeviceFilter ReadMembers(ref JSTapeReader reader)
        {
            // Any property whose slot reads back as null keeps the value the parameterless
            // constructor gave it.
            var value = new global::JalviVan.SpawnJS.JSObjects.BluetoothDeviceFilter();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Services = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Name = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.NamePrefix = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.ManufacturerData = __raw; } }
            return value;
        }
    }
}
