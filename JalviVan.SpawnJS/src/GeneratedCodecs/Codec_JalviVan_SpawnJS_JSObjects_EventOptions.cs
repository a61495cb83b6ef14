/*
 * Converts EventOptions to and from a JSTape as three optional nullable booleans, bubbles,
 * cancelable and composed, in that order. WriteMembers marks null members absent and writes the
 * rest through _w0 to _w2. ReadMembers reads each slot through _r0 to _r2 in the same order and
 * copies only non-null results onto a new EventOptions. The schema array from ReadMemberSchemas
 * follows that order too.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime.InteropServices.JavaScript;
#nullable enable
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_EventOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.EventOptions>
    {
        /// <summary>
        /// Each bool? writer handles one member position, and the reader of the same index handles
        /// that position when reading.
        /// </summary>
        private readonly JSPocoMember<bool?> _w0 = new();
        private readonly JSPocoMember<bool?> _w1 = new();
        private readonly JSPocoMember<bool?> _w2 = new();
        private readonly JSPocoMember<bool?> _r0 = new();
        private readonly JSPocoMember<bool?> _r1 = new();
        private readonly JSPocoMember<bool?> _r2 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_EventOptions() : base(
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Bubbles"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Cancelable"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Composed") },
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Bubbles"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Cancelable"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Composed") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.EventOptions value)
        {
            var bubbles = value.Bubbles;
            // A false Bubbles is not null and is written as a value; only null becomes
            // WriteAbsent.
            if (bubbles == null) { tape.WriteAbsent(); } else { _w0.Write(tape, bubbles); }
            var cancelable = value.Cancelable;
            if (cancelable == null) { tape.WriteAbsent(); } else { _w1.Write(tape, cancelable); }
            var composed = value.Composed;
            // Composed is last, so its null branch can return at once instead of taking an else.
            if (composed == null) { tape.WriteAbsent(); return; }
            _w2.Write(tape, composed);
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            // Schemas are listed bubbles, cancelable, composed, matching both the name arrays and
            // the write calls.
            return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
        }
        public override global::JalviVan.SpawnJS.JSObjects.EventOptions ReadMembers(ref JSTapeReader reader)
        {
            var result = new global::JalviVan.SpawnJS.JSObjects.EventOptions();
            var __v0 = _r0.Read(ref reader);
            // Assigning only on non-null keeps the new instance's starting values for absent
            // members; for example, bubbles true with the others missing sets only Bubbles.
            if (__v0 != null) result.Bubbles = __v0;
            var __v1 = _r1.Read(ref reader);
            if (__v1 != null) result.Cancelable = __v1;
            var __v2 = _r2.Read(ref reader);
            // Composed is read last, after the other two readers have run.
            if (__v2 != null) result.Composed = __v2;
            return result;
        }
    }
}
#nullable disable
