// SpawnJS — Codec_JalviVan_SpawnJS_JSObjects_ScrollOptions
#nullable enable
#pragma warning disable CS8618

using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;
using JalviVan.SpawnJS.GeneratedCodecs;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    using System.Text.Json.Serialization;

    /// <summary>
    /// Encodes and decodes ScrollOptions as three members matched by position: top, left and
    /// behavior. The camelCased names passed to the base follow the same order as the _w and _r
    /// slots and as the writes and reads below, and only that order ties a name to its value.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ScrollOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.ScrollOptions>
    {
        // value slots in original-schema order
        private readonly JSPocoMember<int?> _w0 = new();
        private readonly JSPocoMember<int?> _w1 = new();
        private readonly JSPocoMember<string> _w2 = new();

        // schema readers in original-schema order
        private readonly JSPocoMember<int?> _r0 = new();
        private readonly JSPocoMember<int?> _r1 = new();
        private readonly JSPocoMember<string> _r2 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_ScrollOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Top"), JsonNamingPolicy.CamelCase.ConvertName("Left"), JsonNamingPolicy.CamelCase.ConvertName("Behavior") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Top"), JsonNamingPolicy.CamelCase.ConvertName("Left"), JsonNamingPolicy.CamelCase.ConvertName("Behavior") })
        {
        }

        /// <summary>
        /// Always writes three entries. A Top or Left with no value, or a null Behavior, becomes
        /// WriteAbsent. For example, ScrollOptions with only Top = 100 gives one int entry followed
        /// by two absent ones.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.ScrollOptions value)
        {
            var __v0 = value.Top;
            if (!__v0.HasValue) tape.WriteAbsent(); else _w0.Write(tape, __v0);
            var __v1 = value.Left;
            if (!__v1.HasValue) tape.WriteAbsent(); else _w1.Write(tape, __v1);
            var __v2 = value.Behavior;
            if (__v2 is null) tape.WriteAbsent(); else _w2.Write(tape, __v2);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema };

        /// <summary>
        /// All three reads run in write order, whether or not they yield a value. A read with no
        /// value leaves that property at its constructor default.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.ScrollOptions ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.ScrollOptions();
            { var __v = _r0.Read(ref reader); if (__v.HasValue) value.Top = __v.Value; }
            { var __v = _r1.Read(ref reader); if (__v.HasValue) value.Left = __v.Value; }
            { var __v = _r2.Read(ref reader); if (__v is not null) value.Behavior = __v; }
            return value;
        }
    }
}
