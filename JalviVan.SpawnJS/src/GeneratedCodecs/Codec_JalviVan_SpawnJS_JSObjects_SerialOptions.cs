/*
 * Converts a SerialOptions to and from a JSTape as six members in order: BaudRate, BufferSize,
 * DataBits, FlowControl, Parity and StopBits. BaudRate is a plain int, so it is always written and
 * always assigned on read. The other five are nullable: they are written as absent when null and
 * left untouched on read when the result is null.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_SerialOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.SerialOptions>
    {
        /// <summary>
        /// BaudRate is the one member without a null check, so a default of 0 goes onto the tape as
        /// a real value.
        /// </summary>
        private readonly JSPocoMember<int> _w0 = new();
        private readonly JSPocoMember<int?> _w1 = new();
        /// <summary>
        /// DataBits is a byte?, so only values 0 to 255 fit; BufferSize and StopBits are int?.
        /// </summary>
        private readonly JSPocoMember<byte?> _w2 = new();
        /// <summary>
        /// FlowControl and Parity travel as EnumString wrappers over their enum types, not as the
        /// enums themselves.
        /// </summary>
        private readonly JSPocoMember<EnumString<FlowControlType>> _w3 = new();
        private readonly JSPocoMember<EnumString<ParityType>> _w4 = new();
        private readonly JSPocoMember<int?> _w5 = new();
        private readonly JSPocoMember<int> _r0 = new();
        private readonly JSPocoMember<int?> _r1 = new();
        private readonly JSPocoMember<byte?> _r2 = new();
        private readonly JSPocoMember<EnumString<FlowControlType>> _r3 = new();
        private readonly JSPocoMember<EnumString<ParityType>> _r4 = new();
        private readonly JSPocoMember<int?> _r5 = new();
        /// <summary>
        /// ConvertName turns "BaudRate" into "baudRate" and "FlowControl" into "flowControl". Both
        /// lists hold the same six names.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_SerialOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("BaudRate"), JsonNamingPolicy.CamelCase.ConvertName("BufferSize"), JsonNamingPolicy.CamelCase.ConvertName("DataBits"), JsonNamingPolicy.CamelCase.ConvertName("FlowControl"), JsonNamingPolicy.CamelCase.ConvertName("Parity"), JsonNamingPolicy.CamelCase.ConvertName("StopBits") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("BaudRate"), JsonNamingPolicy.CamelCase.ConvertName("BufferSize"), JsonNamingPolicy.CamelCase.ConvertName("DataBits"), JsonNamingPolicy.CamelCase.ConvertName("FlowControl"), JsonNamingPolicy.CamelCase.ConvertName("Parity"), JsonNamingPolicy.CamelCase.ConvertName("StopBits") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.SerialOptions value)
        {
            { _w0.Write(tape, value.BaudRate); }
            { var __v = value.BufferSize; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.DataBits; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.FlowControl; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
            { var __v = value.Parity; if (__v is null) { tape.WriteAbsent(); } else { _w4.Write(tape, __v); } }
            { var __v = value.StopBits; if (__v is null) { tape.WriteAbsent(); } else { _w5.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.SerialOptions ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.SerialOptions();
            { value.BaudRate = _r0.Read(ref reader); }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.BufferSize = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.DataBits = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.FlowControl = __raw; } }
            { var __raw = _r4.Read(ref reader); if (__raw is not null) { value.Parity = __raw; } }
            { var __raw = _r5.Read(ref reader); if (__raw is not null) { value.StopBits = __raw; } }
            return value;
        }
    }
}
