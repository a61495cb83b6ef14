/*
 * Moves WatchAdvertisementsOptions across a JSTape as its single optional member, Signal, an
 * AbortSignal named "signal". WriteMembers passes a non-null signal to _w0 or marks it absent, and
 * ReadMembers reads the one slot through _r0 and sets Signal only when a value comes back.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime.InteropServices.JavaScript;
#nullable enable
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_WatchAdvertisementsOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.WatchAdvertisementsOptions>
    {
        /// <summary>
        /// The member is an AbortSignal object, so its writer and reader handle a reference type
        /// rather than a primitive.
        /// </summary>
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.AbortSignal> _w0 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.AbortSignal> _r0 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_WatchAdvertisementsOptions() : base(
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Signal") },
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Signal") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.WatchAdvertisementsOptions value)
        {
            var signal = value.Signal;
            // A null Signal is marked absent; no member follows it on the tape.
            if (signal == null) { tape.WriteAbsent(); return; }
            _w0.Write(tape, signal);
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema };
        }
        public override global::JalviVan.SpawnJS.JSObjects.WatchAdvertisementsOptions ReadMembers(ref JSTapeReader reader)
        {
            var result = new global::JalviVan.SpawnJS.JSObjects.WatchAdvertisementsOptions();
            var __v0 = _r0.Read(ref reader);
            // When the read returns null, Signal stays at the new instance's initial value.
            if (__v0 != null) result.Signal = __v0;
            return result;
        }
    }
}
#nullable disable
