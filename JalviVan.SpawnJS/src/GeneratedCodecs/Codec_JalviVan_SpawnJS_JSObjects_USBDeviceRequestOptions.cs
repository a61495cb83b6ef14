/*
 * Converts USBDeviceRequestOptions, whose two members, filters and then exclusionFilters, are
 * nullable sequences of USBDeviceFilter. Writing hands each non-null sequence to its writer and
 * marks null ones absent. Reading assigns each sequence to the new object only when the reader
 * returns non-null. Names are camel-cased from the property names at construction.
 */
using System.Collections.Generic;
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_USBDeviceRequestOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.USBDeviceRequestOptions>
    {
        /// <summary>
        /// The member type is IEnumerable&lt;USBDeviceFilter&gt;, so the write side accepts any
        /// sequence, and enumerating it is left to the JSPocoMember writer.
        /// </summary>
        private readonly JSPocoMember<IEnumerable<global::JalviVan.SpawnJS.JSObjects.USBDeviceFilter>?> _w0 = new JSPocoMember<IEnumerable<global::JalviVan.SpawnJS.JSObjects.USBDeviceFilter>?>();
        private readonly JSPocoMember<IEnumerable<global::JalviVan.SpawnJS.JSObjects.USBDeviceFilter>?> _w1 = new JSPocoMember<IEnumerable<global::JalviVan.SpawnJS.JSObjects.USBDeviceFilter>?>();
        private readonly JSPocoMember<IEnumerable<global::JalviVan.SpawnJS.JSObjects.USBDeviceFilter>?> _r0 = new JSPocoMember<IEnumerable<global::JalviVan.SpawnJS.JSObjects.USBDeviceFilter>?>();
        private readonly JSPocoMember<IEnumerable<global::JalviVan.SpawnJS.JSObjects.USBDeviceFilter>?> _r1 = new JSPocoMember<IEnumerable<global::JalviVan.SpawnJS.JSObjects.USBDeviceFilter>?>();

        /// <summary>
        /// "ExclusionFilters" becomes "exclusionFilters"; the same two-name list serves both
        /// directions.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_USBDeviceRequestOptions()
            : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Filters"), JsonNamingPolicy.CamelCase.ConvertName("ExclusionFilters") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Filters"), JsonNamingPolicy.CamelCase.ConvertName("ExclusionFilters") })
        { }

        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.USBDeviceRequestOptions value)
        {
            var _v_Filters = value.Filters;
            // Like every other member in these codecs, a null Filters is written as absent,
            // so the JS object carries no "filters" key. ExclusionFilters likewise
            // becomes absent when null.
            if (_v_Filters is null) { tape.WriteAbsent(); } else { _w0.Write(tape, _v_Filters); }
            var _v_ExclusionFilters = value.ExclusionFilters;
            if (_v_ExclusionFilters is null) { tape.WriteAbsent(); } else { _w1.Write(tape, _v_ExclusionFilters); }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };

        public override global::JalviVan.SpawnJS.JSObjects.USBDeviceRequestOptions ReadMembers(ref JSTapeReader reader)
        {
            var target = new global::JalviVan.SpawnJS.JSObjects.USBDeviceRequestOptions();
            var _f0 = _r0.Read(ref reader);
            // The null check does not look at the count, so an empty sequence is assigned like any
            // other; only a null read leaves Filters at its constructor value.
            if (_f0 is not null) { target.Filters = _f0; }
            var _f1 = _r1.Read(ref reader);
            // ExclusionFilters is read second, matching its position in the names and the schemas.
            if (_f1 is not null) { target.ExclusionFilters = _f1; }
            return target;
        }
    }
}
