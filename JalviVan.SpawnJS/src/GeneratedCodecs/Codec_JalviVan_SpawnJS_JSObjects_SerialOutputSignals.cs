/*
 * Converts a SerialOutputSignals to and from a JSTape as three bool? members, DataTerminalReady,
 * RequestToSend and Break, in that order. A flag with no value is written as an absent marker, so
 * the tape keeps unset apart from false. On read, a null result leaves the property as the new
 * object had it.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_SerialOutputSignals : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.SerialOutputSignals>
    {
        /// <summary>
        /// All three members are bool?, so each can be true, false or without a value.
        /// </summary>
        private readonly JSPocoMember<bool?> _w0 = new();
        private readonly JSPocoMember<bool?> _w1 = new();
        private readonly JSPocoMember<bool?> _w2 = new();
        private readonly JSPocoMember<bool?> _r0 = new();
        private readonly JSPocoMember<bool?> _r1 = new();
        private readonly JSPocoMember<bool?> _r2 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_SerialOutputSignals() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("DataTerminalReady"), JsonNamingPolicy.CamelCase.ConvertName("RequestToSend"), JsonNamingPolicy.CamelCase.ConvertName("Break") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("DataTerminalReady"), JsonNamingPolicy.CamelCase.ConvertName("RequestToSend"), JsonNamingPolicy.CamelCase.ConvertName("Break") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.SerialOutputSignals value)
        {
            { var __v = value.DataTerminalReady; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.RequestToSend; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.Break; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.SerialOutputSignals ReadMembers(ref JSTapeReader reader)
        {
            // For example, if _r2.Read yields null, Break keeps its initial value; if it yields
            // false, Break is set to false.
            var value = new global::JalviVan.SpawnJS.JSObjects.SerialOutputSignals();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.DataTerminalReady = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.RequestToSend = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.Break = __raw; } }
            return value;
        }
    }
}
