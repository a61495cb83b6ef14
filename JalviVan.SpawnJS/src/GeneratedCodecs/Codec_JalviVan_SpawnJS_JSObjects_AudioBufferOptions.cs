/*
 * Converts AudioBufferOptions to and from the tape one member at a time, in the fixed order
 * length, numberOfChannels, sampleRate. WriteMembers always emits length, and emits each nullable
 * member either as a value or as an absent marker. ReadMembers fills a fresh object from the _r
 * members in that same order.
 */
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AudioBufferOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.AudioBufferOptions>
    {
        /// <summary>
        /// Length is a non-nullable long, so unlike the other two members it has no absent case on
        /// either the write or the read side.
        /// </summary>
        private readonly JSPocoMember<long> _w0 = new JSPocoMember<long>();
        private readonly JSPocoMember<int?> _w1 = new JSPocoMember<int?>();
        private readonly JSPocoMember<float?> _w2 = new JSPocoMember<float?>();
        private readonly JSPocoMember<long> _r0 = new JSPocoMember<long>();
        private readonly JSPocoMember<int?> _r1 = new JSPocoMember<int?>();
        private readonly JSPocoMember<float?> _r2 = new JSPocoMember<float?>();

        /// <summary>
        /// Both lists hold camel-cased names, for example "NumberOfChannels" becomes
        /// "numberOfChannels". Their order matches the member order in WriteMembers and
        /// ReadMembers.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_AudioBufferOptions()
            : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Length"), JsonNamingPolicy.CamelCase.ConvertName("NumberOfChannels"), JsonNamingPolicy.CamelCase.ConvertName("SampleRate") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Length"), JsonNamingPolicy.CamelCase.ConvertName("NumberOfChannels"), JsonNamingPolicy.CamelCase.ConvertName("SampleRate") })
        { }

        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.AudioBufferOptions value)
        {
            long _v_Length = value.Length;
            _w0.Write(tape, _v_Length);
            var _v_NumberOfChannels = value.NumberOfChannels;
            if (_v_NumberOfChannels is null) { tape.WriteAbsent(); } else { _w1.Write(tape, _v_NumberOfChannels); }
            var _v_SampleRate = value.SampleRate;
            if (_v_SampleRate is null) { tape.WriteAbsent(); } else { _w2.Write(tape, _v_SampleRate); }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema };

        public override global::JalviVan.SpawnJS.JSObjects.AudioBufferOptions ReadMembers(ref JSTapeReader reader)
        {
            var target = new global::JalviVan.SpawnJS.JSObjects.AudioBufferOptions();
            var _f0 = _r0.Read(ref reader);
            target.Length = _f0;
            var _f1 = _r1.Read(ref reader);
            // A null result leaves NumberOfChannels at whatever the parameterless constructor gave
            // it, instead of overwriting it with null.
            if (_f1 is not null) { target.NumberOfChannels = _f1; }
            var _f2 = _r2.Read(ref reader);
            if (_f2 is not null) { target.SampleRate = _f2; }
            return target;
        }
    }
}
