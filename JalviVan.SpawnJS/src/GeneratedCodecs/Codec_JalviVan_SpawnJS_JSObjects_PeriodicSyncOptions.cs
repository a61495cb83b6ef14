/*
 * Converts a PeriodicSyncOptions object, with its single nullable int MinInterval sent as
 * "minInterval", to and from the tape format. Null is written as absent, and a null read leaves
 * the property unset.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_PeriodicSyncOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.PeriodicSyncOptions>
    {
        /// <summary>
        /// Because only a missing value counts as null, MinInterval = 0 is written as the number 0,
        /// not as absent.
        /// </summary>
        private readonly JSPocoMember<Nullable<int>> _w0 = new();
        private readonly JSPocoMember<Nullable<int>> _r0 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_PeriodicSyncOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("MinInterval") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("MinInterval") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.PeriodicSyncOptions value)
        {
            { var __v = value.MinInterval; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.PeriodicSyncOptions ReadMembers(ref JSTapeReader reader)
        {
            // If _r0 returns null, MinInterval is not assigned and keeps its constructor value.
            var value = new global::JalviVan.SpawnJS.JSObjects.PeriodicSyncOptions();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.MinInterval = __raw; } }
            return value;
        }
    }
}
