/*
 * Converts IconInfo to and from a JSTape for four string members. Instead of literal names, the
 * constructor derives each JSON name with JsonNamingPolicy.CamelCase. Every member is optional:
 * null strings are written with tape.WriteAbsent, and null reads are not assigned.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_IconInfo : JSPocoCodec<JalviVan.SpawnJS.JSObjects.IconInfo>
    {
        /// <summary>
        /// All eight helpers handle string; the _w set writes and the _r set reads.
        /// </summary>
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _w1 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _w2 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _w3 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r1 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r2 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r3 = new JSPocoMember<string>();

        /// <summary>
        /// ConvertName lowers the leading character, so "Src" becomes "src" and "Sizes" becomes
        /// "sizes". Renaming a property leaves these names unchanged because the inputs are
        /// literals.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_IconInfo()
            : base(new string[] { JsonNamingPolicy.CamelCase.ConvertName("Src"), JsonNamingPolicy.CamelCase.ConvertName("Sizes"), JsonNamingPolicy.CamelCase.ConvertName("Type"), JsonNamingPolicy.CamelCase.ConvertName("Label") },
                   new string[] { JsonNamingPolicy.CamelCase.ConvertName("Src"), JsonNamingPolicy.CamelCase.ConvertName("Sizes"), JsonNamingPolicy.CamelCase.ConvertName("Type"), JsonNamingPolicy.CamelCase.ConvertName("Label") })
        {
        }

        /// <summary>
        /// An empty string is not null, so it still goes through its helper rather than
        /// WriteAbsent.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.IconInfo value)
        {
            { var v = value.Src; if (v == null) tape.WriteAbsent(); else _w0.Write(tape, v); }
            { var v = value.Sizes; if (v == null) tape.WriteAbsent(); else _w1.Write(tape, v); }
            { var v = value.Type; if (v == null) tape.WriteAbsent(); else _w2.Write(tape, v); }
            { var v = value.Label; if (v == null) tape.WriteAbsent(); else _w3.Write(tape, v); }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        }

        /// <summary>
        /// Reads src, sizes, type and label in that order, matching the writes; each is assigned
        /// only when non-null.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.IconInfo ReadMembers(ref JSTapeReader reader)
        {
            var o = new JalviVan.SpawnJS.JSObjects.IconInfo();
            { var v = _r0.Read(ref reader); if (v != null) o.Src = v; }
            { var v = _r1.Read(ref reader); if (v != null) o.Sizes = v; }
            { var v = _r2.Read(ref reader); if (v != null) o.Type = v; }
            { var v = _r3.Read(ref reader); if (v != null) o.Label = v; }
            return o;
        }
    }
}
