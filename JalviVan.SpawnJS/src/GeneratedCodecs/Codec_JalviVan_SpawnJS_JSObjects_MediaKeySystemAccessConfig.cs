/*
 * Converts MediaKeySystemAccessConfig objects to and from a JSTape through the JSPocoCodec base,
 * one member at a time. The constructor gives the base two lists of seven camel-cased member
 * names. The write fields, read fields, schema array and both method bodies all walk the same
 * seven members in the same order, from InitDataTypes to VideoCapabilities. WriteMembers and
 * ReadMembers pass no names, so a value's position is what pairs it with an entry in the name
 * arrays. On write a null property becomes an absent entry, and on read a value is assigned only
 * when it comes back non-null.
 */
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MediaKeySystemAccessConfig : JSPocoCodec<JalviVan.SpawnJS.JSObjects.MediaKeySystemAccessConfig>
    {
        /// <summary>
        /// Write-side member handlers, one per slot from 0 to 6: slots 0 and 4 carry string lists,
        /// slots 1 to 3 carry strings, and slots 5 and 6 carry MediaKeyCapabilities arrays.
        /// </summary>
        private readonly JSPocoMember<System.Collections.Generic.List<string>> _w0 = new JSPocoMember<System.Collections.Generic.List<string>>();
        private readonly JSPocoMember<string> _w1 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _w2 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _w3 = new JSPocoMember<string>();
        private readonly JSPocoMember<System.Collections.Generic.List<string>> _w4 = new JSPocoMember<System.Collections.Generic.List<string>>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.MediaKeyCapabilities[]> _w5 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.MediaKeyCapabilities[]>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.MediaKeyCapabilities[]> _w6 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.MediaKeyCapabilities[]>();
        /// <summary>
        /// Read-side handlers are separate instances of the same seven types, and ReadMembers and
        /// ReadMemberSchemas use only these, never the _w fields.
        /// </summary>
        private readonly JSPocoMember<System.Collections.Generic.List<string>> _r0 = new JSPocoMember<System.Collections.Generic.List<string>>();
        private readonly JSPocoMember<string> _r1 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r2 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r3 = new JSPocoMember<string>();
        private readonly JSPocoMember<System.Collections.Generic.List<string>> _r4 = new JSPocoMember<System.Collections.Generic.List<string>>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.MediaKeyCapabilities[]> _r5 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.MediaKeyCapabilities[]>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.MediaKeyCapabilities[]> _r6 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.MediaKeyCapabilities[]>();

        /// <summary>
        /// Both arrays hold the same names in the same order. JsonNamingPolicy.CamelCase lowers the
        /// leading letter, so "InitDataTypes" becomes "initDataTypes" and "AudioCapabilities"
        /// becomes "audioCapabilities". Entry i must stay the name of slot i in the methods below.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_MediaKeySystemAccessConfig() : base(
            new string[] {
                JsonNamingPolicy.CamelCase.ConvertName("InitDataTypes"),
                JsonNamingPolicy.CamelCase.ConvertName("DistinctiveIdentifier"),
                JsonNamingPolicy.CamelCase.ConvertName("Label"),
                JsonNamingPolicy.CamelCase.ConvertName("PersistentState"),
                JsonNamingPolicy.CamelCase.ConvertName("SessionTypes"),
                JsonNamingPolicy.CamelCase.ConvertName("AudioCapabilities"),
                JsonNamingPolicy.CamelCase.ConvertName("VideoCapabilities")
            },
            new string[] {
                JsonNamingPolicy.CamelCase.ConvertName("InitDataTypes"),
                JsonNamingPolicy.CamelCase.ConvertName("DistinctiveIdentifier"),
                JsonNamingPolicy.CamelCase.ConvertName("Label"),
                JsonNamingPolicy.CamelCase.ConvertName("PersistentState"),
                JsonNamingPolicy.CamelCase.ConvertName("SessionTypes"),
                JsonNamingPolicy.CamelCase.ConvertName("AudioCapabilities"),
                JsonNamingPolicy.CamelCase.ConvertName("VideoCapabilities")
            })
        { }

        /// <summary>
        /// Each slot gets exactly one tape call, either WriteAbsent or that member's Write, so no
        /// slot is skipped and later members keep their positions.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.MediaKeySystemAccessConfig value)
        {
            var _v0_0 = value.InitDataTypes;
            // For example, a null InitDataTypes calls WriteAbsent and never reaches _w0, while an
            // empty list is not null and still goes through _w0.Write.
            if (_v0_0 is null) tape.WriteAbsent(); else _w0.Write(tape, _v0_0);
            var _v1_0 = value.DistinctiveIdentifier;
            if (_v1_0 is null) tape.WriteAbsent(); else _w1.Write(tape, _v1_0);
            var _v2_0 = value.Label;
            if (_v2_0 is null) tape.WriteAbsent(); else _w2.Write(tape, _v2_0);
            var _v3_0 = value.PersistentState;
            if (_v3_0 is null) tape.WriteAbsent(); else _w3.Write(tape, _v3_0);
            var _v4_0 = value.SessionTypes;
            if (_v4_0 is null) tape.WriteAbsent(); else _w4.Write(tape, _v4_0);
            var _v5_0 = value.AudioCapabilities;
            if (_v5_0 is null) tape.WriteAbsent(); else _w5.Write(tape, _v5_0);
            var _v6_0 = value.VideoCapabilities;
            if (_v6_0 is null) tape.WriteAbsent(); else _w6.Write(tape, _v6_0);
        }

        /// <summary>
        /// Returns the read handlers' schemas in slot order, so index i describes the member that
        /// ReadMembers reads at step i.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas()
            => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema };

        /// <summary>
        /// Starts from a fresh instance and threads the reader by ref through all seven reads in
        /// slot order, matching the order WriteMembers writes them.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.MediaKeySystemAccessConfig ReadMembers(ref JSTapeReader reader)
        {
            var __result = new JalviVan.SpawnJS.JSObjects.MediaKeySystemAccessConfig();
            // A null result is not assigned, so the property keeps whatever value the new instance
            // started with instead of being overwritten with null.
            var _m0 = _r0.Read(ref reader); if (_m0 is not null) __result.InitDataTypes = _m0;
            var _m1 = _r1.Read(ref reader); if (_m1 is not null) __result.DistinctiveIdentifier = _m1;
            var _m2 = _r2.Read(ref reader); if (_m2 is not null) __result.Label = _m2;
            var _m3 = _r3.Read(ref reader); if (_m3 is not null) __result.PersistentState = _m3;
            var _m4 = _r4.Read(ref reader); if (_m4 is not null) __result.SessionTypes = _m4;
            var _m5 = _r5.Read(ref reader); if (_m5 is not null) __result.AudioCapabilities = _m5;
            var _m6 = _r6.Read(ref reader); if (_m6 is not null) __result.VideoCapabilities = _m6;
            return __result;
        }
    }
}
