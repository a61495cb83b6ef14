/*
 * Converts a SerialInputSignals to and from a JSTape as four plain bool members: ClearToSend,
 * DataCarrierDetect, DataSetReady and RingIndicator, in that order. None of them can be null, so
 * WriteMembers never writes an absent marker. Every read value is assigned straight to its
 * property.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_SerialInputSignals : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.SerialInputSignals>
    {
        /// <summary>
        /// All four members are non-nullable bool, so false is written as a value like any other.
        /// </summary>
        private readonly JSPocoMember<bool> _w0 = new();
        private readonly JSPocoMember<bool> _w1 = new();
        private readonly JSPocoMember<bool> _w2 = new();
        private readonly JSPocoMember<bool> _w3 = new();
        private readonly JSPocoMember<bool> _r0 = new();
        private readonly JSPocoMember<bool> _r1 = new();
        private readonly JSPocoMember<bool> _r2 = new();
        private readonly JSPocoMember<bool> _r3 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_SerialInputSignals() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("ClearToSend"), JsonNamingPolicy.CamelCase.ConvertName("DataCarrierDetect"), JsonNamingPolicy.CamelCase.ConvertName("DataSetReady"), JsonNamingPolicy.CamelCase.ConvertName("RingIndicator") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("ClearToSend"), JsonNamingPolicy.CamelCase.ConvertName("DataCarrierDetect"), JsonNamingPolicy.CamelCase.ConvertName("DataSetReady"), JsonNamingPolicy.CamelCase.ConvertName("RingIndicator") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.SerialInputSignals value)
        {
            { _w0.Write(tape, value.ClearToSend); }
            { _w1.Write(tape, value.DataCarrierDetect); }
            { _w2.Write(tape, value.DataSetReady); }
            { _w3.Write(tape, value.RingIndicator); }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.SerialInputSignals ReadMembers(ref JSTapeReader reader)
        {
            // Each read result is assigned without a null check. A flag read as false therefore
            // overwrites whatever the constructor set.
            var value = new global::JalviVan.SpawnJS.JSObjects.SerialInputSignals();
            { value.ClearToSend = _r0.Read(ref reader); }
            { value.DataCarrierDetect = _r1.Read(ref reader); }
            { value.DataSetReady = _r2.Read(ref reader); }
            { value.RingIndicator = _r3.Read(ref reader); }
            return value;
        }
    }
}
