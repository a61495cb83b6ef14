/*
 * Converts AudioBufferSourceNodeOptions between the object and the tape through nine paired
 * members. The _w fields serve WriteMembers, and the _r fields serve ReadMemberSchemas and
 * ReadMembers. Every member here is nullable, so each write is either a value or an absent marker,
 * and each read only touches the target when a non-null value comes back. A member has the same
 * position in the two name arrays, the write sequence, the schema array and the read sequence,
 * from buffer at index 0 to channelInterpretation at index 8.
 */
using System;
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AudioBufferSourceNodeOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.AudioBufferSourceNodeOptions>
    {
        /// <summary>
        /// Writers, one per property in declaration order; _w0 carries the AudioBuffer reference,
        /// and _w7 and _w8 carry the two channel strings.
        /// </summary>
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.AudioBuffer?> _w0 = new JSPocoMember<global::JalviVan.SpawnJS.JSObjects.AudioBuffer?>();
        private readonly JSPocoMember<float?> _w1 = new JSPocoMember<float?>();
        private readonly JSPocoMember<bool?> _w2 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<float?> _w3 = new JSPocoMember<float?>();
        private readonly JSPocoMember<float?> _w4 = new JSPocoMember<float?>();
        private readonly JSPocoMember<float?> _w5 = new JSPocoMember<float?>();
        private readonly JSPocoMember<int?> _w6 = new JSPocoMember<int?>();
        private readonly JSPocoMember<string?> _w7 = new JSPocoMember<string?>();
        private readonly JSPocoMember<string?> _w8 = new JSPocoMember<string?>();
        /// <summary>
        /// Readers that mirror the writers index for index; their Schema values feed
        /// ReadMemberSchemas.
        /// </summary>
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.AudioBuffer?> _r0 = new JSPocoMember<global::JalviVan.SpawnJS.JSObjects.AudioBuffer?>();
        private readonly JSPocoMember<float?> _r1 = new JSPocoMember<float?>();
        private readonly JSPocoMember<bool?> _r2 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<float?> _r3 = new JSPocoMember<float?>();
        private readonly JSPocoMember<float?> _r4 = new JSPocoMember<float?>();
        private readonly JSPocoMember<float?> _r5 = new JSPocoMember<float?>();
        private readonly JSPocoMember<int?> _r6 = new JSPocoMember<int?>();
        private readonly JSPocoMember<string?> _r7 = new JSPocoMember<string?>();
        private readonly JSPocoMember<string?> _r8 = new JSPocoMember<string?>();

        /// <summary>
        /// Names come from the camel-case policy, so "LoopEnd" becomes "loopEnd" and
        /// "ChannelCountMode" becomes "channelCountMode". The same nine-name list is given for both
        /// directions.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_AudioBufferSourceNodeOptions()
            : base(
                new[] { JsonNamingPolicy.CamelCase.ConvertName("Buffer"), JsonNamingPolicy.CamelCase.ConvertName("Detune"), JsonNamingPolicy.CamelCase.ConvertName("Loop"), JsonNamingPolicy.CamelCase.ConvertName("LoopEnd"), JsonNamingPolicy.CamelCase.ConvertName("LoopStart"), JsonNamingPolicy.CamelCase.ConvertName("PlaybackRate"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCountMode"), JsonNamingPolicy.CamelCase.ConvertName("ChannelInterpretation") },
                new[] { JsonNamingPolicy.CamelCase.ConvertName("Buffer"), JsonNamingPolicy.CamelCase.ConvertName("Detune"), JsonNamingPolicy.CamelCase.ConvertName("Loop"), JsonNamingPolicy.CamelCase.ConvertName("LoopEnd"), JsonNamingPolicy.CamelCase.ConvertName("LoopStart"), JsonNamingPolicy.CamelCase.ConvertName("PlaybackRate"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCountMode"), JsonNamingPolicy.CamelCase.ConvertName("ChannelInterpretation") })
        { }

        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.AudioBufferSourceNodeOptions value)
        {
            // Null and non-null take different tape calls. Null goes through tape.WriteAbsent and
            // never reaches _w0, so the writer only ever receives an actual AudioBuffer.
            var _v_Buffer = value.Buffer;
            if (_v_Buffer is null) { tape.WriteAbsent(); } else { _w0.Write(tape, _v_Buffer); }
            var _v_Detune = value.Detune;
            if (_v_Detune is null) { tape.WriteAbsent(); } else { _w1.Write(tape, _v_Detune); }
            var _v_Loop = value.Loop;
            if (_v_Loop is null) { tape.WriteAbsent(); } else { _w2.Write(tape, _v_Loop); }
            var _v_LoopEnd = value.LoopEnd;
            if (_v_LoopEnd is null) { tape.WriteAbsent(); } else { _w3.Write(tape, _v_LoopEnd); }
            var _v_LoopStart = value.LoopStart;
            if (_v_LoopStart is null) { tape.WriteAbsent(); } else { _w4.Write(tape, _v_LoopStart); }
            var _v_PlaybackRate = value.PlaybackRate;
            if (_v_PlaybackRate is null) { tape.WriteAbsent(); } else { _w5.Write(tape, _v_PlaybackRate); }
            var _v_ChannelCount = value.ChannelCount;
            if (_v_ChannelCount is null) { tape.WriteAbsent(); } else { _w6.Write(tape, _v_ChannelCount); }
            var _v_ChannelCountMode = value.ChannelCountMode;
            // Every member makes exactly one tape call, a value or an absent marker, so the
            // entries keep their positions even when most properties are null.
            if (_v_ChannelCountMode is null) { tape.WriteAbsent(); } else { _w7.Write(tape, _v_ChannelCountMode); }
            var _v_ChannelInterpretation = value.ChannelInterpretation;
            if (_v_ChannelInterpretation is null) { tape.WriteAbsent(); } else { _w8.Write(tape, _v_ChannelInterpretation); }
        }

        /// <summary>
        /// Schemas are listed in the same index order as the reads in ReadMembers, _r0 through _r8.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema, _r8.Schema };

        public override global::JalviVan.SpawnJS.JSObjects.AudioBufferSourceNodeOptions ReadMembers(ref JSTapeReader reader)
        {
            // The target is built with its parameterless constructor, so any property whose read
            // returns null keeps its constructor value.
            var target = new global::JalviVan.SpawnJS.JSObjects.AudioBufferSourceNodeOptions();
            var _f0 = _r0.Read(ref reader);
            if (_f0 is not null) { target.Buffer = _f0; }
            var _f1 = _r1.Read(ref reader);
            if (_f1 is not null) { target.Detune = _f1; }
            var _f2 = _r2.Read(ref reader);
            if (_f2 is not null) { target.Loop = _f2; }
            var _f3 = _r3.Read(ref reader);
            if (_f3 is not null) { target.LoopEnd = _f3; }
            var _f4 = _r4.Read(ref reader);
            if (_f4 is not null) { target.LoopStart = _f4; }
            var _f5 = _r5.Read(ref reader);
            if (_f5 is not null) { target.PlaybackRate = _f5; }
            var _f6 = _r6.Read(ref reader);
            if (_f6 is not null) { target.ChannelCount = _f6; }
            var _f7 = _r7.Read(ref reader);
            if (_f7 is not null) { target.ChannelCountMode = _f7; }
            // The final read is channelInterpretation; after it the object is returned with only
            // the non-null members assigned.
            var _f8 = _r8.Read(ref reader);
            if (_f8 is not null) { target.ChannelInterpretation = _f8; }
            return target;
        }
    }
}
