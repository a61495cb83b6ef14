// SpawnJS — Codec_JalviVan_SpawnJS_JSObjects_StructuredCloneOptions
#nullable enable
#pragma warning disable CS8618

using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;
using JalviVan.SpawnJS.GeneratedCodecs;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    using System.Collections.Generic;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Encodes and decodes StructuredCloneOptions, whose single member "transfer" is an
    /// IEnumerable&lt;object&gt;. The writer slot and the reader slot share that type, and the
    /// one-entry name arrays keep the usual positional pairing.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_StructuredCloneOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.StructuredCloneOptions>
    {
        // value slots in original-schema order
        private readonly JSPocoMember<global::System.Collections.Generic.IEnumerable<object>> _w0 = new();

        // schema readers in original-schema order
        private readonly JSPocoMember<global::System.Collections.Generic.IEnumerable<object>> _r0 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_StructuredCloneOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Transfer") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Transfer") })
        {
        }

        /// <summary>
        /// A null Transfer becomes WriteAbsent. Any non-null sequence, an empty one included, goes
        /// to _w0.Write.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.StructuredCloneOptions value)
        {
            var __v0 = value.Transfer;
            if (__v0 is null) tape.WriteAbsent(); else _w0.Write(tape, __v0);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema };

        /// <summary>
        /// If the read returns null, Transfer keeps the value the parameterless constructor gave
        /// it.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.StructuredCloneOptions ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.StructuredCloneOptions();
            { var __v = _r0.Read(ref reader); if (__v is not null) value.Transfer = __v; }
            return value;
        }
    }
}
