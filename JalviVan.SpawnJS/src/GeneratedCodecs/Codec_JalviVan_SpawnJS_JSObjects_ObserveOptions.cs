/*
 * Converts an ObserveOptions object, whose single member Box travels under the name "box", to and
 * from the tape format, writing an absent marker when Box is null.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ObserveOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.ObserveOptions>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _r0 = new();
        /// <summary>
        /// Both arrays hold the one name "box", which lines up with slot 0 of the write and read
        /// members.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_ObserveOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Box") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Box") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.ObserveOptions value)
        {
            { var __v = value.Box; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.ObserveOptions ReadMembers(ref JSTapeReader reader)
        {
            // If _r0 yields null, Box is not assigned and keeps its constructor value.
            var value = new global::JalviVan.SpawnJS.JSObjects.ObserveOptions();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Box = __raw; } }
            return value;
        }
    }
}
