/*
 * Converts BluetoothDeviceOptions to and from a JSTape as five optional members: Filters and
 * ExclusionFilters as sequences of BluetoothDeviceFilter, OptionalServices as strings,
 * OptionalManufacturerData as ints, and AcceptAllDevices as a nullable bool. WriteMembers visits
 * them in that order and gives each exactly one tape call, and ReadMembers reads them in the same
 * order through _r0 to _r4. ReadMemberSchemas supplies those readers' schemas in the same order as
 * the read-name array, so position is the only link between a slot and its property. Adding or
 * moving a member means changing the name arrays, the fields, the writes, the schemas and the
 * reads together.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime.InteropServices.JavaScript;
#nullable enable
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_BluetoothDeviceOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.BluetoothDeviceOptions>
    {
        /// <summary>
        /// _w0 and _w1 share a type but are separate instances, one per member position.
        /// </summary>
        private readonly JSPocoMember<global::System.Collections.Generic.IEnumerable<global::JalviVan.SpawnJS.JSObjects.BluetoothDeviceFilter>> _w0 = new();
        private readonly JSPocoMember<global::System.Collections.Generic.IEnumerable<global::JalviVan.SpawnJS.JSObjects.BluetoothDeviceFilter>> _w1 = new();
        private readonly JSPocoMember<global::System.Collections.Generic.IEnumerable<string>> _w2 = new();
        /// <summary>
        /// OptionalManufacturerData is a sequence of ints here, written and read with the same
        /// element type.
        /// </summary>
        private readonly JSPocoMember<global::System.Collections.Generic.IEnumerable<int>> _w3 = new();
        /// <summary>
        /// AcceptAllDevices is the only scalar member; the other four are sequences.
        /// </summary>
        private readonly JSPocoMember<bool?> _w4 = new();
        private readonly JSPocoMember<global::System.Collections.Generic.IEnumerable<global::JalviVan.SpawnJS.JSObjects.BluetoothDeviceFilter>> _r0 = new();
        private readonly JSPocoMember<global::System.Collections.Generic.IEnumerable<global::JalviVan.SpawnJS.JSObjects.BluetoothDeviceFilter>> _r1 = new();
        private readonly JSPocoMember<global::System.Collections.Generic.IEnumerable<string>> _r2 = new();
        private readonly JSPocoMember<global::System.Collections.Generic.IEnumerable<int>> _r3 = new();
        private readonly JSPocoMember<bool?> _r4 = new();
        /// <summary>
        /// ConvertName lowercases the leading capital, so "OptionalManufacturerData" becomes
        /// "optionalManufacturerData" and "AcceptAllDevices" becomes "acceptAllDevices".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_BluetoothDeviceOptions() : base(
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Filters"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("ExclusionFilters"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("OptionalServices"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("OptionalManufacturerData"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("AcceptAllDevices") },
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Filters"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("ExclusionFilters"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("OptionalServices"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("OptionalManufacturerData"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("AcceptAllDevices") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.BluetoothDeviceOptions value)
        {
            var filters = value.Filters;
            // Null sequences are marked absent; an empty but non-null Filters sequence is written
            // through _w0.
            if (filters == null) { tape.WriteAbsent(); } else { _w0.Write(tape, filters); }
            var exclusionFilters = value.ExclusionFilters;
            if (exclusionFilters == null) { tape.WriteAbsent(); } else { _w1.Write(tape, exclusionFilters); }
            var optionalServices = value.OptionalServices;
            if (optionalServices == null) { tape.WriteAbsent(); } else { _w2.Write(tape, optionalServices); }
            var optionalManufacturerData = value.OptionalManufacturerData;
            // The else branch keeps each member to one tape call, so a null
            // OptionalManufacturerData still leaves AcceptAllDevices in the fifth position.
            if (optionalManufacturerData == null) { tape.WriteAbsent(); } else { _w3.Write(tape, optionalManufacturerData); }
            var acceptAllDevices = value.AcceptAllDevices;
            // AcceptAllDevices is a bool?, so false is written as a value and only null is marked
            // absent.
            if (acceptAllDevices == null) { tape.WriteAbsent(); return; }
            _w4.Write(tape, acceptAllDevices);
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            // The five schemas follow the write order, so each reader faces the member
            // WriteMembers put in that position.
            return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema };
        }
        public override global::JalviVan.SpawnJS.JSObjects.BluetoothDeviceOptions ReadMembers(ref JSTapeReader reader)
        {
            var result = new global::JalviVan.SpawnJS.JSObjects.BluetoothDeviceOptions();
            var __v0 = _r0.Read(ref reader);
            // Every reader is called in turn whether or not the one before it returned a value;
            // only the assignment is skipped on null.
            if (__v0 != null) result.Filters = __v0;
            var __v1 = _r1.Read(ref reader);
            if (__v1 != null) result.ExclusionFilters = __v1;
            var __v2 = _r2.Read(ref reader);
            if (__v2 != null) result.OptionalServices = __v2;
            var __v3 = _r3.Read(ref reader);
            if (__v3 != null) result.OptionalManufacturerData = __v3;
            var __v4 = _r4.Read(ref reader);
            // A read false is non-null and is stored; only a null result leaves AcceptAllDevices
            // as constructed.
            if (__v4 != null) result.AcceptAllDevices = __v4;
            return result;
        }
    }
}
#nullable disable
