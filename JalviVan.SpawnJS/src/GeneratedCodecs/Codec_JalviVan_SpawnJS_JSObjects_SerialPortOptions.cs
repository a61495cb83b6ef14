/*
 * Converts a SerialPortOptions to and from a JSTape through its single member, Filters, under the
 * camelCase name "filters". A null Filters is written as an absent marker. On read, a null result
 * leaves Filters as the new object starts it.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_SerialPortOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.SerialPortOptions>
    {
        /// <summary>
        /// Filters is declared as an IEnumerable of SerialPortFilter. An empty sequence is not
        /// null, so it is written rather than marked absent.
        /// </summary>
        private readonly JSPocoMember<IEnumerable<SerialPortFilter>> _w0 = new();
        private readonly JSPocoMember<IEnumerable<SerialPortFilter>> _r0 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_SerialPortOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Filters") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Filters") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.SerialPortOptions value)
        {
            { var __v = value.Filters; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.SerialPortOptions ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.SerialPortOptions();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Filters = __raw; } }
            return value;
        }
    }
}
